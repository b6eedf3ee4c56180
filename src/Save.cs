/*
 * Persistent component that registers itself with PlayerData and writes the save file through a
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public class Save:MonoBehaviour{

	void Awake(){
		DontDestroyOnLoad (this);
		PlayerData.GetMe().SaveMe = this;
	}

	void Start(){

	}

	void Update(){

	}

	public void SavePlayerData(){
		StartCoroutine (SaveData ());
	}

	IEnumerator SaveData(){
		PlayerData.GetMe ().SavePlayerData ();
		yield return 0;
	}
}
