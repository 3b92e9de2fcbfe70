/*
 * Plays a coin-collection effect. Each call spawns five copies of the child named moneyIcon from
 * LeanPool under this panel. Each copy flies along a one-second linear DOTween path from a
 * randomly scattered point near the start to the end position, and is despawned to the pool when
 * its tween completes.
 */
using DG.Tweening;
using Lean.Pool;
using System.Collections.Generic;
using UnityEngine;

public class PropsPanel : BaseUI
{
    private GameObject MoneyIcon;

    public override string UIPrefabName { get; }

    public override string UIDescribe => "金币飞行动画UI";

    private void Start()
    {

    }


    /// <summary>
    /// 生成金币飞行动画
    /// </summary>
    /// <param name="startTransform"></param>
    /// <param name="endTransform"></param>
    /// <param name="money"></param>
    public void MoneyCollectionAnimation(RectTransform startTransform, RectTransform endTransform, int money)
    {
        // The template is looked up and deactivated on every call; the flying copies are spawned
        // from it.
        MoneyIcon = transform.Find("moneyIcon").gameObject;
        MoneyIcon.SetActive(false);
        List<GameObject> list = new List<GameObject>();
        #region "价值显示部分"

        for (int i = 0; i < 5; i++)
        {
            GameObject icon = LeanPool.Spawn(MoneyIcon, transform);
            icon.GetComponent<RectTransform>().position = startTransform.position;
            Debug.Log(endTransform.position);
            Debug.Log(startTransform.position);
            // Both waypoints are converted into this panel's local space for DOLocalPath; the
            // first is offset by up to 200 units sideways and downward so the five coins fan out.
            icon.GetComponent<RectTransform>().DOLocalPath(new Vector3[] { transform.InverseTransformPoint(startTransform.position) + new Vector3(Random.Range(-200, 200), Random.Range(0, -200)), transform.InverseTransformPoint(endTransform.position) }, 1f, PathType.Linear, PathMode.Full3D, 10).SetEase(Ease.Linear).OnComplete(() =>
            {
                LeanPool.Despawn(icon, 0f);
            });
        }


        #endregion
    }
}
