/*
 * Spins a coin every frame and, during play, pulls it toward the gun object when certain items are
 * active, then collects it once it is close to the player. With a gun-type Item_Type, coins within
 * 8 units are pulled; with xie-type types, coins in the player's x band and within one unit along
 * z are pulled. On collection it updates PlayerData score and task progress, refreshes the score
 * display, emits one particle and plays a sound picked by the coin's tag.
 */
using System.Collections.Generic;
using UnityEngine;

public class RotationCore : MonoBehaviour {

	/// <summary>
	/// Pull radius around the player for gun-type items.
	/// </summary>
	private float distance_gun = 8;

	/// <summary>
	/// Lerp fraction for the gun pull; it doubles each pulled frame: 0.001, 0.002, 0.004, and so
	/// on. After ten doublings it exceeds 1, and Vector3.Lerp clamps it, so the coin lands on the
	/// target.
	/// </summary>
	private float time = 0.001f;
	/// <summary>
	/// Same scheme for the xie pull, starting larger: seven doublings pass 1 (1.28).
	/// </summary>
	private float xieTime = 0.01f;
	/// <summary>
	/// Half-width of the middle x band; beyond ±1 a coin counts as left or right.
	/// </summary>
	private float distance = 1f;
	private float distance_jinbi;
	/// <summary>
	/// Once set, later frames keep pulling this coin even after the item runs out.
	/// </summary>
	private bool isMove;

	void Start () {
	
	}
	
	void Update () {
		CoinsRotate ();
		CoinsMove ();
	}

	/// <summary>
	/// 金币旋转
	/// </summary>
	void CoinsRotate(){
		gameObject.transform.Rotate (Vector3.up * Time.deltaTime * 200);
	}

	/// <summary>
	/// 金币移动
	/// </summary>
	void CoinsMove(){
		if (!GameAttribute.GetMe ().isPlaying) {
			return;
		}
		if (PlayerData.GetMe ().Item_Type == ItemType.GUN || PlayerData.GetMe ().Item_Type == ItemType.GUNANDMOTOR || PlayerData.GetMe ().Item_Type == ItemType.GUNANDXIE || PlayerData.GetMe ().Item_Type == ItemType.CLOUDANDGUN || PlayerData.GetMe ().Item_Type == ItemType.CLOUDANDGUNANDXIE || PlayerData.GetMe ().Item_Type == ItemType.CLOUDANDMOTORANDGUN || PlayerData.GetMe ().Item_Type == ItemType.CLOUDANDMOTORANDGUNANDXIE || isMove) {
			if(PlayerData.GetMe ().Item_Type == ItemType.CLOUDANDGUN ||PlayerData.GetMe ().Item_Type == ItemType.CLOUDANDGUNANDXIE ||PlayerData.GetMe ().Item_Type == ItemType.CLOUDANDMOTORANDGUN ||PlayerData.GetMe ().Item_Type == ItemType.CLOUDANDMOTORANDGUNANDXIE){
				// With cloud-and-gun types, only coins at height 6 or more are pulled.
				if(transform .position.y < 6){
					return;
				}
			}
			// Coins more than half a unit behind the player are left alone.
			if(transform.position.z < GameRunner.characterController.transform.position.z - 0.5f){
				return;
			}

			float temp_distance_gun = Vector3.Distance (transform.position, GameRunner.characterController.gameObject.transform.position);
			if(temp_distance_gun<=distance_gun){
				isMove=true;
				transform .position = Vector3.Lerp(transform .position,new Vector3(GameRunner.gun.transform.position.x-0.1f,GameRunner.gun.transform.position.y,GameRunner.gun.transform.position.z) , time);
				time *= 2;
			}
		}

		if (PlayerData.GetMe ().Item_Type == ItemType.XIE || PlayerData.GetMe ().Item_Type == ItemType.MOTORANDXIE || PlayerData.GetMe ().Item_Type == ItemType.CLOUDANDGUN ||PlayerData.GetMe ().Item_Type == ItemType.CLOUDANDGUNANDXIE ||PlayerData.GetMe ().Item_Type == ItemType.CLOUDANDMOTORANDGUN ||PlayerData.GetMe ().Item_Type == ItemType.CLOUDANDMOTORANDGUNANDXIE|| isMove) {

			// Pulls only coins within the z window from one unit behind (exclusive) to one unit
			// ahead (inclusive) of the player.
			if(transform.position.z>GameRunner.characterController.transform.position.z+1 ||transform.position.z<=GameRunner.characterController.transform.position.z-1){
				return;
			}

			if(transform.position.x < -distance && GameRunner.characterController.transform.position.x < -distance){
				isMove=true;
				transform .position = Vector3.Lerp (transform .position, new Vector3(GameRunner.gun.transform.position.x-0.1f,GameRunner.gun.transform.position.y,GameRunner.gun.transform.position.z), xieTime);
				xieTime *= 2;
			}else if(transform.position.x > distance && GameRunner.characterController.transform.position.x > distance){
				isMove=true;
				transform .position = Vector3.Lerp (transform .position, new Vector3(GameRunner.gun.transform.position.x-0.1f,GameRunner.gun.transform.position.y,GameRunner.gun.transform.position.z), xieTime);
				xieTime *= 2;
			}else if(transform.position.x < distance && transform.position.x > -distance && GameRunner.characterController.transform.position.x < distance && GameRunner.characterController.transform.position.x > -distance){
				isMove=true;
				transform .position = Vector3.Lerp (transform .position, new Vector3(GameRunner.gun.transform.position.x-0.1f,GameRunner.gun.transform.position.y,GameRunner.gun.transform.position.z), xieTime);
				xieTime *= 2;
			}
		}
		

		distance_jinbi = Vector3.Distance (transform.position,GameRunner.characterController.gameObject.transform.position);
		// Within 1.4 units the coin is collected. Destroy takes effect at the end of the frame, so
		// the lines below still run.
		if(distance_jinbi<=1.4f){
			PlaySound(this.gameObject.tag);
			Destroy(gameObject);
			PlayerData.GetMe().Score ++;
			PlayerData.GetMe().TotleScore ++;
			// Adds ScoreMultiple as run experience, with isScore true, so
			// COLLECT_EXPERIENCE_NOT_CORE tasks ignore it.
			PlayerData.GetMe().AddTaskExperience(PlayerData.GetMe().ScoreMultiple,true);
			GameAttribute.GetMe().UpdataScore ();
			GameRunner.eatCore.GetComponent<ParticleSystem>().Emit(1);

			if(gameObject.name == "jinbi"){
				PlayerData.GetMe().SetPlayerTaskItemNumber(ITEMID.JINBI,"0");
			}else if(gameObject.name == "jinbi_big"){
				PlayerData.GetMe().SetPlayerTaskItemNumber(ITEMID.BIG_JINBI,"0");
			}
		}
	}

	private void PlaySound(string tag){
		// Tags coin1 to coin10 pick clips "1" to "10"; any other tag plays "EatCore".
		switch(tag){
			case "coin1":
				SoundManager.GetMe().PlayEatCore("1",false);
				break;
			case "coin2":
				SoundManager.GetMe().PlayEatCore("2",false);
				break;
			case "coin3":
				SoundManager.GetMe().PlayEatCore("3",false);
				break;
			case "coin4":
				SoundManager.GetMe().PlayEatCore("4",false);
				break;
			case "coin5":
				SoundManager.GetMe().PlayEatCore("5",false);
				break;
			case "coin6":
				SoundManager.GetMe().PlayEatCore("6",false);
				break;
			case "coin7":
				SoundManager.GetMe().PlayEatCore("7",false);
				break;
			case "coin8":
				SoundManager.GetMe().PlayEatCore("8",false);
				break;
			case "coin9":
				SoundManager.GetMe().PlayEatCore("9",false);
				break;
			case "coin10":
				SoundManager.GetMe().PlayEatCore("10",false);
				break;
			default:
				SoundManager.GetMe().PlayEatCore("EatCore",false);
				break;
			}
	}
}
