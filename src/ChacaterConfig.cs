using System.Collections;
using System.Collections.Generic;

public class ChacaterConfig
{
	public string filePath;
	public string chacaterName;
	public Dictionary<string,ChacaterItem> Chacater_Dictionary = new Dictionary<string,ChacaterItem>();

	private ChacaterConfig()
	{
		_Me = this;
	}

	private static ChacaterConfig _Me = new ChacaterConfig();

	public static ChacaterConfig GetMe()
	{
		return _Me;
	}

	public IEnumerator LoadFileToClass(string filePath)
	{
		yield break;
	}

	public ChacaterItem GetChacater(string id)
	{
		return null;
	}

	public ChacaterItem GetChacater()
	{
		return null;
	}
}
