/*
 * Runs the seven-day challenge panel: per-day reward labels, a countdown to the next day, the
 * daily claim dialog and a one-time bonus once Longzhu_count reaches 7. Start waits for the XML
 * flag, fills each day's reward from GameChallengeManager and paints each day cell by comparing it
 * with PlayerData.dayCount and AwardDay; updataItem repeats that painting after a claim. AwardDay
 * equal to dayCount means today's reward is claimed, and each claim path checks that before paying
 * and then sets it. DayButton opens the dialog, GetScoreButton or GetScoreCloseButton pays, and
 * from day 7 on a claim also sets GameAttribute.isBigCapsule and opens the capsule panel.
 */
using UnityEngine;
using System;
using System.Collections;

public class InternalChallenge : MonoBehaviour
{
    /// <summary>
    /// Day cells Center/01 to Center/07; each has a count label and three backgrounds, and the
    /// painting code leaves exactly one of those active.
    /// </summary>
    private GameObject date01;
    private GameObject date02;
    private GameObject date03;
    private GameObject date04;
    private GameObject date05;
    private GameObject date06;
    private GameObject date07;


    /// <summary>
    /// The claim dialog: its Button claims, and its ReturnButton replaces Button once the claim is
    /// done.
    /// </summary>
    private GameObject complied;

    private UILabel time;
    private UILabel longzhuCount;

    private UILabel score;

    private bool isActive = true;

    void Awake()
    {

        date01 = transform.FindChild("Center/01").gameObject;
        date02 = transform.FindChild("Center/02").gameObject;
        date03 = transform.FindChild("Center/03").gameObject;
        date04 = transform.FindChild("Center/04").gameObject;
        date05 = transform.FindChild("Center/05").gameObject;
        date06 = transform.FindChild("Center/06").gameObject;
        date07 = transform.FindChild("Center/07").gameObject;
        complied = transform.FindChild("Center/complied").gameObject;

        longzhuCount = transform.FindChild("Center/Texture/count").GetComponent<UILabel>();

        time = transform.FindChild("Center/time").GetComponent<UILabel>();
        score = transform.FindChild("Center/ScoreSprite/Score_Label").GetComponent<UILabel>();

    }

    /// <summary>
    /// Unity runs Start once by itself; this reruns it on later enables, but only while
    /// GameAttribute.gameComplied is set, otherwise the panel keeps its last painting.
    /// </summary>
    void OnEnable()
    {
        
        if (!GameAttribute.GetMe().gameComplied)
        {
            return;
        }

        this.StartCoroutine(this.Start());
    }
    private IEnumerator Start()
    {

        while (!GameUIManager.isLoadXml)
        {
            yield return 0;
        }
        // Each refresh starts with the claim dialog hidden.
        complied.SetActive(false);
        // Each day's reward is read by its day number as a string key, "1" to "7".
        date01.transform.FindChild("count").GetComponent<UILabel>().text = GameChallengeManager.GetMe().directory_item["1"].day_item_number.ToString();
        date02.transform.FindChild("count").GetComponent<UILabel>().text = GameChallengeManager.GetMe().directory_item["2"].day_item_number.ToString();
        date03.transform.FindChild("count").GetComponent<UILabel>().text = GameChallengeManager.GetMe().directory_item["3"].day_item_number.ToString();
        date04.transform.FindChild("count").GetComponent<UILabel>().text = GameChallengeManager.GetMe().directory_item["4"].day_item_number.ToString();
        date05.transform.FindChild("count").GetComponent<UILabel>().text = GameChallengeManager.GetMe().directory_item["5"].day_item_number.ToString();
        date06.transform.FindChild("count").GetComponent<UILabel>().text = GameChallengeManager.GetMe().directory_item["6"].day_item_number.ToString();
        date07.transform.FindChild("count").GetComponent<UILabel>().text = GameChallengeManager.GetMe().directory_item["7"].day_item_number.ToString();

        Debug.Log("PlayerData.GetMe().IsAwardItem=" + PlayerData.GetMe().IsAwardItem);

        // Today unclaimed: earlier days get background2, today background3, later days background.
        // With dayCount 3 that gives days 1-2 background2, day 3 background3 and days 4-7
        // background.
        if (PlayerData.GetMe().AwardDay != PlayerData.GetMe().dayCount)
        {
            // The cell path is Center/0 plus the day number, which matches only single-digit days,
            // so the loop stops at 7.
            for (int i = 1; i <= 7; i++)
            {
                if (i < PlayerData.GetMe().dayCount)
                {
                    GameObject date = transform.FindChild("Center/0" + i.ToString()).gameObject;
                    date.transform.FindChild("background").gameObject.SetActive(false);
                    date.transform.FindChild("background2").gameObject.SetActive(true);
                    date.transform.FindChild("background3").gameObject.SetActive(false);
                }
                else if (i == PlayerData.GetMe().dayCount)
                {
                    GameObject date = transform.FindChild("Center/0" + i.ToString()).gameObject;
                    date.transform.FindChild("background").gameObject.SetActive(false);
                    date.transform.FindChild("background2").gameObject.SetActive(false);
                    date.transform.FindChild("background3").gameObject.SetActive(true);
                }
                else if (i > PlayerData.GetMe().dayCount)
                {
                    GameObject date = transform.FindChild("Center/0" + i.ToString()).gameObject;
                    date.transform.FindChild("background").gameObject.SetActive(true);
                    date.transform.FindChild("background2").gameObject.SetActive(false);
                    date.transform.FindChild("background3").gameObject.SetActive(false);
                }

            }

            // Past day 7 every cell already has background2 from the loop, so day 7 is switched to
            // background3 to stand for today.
            if (PlayerData.GetMe().dayCount >= 8)
            {
                GameObject date = transform.FindChild("Center/07").gameObject;
                date.transform.FindChild("background").gameObject.SetActive(false);
                date.transform.FindChild("background2").gameObject.SetActive(false);
                date.transform.FindChild("background3").gameObject.SetActive(true);
            }
        }
        else
        {
            // Today claimed: days up to and including dayCount get background2 and the rest get
            // background, so dayCount 3 marks days 1-3.
            for (int i = 1; i <= 7; i++)
            {
                if (i <= PlayerData.GetMe().dayCount)
                {
                    GameObject date = transform.FindChild("Center/0" + i.ToString()).gameObject;
                    date.transform.FindChild("background").gameObject.SetActive(false);
                    date.transform.FindChild("background2").gameObject.SetActive(true);
                    date.transform.FindChild("background3").gameObject.SetActive(false);
                }
                else if (i > PlayerData.GetMe().dayCount)
                {
                    GameObject date = transform.FindChild("Center/0" + i.ToString()).gameObject;
                    date.transform.FindChild("background").gameObject.SetActive(true);
                    date.transform.FindChild("background2").gameObject.SetActive(false);
                    date.transform.FindChild("background3").gameObject.SetActive(false);
                }
            }

            if (PlayerData.GetMe().dayCount >= 8)
            {
                GameObject date = transform.FindChild("Center/07").gameObject;
                date.transform.FindChild("background").gameObject.SetActive(false);
                date.transform.FindChild("background2").gameObject.SetActive(true);
                date.transform.FindChild("background3").gameObject.SetActive(false);
            }
        }
    }


    

    /// <summary>
    /// Runs every frame once the data flag is set, rebuilding the countdown, the Longzhu_count
    /// label and the score label.
    /// </summary>
    void Update()
    {
        if (!GameUIManager.isLoadXml)
        {
            return;
        }


        // dateTime is parsed on every frame with the invariant culture; a string that doesn't
        // parse makes DateTime.Parse throw a FormatException, which ends this Update before any
        // label is set.
        DateTime start_date=DateTime.Parse(PlayerData.GetMe().dateTime, System.Globalization.CultureInfo.InvariantCulture);
        DateTime now = System.DateTime.Now;


        // The countdown runs to dayCount whole days after the start date: a start at 10:00 with
        // dayCount 2 gives a deadline two days later at 10:00.
        DateTime deadline = start_date.AddDays(PlayerData.GetMe().dayCount);

        TimeSpan timeSpan = deadline - now;
        // A deadline passed while the panel is open shows 00:00:00.
        if (timeSpan < TimeSpan.Zero)
        {
            timeSpan = TimeSpan.Zero;
        }

        string time_result = "";
        // Uses only Hours, Minutes and Seconds, so whole days are dropped. A span of 1 day 2 hours
        // displays as 02:mm:ss.
        if (timeSpan.Hours < 10)
        {
            // Each field is padded to two digits, so 5 h 3 min 9 s shows as 05:03:09.
            time_result = "0" + timeSpan.Hours.ToString()+":";
        }
        else
        {
            time_result = timeSpan.Hours.ToString()+":";
        }
        if (timeSpan.Minutes < 10)
        {
            time_result = time_result + "0" + timeSpan.Minutes.ToString()+":";
        }
        else
        {
            time_result = time_result + timeSpan.Minutes.ToString()+":";
        }
        if (timeSpan.Seconds < 10)
        {
            time_result = time_result + "0" + timeSpan.Seconds.ToString();
        }
        else
        {
            time_result = time_result + timeSpan.Seconds.ToString();
        }

        this.time.text = time_result;


        // Once the bonus is taken (isLongzhuAward 1) the label holds at 7/7; before that the raw
        // count is shown, so a count of 9 shows 9/7.
        if(PlayerData.GetMe().Longzhu_count>=7&&PlayerData.GetMe().isLongzhuAward==1)
        {
            longzhuCount.text = "7/7";
        }
        else
        {
            longzhuCount.text = PlayerData.GetMe().Longzhu_count.ToString() + "/7";
        }
        

        score.text = PlayerData.GetMe().TotleScore.ToString("#,##0"); 
         
        

    }

    /// <summary>
    /// Acts only while today is unclaimed: it shows today's reward, which is day 7's amount once
    /// dayCount passes 7, and offers the claim Button.
    /// </summary>
    private void DayButton(GameObject obj)
    {
        Debug.Log("***********");
        if (PlayerData.GetMe().AwardDay != PlayerData.GetMe().dayCount)
        {
            complied.SetActive(true);
            if (PlayerData.GetMe().dayCount > 7)
            {
                complied.transform.FindChild("Score").GetComponent<UILabel>().text = GameChallengeManager.GetMe().directory_item["7"].day_item_number.ToString();
            }
            else
            {
                complied.transform.FindChild("Score").GetComponent<UILabel>().text = GameChallengeManager.GetMe().directory_item[PlayerData.GetMe().dayCount.ToString()].day_item_number.ToString();
            }
           
            // Shows dayCount as it is, so day 9 displays 9 while the reward shown is day 7's.
            complied.transform.FindChild("date").GetComponent<UILabel>().text = PlayerData.GetMe().dayCount.ToString();

            complied.transform.FindChild("ReturnButton").gameObject.SetActive(false);
            complied.transform.FindChild("Button").gameObject.SetActive(true);
        }
    }

    private void GetScoreButton()
    {
        // Checking AwardDay makes a repeated tap pay nothing, because a successful claim sets
        // AwardDay to dayCount below.
        if (PlayerData.GetMe().AwardDay != PlayerData.GetMe().dayCount)
        {

            // Days 1-7 pay their own entry; each later day pays day 7's entry again.
            if(PlayerData.GetMe().dayCount<=7)
            {
                PlayerData.GetMe().TotleScore += GameChallengeManager.GetMe().directory_item[PlayerData.GetMe().dayCount.ToString()].day_item_number;
            }
            else
            {
                PlayerData.GetMe().TotleScore += GameChallengeManager.GetMe().directory_item["7"].day_item_number;
            }
            
            // From day 7 on, the claim also adds a capsule and opens the capsule panel, as closing
            // the dialog does.
            if(PlayerData.GetMe().dayCount>=7)
            {
                // isBigCapsule makes the next OpenBox give 3 to 5 of the drawn item and leave the
                // JIAONANG count unchanged, so the one added here is kept.
                GameAttribute.GetMe().isBigCapsule = true;
                PlayerData.GetMe().AddItemToPlayerData(ITEMID.JIAONANG, 1);
                GameUIManager.openBoxPanel.SetActive(true);
                GameUIManager.openBoxPanel.transform.FindChild("OpenPanel").gameObject.SetActive(true);
                GameUIManager.openBoxPanel.transform.FindChild("OpenItemPanel").gameObject.SetActive(false);
            }

            PlayerData.GetMe().IsAwardItem = false;
            // Marks today as claimed; the repaint and the save that follow see AwardDay equal to
            // dayCount, so updataItem takes its claimed branch.
            PlayerData.GetMe().AwardDay = PlayerData.GetMe().dayCount;

            updataItem();

            PlayerData.GetMe().SaveMe.SavePlayerData();

            // Swaps the claim Button for ReturnButton and leaves the dialog open.
            complied.transform.FindChild("ReturnButton").gameObject.SetActive(true);
            complied.transform.FindChild("Button").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Pays the same claim as GetScoreButton, but closes the dialog instead of swapping its
    /// buttons.
    /// </summary>
    private void GetScoreCloseButton()
    {
        if (PlayerData.GetMe().AwardDay != PlayerData.GetMe().dayCount)
        {


            if (PlayerData.GetMe().dayCount <= 7)
            {
                PlayerData.GetMe().TotleScore += GameChallengeManager.GetMe().directory_item[PlayerData.GetMe().dayCount.ToString()].day_item_number;
            }
            else
            {
                PlayerData.GetMe().TotleScore += GameChallengeManager.GetMe().directory_item["7"].day_item_number;
            }

            // As in GetScoreButton, day 7 and later also adds a JIAONANG and opens the capsule
            // panel with isBigCapsule set.
            if(PlayerData.GetMe().dayCount>=7)
            {
                GameAttribute.GetMe().isBigCapsule = true;
                PlayerData.GetMe().AddItemToPlayerData(ITEMID.JIAONANG, 1);
                GameUIManager.openBoxPanel.SetActive(true);
                GameUIManager.openBoxPanel.transform.FindChild("OpenPanel").gameObject.SetActive(true);
                GameUIManager.openBoxPanel.transform.FindChild("OpenItemPanel").gameObject.SetActive(false);
            }

            PlayerData.GetMe().IsAwardItem = false;
            PlayerData.GetMe().AwardDay = PlayerData.GetMe().dayCount;

            updataItem();

            PlayerData.GetMe().SaveMe.SavePlayerData();

 
        }

        // Closing happens whether or not the claim block ran, so an already-claimed day just hides
        // the dialog.
        complied.SetActive(false);
    }

    /// <summary>
    /// Pays the bonus only while isLongzhuAward is 0 and then sets it to 1, so a second tap does
    /// nothing.
    /// </summary>
    private void GetChallengeItem()
    {
        if (PlayerData.GetMe().Longzhu_count >= 7&&PlayerData.GetMe().isLongzhuAward==0)
        {
            PlayerData.GetMe().isLongzhuAward = 1;
            GameAttribute.GetMe().isBigCapsule = true;
            // The capsule panel opens on its unopened view: OpenPanel shown, OpenItemPanel hidden.
            GameUIManager.openBoxPanel.SetActive(true);
            GameUIManager.openBoxPanel.transform.FindChild("OpenPanel").gameObject.SetActive(true);
            GameUIManager.openBoxPanel.transform.FindChild("OpenItemPanel").gameObject.SetActive(false);

            TweenScale tween=GameUIManager.challengePanel.transform.FindChild("Center/Texture/challenge_item").GetComponent<TweenScale>();

            // Stops the scale tween on challenge_item once the bonus is taken.
            tween.enabled = false;
        }
    }

    /// <summary>
    /// Repaints the day cells by the same rules as Start, without reloading the reward counts or
    /// hiding the dialog; the claim handlers call it after setting AwardDay.
    /// </summary>
    private void updataItem()
    {

        if (PlayerData.GetMe().AwardDay != PlayerData.GetMe().dayCount)
        {
            for (int i = 1; i <= 7; i++)
            {
                if (i < PlayerData.GetMe().dayCount)
                {
                    GameObject date = transform.FindChild("Center/0" + i.ToString()).gameObject;
                    date.transform.FindChild("background").gameObject.SetActive(false);
                    date.transform.FindChild("background2").gameObject.SetActive(true);
                    date.transform.FindChild("background3").gameObject.SetActive(false);
                }
                else if (i == PlayerData.GetMe().dayCount)
                {
                    GameObject date = transform.FindChild("Center/0" + i.ToString()).gameObject;
                    date.transform.FindChild("background").gameObject.SetActive(false);
                    date.transform.FindChild("background2").gameObject.SetActive(false);
                    date.transform.FindChild("background3").gameObject.SetActive(true);

                }
                else if (i > PlayerData.GetMe().dayCount)
                {
                    GameObject date = transform.FindChild("Center/0" + i.ToString()).gameObject;
                    date.transform.FindChild("background").gameObject.SetActive(true);
                    date.transform.FindChild("background2").gameObject.SetActive(false);
                    date.transform.FindChild("background3").gameObject.SetActive(false);

                }
            }

            if (PlayerData.GetMe().dayCount >= 8)
            {
                GameObject date = transform.FindChild("Center/07").gameObject;
                date.transform.FindChild("background").gameObject.SetActive(false);
                date.transform.FindChild("background2").gameObject.SetActive(false);
                date.transform.FindChild("background3").gameObject.SetActive(true);
            }
        }
        else
        {
            for (int i = 1; i <= 7; i++)
            {
                if (i <= PlayerData.GetMe().dayCount)
                {
                    GameObject date = transform.FindChild("Center/0" + i.ToString()).gameObject;
                    date.transform.FindChild("background").gameObject.SetActive(false);
                    date.transform.FindChild("background2").gameObject.SetActive(true);
                    date.transform.FindChild("background3").gameObject.SetActive(false);

                }
                else if (i > PlayerData.GetMe().dayCount)
                {
                    GameObject date = transform.FindChild("Center/0" + i.ToString()).gameObject;
                    date.transform.FindChild("background").gameObject.SetActive(true);
                    date.transform.FindChild("background2").gameObject.SetActive(false);
                    date.transform.FindChild("background3").gameObject.SetActive(false);

                }
            }

            if (PlayerData.GetMe().dayCount >= 8)
            {
                GameObject date = transform.FindChild("Center/07").gameObject;
                date.transform.FindChild("background").gameObject.SetActive(false);
                date.transform.FindChild("background2").gameObject.SetActive(true);
                date.transform.FindChild("background3").gameObject.SetActive(false);
            }
        }
    }
}
