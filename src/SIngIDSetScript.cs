/*
 * Draws one cell of the seven-day sign-in grid from its ID and the stored sign-in count. Start
 * reads SingManagerScript.SingInNumber once and calls SinginShow. SinginShow highlights the next
 * day to claim, sets the day label and the reward text from GameManager.SingInAward, and shows the
 * completion mark on days already claimed. When a full cycle is done and a new day has started, it
 * also rewrites the stored count.
 */
using UnityEngine;
using UnityEngine.UI;

public class SIngIDSetScript : MonoBehaviour
{   /// <summary>
    /// 最大签到日
    /// </summary>
    private int maxSinginDay = 7;
    /// <summary>
    /// 显示第几天签到
    /// </summary>
    public Text showDayNum;
    /// <summary>
    /// 显示领取奖励
    /// </summary>
    public Text award;
    /// <summary>
    /// 黄色的背景
    /// </summary>
    public Sprite yellowBG;
    /// <summary>
    /// 绿色的背景
    /// </summary>
    public Sprite greenBG;
    /// <summary>
    /// 第七天的绿色背景
    /// </summary>
    public Sprite sevenGreenBG;
    /// <summary>
    /// 灰色的按钮
    /// </summary>
    private Image huiGetSinginButton;
    /// <summary>
    /// 完成签到
    /// </summary>
    private Transform accomplishASingIn;
    /// <summary>
    /// 物体ID
    /// </summary>
    public int ID { get; set; }
    /// <summary>
    /// 是否重复签到
    /// </summary>
    private bool weatherRepetition;
    /// <summary>
    /// 签到天数
    /// </summary>
    private int singinNumber;
    // Start is called before the first frame update
    void Start()
    {
        // The count is copied once here. Later changes, including the reset inside SinginShow, do
        // not affect this cell until it is recreated.
        singinNumber = SingManagerScript.SingInNumber;      
        accomplishASingIn = transform.Find("RedBackground/AccomplishSinginImage");
        // weatherRepetition is never assigned in this class, so repeat is false here.
        SinginShow(weatherRepetition, maxSinginDay);
    }

    /// <summary>
    /// 每个显示物体的显示，
    /// singinDay为是否重复签到
    /// daynum为每一天数和最大天数做判断如果大于最大天数那么执行从新初始化物体
    /// </summary>
    /// <param name="repeat"></param>
    /// <param name="daynum"></param>
    private void SinginShow(bool repeat, int daynum)
    {
        // With nothing claimed yet, day 1 is highlighted without any date check.
        if (singinNumber == 0)
        {
            if (ID == singinNumber + 1)
            {
                transform.GetComponent<Image>().sprite = greenBG;
            }
        }
        else
        {
            // Only after a new day has started: a finished cycle (count at or above daynum)
            // rewrites the stored count to daynum+1, which is 8, when repeat is false, or to 0
            // when it is true. The local copy keeps the old value for this draw.
            if (SingManagerScript.WeatherSinginDay())
            {
                // 如果可以重复签到或者次数小于最大天数那么不进行初始化
                if (singinNumber >= daynum)
                {
                    if (!repeat)
                    {
                        SingManagerScript.SingInNumber = daynum + 1;
                    }
                    else
                    {
                        SingManagerScript.SingInNumber = 0;
                    }
                }
                // The next day to claim is count+1, so count 3 highlights ID 4; day 7 gets its own
                // green sprite.
                if (ID == singinNumber+1)
                {
                    if (ID==maxSinginDay)
                    {
                        transform.GetComponent<Image>().sprite = sevenGreenBG;
                    }
                    else
                    {
                        transform.GetComponent<Image>().sprite = greenBG;
                    }
                  
                }
            }
           
        }
      
        // The cases differ only in their label. The reward text reads SingInAward[ID-1], and days
        // with an ID at or below the count get the completion mark, so count 3 marks IDs 1 to 3.
        // IDs outside 1 to 7 are left as they are.
        switch (ID)
        {
            case 1:
                showDayNum.text = "第一天";
                award.text = GameManager.SingInAward[ID - 1].ToString();
                if (ID <= singinNumber)
                {
                    accomplishASingIn.gameObject.SetActive(true);
                }
                break;
            case 2:
                showDayNum.text = "第二天";
                award.text = GameManager.SingInAward[ID - 1].ToString();
                if (ID <= singinNumber)
                {
                    accomplishASingIn.gameObject.SetActive(true);
                }
                break;
            case 3:
                showDayNum.text = "第三天";
                award.text = GameManager.SingInAward[ID - 1].ToString();
                if (ID <= singinNumber)
                {
                    accomplishASingIn.gameObject.SetActive(true);
                }
                break;
            case 4:
                showDayNum.text = "第四天";
                award.text = GameManager.SingInAward[ID - 1].ToString();
                if (ID <= singinNumber)
                {
                    accomplishASingIn.gameObject.SetActive(true);
                }
                break;
            case 5:
                showDayNum.text = "第五天";
                award.text = GameManager.SingInAward[ID - 1].ToString();
                if (ID <= singinNumber)
                {
                    accomplishASingIn.gameObject.SetActive(true);
                }
                break;
            case 6:
                showDayNum.text = "第六天";
                award.text = GameManager.SingInAward[ID - 1].ToString();
                if (ID <= singinNumber)
                {
                    accomplishASingIn.gameObject.SetActive(true);
                }
                break;
            case 7:
                showDayNum.text = "第七天";
                award.text = GameManager.SingInAward[ID - 1].ToString();
                if (ID <= singinNumber)
                {
                    accomplishASingIn.gameObject.SetActive(true);
                }
                break;
            default:
                break;
        }
    }
}
