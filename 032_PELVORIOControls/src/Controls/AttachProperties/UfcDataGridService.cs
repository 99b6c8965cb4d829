/*
 * Ties an HsDataGrid's columns to a named configuration through the attached ConfigName property.
 * Setting ConfigName on a grid that has a Columns collection hooks two handlers. When the grid
 * finishes initializing, the current name and columns go into a DataGridColumns whose Load is
 * called. On each ColumnsDisplayChanged the same pair is built and Save is called. Both handlers
 * re-read ConfigName when the event fires, skip blank names, and log exceptions rather than
 * rethrow them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using PELVORIO.Controls.Model;
using HSUCF.WPF.Controls;

namespace PELVORIO.Controls.Controls.AttachProperties
{
    public class UfcDataGridService : DependencyObject
    {
        public static string GetConfigName(DependencyObject obj)
        {
            return (string)obj.GetValue(ConfigNameProperty);
        }

        public static void SetConfigName(DependencyObject obj, string value)
        {
            obj.SetValue(ConfigNameProperty, value);
        }


        public static readonly DependencyProperty ConfigNameProperty =
        DependencyProperty.RegisterAttached("ConfigName", typeof(string), typeof(UfcDataGridService), new UIPropertyMetadata(string.Empty, OnConfigNameChanged));

        /// <summary>
        /// Only subscribes here. Initialized is raised once, so Load happens only if ConfigName is
        /// set before the grid finishes initializing, as with values set in XAML.
        /// </summary>
        private static void OnConfigNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var datagrid = d as HsDataGrid;
            if (datagrid == null || datagrid.Columns == null)
                return;
            datagrid.Initialized += Datagrid_Initialized;
            datagrid.ColumnsDisplayChanged += Datagrid_ColumnsDisplayChanged;
        }

        private static void Datagrid_Initialized(object sender, EventArgs e)
        {
            HsDataGrid dataGrid = sender as HsDataGrid;
            
            // A grid with no columns has nothing to load, so it is skipped.
            if ((dataGrid == null || dataGrid.Columns == null)||dataGrid.Columns.Count==0)
                return;
            try
            {
                var key = GetConfigName(dataGrid);
                if (string.IsNullOrWhiteSpace(key))
                    return;
                DataGridColumns dataGridCols = new DataGridColumns(key, dataGrid.Columns);
                dataGridCols.Load();
            }
            catch(Exception ex)
            {
                System.Diagnostics.Debug.Print(ex.Message);
                HSUCF.WPF.Core.UcfContext.LogError(ex.ToString());
            }
        }
        private static void Datagrid_ColumnsDisplayChanged(object sender, RoutedEventArgs e)
        {
            HsDataGrid dataGrid = sender as HsDataGrid;
            if (dataGrid == null)
                return;
            try
            {
                var key = GetConfigName(dataGrid);
                if (string.IsNullOrWhiteSpace(key))
                    return;
                // Built fresh from the grid's current Columns each time, so Save sees the columns
                // as they are when the event fires.
                DataGridColumns dataGridCols = new DataGridColumns(key, dataGrid.Columns);
                dataGridCols.Save();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Print(ex.Message);
                HSUCF.WPF.Core.UcfContext.LogError(ex.ToString());
            }
        }


    }
}
