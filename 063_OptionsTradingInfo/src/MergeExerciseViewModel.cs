using System.Collections.ObjectModel;
using HSUCF.WPF.Core;

namespace OptionsTradingInfo
{
    /// <summary>
    /// 合并行权: a call and a put picked from the right positions; at most the smaller of their
    /// available amounts (MaxAmount) is exercised together.
    /// </summary>
    public class MergeExerciseViewModel : ViewModelBase
    {
        public static readonly string currentHandleId = "MergeExerciseViewModel";

        public ExerciseModel SelectedCallExerciseModel { get { return GetValue(() => SelectedCallExerciseModel); } set { SetValue(() => SelectedCallExerciseModel, value); } }

        public ExerciseModel SelectedPutExerciseModel { get { return GetValue(() => SelectedPutExerciseModel); } set { SetValue(() => SelectedPutExerciseModel, value); } }

        public ObservableCollection<HoldTotalModel> HoldTotalColletcion { get { return GetValue(() => HoldTotalColletcion); } set { SetValue(() => HoldTotalColletcion, value); } }

        /// <summary>
        /// 行权数量
        /// </summary>
        public int Amount { get { return GetValue(() => Amount); } set { SetValue(() => Amount, value); } }

        /// <summary>
        /// 最大行权数量
        /// </summary>
        public string MaxAmount { get { return GetValue(() => MaxAmount); } set { SetValue(() => MaxAmount, value); } }

        public MergeExerciseViewModel()
        {
            SelectedCallExerciseModel = new ExerciseModel();
            SelectedPutExerciseModel = new ExerciseModel();
            HoldTotalColletcion = RegularExerciseViewModel.LoadRightHolds(currentHandleId);
        }
    }
}
