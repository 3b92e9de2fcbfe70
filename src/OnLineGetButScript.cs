/*
 * Drives the online-time reward button and its four reward items. Start wires the sibling
 * GetAwardOnLineBUT button and builds items with IDs 1 to 4. Every frame the button is locked,
 * then unlocked only if some item's time threshold is met and its ID exceeds the stored claim
 * count. A claim opens an AwardPanel for the amount at that claim count. On accept it shows a
 * confirm panel, raises the count and rebuilds the items.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OnLineGetButScript : MonoBehaviour
{
    /// <summary>
    /// 领取奖励数量面板
    /// </summary>
    private List<GameObject> showAward;
    /// <summary>
    /// 领取按钮
    /// </summary>
    private Transform getAwardBut;

    public OnLineGetButScript onLineGetButScript;

    void Start()
    {
        getAwardBut = transform.parent.Find("GetAwardOnLineBUT");
        getAwardBut.GetComponent<Button>().onClick.AddListener(GetAwardBut);
        CreatShowAwardUI();
    }

    private bool TEMP = true;

    private void GetAwardBut()
    {
        Debug.Log("领取" + GameManager.OnlineRewards[PlayerPrefs.GetInt("OnLineAwardNumber")].ToString());
        Debug.Log("领取" + PlayerPrefs.GetInt("OnLineAwardNumber").ToString());
        // 获取奖励面板
        AwardPanelData awardPanelData = new AwardPanelData();
        awardPanelData.getEnmu = GetEnmu.Common;
        // The amount is indexed by the number of claims so far, so after one claim entry 1 is
        // offered.
        awardPanelData.hbMoney = GameManager.OnlineRewards[OnLineTimeManagerScript.OnLineGetAwardCount];
        awardPanelData.AdCommonFront = () =>
        {
            UnityDoDesSingle<StatisticsManager>.Get.SetEventId(StatisticsConfig.EventId.CheckinOnlineVideo);
        };
        awardPanelData.GetAction = hb =>
        {       
            AwardPanelData awardPanelData = new AwardPanelData();
            awardPanelData.hbMoney = hb;
            awardPanelData.getEnmu = GetEnmu.Confirm;
            awardPanelData.GetAction = (int a) => 
            {
            };

            awardPanelData.isOpenTian = false;
            UnityDoDesSingle<UIManager>.Get.OpenUI<AwardPanel>(awardPanelData);
            // The claim count rises only when GetAction runs, and the items are rebuilt after it.
            OnLineTimeManagerScript.OnLineGetAwardCount++;
            CreatShowAwardUI();
        };
        UnityDoDesSingle<UIManager>.Get.OpenUI<AwardPanel>(awardPanelData);


    }


    void Update()
    {
        ButtonWeatherShow();
    }
    /// <summary>
    /// 创建侧边奖励数量面板
    /// </summary>
    public void CreatShowAwardUI()
    {
        // Old items are destroyed and the list cleared before four new ones are made, so repeated
        // calls do not stack items.
        if (showAward!=null)
        {
            for (int i = 0; i < showAward.Count; i++)
            {
                Destroy(showAward[i]);
            }
            showAward.Clear();
        }
        if (showAward==null)
        {
            showAward = new List<GameObject>();
        }
      
        for (int i = 0; i < 4; i++)
        {     
            //实例化
            GameObject getOnLineAward= Instantiate(Resources.Load<GameObject>("UI/SingInUI/GetOnLineAward"), transform);
            showAward.Add(getOnLineAward);
            getOnLineAward.GetComponent<IDOnLineAwardScript>().ID = i + 1;
        }


    }
    private void ButtonWeatherShow()
    {
        //如果不满足条件按钮锁住
        getAwardBut.GetComponent<Button>().enabled = false;
        getAwardBut.Find("BG").gameObject.SetActive(true);
        // Scanning from the highest ID down, the first item that is both reached and unclaimed
        // unlocks the button: with one claim and item 2's threshold reached, item 2 qualifies
        // because 2 > 1. If no item qualifies, the button stays disabled with its BG overlay
        // shown.
        for (int i = showAward.Count - 1; i >= 0; i--)
        {
            IDOnLineAwardScript iDOnLineAwardScript = showAward[i].GetComponent<IDOnLineAwardScript>();
            if (iDOnLineAwardScript.OnlineTimeLenght <= WEBTimeManagerScript.CurrentOnLineTime)
            {
                Debug.Log("在线奖励--如果自身的领取奖励时间小于等于在线时长那么表示这个奖励可以领取--- " + iDOnLineAwardScript.OnlineTimeLenght.ToString() + "-------" + WEBTimeManagerScript.CurrentOnLineTime.ToString());
                if (iDOnLineAwardScript.ID > OnLineTimeManagerScript.OnLineGetAwardCount)
                {
                    Debug.Log("在线奖励--id 大于领取次数,表示有可以领取的奖励--" + iDOnLineAwardScript.ID.ToString() + "-------" + OnLineTimeManagerScript.OnLineGetAwardCount.ToString());
                    getAwardBut.GetComponent<Button>().enabled = true;
                    getAwardBut.Find("BG").gameObject.SetActive(false);
                    break;
                }
            }
        }
    }
}
