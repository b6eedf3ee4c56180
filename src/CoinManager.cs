using System.Collections;

public class CoinManager
{
	public string filePath;

	private CoinManager()
	{
		_Me = this;
	}

	private static CoinManager _Me = new CoinManager();

	public static CoinManager GetMe()
	{
		return _Me;
	}

	public IEnumerator LoadFileToClass(string filePath)
	{
		yield break;
	}
}
