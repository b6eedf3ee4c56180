using System.Collections;

public class UITextManager
{
	public string filePath;

	private UITextManager()
	{
		_Me = this;
	}

	private static UITextManager _Me = new UITextManager();

	public static UITextManager GetMe()
	{
		return _Me;
	}

	public IEnumerator LoadFileToClass(string filePath)
	{
		yield break;
	}

	public UIText GetUIText(string id)
	{
		return null;
	}
}
