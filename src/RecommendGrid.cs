/*
 * Fills one recommendation row and keeps its icon in step with RecommendTool's icon downloads.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecommendGrid : MonoBehaviour
{
    //头像
    public RawImage icon;

    private string Url;

    //名字
    public Text name;

    //大小
    public Text daxiao;

    //人数
    public Text downNum;

    //评测
    public Text pingce;

    public Button install;

    private int id;
    public void SetData(Texture icon, string name, int daxiao, int downNum, string pingce, string Url,int id)
    {
        this.icon.texture = icon;
        this.name.text = name;
        // Size and download count get unit suffixes, e.g. 35 becomes "35M".
        this.daxiao.text =daxiao.ToString()+"M";
        this.downNum.text =downNum.ToString()+"次";
        this.pingce.text = pingce;
        this.Url = Url;
        this.id = id;
        install.onClick.AddListener(() =>
        {

            Tooltip.ShowTooltip("已开始下载");
            DownLoadTool.Get.DownLoadInstall(this.Url);
        });


        //注册自己的头像事件

        RecommendTool.Get.IconEvent += (index, textue) =>
        {

            Debug.Log("头像的回调事件");

            // The icon is replaced only when this row's id equals the index RecommendTool raises,
            // so id must be the entry's position in iconList for the downloaded icon to appear.
            if (this.id == index)
            {
                this.icon.texture = RecommendTool.Get.iconList[index];

            }
        };
    }
}
