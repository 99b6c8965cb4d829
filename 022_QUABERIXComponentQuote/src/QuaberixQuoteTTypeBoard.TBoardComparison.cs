using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using QUABERIX.Core;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 期权T型报价板状态
    /// </summary>
    public enum ProductProblemCodes
    {
        Normal = 0,
    }

    /// <summary>
    /// T型报价板注册到当前行情列表的合约方向
    /// </summary>
    public enum QuoteTBoardType
    {
        C_Quote = 0,
        P_Quote = 1,
    }

    public partial class QuaberixQuoteTTypeBoard : ComponentBase, IDisposable, IHandle<ThemeChangedMessage>
    {
        private const string Str_Quote_Call_QuoteBoard_Prefix = "认购";
        private const string Str_Quote_Put_QuoteBoard_Prefix = "认沽";

        /// <summary>
        /// 当前订阅行情的合约（含各合约的 HKF 指标代码）
        /// </summary>
        private List<QuoteCode> _subscribedQuoteCodes = new List<QuoteCode>();
        private int hamTeamViewportSize;
        private bool isDataGridSyncUpdate;
        private MenuItem _allOptionMenuItem;
        private MenuItem _removeOptionMenuItem;
        private Dictionary<string, string> _columnAliasNames;
        /// <summary>
        /// 认购、认沽两侧横向滚动条停在起始位置
        /// </summary>
        private bool _isScrollAtStart = true;
        /// <summary>
        /// 拖动纵向滚动条翻页中，期间不刷新推送的行情
        /// </summary>
        private bool _isScrollPaging;
        private bool _isKeyPressed;
        private int _pricePrecision = 2;
        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// 状态文本：模板与产品状态
        /// </summary>
        public string Temp
        {
            get { return GetValue(() => Temp); }
            set { SetValue(() => Temp, value); }
        }

        /// <summary>
        /// 模板名称
        /// </summary>
        public string TemplateLocalizeKey { get; set; }

        public ProductProblemCodes ProductProblemCode { get; set; }

        /// <summary>
        /// 注册到当前行情列表的合约方向
        /// </summary>
        public QuoteTBoardType QuoteType { get; set; }

        /// <summary>
        /// 交易行情（true）或协议行情（false）
        /// </summary>
        public bool IsMarketPriceMode
        {
            get { return GetValue(() => IsMarketPriceMode); }
            set { SetValue(() => IsMarketPriceMode, value); }
        }

        /// <summary>
        /// 显示指标视图
        /// </summary>
        public bool IsIndexView
        {
            get { return GetValue(() => IsIndexView); }
            set { SetValue(() => IsIndexView, value); }
        }

        /// <summary>
        /// 导出进度显示
        /// </summary>
        public Visibility CsvProcessVisibility
        {
            get { return GetValue(() => CsvProcessVisibility); }
            set { SetValue(() => CsvProcessVisibility, value); }
        }

        /// <summary>
        /// 按数据源更新总数并刷新可视区域的行和行情订阅；resubscribe 时先退订全部再订阅可视合约
        /// </summary>
        private async Task<List<QuoteCode>> ProcessMulitYtpeData(bool resubscribe = false)
        {
            if (resubscribe)
            {
                ClearAllProductQuote();
            }
            ViewManager.TotalCount = _quoteTBoardDataProvider.TotalRecordCount;
            await RefreshTViewportSourceAsync(null);
            return _subscribedQuoteCodes;
        }

        /// <summary>
        /// 退订报价板订阅的全部合约
        /// </summary>
        private void ClearAllProductQuote()
        {
            QuoteUtil.UnSubscribeQuote(this, _subscribedQuoteCodes);
            _subscribedQuoteCodes = new List<QuoteCode>();
        }

        /// <summary>
        /// 标的为空：取消加载，退订行情，清空数据源与各行
        /// </summary>
        private async void DisableSubject()
        {
            _refreshSubjectCancelTokenSource?.Cancel();
            ClearAllProductQuote();
            _quoteTBoardDataProvider = new EmptyQuoteTBoardDataProvider();
            ExerciseMonth = new List<string>();
            UnderlyingStockName = null;
            ViewManager.Value = 0;
            ViewManager.TotalCount = 0;
            await RefreshTViewportSourceAsync();
        }

        /// <summary>
        /// 拖动滚动条结束：刷新当前页并订阅行情
        /// </summary>
        private void _scrollBar_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (!_isScrollPaging)
            {
                return;
            }
            _isScrollPaging = false;
            _ = RefreshTViewportSourceAsync(null);
        }

        /// <summary>
        /// 发布所选行的认购、认沽合约（标的证券改变事件）
        /// </summary>
        private void PublishUnderlyingStockInfo(TQuotationModel item)
        {
            if (item?.COptionCode == null || item.POptionCode == null || string.IsNullOrEmpty(item.StrExercisePrice))
            {
                return;
            }
            OnUnderlyingChanged(new QuaberixQuoteTBoardEventArgs(
                new QuoteCode(item.COptionCode.ProdCode, item.COptionCode.MarketCode),
                new QuoteCode(item.POptionCode.ProdCode, item.POptionCode.MarketCode),
                _currentOptionType, UnderlyingChangedEvent));
        }

        /// <summary>
        /// 选中行中当前方向的合约设为当前产品
        /// </summary>
        private void AddQuotationCodeHis(TQuotationModel row)
        {
            OptionVM option = _currentOptionType == TOptionType.Call ? row?.COptionCode
                : _currentOptionType == TOptionType.Put ? row?.POptionCode : null;
            if (option == null || string.IsNullOrEmpty(option.ProdCode))
            {
                return;
            }
            UserContext.SetCurrentProduct(new QuoteCode(option.ProdCode, option.MarketCode));
        }

        /// <summary>
        /// 界面文字：本组件没有资源表，取键本身
        /// </summary>
        private static string GetLocalizeString(string key)
        {
            return key;
        }

        private void SetButtionEnable(bool enable)
        {
            if (comboBoxExerciseMonth != null)
            {
                comboBoxExerciseMonth.IsEnabled = enable;
            }
        }

        /// <summary>
        /// 显示到期月份栏
        /// </summary>
        private void ShowQuoteTBoardDateBar()
        {
            comboBoxExerciseMonth.Visibility = Visibility.Visible;
        }

        private void SetCSVProcssFlleInvisibility()
        {
            CsvProcessVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 左右键横向滚动
        /// </summary>
        private void ScrollProcess(ScrollViewer scrollViewer, Key key)
        {
            if (key == Key.Left)
            {
                scrollViewer.LineLeft();
            }
            else if (key == Key.Right)
            {
                scrollViewer.LineRight();
            }
        }

        /// <summary>
        /// 清除键盘翻页、拖动翻页状态
        /// </summary>
        private void DisableState()
        {
            _isKeyPressed = false;
            _isScrollPaging = false;
        }

        private void SwitchPriceMode(bool isMarketPrice)
        {
            IsIndexView = false;
            IsMarketPriceMode = isMarketPrice;
        }

        private void ShowIndexView()
        {
            IsIndexView = true;
        }

        /// <summary>
        /// 导出列：认购侧由外向内排列，认沽侧取倒序
        /// </summary>
        private Dictionary<string, string> GetExportColumnMap()
        {
            return new Dictionary<string, string>
            {
                { "ProdCode", "代码" },
                { "StrPosition", "持仓量" },
                { "StrTotalAmount", "成交额" },
                { "Change", "涨跌" },
                { "ChangePct", "涨跌幅" },
                { "BuyPrice", "买价" },
                { "SellPrice", "卖价" },
                { "LastPrice", "最新价" },
            };
        }
    }
}
