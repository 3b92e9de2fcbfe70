// Stands in for the SN mediation SDK's Java class (com.sntech.x2.SNMediation): hands out the
// TopOn rewarded-video placement that the mediation picked.
namespace com.sntech.x2
{
    public class SNMediation
    {
        const string RewardVideoPlacementId = "sn_reward_video_placement";

        public static string getRewardVideoPlacementId()
        {
            return RewardVideoPlacementId;
        }
    }
}
