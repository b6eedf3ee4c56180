/// <summary>
/// Saved as an int in the player file; keep the values stable.
/// </summary>
public enum TASKSTATE
{
	UNCOMPLETED = 0,
	COMPLETE = 1,
}
