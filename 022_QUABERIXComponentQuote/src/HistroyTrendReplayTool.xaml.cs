/*
 * Replay control panel that forwards each button click to the history-trend replay chart passed in
 * at construction, and fades itself while the mouse is not over it.
 */
using System.Windows;
using System.Windows.Input;

namespace QUABERIX.Component.Quote
{
    public partial class HistroyTrendReplayTool
    {
        /// <summary>
        /// Chart that all buttons drive; set once in the constructor and never replaced.
        /// </summary>
        private readonly QuaberixQuoteHistoryTrendReplay _replayChart;
        public QuaberixQuoteHistoryTrendReplay ReplayChart { get { return _replayChart; } }

        public HistroyTrendReplayTool(QuaberixQuoteHistoryTrendReplay replayChart)
        {
            this.InitializeComponent();
            _replayChart = replayChart;
        }

        /// <summary>
        /// Play and Pause check Playing first, so a click that matches the current state does
        /// nothing.
        /// </summary>
        private void PART_PlayButton_Click(object sender, RoutedEventArgs e)
        {
            if (!ReplayChart.Playing)
            {
                ReplayChart.Play();
            }
        }

        private void PART_PauseButton_Click(object sender, RoutedEventArgs e)
        {
            if (ReplayChart.Playing)
            {
                ReplayChart.Pause();
            }
        }

        /// <summary>
        /// Step buttons call the chart directly with no state check; how far a step goes and where
        /// it stops at either end is left to the chart.
        /// </summary>
        private void PART_BackButtonOne_Click(object sender, RoutedEventArgs e)
        {
            ReplayChart.StepPrevOne();
        }

        private void PART_BackButtonTen_Click(object sender, RoutedEventArgs e)
        {
            ReplayChart.StepPrevTen();
        }

        private void PART_FrontButtonOne_Click(object sender, RoutedEventArgs e)
        {
            ReplayChart.StepNextOne();
        }

        private void PART_FrontButtonTen_Click(object sender, RoutedEventArgs e)
        {
            ReplayChart.StepNextTen();
        }

        private void PART_HeadButton_Click(object sender, RoutedEventArgs e)
        {
            ReplayChart.StepToHead();
        }

        private void PART_TailButton_Click(object sender, RoutedEventArgs e)
        {
            ReplayChart.StepToTail();
        }

        private void QuaberixToolWindow_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Opacity = 1;
        }

        /// <summary>
        /// Half transparent while the pointer is away, fully opaque on hover.
        /// </summary>
        private void QuaberixToolWindow_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Opacity = .5;
        }
    }
}
