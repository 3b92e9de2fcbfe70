/*
 * Handles one half of a spot-the-difference pair. Its partner is its first child, or its parent if
 * it has no children. A click marks both halves with the circle sprite and notifies
 * FindDifferentCoreCtr and the guide, while Tooltip shows the hint sprite on both.
 */
using UnityEngine;
using UnityEngine.UI;

public class differentBut : MonoBehaviour
{
    public Sprite xuanzhong { get { return Resources.Load<Sprite>("圈中"); } }
    public Sprite tishi { get { return Resources.Load<Sprite>("提示框"); } }
    public bool istrue;
    public bool istooltip;
    private void Start()
    {
        // The object stays fully transparent until it is found or hinted, so the hit area is
        // invisible but still clickable.
        GetComponent<Image>().color = new Color(0, 0, 0, 0);
        GetComponent<Button>().onClick.AddListener(ButFunc);
    }
    public  void ButFunc()
    {
        // Blocked once PassLevelNum exceeds MaxPassLevelNum: 60 passes still allows clicks, 61
        // does not.
        if (GameDataManager.Get.GameDataModel.PassLevelNum > GameDataManager.Get.MaxPassLevelNum)
        {
            global::Tooltip.ShowTooltip("已达到今日关卡上限！");
            return;
        }
        // A half already found ignores further clicks, so the controller is told only once per
        // pair.
        if (istrue != false)
            return;
        istrue = true;
        Debug.Log("sfasfafasffsfwwww");
        Correct();
        if (transform.childCount > 0)
        { transform.GetChild(0).GetComponent<differentBut>().Correct(); }
        else
        { transform.parent.GetComponent<differentBut>().Correct(); }

        FindObjectOfType<FindDifferentCoreCtr>().True();

        GuideManager.Get.NextGuideOver();
    }

    public void Tooltip()
    {
        // Only this half's istooltip is set below; the partner's flag stays unchanged.
        if (istooltip != false)
            return;
        tooltip();
        if (transform.childCount > 0)
        { transform.GetChild(0).GetComponent<differentBut>().tooltip(); }
        else
        { transform.parent.GetComponent<differentBut>().tooltip(); }
        istooltip = true;
    }
    
    public void Correct()
    {
        istrue = true;
        GetComponent<Image>().color = new Color(255f, 255f, 255f, 255f);
        GetComponent<Image>().sprite = xuanzhong;
    }
    public void tooltip()
    {
        GetComponent<Image>().color = new Color(255, 255, 255, 255);
        GetComponent<Image>().sprite = tishi;

    }

}
