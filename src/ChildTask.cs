/// <summary>
/// One goal inside a Task; Type holds a TASKTYPE value.
/// </summary>
public class ChildTask
{
	public string ID;
	public int Type;
	public string IsOnceTime;
	public string IsTimeOver;
	public string UseItemId;
	public string Description;
	public string ItemID;
	public int ItemNumeble;
}
