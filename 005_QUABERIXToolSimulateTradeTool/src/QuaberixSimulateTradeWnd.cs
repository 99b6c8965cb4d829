using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.Core;

using System.Threading.Tasks;

namespace QUABERIX.Tool.SimulateTradeTool
{
    /// <summary>
    /// QuaberixSimulateTradeWnd.xaml 的交互逻辑
    /// </summary>
    public partial class QuaberixSimulateTradeWnd : HsWindow
    {
        /// <summary>
        /// Folder for replay CSV files. The constructor resets it to
        /// BaseDirectory\SimulateTradeData, so a SetFilePath call made before a window is created
        /// is overwritten.
        /// </summary>
        private static string filePath;

        /// <summary>
        /// Pattern for order-book volume fields, built in the static constructor.
        /// </summary>
        private static Regex intRegex;

        /// <summary>
        /// Pattern for price, total volume and turnover fields, built in the static constructor.
        /// </summary>
        private static Regex decRegex;

        /// <summary>
        /// Status stamped on manual pushes. It stays AllotLow until the combo box selection
        /// changes.
        /// </summary>
        private TradeStatus TradeStatus = TradeStatus.AllotLow;

        public QuaberixSimulateTradeWnd()
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
			filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SimulateTradeData");
        }

        /// <summary>
        /// Loads the live snapshot into the edit boxes. Levels the snapshot lacks stay blank,
        /// because every box is cleared first.
        /// </summary>
        private void ClickSearchData(object o, RoutedEventArgs s)
        {
            if (string.IsNullOrEmpty(tbBlockCode.Text) || string.IsNullOrEmpty(tbMarketCode.Text))
            {
                HsMessageBox.Show(this, "请输入品种代码、市场代码", "提示", MessageBoxButton.OK);
                return;
            }

            // Clear before loading so that a shallower book, or a missing snapshot, leaves no
            // values from the previous security.
            EmptyText();

            var snapshot = QuaberixContext.QuoteAdapter.GetSnapshot(tbBlockCode.Text, tbMarketCode.Text, null);
            if (snapshot == null)
            {
                return;
            }

            tbOpenPrice.Text = snapshot.OpenPrice.ToString();
            tbHighPrice.Text = snapshot.HighPrice.ToString();
            tbLowPrice.Text = snapshot.LowPrice.ToString();
            tbNewPrice.Text = snapshot.LastPrice.ToString();
            tbBalance.Text = snapshot.TotalBalance.ToString();
            tbVolumn.Text = snapshot.TotalAmount.ToString();


            // Only levels that exist in the snapshot are shown, up to five per side. Deeper levels
            // are ignored.
            if(snapshot.BidInfos.Count >= 1)
            {
                tbBuyOnePrice.Text = snapshot.BidInfos[0].Price.ToString();
                tbBuyOneVolumn.Text = snapshot.BidInfos[0].Amount.ToString();
            }

            if(snapshot.BidInfos.Count >= 2)
            { 
                tbBuyTwoPrice.Text = snapshot.BidInfos[1].Price.ToString();
                tbBuyTwoVolumn.Text = snapshot.BidInfos[1].Amount.ToString();
            }

            if(snapshot.BidInfos.Count >= 3)
            {
                tbBuyThreePrice.Text = snapshot.BidInfos[2].Price.ToString();
                tbBuyThreeVolumn.Text = snapshot.BidInfos[2].Amount.ToString();
            }

            if(snapshot.BidInfos.Count >= 4)
            { 
                tbBuyFourPrice.Text = snapshot.BidInfos[3].Price.ToString();
                tbBuyFourVolumn.Text = snapshot.BidInfos[3].Amount.ToString();
            }

            if(snapshot.BidInfos.Count >= 5)
            { 
                tbBuyFivePrice.Text = snapshot.BidInfos[4].Price.ToString();
                tbBuyFiveVolumn.Text = snapshot.BidInfos[4].Amount.ToString();
            }
            //初始化卖盘口数据
            if(snapshot.OfferInfos.Count >= 1)
            { 
                tbSellOnePrice.Text = snapshot.OfferInfos[0].Price.ToString();
                tbSellOneVolumn.Text = snapshot.OfferInfos[0].Amount.ToString();
            }

            if(snapshot.OfferInfos.Count >= 2)
            { 
                tbSellTwoPrice.Text = snapshot.OfferInfos[1].Price.ToString();
                tbSellTwoVolumn.Text = snapshot.OfferInfos[1].Amount.ToString();
            }

            if(snapshot.OfferInfos.Count >= 3)
            { 
                tbSellThreePrice.Text = snapshot.OfferInfos[2].Price.ToString();
                tbSellThreeVolumn.Text = snapshot.OfferInfos[2].Amount.ToString();
            }

            if(snapshot.OfferInfos.Count >= 4)
            { 
                tbSellFourPrice.Text = snapshot.OfferInfos[3].Price.ToString();
                tbSellFourVolumn.Text = snapshot.OfferInfos[3].Amount.ToString();
            }

            if(snapshot.OfferInfos.Count >= 5)
            { 
                tbSellFivePrice.Text = snapshot.OfferInfos[4].Price.ToString();
                tbSellFiveVolumn.Text = snapshot.OfferInfos[4].Amount.ToString();
            }
        }

        /// <summary>
        /// Checks every non-empty price and volume box and stops at the first bad one. Empty boxes
        /// pass, and are later parsed as 0. Returns false after showing a message.
        /// </summary>
        private bool CheckBoxValue()
        {
            Match mct = null;
            // Prices, total volume and turnover use decRegex: no sign, with an optional fraction,
            // so "12", "12.5" and ".5" pass and "-1" fails.
            if(string.Empty != tbOpenPrice.Text)
            {
                mct = decRegex.Match(tbOpenPrice.Text);
                if(!mct.Success)
                {
                    HsMessageBox.Show("开盘价格必须为数字","提示",MessageBoxButton.OK);
                    return false;
                }
            }

            if(string.Empty != tbHighPrice.Text)
            {
                mct = decRegex.Match(tbHighPrice.Text);
                if(!mct.Success)
                {
                    HsMessageBox.Show("最高价格必须为数字","提示",MessageBoxButton.OK);
                    return false;
                }
            }

            if(string.Empty != tbLowPrice.Text)
            {
                mct = decRegex.Match(tbLowPrice.Text);
                if(!mct.Success)
                {
                    HsMessageBox.Show("最低价格必须为数字","提示",MessageBoxButton.OK);
                    return false;
                }
            }

            if(string.Empty != tbNewPrice.Text)
            {
                mct = decRegex.Match(tbNewPrice.Text);
                if(!mct.Success)
                {
                    HsMessageBox.Show("最新价格必须为数字","提示",MessageBoxButton.OK);
                    return false;
                }
            }

            if (string.Empty != tbVolumn.Text)
            {
                mct = decRegex.Match(tbVolumn.Text);
                if (!mct.Success)
                {
                    HsMessageBox.Show("成交量必须为数字", "提示", MessageBoxButton.OK);
                    return false;
                }
            }

            if (string.Empty != tbBalance.Text)
            {
                mct = decRegex.Match(tbBalance.Text);
                if (!mct.Success)
                {
                    HsMessageBox.Show("成交金额必须为数字", "提示", MessageBoxButton.OK);
                    return false;
                }
            }

			if (string.Empty != tbBuyOnePrice.Text)
			{
				mct = decRegex.Match(tbBuyOnePrice.Text);
				if (!mct.Success)
				{
					HsMessageBox.Show("买盘口1价格必须为数字", "提示", MessageBoxButton.OK);
					return false;
				}
			}

			if (string.Empty != tbBuyTwoPrice.Text)
			{
				mct = decRegex.Match(tbBuyTwoPrice.Text);
				if (!mct.Success)
				{
					HsMessageBox.Show("买盘口2价格必须为数字", "提示", MessageBoxButton.OK);
					return false;
				}
			}

			if (string.Empty != tbBuyThreePrice.Text)
			{
				mct = decRegex.Match(tbBuyThreePrice.Text);
				if (!mct.Success)
				{
					HsMessageBox.Show("买盘口3价格必须为数字", "提示", MessageBoxButton.OK);
					return false;
				}
			}

			if (string.Empty != tbBuyFourPrice.Text)
			{
				mct = decRegex.Match(tbBuyFourPrice.Text);
				if (!mct.Success)
				{
					HsMessageBox.Show("买盘口4价格必须为数字", "提示", MessageBoxButton.OK);
					return false;
				}
			}

			if (string.Empty != tbBuyFivePrice.Text)
			{
				mct = decRegex.Match(tbBuyFivePrice.Text);
				if (!mct.Success)
				{
					HsMessageBox.Show("买盘口5价格必须为数字", "提示", MessageBoxButton.OK);
					return false;
				}
			}

			if (string.Empty != tbSellOnePrice.Text)
			{
				mct = decRegex.Match(tbSellOnePrice.Text);
				if (!mct.Success)
				{
					HsMessageBox.Show("卖盘口1价格必须为数字", "提示", MessageBoxButton.OK);
					return false;
				}
			}

			if (string.Empty != tbSellTwoPrice.Text)
			{
				mct = decRegex.Match(tbSellTwoPrice.Text);
				if (!mct.Success)
				{
					HsMessageBox.Show("卖盘口2价格必须为数字", "提示", MessageBoxButton.OK);
					return false;
				}
			}

			if (string.Empty != tbSellThreePrice.Text)
			{
				mct = decRegex.Match(tbSellThreePrice.Text);
				if (!mct.Success)
				{
					HsMessageBox.Show("卖盘口3价格必须为数字", "提示", MessageBoxButton.OK);
					return false;
				}
			}

			if (string.Empty != tbSellFourPrice.Text)
			{
				mct = decRegex.Match(tbSellFourPrice.Text);
				if (!mct.Success)
				{
					HsMessageBox.Show("卖盘口4价格必须为数字", "提示", MessageBoxButton.OK);
					return false;
				}
			}

			if (string.Empty != tbSellFivePrice.Text)
			{
				mct = decRegex.Match(tbSellFivePrice.Text);
				if (!mct.Success)
				{
					HsMessageBox.Show("卖盘口5价格必须为数字", "提示", MessageBoxButton.OK);
					return false;
				}
			}
            ////////////////////////////////////买盘数量
			if (string.Empty != tbBuyOneVolumn.Text)
			{
				// Level volumes use intRegex instead, which also accepts a leading minus.
				mct = intRegex.Match(tbBuyOneVolumn.Text);
				if (!mct.Success)
				{
					HsMessageBox.Show("买盘口1数额必须为数字", "提示", MessageBoxButton.OK);
					return false;
				}
			}

			if (string.Empty != tbBuyTwoVolumn.Text)
			{
				mct = intRegex.Match(tbBuyTwoVolumn.Text);
				if (!mct.Success)
				{
					HsMessageBox.Show("买盘口2数额必须为数字", "提示", MessageBoxButton.OK);
					return false;
				}
			}

			if (string.Empty != tbBuyThreeVolumn.Text)
			{
				mct = intRegex.Match(tbBuyThreeVolumn.Text);
				if (!mct.Success)
				{
					HsMessageBox.Show("买盘口3数额必须为数字", "提示", MessageBoxButton.OK);
					return false;
				}
			}

			if (string.Empty != tbBuyFourVolumn.Text)
			{
				mct = intRegex.Match(tbBuyFourVolumn.Text);
				if (!mct.Success)
				{
					HsMessageBox.Show("买盘口4数额必须为数字", "提示", MessageBoxButton.OK);
					return false;
				}
			}

			if (string.Empty != tbBuyFiveVolumn.Text)
			{
				mct = intRegex.Match(tbBuyFiveVolumn.Text);
				if (!mct.Success)
				{
					HsMessageBox.Show("买盘口5数额必须为数字", "提示", MessageBoxButton.OK);
					return false;
				}
			}
            /////////////////////////////////////卖盘数量
			if (string.Empty != tbSellOneVolumn.Text)
			{
				mct = intRegex.Match(tbSellOneVolumn.Text);
				if (!mct.Success)
				{
					HsMessageBox.Show("卖盘口1数额必须为数字", "提示", MessageBoxButton.OK);
					return false;
				}
			}

			if (string.Empty != tbSellTwoVolumn.Text)
			{
				mct = intRegex.Match(tbSellTwoVolumn.Text);
				if (!mct.Success)
				{
					HsMessageBox.Show("卖盘口2数额必须为数字", "提示", MessageBoxButton.OK);
					return false;
				}
			}

			if (string.Empty != tbSellThreeVolumn.Text) 
			{
				mct = intRegex.Match(tbSellThreeVolumn.Text);
				if (!mct.Success)
				{
					HsMessageBox.Show("卖盘口3数额必须为数字", "提示", MessageBoxButton.OK);
					return false;
				}
			}

			if (string.Empty != tbSellFourVolumn.Text)
			{
				mct = intRegex.Match(tbSellFourVolumn.Text);
				if (!mct.Success)
				{
					HsMessageBox.Show("卖盘口4数额必须为数字", "提示", MessageBoxButton.OK);
					return false;
				}
			}

			if (string.Empty != tbSellFiveVolumn.Text)
			{
				mct = intRegex.Match(tbSellFiveVolumn.Text);
				if (!mct.Success)
				{
					HsMessageBox.Show("卖盘口5数额必须为数字", "提示", MessageBoxButton.OK);
					return false;
				}
			}
            return true;
        }

        /// <summary>
        /// Clears all summary and order-book boxes. Time and status controls are left unchanged.
        /// </summary>
        private void EmptyText()
        {
			tbOpenPrice.Text = string.Empty;
			tbHighPrice.Text = string.Empty;
			tbLowPrice.Text = string.Empty;
			tbNewPrice.Text = string.Empty;
            tbVolumn.Text = string.Empty;
            tbBalance.Text = string.Empty;


			tbBuyOnePrice.Text = string.Empty;
			tbBuyOneVolumn.Text = string.Empty;
							
			tbBuyTwoPrice.Text = string.Empty;
			tbBuyTwoVolumn.Text = string.Empty;
							
			tbBuyThreePrice.Text = string.Empty;
			tbBuyThreeVolumn.Text = string.Empty;
							
			tbBuyFourPrice.Text = string.Empty;
			tbBuyFourVolumn.Text = string.Empty;
							
			tbBuyFivePrice.Text = string.Empty;
			tbBuyFiveVolumn.Text = string.Empty;

			//初始化卖盘口数据
			tbSellOnePrice.Text = string.Empty;
			tbSellOneVolumn.Text = string.Empty;
							
			tbSellTwoPrice.Text = string.Empty;
			tbSellTwoVolumn.Text =string.Empty;
							
			tbSellThreePrice.Text = string.Empty;
			tbSellThreeVolumn.Text = string.Empty;
							
			tbSellFourPrice.Text = string.Empty;
			tbSellFourVolumn.Text = string.Empty;
				
			tbSellFivePrice.Text = string.Empty;
			tbSellFiveVolumn.Text = string.Empty;

		}

		//对服务赋值数据
		private void SetQuoteValue(string blockCode,string marketCode)
		{
            // Validation runs before the snapshot is fetched, so nothing is changed or pushed when
            // any box is invalid.
            if(!CheckBoxValue())
            {
                return;
            }

            // The current live snapshot is the template. Fields this window does not edit keep
            // their live values.
            var snapshot = QuaberixContext.QuoteAdapter.GetSnapshot(blockCode, marketCode,  null);
            if (snapshot == null)
            {
                return;
            }

			decimal dtemp = 0.0M;
			long ltemp = 0;

			// An empty box fails TryParse and writes 0 into the snapshot, so a blank field clears
			// that value instead of keeping it.
			decimal.TryParse(tbOpenPrice.Text, out dtemp);
			snapshot.OpenPrice = dtemp;

			decimal.TryParse(tbHighPrice.Text, out dtemp);
            snapshot.HighPrice = dtemp;

			decimal.TryParse(tbLowPrice.Text, out dtemp);
			snapshot.LowPrice = dtemp;

			decimal.TryParse(tbNewPrice.Text, out dtemp);
			snapshot.LastPrice = dtemp;

			decimal.TryParse(tbVolumn.Text, out dtemp);
            snapshot.TotalAmount = dtemp;

            decimal.TryParse(tbBalance.Text, out dtemp);
            snapshot.TotalBalance = dtemp;

            //初始化买盘口数据

            if (snapshot.BidInfos.Count >= 1)
            { 
                decimal.TryParse(tbBuyOnePrice.Text, out dtemp);
                snapshot.BidInfos[0].Price = dtemp;
			    long.TryParse(tbBuyOneVolumn.Text, out ltemp);
			    snapshot.BidInfos[0].Amount = ltemp;
            }

            if(snapshot.BidInfos.Count >= 2)
            { 
                decimal.TryParse(tbBuyTwoPrice.Text, out dtemp);
                snapshot.BidInfos[1].Price = dtemp;
			    long.TryParse(tbBuyTwoVolumn.Text, out ltemp);
			    snapshot.BidInfos[1].Amount = ltemp;
            }

            if(snapshot.BidInfos.Count >= 3)
            { 
                decimal.TryParse(tbBuyThreePrice.Text, out dtemp);
                snapshot.BidInfos[2].Price = dtemp;
			    long.TryParse(tbBuyThreeVolumn.Text, out ltemp);
			    snapshot.BidInfos[2].Amount = ltemp;
            }

            if(snapshot.BidInfos.Count >= 4)
            { 
                decimal.TryParse(tbBuyFourPrice.Text, out dtemp);
                snapshot.BidInfos[3].Price = dtemp;
			    long.TryParse(tbBuyFourVolumn.Text, out ltemp);
			    snapshot.BidInfos[3].Amount = ltemp;
            }

            if(snapshot.BidInfos.Count >= 5)
            { 
                decimal.TryParse(tbBuyFivePrice.Text, out dtemp);
                snapshot.BidInfos[4].Price = dtemp;
			    long.TryParse(tbBuyFiveVolumn.Text, out ltemp);
			    snapshot.BidInfos[4].Amount = ltemp;
            }
            
			//初始化卖盘口数据
            if(snapshot.OfferInfos.Count >= 1)
            { 
                decimal.TryParse(tbSellOnePrice.Text, out dtemp);
                snapshot.OfferInfos[0].Price = dtemp;
			    long.TryParse(tbSellOneVolumn.Text, out ltemp);
			    snapshot.OfferInfos[0].Amount = ltemp;
            }

            if(snapshot.OfferInfos.Count >= 2)
            {
                decimal.TryParse(tbSellTwoPrice.Text, out dtemp);
                snapshot.OfferInfos[1].Price = dtemp;
			    long.TryParse(tbSellTwoVolumn.Text, out ltemp);
			    snapshot.OfferInfos[1].Amount = ltemp;
            }

            if(snapshot.OfferInfos.Count >= 3)
            { 
                decimal.TryParse(tbSellThreePrice.Text, out dtemp);
                snapshot.OfferInfos[2].Price = dtemp;
			    long.TryParse(tbSellThreeVolumn.Text, out ltemp);
			    snapshot.OfferInfos[2].Amount = ltemp;
            }

            if(snapshot.OfferInfos.Count >= 4)
            { 
                decimal.TryParse(tbSellFourPrice.Text, out dtemp);
                snapshot.OfferInfos[3].Price = dtemp;
			    long.TryParse(tbSellFourVolumn.Text, out ltemp);
			    snapshot.OfferInfos[3].Amount = ltemp;
            }

            if(snapshot.OfferInfos.Count >= 5)
            { 
                decimal.TryParse(tbSellFivePrice.Text, out dtemp);
                snapshot.OfferInfos[4].Price = dtemp;
			    long.TryParse(tbSellFiveVolumn.Text, out ltemp);
			    snapshot.OfferInfos[4].Amount = ltemp;
            }

            // With "current time" selected, DataTime is left as the adapter returned it. A custom
            // time with no picked value falls back to now.
            if(rbCustomTime.IsChecked == true)
            {
                snapshot.DataTime = tbTimePicker.Value ?? DateTime.Now;
            }
            snapshot.TradeStatus = TradeStatus;

            // PushSnapshot is found by reflection on the runtime adapter type. If the method is
            // absent, the push is skipped without any message. The adapter itself is passed as the
            // first argument.
            var quoteAdapterMethodPushSp = QuaberixContext.QuoteAdapter.GetType().GetMethod("PushSnapshot");
            if (null == quoteAdapterMethodPushSp) { return; }
            quoteAdapterMethodPushSp.Invoke(QuaberixContext.QuoteAdapter, new object[] { QuaberixContext.QuoteAdapter, snapshot });
        }

		//点击模拟按钮
		private void SimulateClick(object o, RoutedEventArgs s)
		{
            // Folder replay ignores the code boxes. A loop count that is missing, not a number or
            // below 1 becomes 1.
            if(sendByFolderChk.IsChecked.Value)
            {
                int count = 1;
                string strLoopCount = hstxtLoopCount.Text;
                if(!int.TryParse(strLoopCount,out count) || count < 1)
                {
                    count = 1;
                }
                // Replay runs on a worker thread because it sleeps between pushes. Any UI access
                // inside it must go through the Dispatcher.
                Task.Factory.StartNew(()=>
                {
                    HandleFile(count);
                });

                return;
            }

			if (string.IsNullOrEmpty(tbBlockCode.Text) || string.IsNullOrEmpty(tbMarketCode.Text))
			{
				HsMessageBox.Show(this, "请输入品种代码、市场代码", "提示", MessageBoxButton.OK);
				return;
			}

			SetQuoteValue(tbBlockCode.Text, tbMarketCode.Text);
		}

		/// <summary>
		/// Runs on a worker thread. count 1 replays rows in file order, using each row's own delay.
		/// A higher count replays a time-sorted list count times.
		/// </summary>
		private void HandleFile(int count = 1)
		{
			Tuple<bool, FileInfo[]> fileInfoArray = GetFileArray(filePath);
			// The warning is only posted. Execution continues with the empty file list, so nothing
			// is pushed.
			if (!fileInfoArray.Item1)
			{
				this.Dispatcher.BeginInvoke((Action)(() => {
					HsMessageBox.Show("请检查模拟数据文件路径", "提示", MessageBoxButton.OK);
				}));
			}

			List<SimulateTradeViewModel> simulateTradeList = CreateSimulateCollection(fileInfoArray.Item2);

			var quoteAdapterMethodPushSp = QuaberixContext.QuoteAdapter.GetType().GetMethod("PushSnapshot");
			if (null == quoteAdapterMethodPushSp) { return; }
            // Only a single pass honours the per-row Interval.
            if(count == 1)
            {
                foreach (var item in simulateTradeList)
                {
                    quoteAdapterMethodPushSp.Invoke(QuaberixContext.QuoteAdapter, new object[] { QuaberixContext.QuoteAdapter, item.SnapShot });
                    System.Threading.Thread.Sleep(item.Interval);
                }
            }
            else
            {
                // Looping sorts all rows by DataTime, then ProdCode, and ignores the per-row
                // Interval. Rows are sent 10 ms apart, with 100 ms between rounds.
                var quoteList = simulateTradeList.Select(m => m.SnapShot).OrderBy(m => m.DataTime).ThenBy(m => m.ProdCode).ToList();
                for (int i = 0; i < count; i++)
                {
                    foreach (var item in quoteList)
                    {
                        quoteAdapterMethodPushSp.Invoke(QuaberixContext.QuoteAdapter, new object[] { QuaberixContext.QuoteAdapter, item });
                        System.Threading.Thread.Sleep(10);
                    }
                    System.Threading.Thread.Sleep(100);
                }
            }
		}

		/// <summary>
		/// Item1 is false when the folder is missing or empty. Item2 is never null.
		/// </summary>
		private Tuple<bool,FileInfo[]> GetFileArray(string filePath)
		{
			DirectoryInfo di = new DirectoryInfo(filePath);
			if (!di.Exists)
			{
				return new Tuple<bool, FileInfo[]>(false, new FileInfo[0]);
			}
			FileInfo[] files = di.GetFiles();
			if(files.Length == 0)
			{
				return new Tuple<bool, FileInfo[]>(false,files);
			}

			return new Tuple<bool, FileInfo[]>(true, files);

		}

		/// <summary>
		/// Expects file names of the form block.market.ext. For example, "600000.SS.csv" gives
		/// block "600000" and market "SS", and "a.b.c.csv" gives market "b.c". Names with fewer
		/// than two dots are skipped.
		/// </summary>
		private List<SimulateTradeViewModel> CreateSimulateCollection(FileInfo[] fileArray)
		{
			List<SimulateTradeViewModel> simulateTradeCollection = new List<SimulateTradeViewModel>();

			try
			{
				SimulateTradeViewModel viewModel = null;

				foreach (FileInfo info in fileArray)
				{
					viewModel = new SimulateTradeViewModel();
					if (info.Name.Split('.').Length <= 2)
					{
						continue;
					}

					string BlockCode = info.Name.Split('.')[0];
					// The market code runs from after the first dot to the last dot, so it may
					// itself contain dots.
					string Marketcode = info.Name.Substring(info.Name.Split('.')[0].Length + 1, info.Name.LastIndexOf('.') - info.Name.Split('.')[0].Length - 1);

					List<SimulateTradeViewModel> tradelist = ReadFile(info.FullName, BlockCode, Marketcode);
					foreach (var item in tradelist)
					{
						simulateTradeCollection.Add(item);
					}
				}
			}
			catch(Exception ex)
			{
				// Rethrowing with "throw ex" resets the stack trace. Any read error aborts the
				// whole replay.
				throw ex;
			}

			return simulateTradeCollection;
		}

		/// <summary>
		/// Reads one CSV file with the system ANSI code page (Encoding.Default). Each data row
		/// becomes one snapshot plus a delay.
		/// </summary>
		private List<SimulateTradeViewModel> ReadFile(string FilePath, string blockCode, string marketcode)
		{
			List<SimulateTradeViewModel> viewModelCollection = new List<SimulateTradeViewModel>();

			using (FileStream fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read))
			{

				using (StreamReader sr = new StreamReader(fs, Encoding.Default))
				{



					try
					{
						string reader = string.Empty;

						do
						{
							SimulateTradeViewModel viewModel = new SimulateTradeViewModel();
							// A fresh snapshot is fetched for each row as a template. Fields the
							// CSV does not set keep the live values.
							QuoteSnapshot snapshot = QuaberixContext.QuoteAdapter.GetSnapshot(blockCode,marketcode,null);

							reader = sr.ReadLine();
							// The first empty line ends the file, so rows after a blank line are
							// never read.
							if (string.IsNullOrEmpty(reader))
							{
								break;
							}
							string[] valueArray = reader.Split(',');
							// A header row is recognised only by its first cell being "开盘价".
							if (valueArray[0].ToString().Equals("开盘价"))
							{
								continue;
							}

							decimal dtemp = 0.0M;
							long ltemp = 0;

							// Column layout: 0-5 summary, 6-15 bid price/volume pairs, 16-25 offer
							// pairs, 26 time, 27 status, 28-37 and 40 extra fields, 74 delay. A
							// row with fewer than 75 cells throws IndexOutOfRangeException and
							// aborts the replay.
							decimal.TryParse(valueArray[0], out dtemp);
							snapshot.OpenPrice = dtemp;

							decimal.TryParse(valueArray[1], out dtemp);
							snapshot.HighPrice = dtemp;

							decimal.TryParse(valueArray[2], out dtemp);
							snapshot.LowPrice = dtemp;

							decimal.TryParse(valueArray[3], out dtemp);
							snapshot.LastPrice = dtemp;

							decimal.TryParse(valueArray[4], out dtemp);
							snapshot.TotalAmount = dtemp;

                            decimal.TryParse(valueArray[5], out dtemp);
                            snapshot.TotalBalance = dtemp;
                            

							//初始化买盘口数据
							if(snapshot.BidInfos.Count >= 1)
                            { 
                                decimal.TryParse(valueArray[6], out dtemp);
                                snapshot.BidInfos[0].Price = dtemp;
								long.TryParse(valueArray[7], out ltemp);
								snapshot.BidInfos[0].Amount = ltemp;
                            }

							if(snapshot.BidInfos.Count >= 2)
                            { 
                                decimal.TryParse(valueArray[8], out dtemp);
                                snapshot.BidInfos[1].Price = dtemp;
								long.TryParse(valueArray[9], out ltemp);
								snapshot.BidInfos[1].Amount = ltemp;
                            }

							if(snapshot.BidInfos.Count >= 3)
                            { 
                                decimal.TryParse(valueArray[10], out dtemp);
                                snapshot.BidInfos[2].Price = dtemp;
								long.TryParse(valueArray[11], out ltemp);
								snapshot.BidInfos[2].Amount = ltemp;
                            }

							if(snapshot.BidInfos.Count >= 4)
                            { 
                                decimal.TryParse(valueArray[12], out dtemp);
                                snapshot.BidInfos[3].Price = dtemp;
								long.TryParse(valueArray[13], out ltemp);
								snapshot.BidInfos[3].Amount = ltemp;
                            }

							if(snapshot.BidInfos.Count >= 5)
                            { 
                                decimal.TryParse(valueArray[14], out dtemp);
                                snapshot.BidInfos[4].Price = dtemp;
								long.TryParse(valueArray[15], out ltemp);
								snapshot.BidInfos[4].Amount = ltemp;
                            }
                            
							//初始化卖盘口数据
							if(snapshot.OfferInfos.Count >= 1)
                            { 
                                decimal.TryParse(valueArray[16], out dtemp);
                                snapshot.OfferInfos[0].Price = dtemp;
								long.TryParse(valueArray[17], out ltemp);
								snapshot.OfferInfos[0].Amount = ltemp;
                            }

							if(snapshot.OfferInfos.Count >= 2)
                            {
                                decimal.TryParse(valueArray[18], out dtemp);
                                snapshot.OfferInfos[1].Price = dtemp;
								long.TryParse(valueArray[19], out ltemp);
								snapshot.OfferInfos[1].Amount = ltemp;
                            }

							if(snapshot.OfferInfos.Count >= 3)
                            { 
                                decimal.TryParse(valueArray[20], out dtemp);
                                snapshot.OfferInfos[2].Price = dtemp;
								long.TryParse(valueArray[21], out ltemp);
								snapshot.OfferInfos[2].Amount = ltemp;
                            }

							if(snapshot.OfferInfos.Count >= 4)
                            { 
                                decimal.TryParse(valueArray[22], out dtemp);
                                snapshot.OfferInfos[3].Price = dtemp;
								long.TryParse(valueArray[23], out ltemp);
								snapshot.OfferInfos[3].Amount = ltemp;
                            }

							if(snapshot.OfferInfos.Count >= 5)
                            { 
                                decimal.TryParse(valueArray[24], out dtemp);
                                snapshot.OfferInfos[4].Price = dtemp;
								long.TryParse(valueArray[25], out ltemp);
								snapshot.OfferInfos[4].Amount = ltemp;
                            }

							DateTime dt = DateTime.MinValue;
							// An unparsable time becomes DateTime.MinValue rather than keeping the
							// live time.
							DateTime.TryParse(valueArray[26], out dt);
							snapshot.DataTime = dt;

                            //初始化交易状态
                            string tradeStatusValue = valueArray[27];
                            // A blank status keeps the template's status. An unrecognised name
                            // becomes Stop.
                            if(!string.IsNullOrWhiteSpace(tradeStatusValue))
                            {
                                TradeStatus tradeStatus = TradeStatus.Stop;
                                switch(tradeStatusValue.ToUpper())
                                {
                                    case "NOTRADE":
                                        tradeStatus = TradeStatus.NoTrade;
                                        break;
                                    case "PREOPEN":
                                        tradeStatus = TradeStatus.PreTrade;
                                        break;
                                    case "ALLOTUP":
                                        tradeStatus = TradeStatus.AllotUp;
                                        break;
                                    case "ALLOTLOW":
                                        tradeStatus = TradeStatus.AllotLow;
                                        break;
                                    case "UNALLOT":
                                        tradeStatus = TradeStatus.UnAllot;
                                        break;
                                    case "CALLAUCTION":
                                        tradeStatus = TradeStatus.CollectBid;
                                        break;
                                    case "ACTIVE":
                                        tradeStatus = TradeStatus.Trade;
                                        break;
                                    case "SUSPEND":
                                        tradeStatus = TradeStatus.Suspend;
                                        break;
                                    case "STOP":
                                        tradeStatus = TradeStatus.Stop;
                                        break;
                                    case "CLOSE":
                                        tradeStatus = TradeStatus.EndTrade;
                                        break;
                                    case "VOLIATION":
                                        tradeStatus = TradeStatus.VOLA;
                                        break;
                                    default:
                                        break;
                                }

                                snapshot.TradeStatus = tradeStatus;
                            }

                            string _specialMarker = valueArray[28];
                            // The optional fields below overwrite the template only when the cell
                            // is non-blank. The numeric ones also require the value to parse.
                            if(!string.IsNullOrWhiteSpace(_specialMarker))
                            {
                                snapshot.SpecialMarker = _specialMarker;
                            }

                            string _tradingphasecode = valueArray[29];
                            if(!string.IsNullOrWhiteSpace(_tradingphasecode))
                            {
                                snapshot.Tradingphasecode = _tradingphasecode;
                            }

                            string _exerciseType = valueArray[30];
                            if(!string.IsNullOrWhiteSpace(_exerciseType))
                            {
                                snapshot.ExerciseType = _exerciseType;
                            }

                            string _underlying = valueArray[31];
                            if(!string.IsNullOrWhiteSpace(_underlying))
                            {
                                snapshot.Underlying = _underlying;
                            }

                            string _exerciseDate = valueArray[32];
                            if(!string.IsNullOrWhiteSpace(_exerciseDate))
                            {
                                int extemp = 0;
                                if(int.TryParse(_exerciseDate,out extemp))
                                {
                                    snapshot.ExerciseDate = extemp;
                                }
                            }

                            string _exercisePrice = valueArray[33];
                            if(!string.IsNullOrWhiteSpace(_exercisePrice))
                            {
                                decimal dexetemp = 0.0M;
                                if(decimal.TryParse(_exercisePrice,out dexetemp))
                                {
                                    snapshot.ExercisePrice = dexetemp;
                                }
                            }

                            string _callPut = valueArray[34];
                            if(!string.IsNullOrWhiteSpace(_callPut))
                            {
                                snapshot.CallPut = _callPut;
                            }                        

                            string _startTradeDate = valueArray[35];
                            if(!string.IsNullOrWhiteSpace(_startTradeDate))
                            {
                                int staTemp=0;
                                if(int.TryParse(_startTradeDate,out staTemp))
                                {
                                    snapshot.StartTradeDate = staTemp;
                                }
                            }

                            string _endTradeDate = valueArray[36];
                            if(!string.IsNullOrWhiteSpace(_endTradeDate))
                            {
                                int endTemp = 0;
                                if(int.TryParse(_endTradeDate,out endTemp))
                                {
                                    snapshot.EndTradeDate = endTemp;
                                }
                            }

                            string _expireDate = valueArray[37];
                            if(!string.IsNullOrWhiteSpace(_expireDate))
                            {
                                int epTemp = 0;
                                if(int.TryParse(_expireDate,out epTemp))
                                {
                                    snapshot.ExpireDate = epTemp;
                                }
                            }

                            string _pos = valueArray[40];
                            if (!string.IsNullOrWhiteSpace(_pos))
                            {
                                long posTemp = 0;
                                if (long.TryParse(_pos, out posTemp))
                                {
                                    snapshot.Position = posTemp;
                                }
                            }


                            // Only the clone is stored, so later rows do not share this object.
                            var clone = QuaberixCommon.Clone(snapshot);

                            viewModel.SnapShot = clone;
							int interval = 0;
							// The delay is in milliseconds and is passed to Thread.Sleep. A blank
							// or invalid cell gives 0.
							int.TryParse(valueArray[74], out interval);
							viewModel.Interval = interval;
							viewModelCollection.Add(viewModel);
							
						} while (!string.IsNullOrEmpty(reader));
					}
					catch (Exception ex)
					{
						throw ex;
					}
					sr.Close();
					fs.Close();
				}
			}            

			return viewModelCollection;
		}

        public ICommand CheckedCommand
		    => new RelayCommand<bool>((ischecked) => 
                {

                });


		/// <summary>
		/// The path is taken relative to the application base directory. An absolute path replaces
		/// the base, as Path.Combine does.
		/// </summary>
		public static void SetFilePath(string filePath)
		{
			QuaberixSimulateTradeWnd.filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, filePath);
		}

        private void ClickRBCurrentTime(object sender, RoutedEventArgs e)
        {
			// The null check matters because Checked can fire during InitializeComponent, before
			// the picker has been created.
			if (tbTimePicker != null)
			{
				tbTimePicker.IsEnabled = rbCustomTime.IsChecked.GetValueOrDefault();
			}
        }

        private void SetTimePickerNodata(object sender, RoutedEventArgs e)
        {
			if (tbTimePicker != null)
			{
				tbTimePicker.IsEnabled = rbCustomTime.IsChecked.GetValueOrDefault();
			}
        }

        private void ClickCmbLocation(object sender, SelectionChangedEventArgs e)
        {
            // Indexes must match the order of the combo box items. A selection index of -1 keeps
            // the previous status.
            switch(CmbLocation.SelectedIndex)
            {
            case 0:
                TradeStatus = TradeStatus.NoTrade;
                break;
            case 1:
                TradeStatus = TradeStatus.PreTrade;
                break;
            case 2:
                TradeStatus = TradeStatus.AllotUp;
                break;
            case 3:
                TradeStatus = TradeStatus.AllotLow;
                break;
            case 4:
                TradeStatus = TradeStatus.UnAllot;
                break;
            case 5:
                TradeStatus = TradeStatus.CollectBid;
                break;
            case 6:
                TradeStatus = TradeStatus.Trade;
                break;
            case 7:
                TradeStatus = TradeStatus.Suspend;
                break;
            case 8:
                TradeStatus = TradeStatus.Stop;
                break;
            case 9:
                TradeStatus = TradeStatus.EndTrade;
                break;
            case 10:
                TradeStatus = TradeStatus.VOLA;
                break;
            case 11:
                TradeStatus = TradeStatus.Unknow;
                break;
            }
        }
    }
}
