/*
 * Handles the daily sign-in claim button. Start finds the button by its scene path and enables
 * claiming only when fewer than seven days are claimed and either nothing has been claimed yet or
 * a new day has started. A click stores the current time as the last sign-in and opens an
 * AwardPanel for that day's reward. On accept it advances the count, locks the button, rebuilds
 * the grid and shows a confirm panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SingInbutScript : MonoBehaviour
{
    /// <summary>
    /// 获取每天签到奖励
    /// </summary>
    private Button getSinginAward;
    /// <summary>
    /// 签到天数
    /// </summary>
    private int singinNumber;
    /// <summary>
    /// 生成签到脚本
    /// </summary>
    public CreatSingInScript creatSingInScript;
    // Start is called before the first frame update
    void Start()
    {
        getSinginAward = GameObject.Find("SinginCanvas(Clone)/SinginBGImage/GetSingINAwardBUT").GetComponent<Button>();
        getSinginAward.onClick.AddListener(SinginButton);
        singinNumber = SingManagerScript.SingInNumber;
        //如果可以签到那么隐藏已签到标记
        if (singinNumber == 0 || SingManagerScript.WeatherSinginDay())
        {
            //如果没有签到完成那么显示按钮
            if (SingManagerScript.SingInNumber < 7)
            {
                transform.Find("Image").gameObject.SetActive(false);
                // Returning here leaves the button enabled with the claimed mark hidden; every
                // other case falls through and disables the button.
                return;
            }
        }
        getSinginAward.enabled = false;
    }

    private void SinginButton()
    {
        // The sign-in time is saved when the button is clicked, before the reward is accepted.
        SingManagerScript.LastSingInTime = WEBTimeManagerScript.CurrentTime;
        Debug.Log("领取");
        Debug.Log(singinNumber.ToString() + "-=------------" + GameManager.SingInAward[singinNumber].ToString());

        //获取奖励面板
        AwardPanelData awardPanelData = new AwardPanelData();
        awardPanelData.getEnmu = GetEnmu.Common;
        // The reward index is the stored count: with 2 days claimed, entry 2 (day 3) is offered
        // and the count then becomes 3.
        awardPanelData.hbMoney = GameManager.SingInAward[SingManagerScript.SingInNumber];
        awardPanelData.AdCommonFront = () =>
        {
            UnityDoDesSingle<StatisticsManager>.Get.SetEventId(StatisticsConfig.EventId.DailyCheckinVideo);
        };
        awardPanelData.GetAction = hb =>
        {


            SingManagerScript.SingInNumber++;
            transform.Find("Image").gameObject.SetActive(true);
            //设置按钮不可用
            getSinginAward.enabled = false;
            //更新物体ID
            creatSingInScript.CreatSinginNum();

            AwardPanelData awardPanelData = new AwardPanelData();
            awardPanelData.hbMoney = hb;
            awardPanelData.getEnmu = GetEnmu.Confirm;
            awardPanelData.GetAction = (int a) =>
            {
            };

            awardPanelData.isOpenTian = false;
            UnityDoDesSingle<UIManager>.Get.OpenUI<AwardPanel>(awardPanelData);
        };
        UnityDoDesSingle<UIManager>.Get.OpenUI<AwardPanel>(awardPanelData);
    }
}
