using System.Collections.Generic;
using System.Collections;
using System;
using UnityEngine;

public class DownLoadManager : MonoBehaviour {
	public static  Dictionary<string,AssetBundle> wwwDic = new Dictionary<string, AssetBundle>();

	private static DownLoadManager _Me;
	// Use this for initialization
	void Awake ()
	{
		DontDestroyOnLoad (this);
		_Me = this;
	}
	public IEnumerator DownLoadPrefab ()
	{
		int count =AssetbundleManager.GetMe().BundleNameDic.Count;
		Debug.Log ("AssetbundleManager.GetMe().BundleNameDic.Count=" + AssetbundleManager.GetMe().BundleNameDic.Count);
		int number = 0;
		float TotleCount;
		float.TryParse (count.ToString (),out TotleCount);
		foreach (String name in AssetbundleManager.GetMe().BundleNameDic.Keys) 
		{
			number++;

			GameLogin.slider.value = number / TotleCount;
			if (name=="Game") 
			{
				WWW bundle1=null;
				bundle1 = new WWW (GameAttribute.GetMe ().FilePath + AssetbundleManager.GetMe ().GetName (name) + ".unity3d");
				yield return bundle1;
				wwwDic.Add (AssetbundleManager.GetMe ().GetName (name), bundle1.assetBundle);
				continue;
			}
				WWW bundle = new WWW (GameAttribute.GetMe ().FilePath + AssetbundleManager.GetMe ().GetName (name) + ".assetbundle");
				yield return bundle;
				TextAsset txt = bundle.assetBundle.Load (name, typeof(TextAsset)) as TextAsset;
				byte[] temp = DESEncrypt.RC4 (txt.bytes, GameAttribute.GetMe ().Key);
				AssetBundleCreateRequest acr = AssetBundle.CreateFromMemory (temp);
				yield return acr;
				AssetBundle tempBundle = acr.assetBundle;
				wwwDic.Add (AssetbundleManager.GetMe ().GetName (name), tempBundle);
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
		UIFont font;
		AssetBundleRequest bundle = wwwDic [AssetbundleManager.GetMe ().GetName ( "Font")].LoadAsync (name, typeof(GameObject));    
		GameObject asset = bundle.asset as GameObject;
		font=  asset.gameObject.GetComponent<UIFont>();
		return font;
	}
	public AudioClip getAudioClip(string name)
	{
		Debug.Log ("name=" + name);
		AudioClip ac = wwwDic [AssetbundleManager.GetMe ().GetName (name)].mainAsset as AudioClip;
		return ac;
	}

	public GameObject getGameObject(string name)
	{
        Debug.Log("name=" + name);	
        Debug.Log("AssetbundleManager.GetMe().GetName(name)=" + AssetbundleManager.GetMe().GetName(name));
		GameObject go = wwwDic [AssetbundleManager.GetMe ().GetName (name)].mainAsset as GameObject;
        
        return go;
	}
	
	public UIAtlas getUIAtlas(string name)
	{
		Debug.Log ("name=" + name);
		UIAtlas atlas;
		GameObject go =wwwDic[AssetbundleManager.GetMe().GetName( name)].mainAsset as GameObject;
		atlas= go.GetComponent<UIAtlas>();
		return atlas;
	}

}
