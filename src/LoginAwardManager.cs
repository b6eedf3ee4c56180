using System.Collections;

public class LoginAwardManager
{
	public string filePath;

	private LoginAwardManager()
	{
		_Me = this;
	}

	private static LoginAwardManager _Me = new LoginAwardManager();

	public static LoginAwardManager GetMe()
	{
		return _Me;
	}

	public IEnumerator LoadFileToClass(string filePath)
	{
		yield break;
	}
}
