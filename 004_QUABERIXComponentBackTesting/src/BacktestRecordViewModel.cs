/*
 * Holds one backtest run's display values (strategy name, dates, starting balance, profit and risk
 * figures, cost, progress, revision ids) and three commands for a WPF view. Each property reads
 * and writes its value through the ViewModelBase GetValue/SetValue pair, keyed by a lambda naming
 * the property itself. CompareTo orders records first by whether they are stuck and then by Time.
 * This lets a StickObservableCollection hold these records and react when Sticked changes.
 */
using System;
using HSUCF.WPF.Core;
using System.Windows.Input;

namespace QUABERIX.Component.BackTesting
{
    public class BacktestRecordViewModel : ViewModelBase, IStickable,IComparable<BacktestRecordViewModel>
    {
        public bool IsChecked
        {
            get { return GetValue(() => IsChecked); }
            set { SetValue(() => IsChecked, value); }
        }
        public string StrategyName
        {
            get { return GetValue(() => StrategyName); }
            set { SetValue(() => StrategyName, value); }
        }
        public string StartDate
        {
            get { return GetValue(() => StartDate); }
            set { SetValue(() => StartDate, value); }
        }
        public string EndDate
        {
            get { return GetValue(() => EndDate); }
            set { SetValue(() => EndDate, value); }
        }

        public string StartBalance
        {
            get { return GetValue(() => StartBalance); }
            set { SetValue(() => StartBalance, value); }
        }
        public double StrategyProfit
        {
            get { return GetValue(() => StrategyProfit); }
            set { SetValue(() => StrategyProfit, value); }
        }
        public double BenchmarkProfit
        {
            get { return GetValue(() => BenchmarkProfit); }
            set { SetValue(() => BenchmarkProfit, value); }
        }
        public double Alpha
        {
            get { return GetValue(() => Alpha); }
            set { SetValue(() => Alpha, value); }
        }
        public double Beta
        {
            get { return GetValue(() => Beta); }
            set { SetValue(() => Beta, value); }
        }
        public double Sharp
        {
            get { return GetValue(() => Sharp); }
            set { SetValue(() => Sharp, value); }
        }
        public double MaxDrawdown
        {
            get { return GetValue(() => MaxDrawdown); }
            set { SetValue(() => MaxDrawdown, value); }
        }

        /// <summary>
        /// Time is the second sort key, used only when two records share the same Sticked value.
        /// </summary>
        public DateTime Time
        {
            get { return GetValue(() => Time); }
            set { SetValue(() => Time, value); }
        }
        public double Cost
        {
            get { return GetValue(() => Cost); }
            set { SetValue(() => Cost, value); }
        }
        public string StrategyContent
        {
            get { return GetValue(() => StrategyContent); }
            set { SetValue(() => StrategyContent, value); }
        }

        public ICommand StickCommand
        {
            get { return GetValue(() => StickCommand); }
            set { SetValue(() => StickCommand, value); }
        }
        public ICommand DeleteCommand
        {
            get { return GetValue(() => DeleteCommand); }
            set { SetValue(() => DeleteCommand, value); }
        }

        public ICommand RevertCommand
        {
            get { return GetValue(() => RevertCommand); }
            set { SetValue(() => RevertCommand, value); }
        }

        /// <summary>
        /// Sticked is the first sort key in CompareTo, and StickObservableCollection looks for a
        /// property change with this name.
        /// </summary>
        public bool Sticked
        {
            get { return GetValue(() => Sticked); }
            set { SetValue(() => Sticked, value); }
        }
        public string RevisonId
        {
            get { return GetValue(() => RevisonId); }
            set { SetValue(() => RevisonId, value); }
        }
        public string ResultRevisonId
        {
            get { return GetValue(() => ResultRevisonId); }
            set { SetValue(() => ResultRevisonId, value); }
        }
        public decimal SpeedOfProgress
        {
            get { return GetValue(() => SpeedOfProgress); }
            set { SetValue(() => SpeedOfProgress, value); }
        }

        /// <summary>
        /// RevertCommand is given a RelayCommand with an empty action. StickCommand and
        /// DeleteCommand are not set here.
        /// </summary>
        public BacktestRecordViewModel()
        {
            RevertCommand = new RelayCommand(() => { });
        }
        #region IComparable 成員

        /// <summary>
        /// Records that are not stuck rank below stuck ones, and equal stick states fall back to
        /// Time. For example, if A is not stuck and B is, A.CompareTo(B) is -1, so an ascending
        /// sort puts A first. If both are not stuck and A.Time is earlier, the result is also -1.
        /// Only equal stick state and equal Time give 0.
        /// </summary>
        public int CompareTo(BacktestRecordViewModel other)
        {
            // A null other compares as smaller, so in an ascending sort nulls come before every
            // record.
            if (other == null) return 1;
            if (Sticked == false && other.Sticked == true) return -1;
            if (Sticked == true && other.Sticked == false) return 1;
            if (Time > other.Time) return 1;
            if (Time < other.Time) return -1;
            return 0;
        }
        #endregion
    }
}
