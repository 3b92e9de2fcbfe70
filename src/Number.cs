/// <summary>
/// 广告编号
/// </summary>
public class Number
{

    /// <summary>
    /// Platform id set by the constructor; it matches the platform's starting priority slot and the
    /// ids used by SetRank and GetNumber.
    /// </summary>
    public int AdId;

    /// <summary>
    /// Not stored on this object: the name selects an AdModel field, so the count persists with the
    /// model. An unknown name reads -1, and writes to it are dropped.
    /// </summary>
    public int currNum
    {
        get
        {
            switch (name)
            {
                case "CsjNumber": return AdManager.Get.AdModel.csjNum;
                case "SolnenexNumber": return AdManager.Get.AdModel.solnenexNum;
                case "YlhNumber": return AdManager.Get.AdModel.ylhNum;
                case "KsNumber": return AdManager.Get.AdModel.ksNum;

                case "SigMobNumber":

                    return AdManager.Get.AdModel.sigmobNum;
                case "OneWayNumber":

                    return AdManager.Get.AdModel.oneWayNum;

                case "KVNumber": return AdManager.Get.AdModel.kVNum;
                case "ToponNumber": return AdManager.Get.AdModel.toponNum;
                default: break;
            }
            return -1;
        }
        set
        {
            switch (name)
            {
                case "CsjNumber": AdManager.Get.AdModel.csjNum = value; break;
                case "SolnenexNumber": AdManager.Get.AdModel.solnenexNum = value; break;
                case "YlhNumber": AdManager.Get.AdModel.ylhNum = value; break;
                case "KsNumber": AdManager.Get.AdModel.ksNum = value; break;

                case "SigMobNumber":

                    AdManager.Get.AdModel.sigmobNum = value;
                    break;
                case "OneWayNumber":

                    AdManager.Get.AdModel.oneWayNum = value;
                    break;
                case "KVNumber": AdManager.Get.AdModel.kVNum = value; break;
                case "ToponNumber": AdManager.Get.AdModel.toponNum = value; break;
                default: break;
            }
            // Every write saves the whole AdModel.
            AdManager.Get.Save();
        }
    }

    //延时广告播放时间
    public int maxTime = 3600;
    public Number(int targetNum, string name, int AdId)
    {
        this.targetNum = targetNum;
        this.name = name;
        this.AdId = AdId;

    }
    /// <summary>
    /// 广告名字
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        return name;
    }
    public int ToId()
    {
        return AdId;
    }

    /// <summary>
    /// Views allowed before CutRule or getNextNumber moves past this platform.
    /// </summary>
    public int targetNum;
    /// <summary>
    /// Key for currNum and for realShowReward's dispatch; also returned by ToString.
    /// </summary>
    string name;
}
