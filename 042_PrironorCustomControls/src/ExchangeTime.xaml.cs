/*
 * Runs a clock that a 200 ms dispatcher timer refreshes. With no exchange entries it shows local
 * time shifted by PBoxContext.WebDiffTime; otherwise it shows each entry's name and last time.
 * AddExchangeTimeInfo supplies the entries and keeps one per ExchangeType.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Threading;
using Prironor.Common.Public;
using Prironor.DataModel.Common;

namespace Prironor.CustomControls
{
    /// <summary>
    /// ExchangeTime.xaml 的交互逻辑
    /// </summary>
    public partial class ExchangeTime : UserControl
    {
        private DispatcherTimer _timer;
        private StringBuilder _strBuilder = new StringBuilder();

        public BlockingCollection<ExchangeTimeInfo> Exchanges = new BlockingCollection<ExchangeTimeInfo>();

        public ExchangeTime()
        {
            InitializeComponent();

            // Shows unshifted local time until the first tick replaces it.
            ExchTime.Text = string.Format("{0:G}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

            _timer = new DispatcherTimer();
            _timer.Interval = new TimeSpan(0, 0, 0, 0, 200);
            _timer.Tick += ShowExchangeTime;
            _timer.Start();
        }

        public void AddExchangeTimeInfo(ExchangeTimeInfo info)
        {
            // An entry whose ExchangeType is already present is ignored, so the first info added
            // for each type stays.
            if (Exchanges.FirstOrDefault(p => p.ExchangeType == info.ExchangeType) == null)
            {
                Exchanges.Add(info);
            }
        }

        void ShowExchangeTime(object sender, EventArgs e)
        {
            if (Exchanges.Count == 0)
            {
                // WebDiffTime is added as ticks, so a value of 10,000,000 moves the display
                // forward one second.
                var time = DateTime.Now.AddTicks(PBoxContext.WebDiffTime);
                ExchTime.Text = string.Format("{0:G}", time.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            else
            {
                _strBuilder.Clear();
                foreach (var item in Exchanges)
                {
                    _strBuilder.Append(item.ExchangeName);
                    _strBuilder.Append('：');
                    _strBuilder.Append(item.LastTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    _strBuilder.Append(" ");
                }
                // Each entry ends with a space, and TrimEnd drops the last one, giving text like
                // name：time name：time.
                ExchTime.Text = _strBuilder.ToString().TrimEnd();
            }

        }
    }
}
