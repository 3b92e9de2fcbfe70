/*
 * Spawns reward bubbles one at a time, capped by a count stored in PlayerPrefs under DayGetNum.
 * Generate runs at Start and again each time a bubble is claimed. It waits 14 s before the first
 * bubble and 5 s otherwise, increments the count, and then builds an Image object with a Bubble
 * component under the home panel.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 气泡控制器
/// </summary>
public class BubbleManager : MonoBehaviour
{
    public static BubbleManager ins;
    public int intervalTime = 120;
    public Sprite[] sprites;
    float delayTime;
    int bagjg = 5;
    int chuindex ;
    public int DayGetNum
    {
        set
        {
            PlayerPrefs.SetInt("DayGetNum",value);
        }
        get
        {
           return PlayerPrefs.GetInt("DayGetNum");
        }
    }
    void Start()
    {
      
        ins = this;

   
        Generate();

       

    }
  
    public async void Generate()
    { 
        if(DayGetNum>= UnityDoDesSingle<GameDataManager>.Get.BubbleEveryDayMaxNum)
        {
            return;
        }
        // Each block of bagjg (5) counts picks one random slot whose bubble becomes a bag; e.g. if
        // the roll made at count 5 gives 3, the bubble generated at count 8 is the bag.
        if (DayGetNum % bagjg == 0)
        {
          
            chuindex = UnityEngine.Random.Range(0,bagjg);




        }
        bool isbag = DayGetNum%bagjg==chuindex;
        delayTime = 5;
        await System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(DayGetNum==0? 14:delayTime));
        DayGetNum += 1;


        Debug.LogWarning("出现气泡");
        GameObject go = new GameObject();
        Image image = go.AddComponent<Image>();
        image.sprite = sprites[0];
        image.SetNativeSize();
        go.AddComponent<CanvasRenderer>();
           go.transform.SetParent(GameObject.Find("UIRoot/Default/HomeMainPlane(Clone)").transform, false);
        go.transform.SetAsLastSibling();

        go.transform.localScale = Vector3.one;

        go.AddComponent<Bubble>().isBag=isbag;
        go.AddComponent<GraphicRaycaster>();

    }
   
}
