using System.Collections.ObjectModel;
using CommonDataInterfaceCenter;
using HSUCF.WPF.Core;

namespace OptionsTradingInfo
{
    /// <summary>
    /// 行权: the right positions of the option account (the ones that can be exercised) and the
    /// contract picked from them.
    /// </summary>
    public class RegularExerciseViewModel : ViewModelBase
    {
        public static readonly string currentHandleId = "RegularExerciseViewModel";

        public ExerciseModel SelectedExerciseModel { get { return GetValue(() => SelectedExerciseModel); } set { SetValue(() => SelectedExerciseModel, value); } }

        public ObservableCollection<HoldTotalModel> HoldTotalColletcion { get { return GetValue(() => HoldTotalColletcion); } set { SetValue(() => HoldTotalColletcion, value); } }

        public RegularExerciseViewModel()
        {
            SelectedExerciseModel = new ExerciseModel { OptionInfos = new ObservableCollection<OptionsCommonLibs.OptionInfo>() };
            HoldTotalColletcion = LoadRightHolds(currentHandleId);
        }

        /// <summary>
        /// The right positions the trade interface lists for the page, as rows of the holding grid.
        /// </summary>
        internal static ObservableCollection<HoldTotalModel> LoadRightHolds(string handleId)
        {
            var rows = new ObservableCollection<HoldTotalModel>();
            foreach (CommonHoldTable item in TradeUtility.getInstance().GetOptionRightTradeHoldList(handleId).HoldTables)
            {
                rows.Add(new HoldTotalModel
                {
                    ExchangeType = item.ExchangeType,
                    OptionCode = item.OptionCode,
                    OptionName = item.OptionName,
                    OptionType = item.OptionType == 'C' ? "认购" : "认沽",
                    StockCode = item.StockCode,
                    HoldAmount = item.HoldAmount.ToString(),
                    AvailableAmount = item.EnableAmount.ToString(),
                    NewPrice = item.OptLastPrice.ToString("0.0000"),
                    ExerciseDate = item.ExerciseDate.ToString(),
                    ExerciseDateInt = item.ExerciseDate,
                    RemainDate = item.RemainDate
                });
            }
            return rows;
        }
    }
}
