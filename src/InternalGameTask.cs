/*
 * Updates the in-run score display from the character's forward movement and advances the player's
 * task group. Each frame after the XML data loads, PlayerTaskCheck marks child tasks complete when
 * their counters reach the target; when a whole group is done, it grants a JIAONANG, raises the
 * level and loads the next group. UpdateGameScore adds distance and task experience only while
 * GameAttribute.isPlaying is set. Both show progress through the TaskPanel slide-down banner.
 */
using UnityEngine;
using System.Collections;

public class InternalGameTask : MonoBehaviour {

    private UILabel experienceLabel;
    private UILabel multipleLabel;

    private UILabel ScoreLabel;

    private UILabel TotleDisce;

    private UILabel longzhucount;

    /// <summary>
    /// Static z position from which the next score gain is measured; UpdateGameScore moves it to
    /// the current z after each gain.
    /// </summary>
    public static int player_begin_distence;
    public static int multiple_begin_distence;

    public static int current_distence;

    private int temp_Totledistence;
    private int temp_distence;

	void Awake () {

	}

    void Start()
    {
        // These labels belong to the main panel, not to this object's children.
        experienceLabel = GameUIManager.mainPanel.transform.FindChild("TopRight/experienceLabel").GetComponent<UILabel>();

        multipleLabel = GameUIManager.mainPanel.transform.FindChild("TopRight/multipleLabel").GetComponent<UILabel>();

        ScoreLabel = GameUIManager.mainPanel.transform.FindChild("TopRight/ScoreLabel").GetComponent<UILabel>();

        TotleDisce = GameUIManager.mainPanel.transform.FindChild("TopRight/TotleDisce").GetComponent<UILabel>();

        longzhucount = GameUIManager.mainPanel.transform.FindChild("TopLeft/longzhucount").GetComponent<UILabel>(); 
    }
	
	// Update is called once per frame
	void Update () {

        if (GameUIManager.isLoadXml)
        {
            PlayerTaskCheck();
        }
        
        if (!GameAttribute.GetMe().isPlaying)
        {
            return;
        }

        UpdateGameScore();

	}

    private void UpdateGameScore()
    {
        // z is truncated to whole units; moving back resets the start point to the current z, so a
        // gain is never negative.
        current_distence = (int)GameRunner.characterController.transform.position.z;
        if (current_distence - player_begin_distence < 0)
        {
            player_begin_distence = current_distence;
        }
        // The gain is whole units moved times the multiplier: from z 100 to 103 with level 2,
        // multiple 3 and AddStar 1 it is 3 × 7 = 21, added to both distance and task experience.
        temp_distence = (current_distence - player_begin_distence) * (PlayerData.GetMe().level * PlayerData.GetMe().multiple + PlayerData.GetMe().AddStar);
        PlayerData.GetMe().distance += temp_distence;
        PlayerData.GetMe().AddTaskExperience(temp_distence, false);
        if (current_distence - player_begin_distence > 0)
        {
            player_begin_distence = current_distence;
        }
        multipleLabel.text = "x" + (PlayerData.GetMe().level * PlayerData.GetMe().multiple + PlayerData.GetMe().AddStar).ToString("#,##0");

        experienceLabel.text = PlayerData.GetMe().distance.ToString("#,##0");

        ScoreLabel.text = PlayerData.GetMe().Score.ToString("#,##0");

        this.longzhucount.text = PlayerData.GetMe().Longzhu_count.ToString("#,##0");


        // Past the TotleDistance record the label shows the run distance; before that it shows
        // what is left, so a record of 5000 and a distance of 3200 show 1800.
        if (PlayerData.GetMe().TotleDistance < PlayerData.GetMe().distance)
        {
            TotleDisce.text = PlayerData.GetMe().distance.ToString();
        }
        else
        {
            TotleDisce.text = (PlayerData.GetMe().TotleDistance - PlayerData.GetMe().distance).ToString();
        }
    }

    private void TweenTaskPanel(string task_description)
    {
        GameUIManager.TaskPanel.transform.FindChild("TopPanel/Task_Complied/TaskContentText").GetComponent<UILabel>().text = task_description;
        TweenPosition tweener = GameUIManager.TaskPanel.transform.FindChild("TopPanel").GetComponent<TweenPosition>();
        tweener.callWhenFinished = "SetTaskPanelTween";
        tweener.from.y = 140;
        tweener.to.y = -40;
        // ResetToBeginning before enabling restarts the slide from y 140 to -40, even when an
        // earlier banner is still moving.
        tweener.ResetToBeginning();
        tweener.enabled = true;
    }

    private void PlayerTaskCheck()
    {
        Task task = GameTaskManager.GetMe().GetFirstTask();
        bool iscompled = true;

        // No UNCOMPLETED entry in task_list, including an empty list, means no group is in
        // progress and nothing more is checked.
        foreach(PlayerDataTask pTask in PlayerData.GetMe().task_list)
        {
            if(pTask.TaskState==TASKSTATE.UNCOMPLETED)
            {
                iscompled = false;
                break;
            }
        }

        if (iscompled)
        {
            return;
        }

        iscompled = true;
        foreach(ChildTask cTask in task.ChildTask_List)
        {
            PlayerDataTask playerTask = PlayerData.GetMe().GetPlayerDataTask(cTask.ID);

            // Setting COMPLETE makes each child task's banner show only once, since later frames
            // skip that task.
            if (playerTask.TaskCompliedNumber>=cTask.ItemNumeble&&playerTask.TaskState==TASKSTATE.UNCOMPLETED)
            {
                //////从这里写跳出任务完成UI
                playerTask.TaskState = TASKSTATE.COMPLETE;
                this.TweenTaskPanel(cTask.Description);
            }



            if (playerTask.TaskState==TASKSTATE.UNCOMPLETED)
            {
                iscompled = false;
                
            }


        }


        if(iscompled)
        {
            //完成一组任务。
            //第一步：解锁组内的道具
            int itemid = 0;
            int.TryParse(task.item_id, out itemid);

            PlayerData.GetMe().AddItemToPlayerData(ITEMID.JIAONANG, 1);
            // The level stops rising at 70; time resets only when the level goes up.
            if (PlayerData.GetMe().level < 70)
            {
                PlayerData.GetMe().level++;
                PlayerData.GetMe().time = 0;
            }
            //第三步：加载下一组任务
            LoadTaskToPlayerData();

            // Set after the next group is loaded, so the next OpenBox gives 3 to 5 of its item and
            // keeps the added JIAONANG.
            GameAttribute.GetMe().isBigCapsule = true;

            StartCoroutine(this.CompliedGroupTask());
            
            Debug.Log("PlayerData.GetMe().AddItemToPlayerData()=" + itemid);
        }
    }

    private IEnumerator CompliedGroupTask()
    {
        // The last child-task banner starts in the same frame; after 6 seconds the group banner
        // replaces its text.
        yield return new WaitForSeconds(6);

        GameUIManager.TaskPanel.transform.FindChild("TopPanel/Task_Complied/TaskContentText").GetComponent<UILabel>().text = UITextManager.GetMe().GetUIText("TaskComplied").text_description;

        TweenPosition tween = GameUIManager.TaskPanel.transform.FindChild("TopPanel").GetComponent<TweenPosition>();
        tween.callWhenFinished = "SetTaskPanelTween";
        tween.from.y = 140;
        tween.to.y = -40;
        tween.ResetToBeginning();
        tween.enabled = true;

        SoundManager.GetMe().PlayEatCore("TaskComplied", false);
    }

    private void LoadTaskToPlayerData()
    {
        // Rebuilds task_list from whatever GetFirstTask now returns, with each entry starting at 0
        // and UNCOMPLETED, then saves.
        Task task = GameTaskManager.GetMe().GetFirstTask();

        PlayerData.GetMe().task_list.Clear();
        foreach (ChildTask childTask in task.ChildTask_List)
        {
            PlayerDataTask playTask = new PlayerDataTask();
            playTask.TaskId = childTask.ID;
            playTask.TaskType = childTask.Type;
            playTask.TaskCompliedNumber = 0;
            playTask.TaskState = TASKSTATE.UNCOMPLETED;
            PlayerData.GetMe().task_list.Add(playTask);
        }

        PlayerData.GetMe().SaveMe.SavePlayerData();
    }
}
