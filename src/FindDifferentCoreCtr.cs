/*
 * Runs one level of the find-the-differences game and its hint button. StartGame spawns the level
 * prefab, reads its WinNum and prepares one toggle per difference. Each True call ticks the next
 * toggle, and once all are found GoWin advances and saves progress and starts settlement. Hints
 * use a stored count that defaults to 5, then rewarded ads, and RefView swaps the button art to
 * match. Ins holds the last instance to run Awake.
 */
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class FindDifferentCoreCtr : MonoBehaviour
{
    public LevlesDataConfig levlesDataConfig;
    public static FindDifferentCoreCtr Ins;
    // 胜利特效。
    private GameObject texiao;
    public Button Tooltip;
    public Sprite guanggao;
    public Sprite moren;
    public GameObject winConditionTooltipGrid;
    /// <summary>
    /// 提示机会。
    /// </summary>
    private int haveTooltip = 0;
    /// <summary>
    /// Number of differences in the current level, read from its Testssss component; it caps both
    /// hints and correct finds.
    /// </summary>
    private int winnum;
    private Transform winConditionTooltipParent;
    
    void Awake()
    {
    
        Ins = this;
    }

    /// <summary>
    /// Levels cleared, kept in PlayerPrefs so the count survives restarts; GoWin adds one per win.
    /// </summary>
    public int DayCustomsClearance
    {
        get { return PlayerPrefs.GetInt("DayCustomsClearance", 0); } 
        set { PlayerPrefs.SetInt("DayCustomsClearance", value); }
    }

    // Start is called before the first frame update
    void Start()
    {
        texiao = transform.parent.Find("texiao").gameObject;
        Tooltip.onClick.AddListener(() =>
        {
            if (GameManager.Ins.IsSettlement)
            {
                global::Tooltip.ShowTooltip("请等待结算本关");
                return;
            }

            // The per-level hint cap counts free hints and ad hints together.
            if (haveTooltip>=winnum)
            {
                global::Tooltip.ShowTooltip("已到本关可提示上限！");
                return;
            }

            var tooltipNum=PlayerPrefs.GetInt("提示次数", 5);
            if (tooltipNum>0)
            {
                GetComponentInChildren<Testssss>().Tooltip();
                tooltipNum--;
                PlayerPrefs.SetInt("提示次数",tooltipNum);
                RefView();
                UnityDoDesSingle<StatisticsManager>.Get.SendEvent(StatisticsConfig.EventId.PromptVideo);
            }
            else
            {
                UnityDoDesSingle<AdManager>.Get.ShowRewardAd(()=>
                {
                    GetComponentInChildren<Testssss>().Tooltip();
                    haveTooltip++;
                }, false);
                // Returning here skips the shared increment below, because the ad callback
                // increments haveTooltip itself when the reward is granted.
                return;
            }

            haveTooltip++;

        });

    }

    private void OnEnable()
    {
        RefView();
    }

    public void RefView()
    {

        // With hints left, the default sprite and an "X" count label are shown; otherwise the
        // label is hidden and the ad sprite is shown. SetNativeSize resizes the button after each
        // swap.
        if (PlayerPrefs.GetInt("提示次数", 5) > 0)
        {
            Tooltip.GetComponent<Image>().sprite = moren;
            Tooltip.GetComponent<Image>().SetNativeSize();
            Tooltip.GetComponentInChildren<Text>(true).gameObject.SetActive(true);
            Tooltip.GetComponentInChildren<Text>().text = "X" + PlayerPrefs.GetInt("提示次数", 5).ToString();
        }
        else
        {
            Tooltip.GetComponentInChildren<Text>(true).gameObject.SetActive(false);
            Tooltip.GetComponent<Image>().sprite = guanggao;
            Tooltip.GetComponent<Image>().SetNativeSize();
        }

    }

    public void StartGame()
    {
        if (transform.childCount>0)
        {
            Destroy(transform.GetChild(0).gameObject);
        }
        
        texiao = transform.parent.Find("texiao").gameObject;
        texiao.SetActive(false);
        winConditionTooltipParent = transform.parent.Find("winConditionTooltipParent");
        // 创建一个关卡出来。
        var levelIndex = UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade - 1 >= levlesDataConfig.Levels.Count
            ? Random.Range(0, levlesDataConfig.Levels.Count)
            : UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade - 1;
        // The level index above is LevelGrade-1 while that is inside the config. Past the end a
        // random level is used: with 20 levels and LevelGrade 25, index 24 is out of range, so
        // Random.Range(0, 20) picks 0 to 19.
        haveTooltip = 0;
        GameObject obj = Instantiate(levlesDataConfig.Levels[levelIndex], transform);

        // 移动到正确的位置。
        obj.transform.localPosition = new Vector3(-21, 84.4f,0);

        
        // 最多创建的item数量。
        winnum = obj.GetComponent<Testssss>().WinNum;
        // 创建足够的item。
        for (int i = 1; i <= winnum; i++)
        {
            Transform tran;
            try
            {
                // Existing toggles are reused. When the parent has fewer than i children, GetChild
                // throws and the catch creates a new toggle.
                tran = winConditionTooltipParent.GetChild(i-1);
            }
            catch (System.Exception e)
            {
                tran= Instantiate(winConditionTooltipGrid, winConditionTooltipParent).transform;
                System.Console.WriteLine(e);
            }
            tran.gameObject.SetActive(true);
            tran.GetComponent<Toggle>().isOn = false;
        }
        // 多余item全隐藏。
        for (int i = winnum; i < winConditionTooltipParent.childCount; i++)
        {
            winConditionTooltipParent.GetChild(i).gameObject.SetActive(false);
        }
        trueNum = 0;
    }
    

    private int trueNum = 0;

    public void True()
    {
        trueNum++;
        // Toggles tick in order, not by which difference was found; the second find ticks child 1.
        winConditionTooltipParent.GetChild(trueNum-1).GetComponent<Toggle>().isOn = true;
        if (trueNum>=winnum)
        {
            GoWin();
        }
        
    }

    public void GoWin()
    {
        UnityDoDesSingle<StatisticsManager>.Get.FinishLevel(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade);
        UnityDoDesSingle<GameDataManager>.Get.AddLevelGrade();
        UnityDoDesSingle<GameDataManager>.Get.GameDataModel.PassLevelNum++;
        JsonTool.Save(UnityDoDesSingle<GameDataManager>.Get.GameDataModel);
        texiao.SetActive(true);
        // 开始胜利。
        StartCoroutine(GameManager.Ins.GoSettlement(0,true, 1.5f));
        // This start-level event is sent after AddLevelGrade, so it reports the next level.
        StartCoroutine(Tool.DelayedAction(() =>
        {
            UnityDoDesSingle<StatisticsManager>.Get.StartLevel(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade);
        }, 0.5f));
        DayCustomsClearance += 1;
    }
}
