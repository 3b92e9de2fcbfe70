/*
 * Lets a guide step lift its object onto a mask layer and later put it back. SetToMask remembers
 * the original parent and sibling index before reparenting, and SetOut restores both, so the calls
 * must come in that order. Both calls do nothing for Tooltip steps.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideInfoCollect : MonoBehaviour
{
    /// <summary>
    /// id
    /// </summary>
    public int Guideid;
    /// <summary>
    /// 下一步引导的id
    /// </summary>
    public int nextId;
    /// <summary>
    /// 提示文本
    /// </summary>
    public Sprite tootip;
    /// <summary>
    /// 点击响应方式
    /// </summary>
    public MaskEnum maskEnum;
    public bool IsSide;
    private Transform parant;
    private int SiblingIndex;
    public void SetToMask(Transform mask)
    {
        if (maskEnum==MaskEnum.Tooltip)
        {

            return;
        }
        parant = transform.parent;
        SiblingIndex = transform.GetSiblingIndex();
        Vector3 oldPos = transform.TransformPoint(transform.localPosition);
        transform.SetParent(mask , false);
        transform.localPosition = transform.InverseTransformPoint(oldPos);
        // As the first sibling it draws beneath the mask's other children.
        transform.SetAsFirstSibling();
    }
   public void SetOut()
    {
        if (maskEnum == MaskEnum.Tooltip)
        {
            return;
        }
        transform.parent = parant;
        transform.SetSiblingIndex(SiblingIndex);
    }
}

public enum MaskEnum
{
    ImageMask,
    Tooltip
}
