/*
 * Handles character picking and unlocking on a selection screen. Picking a character, either by a
 * clicked object's name (ChacaterChange) or by stepping a shared ID (test), looks it up in
 * PlayerData's locked list. A locked entry opens the unlock panel with its price. An unlocked one
 * is stored as the player's name and in ChacaterConfig, and GameRunner's flags are set so a new
 * character is requested. Both paths first store the choice in Temp_Chacater_Name, which
 * UnLockPanelBuyButton reads, so a pick must come before a purchase.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;
[AddComponentMenu("Fenvilor游戏角色功能")]

public class CharacterChange : MonoBehaviour
{
	private const float fadeLength = 0.6f;
	private const int typeWidth = 80;
	private const int buttonWidth = 20;
	public CharacterGenerator generator;
	private GameObject character;
	private bool usingLatestConfig = false;
	private string nonLoopingAnimationToPlay;
	public string Temp_Chacater_Name;
	private GameObject loadingScreen;
	private GameObject guidePanel;
	private GameObject alalei;
	private GameObject bingwei;
	private GameObject buma;
	private GameObject chacater;
	private GameObject chenglong;
	private GameObject guixianren;
	private GameObject jiaozi;
	private GameObject wulong;
	private GameObject xiaolin;
	private GameObject xiaotelankesi;
	/// <summary>
	/// Static, so the stepping position in test is shared by every instance and starts at 0.
	/// </summary>
	public  static int ChacaterID ;

	private bool newCharacterRequested = true;


	/// <summary>
	/// Static list of selection items; UnLockPanelBuyButton matches entries by GameObject name to
	/// hide their "locked" child.
	/// </summary>
	public static List<GameObject> chacter_list = new List<GameObject>();

	private void Start()
	{
	
	}
	private void Update()
	{
	
	}

	/// <summary>
	/// Uses this component's own generator field and flags, not GameRunner's, so the field must be
	/// assigned for the call to work.
	/// </summary>
	private void OnMaleButton()
	{
		generator.PrepareRandomConfig("chacater");
		usingLatestConfig = false;
		newCharacterRequested = true;
	}
	private void OnFemaleButton()
	{
		generator.PrepareRandomConfig("chacater");
		usingLatestConfig = false;
		newCharacterRequested = true;
	}

	private void OnHairNextBtn()
	{
		ChangeElement("hair", true, null);
	}

	private void OnHairPreviousBtn()
	{
		ChangeElement("hair", false, null);
	}

	private void OnFaceNextBtn()
	{
		ChangeElement("head", true, null);
	}

	private void OnFacePreviousBtn()
	{
		ChangeElement("head", false, null);
	}

	private void OnSuitNextBtn()
	{
		ChangeElement("body", true, null);
	}

	private void OnSuitPreviousBtn()
	{
		ChangeElement("body", false, "body");
	}


	private void test()
	{
		// Wraps after the last index; with 5 entries, ID 5 goes to 1 and ID 3 goes to 4. An empty
		// list also gives 1, because 0 >= 0.
		if (ChacaterID >= PlayerData.GetMe().chacater_locked_list.Count)
		{
			ChacaterID = 1;
		}else
		{
			ChacaterID++;
		}
		Debug.Log("ChacaterID=" + ChacaterID);
		int chacaterId = ChacaterID;
		Temp_Chacater_Name = chacaterId.ToString();
		// Only an entry whose player_id equals the ID as text takes part; if none matches, nothing
		// changes beyond Temp_Chacater_Name.
		foreach (ChacaterLocked locked in PlayerData.GetMe().chacater_locked_list)
		{
			if (locked.player_id == chacaterId.ToString())
			{
				if (locked.player_locked == "1")
				{
					GameUIManager.unLockPanel.SetActive(true);
					ChacaterItem lockedChacater = ChacaterConfig.GetMe().GetChacater(chacaterId.ToString());
					GameUIManager.unLockPanel.transform.FindChild("Panel/chacaterName").GetComponent<UILabel>().text = "?";
					GameUIManager.unLockPanel.transform.FindChild("Panel/chacaterNumber").GetComponent<UILabel>().text = lockedChacater.player_money.ToString();
					// Stops scanning once the unlock panel is shown; buying is left to
					// UnLockPanelBuyButton.
					break;
				}
				if (PlayerData.GetMe().Name == chacaterId.ToString())
				{
					// Picking the current character again does nothing, so no rebuild is
					// requested.
					return;
				}
				PlayerData.GetMe().Name = chacaterId.ToString();
				ChacaterItem chacaterItem = ChacaterConfig.GetMe().GetChacater(chacaterId.ToString());
				if(chacaterItem == null) return;
				ChacaterConfig.GetMe().chacaterName = chacaterId.ToString();
				GameRunner.usingLatestConfig = false;
				GameRunner.newCharacterRequested = true;
			}
		}
	}


	/// <summary>
	/// Same flow as test, but the character ID comes from the clicked object's name instead of the
	/// counter.
	/// </summary>
	private void ChacaterChange(GameObject obj)
	{
		Debug.Log ("obj="+obj.name);
		Temp_Chacater_Name = obj.name;
		foreach (ChacaterLocked locked in PlayerData.GetMe().chacater_locked_list)
		{
			Debug.Log(locked.player_id);
			if (locked.player_id == obj.name)
			{
				if (locked.player_locked == "1")
				{
					GameUIManager.unLockPanel.SetActive(true);
					ChacaterItem lockedChacater = ChacaterConfig.GetMe().GetChacater(obj.name);
					GameUIManager.unLockPanel.transform.FindChild("Panel/chacaterName").GetComponent<UILabel>().text = "?";
					GameUIManager.unLockPanel.transform.FindChild("Panel/chacaterNumber").GetComponent<UILabel>().text = lockedChacater.player_money.ToString();
					break;
				}
				if (obj.name == PlayerData.GetMe().Name) 
				{
					return;
				}
				PlayerData.GetMe ().Name = obj.name;
				ChacaterItem chacaterItem = ChacaterConfig.GetMe().GetChacater(obj.name);
				if(chacaterItem == null) return;
				ChacaterConfig.GetMe().chacaterName = obj.name;
				GameRunner.usingLatestConfig = false;
				GameRunner.newCharacterRequested = true;
			}
		}
	}

	public void UnLockPanelBuyButton()
	{
		ChacaterItem chacaterItem = ChacaterConfig.GetMe().GetChacater(Temp_Chacater_Name);
		if (chacaterItem == null) return;
		// Buys only if the score covers the price; for example, a score of 500 and a price of 300
		// leaves 200, while 250 opens the message box instead.
		if (PlayerData.GetMe().TotleScore >= chacaterItem.player_money)
		{
			Debug.Log("chacater.player_name=" + chacaterItem.player_name);
			ChacaterConfig.GetMe().chacaterName = Temp_Chacater_Name;
			PlayerData.GetMe().Name = Temp_Chacater_Name;
			GameRunner.usingLatestConfig = false;
			GameRunner.newCharacterRequested = true;
			foreach (GameObject item in chacter_list)
			{
				if (item.name == PlayerData.GetMe().Name)
				{
					item.transform.FindChild("locked").gameObject.SetActive(false);
				}
			}
			foreach (ChacaterLocked locked in PlayerData.GetMe().chacater_locked_list)
			{
				if (locked.player_id == Temp_Chacater_Name)
				{
					locked.player_locked = "0";
				}
			}
			PlayerData.GetMe().TotleScore -= chacaterItem.player_money;
			GameUIManager.unLockPanel.SetActive(false);
			// The save comes after the score is deducted and the locked flag is set to "0", so
			// both changes are persisted.
			PlayerData.GetMe().SaveMe.SavePlayerData();
			// Refreshes the on-screen score so it shows the deducted total.
			GameUIManager.gameLoginPanel.transform.FindChild("TopLeftPanel/Score").GetComponent<UILabel>().text = PlayerData.GetMe().TotleScore.ToString();
		}
		else
		{
			GameUIManager.messageBoxPanel.SetActive(true);
		}
	}

	public void UnLockPanelCloseButton()
	{
		GameUIManager.unLockPanel.SetActive(false);
	}

	private void OnOKBtn()
	{
		
	}

	/// <summary>
	/// Clears the completion flag and requests a fresh character before reloading the "Game" scene.
	/// </summary>
	private void HomeButton()
	{
		GameRunner.usingLatestConfig = false;
		GameRunner.newCharacterRequested = true;
		GameAttribute.GetMe().gameComplied = false;
		Application.LoadLevel("Game");
	}

	private void ChangeCharacter(bool next)
	{
		generator.ChangeCharacter(next);
		usingLatestConfig = false;
		newCharacterRequested = true;
	}

	private void ChangeElement(string catagory, bool next, string anim)
	{
		GDebug.Log("change element!");
		GameRunner.generator.ChangeElement(catagory, next);
		// Only usingLatestConfig is cleared here; newCharacterRequested keeps its current value.
		GameRunner.usingLatestConfig = false;
	}

	public void ChangeElement(string catagory, string name)
	{
		// Selects a part by asset bundle file name; for example, name "x" becomes "x.assetbundle".
		GameRunner.generator.ChangeChacater(catagory,name+".assetbundle");
		GameRunner.usingLatestConfig = false;
	}
}
