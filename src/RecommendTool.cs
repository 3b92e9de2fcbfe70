/*
 * Fetches the recommended-games list and then downloads each entry's icon. InitWebData passes
 * AnalysisData to HttpTool as the callback. AnalysisData stores the model, builds one HttpControl
 * per entry and starts the batch download. Each finished texture is stored in iconList at its
 * entry's index and announced through IconEvent to the RecommendGrid rows.
 */
using System;
using UnityEngine;

public class RecommendTool : UnityDoDesSingle<RecommendTool>
{
    //推荐数据
    public RecommendDataModel _recommendDataModel;
    //判断图片是否拉取完成了
    bool isWancheng;

    /// <summary>
    /// True only with a loaded model that has at least one entry; it also sets whether the menu's
    /// recommend button is shown.
    /// </summary>
    public bool IsOpenRecommend
    {
        get
        {
            //开启并且有多款游戏推荐的时候
            return _recommendDataModel!=null&& _recommendDataModel.data.Count > 0;

        }
    }

    public void InitWebData()
    {

        HttpTool.Get.GetRecommendWebData(AnalysisData);
    }

    /// <summary>
    /// 解析数据
    /// </summary>
    /// <param name="dataModel"></param>
    private void AnalysisData(RecommendDataModel dataModel)
    {
        _recommendDataModel = dataModel;


        if (GameManager.IsGoMain)
        {

         UIManager.Get.GetPanel<MenuPanel>().recommend.gameObject.SetActive(IsOpenRecommend);
        }


        Debug.Log(dataModel);
        // Both arrays are sized to the entry list, so index i in either one matches data[i].
        getIconList = new HttpControl[_recommendDataModel.data.Count];
        iconList = new Texture[_recommendDataModel.data.Count];
        for (int i  = 0; i < _recommendDataModel.data.Count; i++)
        {
           
            HttpControl hc = new HttpControl(_recommendDataModel.data[i].icon_url,i);
            //拿到图片注册
            hc.incident.TextureCompleted = (index, texture) =>
            {

                iconList[index] = texture;
                IconEvent?.Invoke(index, texture);
            };
            getIconList[i] = hc;
        }

        if (IsOpenRecommend)
        {

            //开启协程拉去网络图片
            StartCoroutine(HttpTool.Get.HttpTextureRank(() =>
            {
                Debug.Log("头像都获取完毕");
                isWancheng = true;
            }, this.getIconList));
        }

    }

    HttpControl[] getIconList;
    //排行榜头像列表
    public Texture[] iconList;
    public Action<int, Texture> IconEvent;
  
  
}
