public class CharacterGenerator
{
	public void PrepareRandomConfig(string config)
	{
	}

	public void ChangeCharacter(bool next)
	{
	}

	public void ChangeElement(string catagory, bool next)
	{
	}

	public void ChangeChacater(string catagory, string name)
	{
	}
}
