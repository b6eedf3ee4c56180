/// <summary>
/// One part of a character in one category: the part's name and the bundle its art comes in.
/// </summary>
public class CharacterElement
{
	public string name;
	public string bundleName;

	public CharacterElement(string name, string bundleName)
	{
		this.name = name;
		this.bundleName = bundleName;
	}
}
