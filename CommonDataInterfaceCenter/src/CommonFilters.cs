using System.Collections.Generic;

namespace CommonDataInterfaceCenter
{
    public delegate void CommonMarketInfoReceivedHander(CommonMarketInfo info);

    public delegate void CommonSecMarketInfoReceivedHander(CommonSecMarketInfo info);

    public delegate void CommonHoldTableReceivedHander(CommonHoldTable table);

    public delegate void CommonEntrustTableReceivedHander(CommonEntrustTable table);

    public delegate void CommonDealTableReceivedHander(CommonDealTable table);

    public delegate void CommonOptionAssetReceivedHander(CommonOptionAsset asset);

    /// <summary>
    /// A screen's subscription: Id names the screen; the trade interface calls EventName with
    /// every push.
    /// </summary>
    public class CommonOptionMarketFilter
    {
        public string Id { get; set; }

        public List<string> Optionlist { get; set; } = new List<string>();

        public CommonMarketInfoReceivedHander EventName;
    }

    public class CommonSecOptionMarketFilter
    {
        public string Id { get; set; }

        public CommonSecMarketInfoReceivedHander EventName;
    }

    public class CommonOptionHoldTableFilter
    {
        public string Id { get; set; }

        public List<CommonHoldTable> HoldTables { get; set; }

        public CommonHoldTableReceivedHander EventName;
    }

    public class CommonOptionEnturstTableFilter
    {
        public string Id { get; set; }

        public List<CommonEntrustTable> EntrustTables { get; set; }

        public CommonEntrustTableReceivedHander EventName;
    }

    public class CommonOptionDealTableFilter
    {
        public string Id { get; set; }

        public List<CommonDealTable> DealTables { get; set; }

        public CommonDealTableReceivedHander EventName;
    }

    public class CommonOptionAssetFilter
    {
        public string Id { get; set; }

        public CommonOptionAsset optionAsset { get; set; }

        public CommonOptionAssetReceivedHander EventName;
    }

    public class CommonMergeExerciseEnturstTableFilter
    {
        public string Id { get; set; }

        public List<CommonMergeExerciseEntrustTable> EntrustTables { get; set; }
    }
}
