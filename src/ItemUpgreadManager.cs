using System.Collections;

public class ItemUpgreadManager
{
	public string filePath;

	private ItemUpgreadManager()
	{
		_Me = this;
	}

	private static ItemUpgreadManager _Me = new ItemUpgreadManager();

	public static ItemUpgreadManager GetMe()
	{
		return _Me;
	}

	public IEnumerator LoadFileToClass(string filePath)
	{
		yield break;
	}
}
