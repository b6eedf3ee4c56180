/// <summary>
/// The player's progress on one child task, as kept in PlayerData.task_list.
/// </summary>
public class PlayerDataTask
{
	public string TaskId;
	public int TaskType;
	public int TaskCompliedNumber;
	public TASKSTATE TaskState;
}
