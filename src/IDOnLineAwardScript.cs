/*
 * Shows one online-time reward tier, picked by ID 1 to 4: its required time, its reward amount and
 * a claimed mark. ID must be assigned before Start, which reads it once; other IDs leave the
 * labels untouched.
 */
using UnityEngine;
using UnityEngine.UI;
public class IDOnLineAwardScript : MonoBehaviour
{
    public int ID { get; set; } 
    int onlineTimeLenght = 0;
    /// <summary>
    /// Lazily maps ID to required online seconds: 1→120, 2→600, 3→1200, 4→1800, matching the 2, 10,
    /// 20 and 30 minute labels. Unknown IDs stay 0 and are re-checked on every read.
    /// </summary>
    public int OnlineTimeLenght { 
        get { if (onlineTimeLenght == 0) switch (ID) {
                    case 1:
                        onlineTimeLenght = 120;
                        break;
                    case 2:
                        onlineTimeLenght = 600;

                        break;
                    case 3:
                        onlineTimeLenght = 1200;
                        break;
                    case 4:
                        onlineTimeLenght = 1800;
                        break;
                    default:

                        break;
                }
            return onlineTimeLenght; } }
   Text onlineTime;
    Text awardNum;
    GameObject accomplishAward;
    // Start is called before the first frame update
    void Start()
    {

        onlineTime = transform.Find("ShowTimeText").GetComponent<Text>();
        awardNum= transform.Find("ShowRedPackgeImage/Text").GetComponent<Text>();
        accomplishAward = transform.Find("AccomplishGetImage").gameObject;
        // Tiers are treated as claimed in order: a tier shows its claimed image once
        // OnLineGetAwardCount reaches its ID. The amount comes from GameManager.OnlineRewards[ID -
        // 1].
        switch (ID) {
            case 1:
                if (ID <= OnLineTimeManagerScript.OnLineGetAwardCount) {
                    accomplishAward.SetActive(true);
                }
                onlineTime.text = "2分钟";
                awardNum.text = GameManager.OnlineRewards[0].ToString();
                break;
            case 2:
                if (ID <= OnLineTimeManagerScript.OnLineGetAwardCount) {
                    accomplishAward.SetActive(true);
                }
                onlineTime.text = "10分钟";
                awardNum.text = GameManager.OnlineRewards[1].ToString();

                break;
            case 3:
                if (ID <= OnLineTimeManagerScript.OnLineGetAwardCount) {
                    accomplishAward.SetActive(true);
                }
                onlineTime.text = "20分钟";
                awardNum.text =  GameManager.OnlineRewards[2].ToString();

                break;
            case 4:
                if (ID <= OnLineTimeManagerScript.OnLineGetAwardCount) {
                    accomplishAward.SetActive(true);
                }
                onlineTime.text = "30分钟";
                awardNum.text = GameManager.OnlineRewards[3].ToString();
                break;
        }
        
    }

}
