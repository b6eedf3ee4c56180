/*
 * Loads every bundle listed by AssetbundleManager into a static name→AssetBundle table and then
 * serves fonts, sounds, prefabs and atlases from it. DownLoadPrefab must finish before any getter
 * runs. The "Game" scene bundle loads directly. Every other bundle wraps one encrypted TextAsset,
 * which is RC4-decrypted with GameAttribute.Key and rebuilt in memory.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using UnityEngine;

public class DownLoadManager : MonoBehaviour {
	/// <summary>
	/// Keyed by AssetbundleManager.GetName(name); shared by all instances and read directly by
	/// GameChallengeManager.
	/// </summary>
	public static  Dictionary<string,AssetBundle> wwwDic = new Dictionary<string, AssetBundle>();

	private static DownLoadManager _Me;
	// Use this for initialization
	void Awake ()
	{
		// Kept across scene loads; GetMe returns null until Awake has run.
		DontDestroyOnLoad (this);
		_Me = this;
	}
	public IEnumerator DownLoadPrefab ()
	{
		int count =AssetbundleManager.GetMe().BundleNameDic.Count;
		Debug.Log ("AssetbundleManager.GetMe().BundleNameDic.Count=" + AssetbundleManager.GetMe().BundleNameDic.Count);
		int number = 0;
		// Float copy so number / TotleCount is float division: the 3rd of 4 bundles sets the
		// slider to 0.75.
		float TotleCount = count;
		foreach (String name in AssetbundleManager.GetMe().BundleNameDic.Keys) 
		{
			number++;

			GameLogin.slider.value = number / TotleCount;
			if (name=="Game") 
			{
				WWW sceneBundle = new WWW (GameAttribute.GetMe ().FilePath + AssetbundleManager.GetMe ().GetName (name) + ".unity3d");
				yield return sceneBundle;
				// Add throws if two names map to the same GetName result.
				wwwDic.Add (AssetbundleManager.GetMe ().GetName (name), sceneBundle.assetBundle);
				continue;
			}
				WWW bundle = new WWW (GameAttribute.GetMe ().FilePath + AssetbundleManager.GetMe ().GetName (name) + ".assetbundle");
				yield return bundle;
				// The wrapper bundle holds a TextAsset named exactly like the dictionary key; its
				// bytes are the encrypted inner bundle.
				TextAsset txt = bundle.assetBundle.Load (name, typeof(TextAsset)) as TextAsset;
				byte[] decrypted = DESEncrypt.RC4 (txt.bytes, GameAttribute.GetMe ().Key);
				AssetBundleCreateRequest acr = AssetBundle.CreateFromMemory (decrypted);
				yield return acr;
				wwwDic.Add (AssetbundleManager.GetMe ().GetName (name), acr.assetBundle);
				// Unload(false) frees the wrapper but keeps assets already loaded from it.
				bundle.assetBundle.Unload (false);			
		} 
		Debug.Log ("number=" + number);		
	}
	
	public static DownLoadManager GetMe()
	{
		return _Me;
	}
	
	public UIFont getUIFont(string name)
	{
		// Reads bundle.asset straight after starting LoadAsync, without yielding on the request.
		AssetBundleRequest bundle = wwwDic [AssetbundleManager.GetMe ().GetName ( "Font")].LoadAsync (name, typeof(GameObject));    
		GameObject asset = bundle.asset as GameObject;
		return asset.GetComponent<UIFont>();
	}
	public AudioClip getAudioClip(string name)
	{
		Debug.Log ("name=" + name);
		// The lookup throws KeyNotFoundException for names that were never loaded.
		return wwwDic [AssetbundleManager.GetMe ().GetName (name)].mainAsset as AudioClip;
	}

	public GameObject getGameObject(string name)
	{
        Debug.Log("name=" + name);	
        Debug.Log("AssetbundleManager.GetMe().GetName(name)=" + AssetbundleManager.GetMe().GetName(name));
		return wwwDic [AssetbundleManager.GetMe ().GetName (name)].mainAsset as GameObject;
	}
	
	public UIAtlas getUIAtlas(string name)
	{
		Debug.Log ("name=" + name);
		GameObject go =wwwDic[AssetbundleManager.GetMe().GetName( name)].mainAsset as GameObject;
		return go.GetComponent<UIAtlas>();
	}

}
