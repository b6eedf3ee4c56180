/// <summary>
/// One login reward entry: an item id and its count.
/// </summary>
public class LoginAwardItem
{
	public string ItemId;
	public int ItemCount;
}
