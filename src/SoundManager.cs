public class SoundManager
{
	private SoundManager()
	{
		_Me = this;
	}

	private static SoundManager _Me = new SoundManager();

	public static SoundManager GetMe()
	{
		return _Me;
	}

	public void PlayEatCore(string name, bool loop = false)
	{
	}

	public void PlayFulisaSound(string name, bool loop)
	{
	}

	public void StopSound()
	{
	}
}
