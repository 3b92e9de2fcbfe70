/*
 * Runs a step-by-step tutorial overlay. FindGuideInfo collects every GuideInfoCollect in the scene
 * into GuideInfoDic, keyed by Guideid. StartGuideOver then configures one shared mask object for a
 * single entry. Each step's nextId links it to the next step through NextGuideOver, and a nextId
 * of 0 hides the mask and clears IBeStart. The mask is looked up lazily by its "Mask" tag and
 * cached, and the dictionary has to be filled before StartGuideOver can match any id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
///引导管理器
public class GuideManager : UnityDoDesSingle<GuideManager>
{
    private Transform mask;
    public bool IBeStart = false;
    private int currGuideId=0;
    private GuideInfoCollect currGuideInfoCollect;
    /// <summary>
    /// Resolves the tagged mask on first access and hides it straight away, so the overlay starts
    /// hidden whatever its state in the scene.
    /// </summary>
    Transform Mask {
        get
        {
            if (mask == null)
            {
                mask = GameObject.FindGameObjectWithTag("Mask")?.transform;
                mask.gameObject.SetActive(false);
            }
            return mask;
        }
    }
    public int GetcurrGuideId()
    {
        return currGuideId;
    }
    /// <summary>
    /// 查找这个界面的所有引导
    /// </summary>
    public void FindGuideInfo()
    {
        // The true argument includes inactive objects, so guide steps under hidden panels are
        // registered too.
        GuideInfoCollect[] guideInfoCollect = FindObjectsOfType<GuideInfoCollect>(true);
        Debug.Log(guideInfoCollect.Length);
        foreach (GuideInfoCollect item in guideInfoCollect)
        {
            // Dictionary.Add throws on a repeated Guideid, so ids must be unique and this must not
            // run twice over the same objects.
            GuideInfoDic.Add(item.Guideid, item);
        }
        Mask.gameObject.SetActive(false);
    }
    public void StartGuideOver(int id)
    {
        IBeStart = true;
        // An unknown id leaves the mask and the current step untouched, though IBeStart has
        // already been set to true.
        if (GuideInfoDic.TryGetValue(id, out currGuideInfoCollect))
        {
            currGuideId = currGuideInfoCollect.Guideid;
            Mask.gameObject.SetActive(true);
            currGuideInfoCollect.SetToMask(Mask);
            // Only alpha changes: ImageMask and Tooltip steps get a fully transparent mask, every
            // other kind a dark backdrop at 0.8.
            Mask.GetComponent<Image>().color = new Color(Mask.GetComponent<Image>().color.r, Mask.GetComponent<Image>().color.g, Mask.GetComponent<Image>().color.b,(currGuideInfoCollect.maskEnum == MaskEnum.ImageMask || currGuideInfoCollect.maskEnum == MaskEnum.Tooltip) ? 0 : .8f);
            Mask.Find("tootip").gameObject.SetActive(currGuideInfoCollect.tootip != null);
            //引导的提示语
            Mask.Find("tootip").GetComponent<Image>().sprite = currGuideInfoCollect.tootip;
            Mask.Find("tootip").GetComponent<Image>().SetNativeSize();
            if (currGuideInfoCollect.maskEnum != MaskEnum.Tooltip)
            {
                // Places "shou" 100 units right of and 70 below the target's world position;
                // Tooltip steps keep its previous position.
                Mask.Find("shou").transform.position = currGuideInfoCollect.transform.position + new Vector3(100, -70, 0);
            }
            Debug.Log(currGuideInfoCollect.Guideid);
            Mask.Find("fangMask").gameObject.SetActive(currGuideInfoCollect.IsSide);
            // Moving "fangMask" to first sibling makes it render behind the other mask children.
            Mask.Find("fangMask").transform.SetAsFirstSibling();
            Mask.Find("xiaoMask").gameObject.SetActive(currGuideInfoCollect.maskEnum == MaskEnum.Tooltip);
            //小遮罩的触发
            if (currGuideInfoCollect.maskEnum == MaskEnum.Tooltip) {
                // Clearing first stops repeated Tooltip steps from stacking listeners that would
                // advance several steps on one click.
                Mask.Find("xiaoMask").GetComponent<Button>().onClick.RemoveAllListeners();
                Mask.Find("xiaoMask").GetComponent<Button>().onClick.AddListener(() => {
                    NextGuideOver();
                });
            }
        }
    }
    public void NextGuideOver()
    {
        // If StartGuideOver never matched an id, there is no current step and this does nothing.
        if (currGuideInfoCollect != null) {
            currGuideInfoCollect.SetOut();
            Debug.Log("下一个id"+currGuideInfoCollect.nextId);
            if (currGuideInfoCollect.nextId != 0)
            {
                StartGuideOver(currGuideInfoCollect.nextId);
            }
            else
            {
                Mask.gameObject.SetActive(false);
                IBeStart = false;
            }
        }
    }
    /// <summary>
    /// 停止引导
    /// </summary>
    public void StopGuideOver()
    {
        // IBeStart and currGuideId keep their values, unlike the end of a chain in NextGuideOver.
        Mask.gameObject.SetActive(false);
    }
    public Dictionary<int, GuideInfoCollect> GuideInfoDic=new Dictionary<int, GuideInfoCollect>();
}
