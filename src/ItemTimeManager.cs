using System.Collections;

public class ItemTimeManager
{
	public string filePath;

	private ItemTimeManager()
	{
		_Me = this;
	}

	private static ItemTimeManager _Me = new ItemTimeManager();

	public static ItemTimeManager GetMe()
	{
		return _Me;
	}

	public IEnumerator LoadFileToClass(string filePath)
	{
		yield break;
	}

	public int GetItemTime(string itemId, int level)
	{
		return 0;
	}
}
