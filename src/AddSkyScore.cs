/*
 * Spawns a flying score prefab ahead of this object: SetSkyScore starts Begin, which waits on
 * SetScore to load a prefab chosen by player speed and level under MapTemp.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AddSkyScore : MonoBehaviour
{
	private Transform mapTemp;
	// Use this for initialization

	void Start ()
	{
		// Start must run before SetScore, because the spawned prefab's parent comes from here.
		mapTemp = GameObject.Find ("MapTemp").transform;
	}

	public IEnumerator SetScore (int level)
	{
		Debug.Log ("GameAttribute.GetMe().Temp_PlayerSpeed=" + GameAttribute.GetMe ().Temp_PlayerSpeed);
		int pos = Random.Range (0, 3);
		Transform fly = GameRunner.gameRunner.LoadPrefab (mapTemp, new Vector3 (0, 3, transform.position.z + 3), new Vector3 (0, 0, 0), "Fly_" + GameAttribute.GetMe ().Temp_PlayerSpeed + "_" + level.ToString (), ResourcePath.map).transform;
		// Renames the instance to its prefab key, so speed 2 and level 1 give Fly_2_1.
		fly.name = "Fly_" + GameAttribute.GetMe ().Temp_PlayerSpeed + "_" + level.ToString ();
		yield return 0;
	}
	/// <summary>
	/// 调用开始
	/// </summary>
	/// <returns>The begin.</returns>
	/// <param name="level">Level.</param>
	public IEnumerator Begin (int level)
	{
		yield return StartCoroutine (SetScore (level));
	}

	public void SetSkyScore (int level)
	{
		StartCoroutine (Begin (level));
	}
	// Update is called once per frame
	void Update ()
	{
	
	}
}
