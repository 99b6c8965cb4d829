namespace OptionsTradingInfo
{
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using HSUCF.WPF.Controls;
    
    
    /// <summary>
    /// BuyInStock
    /// </summary>
    public partial class BuyInStock : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        #pragma warning disable 1591
        
        internal System.Windows.Controls.ContentControl StockPlaceOrderComponent;
        
        internal System.Windows.Controls.ContentControl StockPriceInfoComponent;
        
        internal HSUCF.WPF.Controls.HsButton holdTotalButton1;
        
        internal System.Windows.Controls.Grid holdTotalButtonDatagrid;
        
        internal HSUCF.WPF.Controls.HsDataGrid DataGridHoldTotal;
        
        internal HSUCF.WPF.Controls.HsButton entrustTotalButton1;
        
        internal HSUCF.WPF.Controls.HsButton entrustCancelButton1;
        
        internal HSUCF.WPF.Controls.HsButton entrustTotalButton2;
        
        internal HSUCF.WPF.Controls.HsButton entrustCancelButton2;
        
        internal System.Windows.Controls.Grid EntrustTotalButtonDatagrid;
        
        internal HSUCF.WPF.Controls.HsDataGrid DataGridEntrustPlaceOrderLightly;
        
        internal System.Windows.Controls.Grid EntrustAbleToCancelDatagrid;
        
        internal HSUCF.WPF.Controls.HsDataGrid EntrustAbleToCancelPlaceOrderLightly;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/OptionsTradingInfo;component/usercontrol/buyinstock.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\UserControl\BuyInStock.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.StockPlaceOrderComponent = ((System.Windows.Controls.ContentControl)(target));
            return;
            case 2:
            this.StockPriceInfoComponent = ((System.Windows.Controls.ContentControl)(target));
            return;
            case 3:
            this.holdTotalButton1 = ((HSUCF.WPF.Controls.HsButton)(target));
            return;
            case 4:
            this.holdTotalButtonDatagrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 5:
            this.DataGridHoldTotal = ((HSUCF.WPF.Controls.HsDataGrid)(target));
            
            #line 41 "..\..\..\UserControl\BuyInStock.xaml"
            this.DataGridHoldTotal.GotFocus += new System.Windows.RoutedEventHandler(this.DataGridHoldTotal_GotFocus);
            
            #line default
            #line hidden
            return;
            case 6:
            
            #line 53 "..\..\..\UserControl\BuyInStock.xaml"
            ((HSUCF.WPF.Controls.HsButton)(target)).Click += new System.Windows.RoutedEventHandler(this.Check_Cancel_Click);
            
            #line default
            #line hidden
            return;
            case 7:
            
            #line 55 "..\..\..\UserControl\BuyInStock.xaml"
            ((HSUCF.WPF.Controls.HsButton)(target)).Click += new System.Windows.RoutedEventHandler(this.All_Cancel_Click);
            
            #line default
            #line hidden
            return;
            case 8:
            this.entrustTotalButton1 = ((HSUCF.WPF.Controls.HsButton)(target));
            
            #line 62 "..\..\..\UserControl\BuyInStock.xaml"
            this.entrustTotalButton1.Click += new System.Windows.RoutedEventHandler(this.entrustTotalButton1_Click);
            
            #line default
            #line hidden
            return;
            case 9:
            this.entrustCancelButton1 = ((HSUCF.WPF.Controls.HsButton)(target));
            
            #line 64 "..\..\..\UserControl\BuyInStock.xaml"
            this.entrustCancelButton1.Click += new System.Windows.RoutedEventHandler(this.entrustCancelButton1_Click);
            
            #line default
            #line hidden
            return;
            case 10:
            this.entrustTotalButton2 = ((HSUCF.WPF.Controls.HsButton)(target));
            
            #line 66 "..\..\..\UserControl\BuyInStock.xaml"
            this.entrustTotalButton2.Click += new System.Windows.RoutedEventHandler(this.entrustTotalButton2_Click);
            
            #line default
            #line hidden
            return;
            case 11:
            this.entrustCancelButton2 = ((HSUCF.WPF.Controls.HsButton)(target));
            
            #line 68 "..\..\..\UserControl\BuyInStock.xaml"
            this.entrustCancelButton2.Click += new System.Windows.RoutedEventHandler(this.entrustCancelButton2_Click);
            
            #line default
            #line hidden
            return;
            case 12:
            this.EntrustTotalButtonDatagrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 13:
            this.DataGridEntrustPlaceOrderLightly = ((HSUCF.WPF.Controls.HsDataGrid)(target));
            
            #line 93 "..\..\..\UserControl\BuyInStock.xaml"
            this.DataGridEntrustPlaceOrderLightly.GotFocus += new System.Windows.RoutedEventHandler(this.DataGridEntrustPlaceOrderLightly_GotFocus);
            
            #line default
            #line hidden
            return;
            case 14:
            this.EntrustAbleToCancelDatagrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 15:
            this.EntrustAbleToCancelPlaceOrderLightly = ((HSUCF.WPF.Controls.HsDataGrid)(target));
            
            #line 108 "..\..\..\UserControl\BuyInStock.xaml"
            this.EntrustAbleToCancelPlaceOrderLightly.GotFocus += new System.Windows.RoutedEventHandler(this.DataGridEntrustPlaceOrderLightly_GotFocus);
            
            #line default
            #line hidden
            return;
            }
            this._contentLoaded = true;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 16:
            
            #line 214 "..\..\..\UserControl\BuyInStock.xaml"
            ((System.Windows.Controls.Border)(target)).PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.Border_PreviewMouseLeftButtonDown);
            
            #line default
            #line hidden
            break;
            case 17:
            
            #line 132 "..\..\..\UserControl\BuyInStock.xaml"
            ((System.Windows.Controls.TextBlock)(target)).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.EditSubParam_MouseLeftButtonUp_entrust);
            
            #line default
            #line hidden
            break;
            case 18:
            
            #line 183 "..\..\..\UserControl\BuyInStock.xaml"
            ((System.Windows.Controls.TextBlock)(target)).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.EditSubParam_MouseLeftButtonUp_entrust);
            
            #line default
            #line hidden
            break;
            }
        }
    }
}
