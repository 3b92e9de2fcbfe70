/*
 * Runs a spin-the-wheel draw with a count of remaining spins stored in PlayerPrefs, starting at
 * 10. Each press picks a prize by the current count, spins the pointer to the prize's angle and,
 * on completion, adds its red-packet amount and opens the award panel. Counts 8, 5 and 2 require a
 * rewarded ad first, and within 1 to 10 they are the only counts that pay red packets. A static
 * flag marks a spin in progress, which blocks both new spins and the static Close.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Collections.Generic;

/// <summary>
/// One wheel slot: draw weight, pointer angle in degrees, and gold and red-packet amounts.
/// </summary>
public class AwardConfig
{
    public float probability;//概率
    public float angle;//角度
    public int glod;//数额
    public int hb;//数额
    /// <summary>
    /// Passed to AwardPanel as its Tooltip; GetAward sets 1 on no-prize spins.
    /// </summary>
    public int tooltip;
}

public class LuckyTruntableControllerScript : MonoBehaviour
{
    Button starLuckyTruntable_but;
    Transform luckyPointer;//指针
    public Text tootip;
    Text showLuckyDrow_Text;
    /// <summary>
    /// Spins left, stored under the LuckyDrow key; defaults to 10 when the key is missing.
    /// </summary>
    private int getNum
    {
        get { return PlayerPrefs.GetInt("LuckyDrow", 10); }
        set { PlayerPrefs.SetInt("LuckyDrow", value); }
    }
    /// <summary>
    /// Weighted table used only by GetResult, for counts outside 1 to 10.
    /// </summary>
    List<AwardConfig> awardConfigs;
    List<AwardConfig> newawardConfigs = new List<AwardConfig>()
    {
    new AwardConfig(),
    new AwardConfig(),
    new AwardConfig(),
    new AwardConfig()
    };
    /// <summary>
    /// Red-packet prizes for counts 2, 5 and 8 (indices 0, 1, 2), at 70, 80 and 100 times the coin
    /// factor; the factor is read when the component is created and again in RefreshAward.
    /// </summary>
    List<AwardConfig> newHbawardConfigs = new List<AwardConfig>()
    {
        
        new AwardConfig() {hb=(int)(70*GameManager.GetCoinFactor()),angle=45},
        new AwardConfig() {hb=(int)(80*GameManager.GetCoinFactor()),angle=360-135},
        new AwardConfig() {hb=(int)(100*GameManager.GetCoinFactor()),angle=360- 45 }
    };
    public List<Text> newawardConfigs_text;
    public List<Text> newHbawardConfigs_text;
    private void Awake()
    {
        awardConfigs = new List<AwardConfig>(){
            new AwardConfig() { probability = 10, angle = 40, glod=200},
            new AwardConfig() { probability = 20, angle = 40, hb=200 },
            new AwardConfig() { probability = 30, angle = 40, hb=200 }
        };
        // Seeds the count on first launch.
        if (!PlayerPrefs.HasKey("LuckyDrow"))
        {
            PlayerPrefs.SetInt("LuckyDrow", 10);
        }
        showLuckyDrow_Text = transform.Find("TruntableNumText").GetComponent<Text>();
        starLuckyTruntable_but = transform.Find("StarBagTruntableButton").GetComponent<Button>();

        ShowLuckyDrowNum();
        luckyPointer = transform.Find("PrizeBGImage");
        starLuckyTruntable_but.onClick.AddListener(BeganToDraw);
    }
    public AwardConfig GetResult()
    {
        // Random.Range with ints excludes 100, so the draw is 0 to 99. With weights 10, 20 and 30,
        // a draw of 0–10 picks the first entry, 11–30 the second and 31–60 the third, while 61–99
        // matches none and returns null.
        int index = UnityEngine.Random.Range(0, 100);
        float cumulativeProbability = 0f;
        for (int i = 0; i < awardConfigs.Count; i++)
        {
            cumulativeProbability += awardConfigs[i].probability;
            if (index <=  cumulativeProbability)
            {
                return awardConfigs[i];
            }
        }
        return null;
    }
    void BeganToDraw()
    {
        if (getNum <= 0)
        {
            Tooltip.ShowTooltip("今日次数已用完");
            return;
        }
        // These counts need a rewarded ad; the spin runs inside the ad callback.
        if (getNum == 8 || getNum == 5 || getNum == 2)
        {
            // weatherCurrentRun blocks a new spin until the previous one finishes.
            if (!weatherCurrentRun)
            {
                UnityDoDesSingle<StatisticsManager>.Get.SetEventId(StatisticsConfig.EventId.LuckyDrawVideo);
                UnityDoDesSingle<AdManager>.Get.ShowRewardAd(() => {
                    UnityDoDesSingle<TaskManager>.Get.RefreshTask(new TaskArgs() { sign = "turntable", amount = 1 });
                    // Resetting to zero first makes the tween end exactly at the prize angle.
                    luckyPointer.rotation = Quaternion.Euler(Vector3.zero);
                    // The prize is chosen from the count before it is decremented, so the first
                    // spin uses count 10.
                    _prize = GetAward(getNum);
                    PointerRotationIE(_prize);
                    getNum--;
                    PlayerPrefs.SetInt("LuckyDrow", getNum);
                    weatherCurrentRun = true;
                }, false);
            }
        }
        else 
        {
            if (!weatherCurrentRun)
            {
                UnityDoDesSingle<TaskManager>.Get.RefreshTask(new TaskArgs() { sign = "turntable", amount = 1 });
                luckyPointer.rotation = Quaternion.Euler(Vector3.zero);;
                _prize = GetAward(getNum);
                PointerRotationIE(_prize);
                getNum--;
                PlayerPrefs.SetInt("LuckyDrow", getNum);
                weatherCurrentRun = true;
            }
        }
    }
    float awardBasics;
    /// <summary>
    /// Rebuilds the red-packet prizes with the current coin factor and writes them to
    /// newHbawardConfigs_text, which needs at least three entries in the same order.
    /// </summary>
    public void RefreshAward()
    {
        awardBasics = GameManager.Ins.GoldFormula(GameManager.Ins.LevelNumValueFormula(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade)) * 0.1f;
        newHbawardConfigs = new List<AwardConfig>()
        {
            new AwardConfig() {hb=(int)(70*GameManager.GetCoinFactor()),angle=45},
            new AwardConfig() {hb=(int)(80*GameManager.GetCoinFactor()),angle=360-135},
            new AwardConfig() {hb=(int)(100*GameManager.GetCoinFactor()),angle=360- 45 }
        };
        for (int i = 0; i < newHbawardConfigs.Count; i++)
        {
            newHbawardConfigs_text[i].text = string.Format("{0}", newHbawardConfigs[i].hb);
        }
    }

    private void OnEnable()
    {
        ShowLuckyDrowNum();
    }
    AwardConfig _prize;
    /// <summary>
    /// Fixed schedule by remaining count: 8, 5 and 2 return the 100, 80 and 70 red-packet prizes;
    /// other counts from 1 to 10 return a no-prize result at 270 degrees with tooltip 1; any other
    /// count falls back to GetResult.
    /// </summary>
    AwardConfig GetAward(int index)
    {
        switch (index)
        {
            case 8:
                return newHbawardConfigs[2];
            case 10:
            case 9:
            case 7:
            case 6:
            case 4:
            case 3:
            case 1:
                return new AwardConfig() { tooltip = 1,angle=270 };
            case 2:
                return newHbawardConfigs[0];
            case 5:
                return newHbawardConfigs[1];
            default:
                return GetResult();
        }
    }
    void PointerRotationIE(AwardConfig _prize)
    {
        // Targets 1440 plus the prize angle over 3 s, so with FastBeyond360 the pointer makes four
        // full turns before stopping; for angle 225 it rotates to 1665 degrees.
        luckyPointer.DORotate(new Vector3(0, 0, 1440 + _prize.angle), 3, RotateMode.FastBeyond360).OnComplete(() =>
        {
            // Clearing the flag at the end of the tween is what re-enables spinning and Close.
            weatherCurrentRun = false;
            UnityDoDesSingle<GameDataManager>.Get.AddHb(_prize.hb);
            UnityDoDesSingle<UIManager>.Get.OpenUI<AwardPanel>(new AwardPanelData() { hbMoney = _prize.hb, Gold = _prize.glod, Tooltip = _prize.tooltip, getEnmu = GetEnmu.Confirm,isOpenTian=false }, UILevel.Default);
            Debug.Log(_prize.hb + "红包---------金币" + _prize.glod);
            ShowLuckyDrowNum();
        });
    }

    void ShowLuckyDrowNum()
    {
        showLuckyDrow_Text.text = "剩余次数:"+getNum.ToString();
        // Counts 2, 5 and 8 show the ad-gated button sprite (sprites[1]) and the tip, so sprites
        // needs at least two entries.
        switch (getNum)
        {
            case 2:
            case 5:
            case 8:
                starLuckyTruntable_but.GetComponent<Image>().sprite = sprites[1];tootip.gameObject.SetActive(true);
                break;
            default:
                starLuckyTruntable_but.GetComponent<Image>().sprite = sprites[0];tootip.gameObject.SetActive(false);
                break;
        }
        // With no spins left, the home screen's hongdian1 marker is hidden.
        if (getNum <= 0)
        {
            UnityDoDesSingle<UIManager>.Get.GetPanel<HomeMainPlane>().hongdian1.SetActive(false);
        }
    }
    public Sprite[] sprites;
    /// <summary>
    /// Hides the turntable canvas and returns true, unless a spin is in progress, in which case it
    /// shows a wait tip and returns false.
    /// </summary>
    public static bool Close()
    {
        if (!weatherCurrentRun)
        {

            UnityDoDesSingle<UIManager>.Get.HideUI<LuckTurntableCanvas>();
            return true;
        }
        else {
            Tooltip.ShowTooltip("请等待结算完毕。");
            return false;
        }
    
    }
    /// <summary>
    /// Static, so one flag covers every instance and can be read from the static Close.
    /// </summary>
    static bool weatherCurrentRun;
}
