/*
 * A templated WPF control that finds a correlation matrix, a correlation line chart and an
 * optional parameter part in its template, then wires them together. CalculateCommand stores a
 * template, which reaches the matrix through InitData only once the component content is
 * initialized. Selecting a matrix cell draws that row/column pair on the chart, and a fresh matrix
 * load clears the chart. UpDownCommand hides or shows the chart and resizes the matrix grid,
 * ExportImgCommand saves the whole control as a PNG, and Dispose detaches the matrix handlers and
 * disposes each part. A small converter turns a matching value into a star row height.
 */
using HSUCF.WPF.Core;
using QUABERIX.Core;
using Microsoft.Win32;
using System.Collections.Generic;
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace QUABERIX.Component.Quote
{
  [TemplatePart(Name = "Part_Parameter", Type = typeof(QuaberixQuoteCorrelationChart))]
  [TemplatePart(Name = "Part_Chart", Type = typeof(QuaberixQuoteCorrelationChart))]
  [TemplatePart(Name = "Part_Matrix", Type = typeof(QuaberixQuoteCorrelationMatrix))]
  public class QuaberixQuoteCorrelationAnalyze : ComponentBase, IDisposable
  {
    #region 模板属性
    /// <summary>
    ///  相关性矩阵
    /// </summary>
    public QuaberixQuoteCorrelationMatrix Matrix
    {
      // Null until OnComponentContentInitialized has located the Part_Matrix child.
      get { return part_matrix; }
    }
    /// <summary>
    /// 方向图标
    /// </summary>
    public string PicSource
    {
      get { return (string)GetValue(PicSourceProperty); }
      set { SetValue(PicSourceProperty, value); }
    }

    /// <summary>
    /// Besides choosing the icon, this value is the toggle state read by DoUpDown: "down" means the
    /// chart is currently shown, and any other value is treated as collapsed.
    /// </summary>
    public static DependencyProperty PicSourceProperty = DependencyProperty.Register(
        "PicSource", typeof(string), typeof(QuaberixQuoteCorrelationAnalyze), new PropertyMetadata("down"));

    /// <summary>
    /// 方向图标
    /// </summary>
    public string PicHoverSource
    {
      get { return (string)GetValue(PicHoverSourceProperty); }
      set { SetValue(PicHoverSourceProperty, value); }
    }

    public static DependencyProperty PicHoverSourceProperty = DependencyProperty.Register(
        "PicHoverSource", typeof(string), typeof(QuaberixQuoteCorrelationAnalyze), new PropertyMetadata("up"));

    /// <summary>
    /// 更多/返回按钮
    /// </summary>
    public ICommand UpDownCommand { get; set; }

    /// <summary>
    /// 计算
    /// </summary>
    public ICommand CalculateCommand { get; set; }

    /// <summary>
    /// 导出图表
    /// </summary>
    public ICommand ExportImgCommand { get; set; }
    #endregion

    #region 模板字段
    private QuaberixQuoteCorrelationMatrix part_matrix;
    private QuaberixQuoteCorrelationChart part_chart;
    /// <summary>
    /// Last template received from CalculateCommand; it may arrive before the parts exist and is
    /// applied later by UpdateView.
    /// </summary>
    private CorrelationAnalyzeTemplate part_template;
    private QuaberixQuoteCorrelationParameter part_param;
    #endregion

    static QuaberixQuoteCorrelationAnalyze()
    {
      // Points the default style key at this type so the theme template for this control, with its
      // named parts, is applied.
      DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteCorrelationAnalyze), new FrameworkPropertyMetadata(typeof(QuaberixQuoteCorrelationAnalyze)));
    }

    public QuaberixQuoteCorrelationAnalyze()
    {
      UpDownCommand = new RelayCommand(DoUpDown);
      // The template to calculate arrives as the command parameter.
      CalculateCommand = new RelayCommand<CorrelationAnalyzeTemplate>(DoCalculate);
      ExportImgCommand = new RelayCommand(DoDataExport);
    }

    protected override void OnComponentContentInitialized(RoutedEventArgs e)
    {
      base.OnComponentContentInitialized(e);
      // Matrix and chart are required and throw if absent; the parameter part is not null-checked
      // and is only used by Dispose through a null-conditional call.
      part_matrix = VisualTreeOper.FindFirstVisualChild<QuaberixQuoteCorrelationMatrix>(this, "Part_Matrix");
      if(part_matrix == null)
      {
        throw new ArgumentNullException("没找到相关性分析计算图 Part_Matrix");
      }
      part_chart = VisualTreeOper.FindFirstVisualChild<QuaberixQuoteCorrelationChart>(this, "Part_Chart");
      if (part_chart == null)
      {
        throw new ArgumentNullException("没找到相关性折线图控件 Part_Chart");
      }
      part_param = VisualTreeOper.FindFirstVisualChild<QuaberixQuoteCorrelationParameter>(this, "Part_Parameter");
      // Subscribed once here and removed again in Dispose.
      part_matrix.MatrixCellSelected += new QuaberixQuoteMatrixEventHandler(OnMatrixCellSelected);
      part_matrix.MatrixInitComplete += new RoutedEventHandler(OnMatrixInitComplete);
      // Applies a template that CalculateCommand delivered before initialization.
      UpdateView();
    }

    //矩阵表格选中事件
    private void OnMatrixCellSelected(object sender, QuaberixQuoteCorrelationEventArgs e)
    {
      if (part_chart != null)
      {
        // Passes the selected cell's row and column products together with their K-line lists, so
        // the chart plots the pair behind that cell.
        part_chart.SetChart(e.RowProduct, e.RowKLineInfos, e.ColumnProduct, e.ColumnKLineInfos);
      }
    }

    //矩阵表格数据初始化完成事件
    private void OnMatrixInitComplete(object sender, EventArgs e)
    {
      if (part_chart != null)
      {
        // Clears the chart when the matrix reloads so it no longer shows a pair from the previous
        // data.
        part_chart.ClearChart();
      }
    }

    private void DoUpDown()
    {
      // Collapsing the chart lets the grid grow to the control height minus 82, e.g. ActualHeight
      // 600 gives 518; showing the chart again restores the fixed 378.
      if (PicSource == "down")
      {
        PicSource = "up1";
        PicHoverSource = "down2";
        part_chart.SetChartVisibility(Visibility.Collapsed);
        part_matrix.DataGridMaxHeight = this.ActualHeight - 82;
        //记录用户行为
        QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("BtnClick", new KeyValuePair<string, object>("LCommodity", part_chart?.currentMainStock?.ProdCode + "." + part_chart?.currentMainStock?.MarketCode), new KeyValuePair<string, object>("RCommodity", part_chart?.currentVarietyStock?.ProdCode + "." + part_chart?.currentVarietyStock?.MarketCode), new KeyValuePair<string, object>("Window", "双相关性-指定图表"));
      }
      else
      {
        PicSource = "down";
        PicHoverSource = "up";
        part_chart.SetChartVisibility(Visibility.Visible);
        part_matrix.DataGridMaxHeight = 378;
        QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("BtnClick", new KeyValuePair<string, object>("LCommodity", part_chart?.currentMainStock?.ProdCode + "." + part_chart?.currentMainStock?.MarketCode), new KeyValuePair<string, object>("RCommodity", part_chart?.currentVarietyStock?.ProdCode + "." + part_chart?.currentVarietyStock?.MarketCode), new KeyValuePair<string, object>("Window", "双相关性-表格"));
      }
    }

    //刷新模板值
    private void UpdateView()
    {
      // Does nothing until a template has been supplied.
      if (part_template != null)
      {
        part_matrix.InitData(part_template);
      }
    }

    /// <summary>
    /// 表格导出
    /// </summary>
    private void DoDataExport()
    {
      SaveFileDialog saveFileDialog = new SaveFileDialog();
      saveFileDialog.Title = "相关性分析.png";
      saveFileDialog.RestoreDirectory = true;
      saveFileDialog.Filter = @"All Files(*.png)|*.png";
      saveFileDialog.FileName = saveFileDialog.Title;
      // A cancelled dialog returns false, so nothing is written, but the behaviour record below is
      // logged either way.
      if (saveFileDialog.ShowDialog().Value)
      {
        System.IO.FileStream fileStream = new System.IO.FileStream(saveFileDialog.FileName, System.IO.FileMode.Create);
        // The bitmap size is the control's actual size truncated to whole pixels at 96 DPI, so one
        // pixel matches one device-independent unit.
        RenderTargetBitmap bmp = new RenderTargetBitmap((int)this.ActualWidth, (int)this.ActualHeight, 96, 96, PixelFormats.Pbgra32);
        bmp.Render(this);  //这里的this可替换成为panel等任意control
        var png = new PngBitmapEncoder();
        png.Frames.Add(BitmapFrame.Create(bmp));
        png.Save(fileStream);
        fileStream.Close();
      }
      //记录用户行为
      QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("BtnClick", new KeyValuePair<string, object>("Btn", "行为分析_导出"), new KeyValuePair<string, object>("LCommodity", part_matrix?.RowVarieties() ?? ""), new KeyValuePair<string, object>("RCommodity", part_matrix?.ColumnVarieties() ?? ""));
    }

    public void Dispose()
    {
      part_param?.Dispose();
      if (part_matrix != null)
      {
        // Handlers are detached before the matrix is disposed so its events no longer reach this
        // control.
        part_matrix.MatrixCellSelected -= OnMatrixCellSelected;
        part_matrix.MatrixInitComplete -= OnMatrixInitComplete;
        part_matrix.Dispose();
      }
      part_chart?.Dispose();
    }

    /// <summary>
    /// 按模板计算
    /// </summary>
    /// <param name="template"></param>
    private void DoCalculate(CorrelationAnalyzeTemplate template)
    {
      part_template = template;
      // Before initialization the template is only stored; OnComponentContentInitialized applies
      // it later through UpdateView.
      if(IsComponentContentInitialized)
      {
        UpdateView();
      }
    }
  }

  /// <summary>
  /// Returns the star height "1.1*" when the bound value equals the converter parameter, otherwise
  /// an empty string, so one chosen row gets a larger share of the height.
  /// </summary>
  [ValueConversion(typeof(string), typeof(string))]
  public class RowHeightConvertor : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {

      if (value == null) return "";

      // Uses the value's own Equals, so a string value "A" with parameter "A" yields "1.1*" while
      // a value of a different type never matches.
      if (value.Equals(parameter))
      {
        return "1.1*";
      }
      else
      {
        return "";
      }

    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // One-way only: converting back always yields an empty string.
      return "";
    }
  }
}
