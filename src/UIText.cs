/// <summary>
/// One row of the UI text table.
/// </summary>
public class UIText
{
	public string id;
	public string text_description;
}
