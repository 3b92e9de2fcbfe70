/*
 * Drives the online red-packet reward button: it shows how many claims remain today and counts
 * down to the next claim, paying out through a rewarded ad. InitRefresh resets the labels and
 * restarts the CountDown coroutine, which polls OnLineAward once a second to toggle the button and
 * the home panel's hongdian4 marker. A click plays an ad and then opens AwardPanel, whose callback
 * calls OnLineAward.Receive and InitRefresh so the countdown restarts for the next claim.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnLineAwardView : MonoBehaviour
{
    private Text countDownTime_text;
    private Text residueNum_text;

    private Button get_But;

    /// <summary>
    /// Handle of the running CountDown, so InitRefresh can stop it before starting another and only
    /// one poll loop runs at a time.
    /// </summary>
    private Coroutine downCor;
    private void Start()
    {
        GameDataManager.Get.OnlineRefView = InitRefresh;//每日刷新的回调
        countDownTime_text = transform.Find("countDownTime_text").GetComponent<Text>();
        residueNum_text =   transform.Find("residueNum_text").GetComponent<Text>();
        get_But = GetComponent<Button>();
        get_But.onClick.AddListener(() =>
        {

            if (GameManager.Ins.IsSettlement)
            {
                Tooltip.ShowTooltip("请等待结算本关");
                return;
            }

            // A click with no claims left does nothing.
            if (OnLineAward.Get.GetresidueDegree()>0)
            {

                StatisticsManager.Get.SetEventId(StatisticsConfig.EventId.HBOnlineVideo);
                AdManager.Get.ShowRewardAd(() =>
                {

                    int hbMoney;

                    // The remaining count is read again when the ad finishes: with 6 left the
                    // amount comes from OnLineMaxMoneyAward, with 5 or fewer from
                    // OnLineMinMoneyAward, truncated to int.
                    if (OnLineAward.Get.GetresidueDegree()>5)//最大
                    {
                        hbMoney = (int)GameManager.OnLineMaxMoneyAward.Range();
                    }
                    else
                    {
                        hbMoney = (int)GameManager.OnLineMinMoneyAward.Range(); 
                    }

                    UIManager.Get.OpenUI<AwardPanel>(new AwardPanelData() { hbMoney = hbMoney, getEnmu = GetEnmu.Direct ,GetAction = hb => {

                        // Runs when the Direct panel hands back its amount: a Confirm panel shows
                        // it, the claim is recorded and the view is reset.
                        UIManager.Get.OpenUI<AwardPanel>(new AwardPanelData() { hbMoney = hb, getEnmu = GetEnmu.Confirm ,GetAction = a =>{} , isOpenTian=false});//打开下一个面板

                        OnLineAward.Get.Receive();

                        InitRefresh();

                        // mainPlane is fetched on first use and cached, here and in CountDown.
                        if (mainPlane == null)
                        {
                            mainPlane = UIManager.Get.GetPanel<HomeMainPlane>();
                        }
                       mainPlane.hongdian4.SetActive(false);
                    }});

                });
            }

        });

        InitRefresh();
    }

    HomeMainPlane mainPlane;

    System.Collections.IEnumerator CountDown()
    {
        while (true)
        {
            // With no claims left the marker is cleared and the loop ends; the daily refresh
            // callback calls InitRefresh, which starts a new loop.
            if (OnLineAward.Get.GetresidueDegree() <= 0)
            {

                if (mainPlane == null)
                {
                    mainPlane = UIManager.Get.GetPanel<HomeMainPlane>();
                }
                mainPlane.hongdian4.SetActive(false);


                yield break;
            }



            // Refresh reports whether a claim is ready and outputs the seconds still to wait,
            // which only the not-ready branch displays.
            if (OnLineAward.Get.Refresh(out float res))
            {
                get_But.interactable = true;
                countDownTime_text.text = "可领取";

                if (mainPlane == null)
                {
                    mainPlane = UIManager.Get.GetPanel<HomeMainPlane>();
                }
               
                mainPlane.hongdian4.SetActive(true);

                
            }
            else
            {

                get_But.interactable = false;
                countDownTime_text.text = TimeConversion(res);

                if (mainPlane == null)
                {
                    mainPlane = UIManager.Get.GetPanel<HomeMainPlane>();
                }
                mainPlane.hongdian4.SetActive(false);
                residueNum_text.text = string.Format("今日剩余次数:{0}次", OnLineAward.Get.GetresidueDegree());
            }
            yield return new WaitForSeconds(1);
        }
    }


    /// <summary>
    /// Formats seconds as minutes:seconds with only the seconds padded, e.g. 125 gives "2:05" and
    /// 59 gives "0:59".
    /// </summary>
    string TimeConversion(float num)
    {

        return string.Format("{0}:{1}", (int)(num / 60), (num % 60).ToString("00"));

    }

    void InitRefresh()
    {

        if (OnLineAward.Get.GetresidueDegree()<=0)
        {
            countDownTime_text.text = "今日已领取完毕";
            get_But.interactable = false;
        }
        else
        {
            residueNum_text.text = string.Format("今日剩余次数:{0}次", OnLineAward.Get.GetresidueDegree());
            countDownTime_text.text = TimeConversion(OnLineAward.Get.Init());
            // The button stays disabled here even if a claim is ready; CountDown's first pass,
            // which runs as soon as it starts, enables it.
            get_But.interactable = false;
        }

        if (downCor != null)
        {
            StopCoroutine(downCor);
            downCor = null;
        }

        // Started even when nothing remains, so that first pass clears the home marker and exits
        // at once.
        downCor = StartCoroutine(CountDown());
    }
}
