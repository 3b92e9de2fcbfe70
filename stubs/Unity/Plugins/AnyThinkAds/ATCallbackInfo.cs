// Stands in for the AnyThinkAds (TopOn) callback info (AnyThinkAds.Api.ATCallbackInfo): which ad
// network filled the ad, its ad source and its price.
using System.Collections.Generic;

namespace AnyThinkAds.Api
{
    public class ATCallbackInfo
    {
        public readonly int network_firm_id;
        public readonly string adsource_id;
        public readonly double adsource_price;

        public ATCallbackInfo(int networkFirmId, string adsourceId, double adsourcePrice)
        {
            network_firm_id = networkFirmId;
            adsource_id = adsourceId;
            adsource_price = adsourcePrice;
        }

        public Dictionary<string, object> toDictionary()
        {
            return new Dictionary<string, object>
            {
                { "network_firm_id", network_firm_id },
                { "adsource_id", adsource_id },
                { "adsource_price", adsource_price }
            };
        }
    }
}
