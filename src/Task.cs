using System.Collections.Generic;

/// <summary>
/// One task group and its child tasks.
/// </summary>
public class Task
{
	public string TaskID;
	public string TaskName;
	public string TaskDescription;
	public int TaskLevel;
	public string item_id;
	public int item_number;
	public List<ChildTask> ChildTask_List = new List<ChildTask>();
	public int CompliedNumberTask;
}
