/*
 * Fills GridPanent once, in Init, with one RecommendGrid per entry in RecommendTool's
 * recommendation data.
 */
using UnityEngine;

public class RecommendPanel : BaseUI
{
    public GameObject Grid;
    public Transform GridPanent;
    public override string UIPrefabName { get; }

    public override string UIDescribe { get; }

    public override void Init()
    {
        base.Init();
        Debug.Log(Application.productName);
        // Entries whose name contains this app's productName are skipped; iconList is read at the
        // same index i as data, so the two lists must line up.
        for (int i = 0; i < UnityDoDesSingle<RecommendTool>.Get._recommendDataModel.data.Count; i++)
        {
            var data = UnityDoDesSingle<RecommendTool>.Get._recommendDataModel.data[i];
            if (!data.name.Contains(Application.productName))
            {
                var grid = GameObject.Instantiate(Grid, GridPanent);
                grid.GetComponent<RecommendGrid>().SetData(UnityDoDesSingle<RecommendTool>.Get.iconList[i], data.name,
                    data.size, data.players_number, data.user_comment, data.download_url, i);
                // order is 1-based: an entry with order 3 is placed at sibling index 2.
                grid.transform.SetSiblingIndex(data.order - 1);
            }
        }
    }
}
