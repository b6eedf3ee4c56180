using System.Collections;
using System.Collections.Generic;

public class AssetbundleManager
{
	public string filePath;
	public Dictionary<string,string> BundleNameDic = new Dictionary<string,string>();

	private AssetbundleManager()
	{
		_Me = this;
	}

	private static AssetbundleManager _Me = new AssetbundleManager();

	public static AssetbundleManager GetMe()
	{
		return _Me;
	}

	public IEnumerator LoadFileToClass(string filePath)
	{
		yield break;
	}

	public string GetName(string name)
	{
		return null;
	}
}
