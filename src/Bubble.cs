/*
 * Drives one tappable reward bubble on the home panel. On Start it picks a random reward amount,
 * which is larger when isBag is set, and places itself at a random x on either a low band or the
 * top screen edge. It then begins an endless chain of 30-second linear tweens that alternate
 * between top and bottom targets. Tapping opens the award panel, and its claim callback destroys
 * this bubble and asks BubbleManager to spawn the next one.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 气泡
/// </summary>
public class Bubble : MonoBehaviour
{
    private int HBMoney;
    private GetEnmu enmu;
  
    bool isUpOrDown;
    public bool isBag;
    Camera Camera;
    void Start()
    {
        Camera = GameObject.Find("Camera").GetComponent<Camera>();
        isUpOrDown = Random.Range(0, 2) == 0;
        float time = Random.Range(0f, 1.1f);
        // isBag bubbles draw from the max-award range and the panel multiplies by 5; others use
        // the min range and a multiplier of 1.
        HBMoney = !isBag? (int)GameManager.BubbleHBMinAward.Range():(int)GameManager.BubbleHBMaxAward.Range();
        Vector2 pos = Vector3.zero;
        if (isUpOrDown)
        {
            pos = new Vector3(Random.Range(0, Screen.width), 222, 0);
        }
        else
        {
            pos = new Vector3(Random.Range(0, Screen.width), Screen.height, 0);


        }

        // Converts the screen point into HomeMainPlane's local space so that localPosition lands
        // on it.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(UnityDoDesSingle<UIManager>.Get.GetPanel<HomeMainPlane>().transform as RectTransform, pos, Camera, out pos);

        transform.localPosition=pos;
       
        Move();
        gameObject.AddComponent<Button>().onClick.AddListener(()=> {
            UnityDoDesSingle<UIManager>.Get.OpenUI<HbAwardPanel>(new HbAwardPanelData()
            {
                hbNum = HBMoney,
                AwardEnum = HbAwardEnum.qipao,
                multiple=isBag?5:1,
                GetAction = () => {
                    
                    Destroy(gameObject);
                    BubbleManager.ins.Generate();
                }
            });
        });


    }
   
    void Move()
    {
        Debug.Log("高度"+Screen.height.ToString());
        Vector2 pos= Vector3.zero;
        if(isUpOrDown)
        {
             pos = new Vector3(Random.Range(0, Screen.width), Screen.height, 0);
        }
        else
        {
             pos = new Vector3(Random.Range(0, Screen.width) / 2, 270, 0);
            
        }
       
        // Flipped before the tween so that the OnComplete recursion heads back the other way; a
        // bubble that starts low first travels to the top.
        isUpOrDown = !isUpOrDown;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(UnityDoDesSingle<UIManager>.Get.GetPanel<HomeMainPlane>().transform as RectTransform, pos, Camera, out pos);
        transform.DOLocalMove(pos, 30).SetEase(Ease.Linear).OnComplete(()=> {
            Move();
        });
     

    }
}
