/*
 * Turns the fields of a quote-board layout into DataGrid columns and can later find a column or a
 * cell's element again by field name. CreateColumn chooses the cell template for each field;
 * CreateFEF, the ProcessForgroundBind pair and BackgroundBindBulid attach the foreground, and
 * ColumnAction then sets the header style, width limits and sort path. GetTargetColumn,
 * GetCellValue and CheckPresenter work in the other direction, from a name to a column and then to
 * the element inside a realized cell. Cells reach the board's brush properties by binding up to
 * the nearest QuaberixQuoteBoard ancestor, and CurrentLayout and GetfieldModel read the same
 * currentlayout field.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Core;
using QUABERIX.QuoteAdapter.QuoteCommon;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteBoard : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        #region 属性

        /// <summary>
        /// 当前使用的显示布局
        /// </summary>
        public QuaberixQuoteBoardLayout CurrentLayout
        {
            get
            {
                // Read-only view of the currentlayout field, which GetfieldModel also searches;
                // nothing in this part assigns it.
                return this.currentlayout;
            }
        }

        /// <summary>
        /// 平盘颜色
        /// </summary>
        public Brush BalanceBrush
        {
            get
            {
                // Stored through the base class GetValue/SetValue pair. BackgroundBindBulid binds
                // cells to these brush properties by name through nameof, so a cell shows
                // whichever brush the board holds at that moment.
                return GetValue(() => BalanceBrush);
            }
            set
            {
                SetValue(() => BalanceBrush, value);
            }
        }
        /// <summary>
        /// 默认数字颜色
        /// </summary>
        public Brush ValueNormalBrush
        {
            get
            {
                return GetValue(() => ValueNormalBrush);
            }
            set
            {
                SetValue(() => ValueNormalBrush, value);
            }
        }
        /// <summary>
        /// 上涨数字颜色
        /// </summary>
        public Brush ValueUpBrush
        {
            get
            {
                return GetValue(() => ValueUpBrush);
            }
            set
            {
                SetValue(() => ValueUpBrush, value);
            }
        }
        /// <summary>
        /// 下跌数字颜色
        /// </summary>
        public Brush ValueDownBrush
        {
            get
            {
                return GetValue(() => ValueDownBrush);
            }
            set
            {
                SetValue(() => ValueDownBrush, value);
            }
        }

        /// <summary>
        /// 是否存在个股板块
        /// </summary>
        public bool ExistsStockBlock
        {
            get
            {
                return GetValue(() => ExistsStockBlock);
            }
            set
            {
                SetValue(() => ExistsStockBlock, value);
            }
        }
        #endregion

        #region Private

        #region 初始化行情列

        /// <summary>
        /// 创建布局的输出列
        /// </summary>
        /// <param name="fieldModel"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        private DataGridColumn CreateColumn(QuaberixQuoteBoardLayoutField fieldModel, DataGridColumn column)
        {
            // The field's brush-type string is resolved here to choose the template kind.
            // BackgroundBindBulid resolves the same string again when it builds a plain
            // foreground.
            var valueBrushType = ComponentFieldsConfigData.FieldModel.GetValueBrushType(fieldModel.ValueBrushType);
            //强制创建templateColumn
            if (valueBrushType == ValueBrushType.ShowUpAndDownColor || fieldModel.BackgroundRemind)
            {
                // Up/down colouring and background reminders both need the animated cell from
                // CreateFEF. A passed-in column is reused only if it is already a template column;
                // otherwise a new one replaces it, so callers must keep the returned column, not
                // the argument.
                var fef = CreateFEF(fieldModel, valueBrushType);
                if (column != null)
                {
                    if (column is DataGridTemplateColumn t)
                    {
                        t.CellTemplate = new DataTemplate { VisualTree = fef };
                    }
                    else
                    {
                        column = new DataGridTemplateColumn { CellTemplate = new DataTemplate { VisualTree = fef } };
                    }
                }
                else
                {
                    column = new DataGridTemplateColumn { CellTemplate = new DataTemplate { VisualTree = fef } };
                }
            }
            else
            {
                // Name, INDEXNEW and product-code fields always get a fresh template column. Any
                // column passed in is discarded for these fields.
                if (fieldModel.ID == FieldNames.NAME || fieldModel.ID == FieldNames.INDEXNEW || fieldModel.ID == FieldNames.PRODCODE)
                {
                    var fef = new FrameworkElementFactory(typeof(QuoteBoardGridCell));
                    fef.SetBinding(QuoteBoardGridCell.ContentProperty, new Binding(fieldModel.ID));
                    fef.SetBinding(QuoteBoardGridCell.FontSizeProperty, new Binding("FontSize"));
                    fef.SetValue(QuoteBoardGridCell.FontFamilyProperty, this.FontFamily);
                    fef.SetValue(QuoteBoardGridCell.ColumnAlignmentProperty, fieldModel.HorizontalAlignment);
                    // With the flag set, the colour comes from the row's own Foreground value
                    // through NameForgroundConverter. Without it, the colour follows the board
                    // brush chosen by the field's brush type.
                    if (UseKeyToSetNameForeground)
                    {
                        var forgroundb = new Binding("Foreground") { Converter = new NameForgroundConverter() };
                        fef.SetValue(QuoteBoardGridCell.ForegroundProperty, forgroundb);
                    }
                    else
                    {
                        fef.SetValue(QuoteBoardGridCell.ForegroundProperty, BackgroundBindBulid(fieldModel.ValueBrushType));
                    }
                    column = new DataGridTemplateColumn { CellTemplate = new DataTemplate { VisualTree = fef } };
                }
                else if (fieldModel.ID == FieldNames.RTC)//实时行情
                {
                    // The real-time column shows a QuaberixQuoteRTC control. Its R, T and group
                    // tags are shown or hidden by row flags through BoolToVisibilityConverter, and
                    // its tag size, border and text size are fixed values.
                    var fef = new FrameworkElementFactory(typeof(QuaberixQuoteRTC));
                    fef.SetBinding(QuaberixQuoteRTC.ShowRTagProperty, new Binding("ExistsRTC") { Converter = new BoolToVisibilityConverter() });
                    fef.SetBinding(QuaberixQuoteRTC.ShowTTagProperty, new Binding("ExistsTBS") { Converter = new BoolToVisibilityConverter() });
                    fef.SetBinding(QuaberixQuoteRTC.ProdCodeProperty, new Binding(FieldNames.PRODCODE));
                    fef.SetBinding(QuaberixQuoteRTC.TTagToolTipProperty, new Binding("TBSRemind"));
                    fef.SetBinding(QuaberixQuoteRTC.GTagNameProperty, new Binding(PageData.GROUP));
                    fef.SetBinding(QuaberixQuoteRTC.ShowGTagProperty, new Binding(PageData.EXISTSGROUP) { Converter = new BoolToVisibilityConverter() });
                    fef.SetValue(QuaberixQuoteRTC.BorderSizeProperty, 14);
                    fef.SetValue(QuaberixQuoteRTC.BorderThicknessProperty, new Thickness(0));
                    fef.SetValue(QuaberixQuoteRTC.TextBlockFontSizeProperty, 13);
                    if (column != null)
                    {
                        if (column is DataGridTemplateColumn t)
                        {
                            t.CellTemplate = new DataTemplate { VisualTree = fef };
                        }
                        else
                        {
                            column = new DataGridTemplateColumn { CellTemplate = new DataTemplate { VisualTree = fef } };
                        }
                    }
                    else
                    {
                        column = new DataGridTemplateColumn { CellTemplate = new DataTemplate { VisualTree = fef } };
                    }
                }
                else
                {
                    // Every other field gets a plain cell named "QuoteBoardGridCell". Its colour
                    // comes from the board brush that matches the field's brush type, with no
                    // up/down comparison.
                    var fef = new FrameworkElementFactory(typeof(QuoteBoardGridCell), "QuoteBoardGridCell");
                    fef.SetValue(QuoteBoardGridCell.ContentProperty, new Binding(fieldModel.ID));
                    fef.SetBinding(QuoteBoardGridCell.FontSizeProperty, new Binding("FontSize"));
                    fef.SetValue(QuoteBoardGridCell.FontFamilyProperty, this.FontFamily);
                    var forgroundBind = BackgroundBindBulid(fieldModel.ValueBrushType);
                    fef.SetValue(QuoteBoardGridCell.ForegroundProperty, forgroundBind);
                    fef.SetValue(QuoteBoardGridCell.ColumnAlignmentProperty, fieldModel.HorizontalAlignment);
                    // The pre-settlement price field never reuses the passed-in column. It always
                    // receives a new template column, like the name fields above.
                    if (fieldModel.ID != FieldNames.PRESETTLEMENTPRICE && column != null)
                    {
                        if (column is DataGridTemplateColumn t)
                        {
                            t.CellTemplate = new DataTemplate { VisualTree = fef };
                        }
                        else
                        {
                            column = new DataGridTemplateColumn { CellTemplate = new DataTemplate { VisualTree = fef } };
                        }
                    }
                    else
                    {
                        column = new DataGridTemplateColumn { CellTemplate = new DataTemplate { VisualTree = fef } };
                    }
                }
            }
            //设置统一属性
            ColumnAction(fieldModel, column);

            // Each branch above yields a DataGridTemplateColumn, so every column this returns is a
            // template column. ColumnAction has already applied its header, width and sort
            // settings.
            return column;
        }
        /// <summary>
        /// 为模板显示列添加动画效果属性
        /// </summary>
        /// <param name="fieldModel"></param>
        /// <param name="valueBrushType"></param>
        /// <returns></returns>
        private FrameworkElementFactory CreateFEF(QuaberixQuoteBoardLayoutField fieldModel, ValueBrushType valueBrushType)
        {
            // Content and font size bind to the row item, and font family is copied from the board
            // once. StartAnimation is bound TwoWay to the row's PlayAnimation, so a value the cell
            // writes also flows back to the row.
            var fef = new FrameworkElementFactory(typeof(QuoteBoardGridCell));
            fef.SetBinding(QuoteBoardGridCell.ContentProperty, new Binding(fieldModel.ID));
            fef.SetBinding(QuoteBoardGridCell.FontSizeProperty, new Binding("FontSize"));
            fef.SetValue(QuoteBoardGridCell.FontFamilyProperty, this.FontFamily);
            fef.SetBinding(QuoteBoardGridCell.StartAnimationProperty, new Binding("PlayAnimation") { Mode = BindingMode.TwoWay });
            fef.SetValue(QuoteBoardGridCell.ColumnAlignmentProperty, fieldModel.HorizontalAlignment);
            // Only ShowUpAndDownColor compares the value against a base. A column created only
            // because of BackgroundRemind keeps the ordinary brush for its type.
            if (valueBrushType == ValueBrushType.ShowUpAndDownColor)
            {
                ProcessForgroundBind(QuoteBoardGridCell.ForegroundProperty, fef, fieldModel);
            }
            else
            {
                fef.SetValue(QuoteBoardGridCell.ForegroundProperty, BackgroundBindBulid(fieldModel.ValueBrushType));
            }
            return fef;
        }
        /// <summary>
        /// 创建一个前景BIND
        /// </summary>
        /// <param name="dprop"></param>
        /// <param name="fef"></param>
        /// <param name="fieldModel"></param>
        private void ProcessForgroundBind(DependencyProperty dprop, FrameworkElementFactory fef, QuaberixQuoteBoardLayoutField fieldModel)
        {
            // The field's Base is either a numeric literal or the name of another row property.
            // For example, "0" parses to 0 and takes the constant-base path, while a non-numeric
            // text is used as a binding path in ProcessString.
            if (decimal.TryParse(fieldModel.Base, out decimal res))
            {
                ProcessNumberic(dprop, fef, fieldModel, res);
            }
            else
            {
                ProcessString(dprop, fef, fieldModel);
            }
        }
        /// <summary>
        /// 是否一个数值
        /// </summary>
        /// <param name="dprop"></param>
        /// <param name="fef"></param>
        /// <param name="fieldModel"></param>
        /// <param name="res"></param>
        private void ProcessNumberic(DependencyProperty dprop, FrameworkElementFactory fef, QuaberixQuoteBoardLayoutField fieldModel, decimal res)
        {
            // The converter holds the parsed base value, and the whole field model goes along as
            // the converter parameter. The colour therefore depends only on this one field's
            // value.
            var b = new Binding(fieldModel.ID)
            {
                Converter = new ForgroundWithBaseValue(res),
                ConverterParameter = fieldModel
            };
            fef.SetValue(dprop, b);
        }
        /// <summary>
        /// 创建一个前景BIND
        /// </summary>
        /// <param name="dprop"></param>
        /// <param name="fef"></param>
        /// <param name="fieldModel"></param>
        private void ProcessString(DependencyProperty dprop, FrameworkElementFactory fef, QuaberixQuoteBoardLayoutField fieldModel)
        {
            // The converter receives the field's value first and the base field's value second.
            // ForgroundWithField depends on that order, and it gets the field model as its
            // parameter.
            var mb = new MultiBinding();
            mb.Bindings.Add(new Binding(fieldModel.ID));
            mb.Bindings.Add(new Binding(fieldModel.Base));
            mb.Converter = new ForgroundWithField();
            mb.ConverterParameter = fieldModel;
            fef.SetValue(dprop, mb);
        }
        /// <summary>
        /// 添加统一设置
        /// </summary>
        /// <param name="fieldModel"></param>
        /// <param name="column"></param>
        private void ColumnAction(QuaberixQuoteBoardLayoutField fieldModel, DataGridColumn column)
        {
            // isin is true only for index, custom-block, block and component-data menus. When
            // MarketMenuItemKey is null, it is false.
            bool isin = this.MarketMenuItemKey != null && (this.MarketMenuItemKey.Type == MenuType.Index || this.MarketMenuItemKey.Type == MenuType.CustomBlock || this.MarketMenuItemKey.Type == MenuType.Block || this.MarketMenuItemKey.Type == MenuType.ComponentData);
            if (this.SupportRestoreDefault || isin)
            {
                // Index-column header by flags: both set-button and restore gives name-and-set;
                // restore only gives name; set-button only gives set; neither gives the plain
                // stretch style. The last case is reachable only when isin is true.
                if (fieldModel.ID == FieldNames.INDEX)
                {
                    if (this.ShowIndexSetButton && this.SupportRestoreDefault)
                    {
                        column.HeaderStyle = stretchBornNameAndSetHeaderStyle;
                    }
                    else if (this.SupportRestoreDefault)
                    {
                        column.HeaderStyle = stretchBornNameHeaderStyle;
                    }
                    else if (this.ShowIndexSetButton)
                    {
                        column.HeaderStyle = stretchBornSetHeaderStyle;
                    }
                    else
                    {
                        column.HeaderStyle = stretchHeaderStyle;
                    }
                }
                else
                {
                    // Non-index fields pick their header style from the field's alignment in the
                    // same way as the else branch below. Center, Stretch and any other value all
                    // use the stretch style.
                    switch (fieldModel.HorizontalAlignment)
                    {
                        case System.Windows.HorizontalAlignment.Left:
                            column.HeaderStyle = leftHeaderStyle;
                            break;
                        case System.Windows.HorizontalAlignment.Right:
                            column.HeaderStyle = RightHeaderStyle;
                            break;
                        case System.Windows.HorizontalAlignment.Center:
                        case System.Windows.HorizontalAlignment.Stretch:
                        default:
                            column.HeaderStyle = stretchHeaderStyle;
                            break;
                    }
                    // A tooltip replaces the alignment style with a new style based on
                    // stretchHeaderTipStyle. It adds the tooltip and re-applies the field's
                    // alignment as header content alignment, because the base style alone would
                    // not carry it.
                    if (!string.IsNullOrEmpty(fieldModel.ToolTip))
                    {
                        column.HeaderStyle = new Style(typeof(DataGridColumnHeader), stretchHeaderTipStyle);
                        column.HeaderStyle.Setters.Add(new Setter(FrameworkElement.ToolTipProperty, fieldModel.ToolTip));
                        column.HeaderStyle.Setters.Add(new Setter(Control.HorizontalContentAlignmentProperty, fieldModel.HorizontalAlignment));
                    }
                }
            }
            else
            {
                switch (fieldModel.HorizontalAlignment)
                {
                    case System.Windows.HorizontalAlignment.Left:
                        column.HeaderStyle = leftHeaderStyle;
                        break;
                    case System.Windows.HorizontalAlignment.Right:
                        column.HeaderStyle = RightHeaderStyle;
                        break;
                    case System.Windows.HorizontalAlignment.Center:
                    case System.Windows.HorizontalAlignment.Stretch:
                    default:
                        column.HeaderStyle = stretchHeaderStyle;
                        break;
                }
                //设置ToolTip
                if (!string.IsNullOrEmpty(fieldModel.ToolTip))
                {
                    column.HeaderStyle = new Style(typeof(DataGridColumnHeader), stretchHeaderTipStyle);
                    column.HeaderStyle.Setters.Add(new Setter(FrameworkElement.ToolTipProperty, fieldModel.ToolTip));
                    column.HeaderStyle.Setters.Add(new Setter(Control.HorizontalContentAlignmentProperty, fieldModel.HorizontalAlignment));
                }
            }
            // Defaults for every column are auto width between 30 and 280. The branches below then
            // raise the minimum for each field kind.
            column.Header = fieldModel.Name;
            column.Width = DataGridLength.Auto;
            column.MinWidth = 30;
            column.MaxWidth = 280;
            if (fieldModel.ID == FieldNames.INDEX)
            {
                // The index column may hide its header text. It is still given a minimum width of
                // 60.
                if (!ShowIndexHeaderName)
                {
                    column.Header = string.Empty;
                }
                column.MinWidth = 60;
            }
            else if (fieldModel.ID == FieldNames.RTC)
            {
                column.MinWidth = 65;
            }
            else if (fieldModel.ID == FieldNames.NAME)
            {
                // The name column is the only one whose maximum is lowered, to 236, instead of the
                // usual 280.
                column.MinWidth = 80;
                column.MaxWidth = 236;
            }
            else if (fieldModel.ID == FieldNames.EXECUTEPRI || fieldModel.ID == FieldNames.DISTANCE)
            {
                column.MinWidth = 120;
            }
            else
            {
                // Any field not named above gets a minimum width of 90.
                column.MinWidth = 90;
            }

            // A Width that parses as an integer replaces Auto; for example, "100" gives a fixed
            // 100. An empty or non-numeric Width keeps Auto, and MinWidth and MaxWidth still bound
            // the actual width.
            if (int.TryParse(fieldModel.Width, out int w))
            {
                column.Width = w;
            }
            column.CanUserSort = fieldModel.CanSort;
            // The INDEXNEW column sorts by product code. This is why GetTargetColumn finds it when
            // asked for PRODCODE, and why GetfieldModel maps PRODCODE back to INDEXNEW.
            column.SortMemberPath = fieldModel.ID == FieldNames.INDEXNEW ? FieldNames.PRODCODE : fieldModel.ID;
        }
        /// <summary>
        /// 根据名称获取布局fieldmodel
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private QuaberixQuoteBoardLayoutField GetfieldModel(string name)
        {
            // A product-code lookup first prefers the INDEXNEW field, which stands in for product
            // code in sorting. If the layout has no INDEXNEW, the lookup falls through to an exact
            // ID match.
            if (name == FieldNames.PRODCODE && this.currentlayout != null && this.currentlayout.Fields != null)
            {
                var model = this.currentlayout.Fields.FirstOrDefault(t => t.ID == FieldNames.INDEXNEW);
                if (model != null)
                {
                    return model;
                }
            }
            // Returns the first field whose ID matches. The result is null when there is no
            // layout, no field list or no match.
            return this.currentlayout != null && this.currentlayout.Fields != null ? (this.currentlayout.Fields.FirstOrDefault(t => t.ID == name)) : null;
        }
        /// <summary>
        /// 获取颜色
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private object BackgroundBindBulid(string key)
        {
            // The result is an object because it is either a Binding to one of the board's brush
            // properties or a ready Brush. Normal, DynamicColor, NormalColor and unknown types all
            // map to ValueNormalBrush.
            string propertypath = string.Empty;
            var valueBrushType = ComponentFieldsConfigData.FieldModel.GetValueBrushType(key);
            switch (valueBrushType)
            {
                case ValueBrushType.Normal:
                case ValueBrushType.DynamicColor:
                    propertypath = nameof(ValueNormalBrush);
                    break;
                case ValueBrushType.ShowUpColor:
                    propertypath = nameof(ValueUpBrush);
                    break;
                case ValueBrushType.ShowDownColor:
                    propertypath = nameof(ValueDownBrush);
                    break;
                case ValueBrushType.NormalColor:
                    propertypath = nameof(ValueNormalBrush);
                    break;
                case ValueBrushType.BalanceColor:
                    propertypath = nameof(BalanceBrush);
                    break;
                case ValueBrushType.Custom:
                    // For Custom, the key string itself is the colour. It is turned into a fixed
                    // SolidColorBrush, which does not follow later changes to the board's brushes.
                    if (key == null)
                    {
                        propertypath = nameof(ValueNormalBrush);
                    }
                    else
                    {
                        return new SolidColorBrush(ColorRevert.ToColor(key));
                    }
                    break;
                default:
                    propertypath = nameof(ValueNormalBrush);
                    break;
            }
            // The binding climbs to the nearest QuaberixQuoteBoard ancestor, so cells pick up changes
            // to the board's brush properties.
            var forgroundb = new Binding(propertypath)
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(QuaberixQuoteBoard), 1),
                Mode = BindingMode.TwoWay
            };
            return forgroundb;
        }
        /// <summary>
        /// 获取列
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        private DataGridColumn GetTargetColumn(string columnName)
        {
            // Columns are scanned in grid order and the first match wins; null means no match.
            // Text columns match on their binding path, and template columns match on
            // SortMemberPath, which ColumnAction sets to the field ID.
            foreach (DataGridColumn item in QuoteGrid.Columns)
            {
                if (item is DataGridTextColumn)
                {
                    DataGridTextColumn d = item as DataGridTextColumn;
                    // Text columns with no binding, or with a binding that is not a single
                    // Binding, cannot be matched by path and are skipped.
                    if (d.Binding == null || d.Binding is System.Windows.Data.Binding == false)
                    {
                        continue;
                    }
                    string path = (d.Binding as System.Windows.Data.Binding).Path.Path;
                    if (!path.Equals(columnName))
                    {
                        // A text column whose binding path contains "$Info" can still match by its
                        // SortMemberPath. This is the case when its binding path differs from the
                        // requested name.
                        if (!(path.Contains("$Info") && item.SortMemberPath.Equals(columnName)))
                        {
                            continue;
                        }
                    }
                    return item;
                }
                else if (item is DataGridTemplateColumn && item.SortMemberPath.Equals(columnName))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取单元格的value
        /// </summary>
        /// <param name="row"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        private object GetCellValue(QuoteBoardDetailVM row, string columnName)
        {
            // The result is the element shown in the cell, not the raw field value. It is null
            // when no column matches or the cell content is not available.
            var column = GetTargetColumn(columnName);
            if (column is DataGridTextColumn t && t.Binding != null && t.Binding is System.Windows.Data.Binding && (t.Binding as System.Windows.Data.Binding).Path.Path.Equals(columnName))
            {
                // For a text column, this returns whatever element the column generated for the
                // row.
                return column.GetCellContent(row);
            }
            else if (column is DataGridTemplateColumn u && u.SortMemberPath.Equals(columnName))
            {
                // A template column's cell content is a ContentPresenter. The element sought is
                // found by the type of the template's root.
                var x = u.GetCellContent(row) as ContentPresenter;
                if (x != null)
                {
                    x.ContentTemplate.Seal();
                    var vt = x.ContentTemplate.VisualTree.Type;
                    // CheckPresenter searches the live presenter for the first descendant of the
                    // root type, if that type is one of three it recognizes.
                    var cx = CheckPresenter(x, vt);
                    if (cx != null)
                    {
                        return cx;
                    }
                    // If that search finds nothing, a new instance of the template is built only
                    // to learn its root type. The live presenter is then searched for that type
                    // again; the built instance itself is never returned.
                    DependencyObject qu = x.ContentTemplate.LoadContent();
                    if (qu is HsGlowContent)
                    {
                        return HSUCF.WPF.Core.Dock.Controls.Extentions.FindVisualChildren<HsGlowContent>(x).FirstOrDefault();
                    }
                    else if (qu is TextBlock)
                    {
                        return HSUCF.WPF.Core.Dock.Controls.Extentions.FindVisualChildren<TextBlock>(x).FirstOrDefault();
                    }
                    else if (qu is QuoteBoardGridCell)
                    {
                        return HSUCF.WPF.Core.Dock.Controls.Extentions.FindVisualChildren<QuoteBoardGridCell>(x).FirstOrDefault();
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 检查样式
        /// </summary>
        /// <param name="content"></param>
        /// <param name="vt"></param>
        /// <returns></returns>
        private object CheckPresenter(System.Windows.Controls.ContentPresenter content, Type vt)
        {
            // Only HsGlowContent, TextBlock and QuoteBoardGridCell roots are recognized. Any other
            // type returns null, which sends GetCellValue to its LoadContent fallback.
            if (vt == typeof(HSUCF.WPF.Controls.HsGlowContent))
            {
                return HSUCF.WPF.Core.Dock.Controls.Extentions.FindVisualChildren<HsGlowContent>(content).FirstOrDefault();
            }
            else if (vt == typeof(System.Windows.Controls.TextBlock))
            {
                return HSUCF.WPF.Core.Dock.Controls.Extentions.FindVisualChildren<TextBlock>(content).FirstOrDefault();
            }
            else if (vt == typeof(QuoteBoardGridCell))
            {
                return HSUCF.WPF.Core.Dock.Controls.Extentions.FindVisualChildren<QuoteBoardGridCell>(content).FirstOrDefault();
            }
            return null;
        }

        #endregion

        #endregion
    }
}
