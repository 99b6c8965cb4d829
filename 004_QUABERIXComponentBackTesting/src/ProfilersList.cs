/*
 * Turns one ProfileDetail into a DataTable of string columns for display. It also keeps the
 * profiled function's name and its total time. The detail's column names become the table columns,
 * and each line of profile data becomes one row. Cells in the two time columns are multiplied by
 * the unit before TimeConvert formats them.
 */
using QUABERIX.Engine.BackTesting;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Input;

namespace QUABERIX.Component.BackTesting
{
    public class ProfilersList
    {

        public DataTable dt { get; set; }
        public double time { get; set; }
        public string function_Name { get; set; }
        public ProfilersList(ProfileDetail detail)
        {
            dt = new DataTable();
            // double.Parse throws when unit is missing or not numeric, so no table is built then.
            double each_time = double.Parse(detail.Total.unit);
            function_Name = detail.Total.Function;
            foreach (string colunm in detail.Total.Columns)
            {
                // A repeated column name is added only once.
                if(!dt.Columns.Contains(colunm))
                {
                    DataColumn c = new DataColumn(colunm, typeof(string));
                    dt.Columns.Add(c);
                }
            }
            foreach (List<string> line in detail.Line_profile)
            {
                // Adds an empty row and then fills it through the last-row index.
                dt.Rows.Add(new object[] { });
                DataRow row = dt.Rows[dt.Rows.Count - 1];
                // Each line must hold at least as many cells as the table has columns, or line[i]
                // throws.
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    if (detail.Total.Columns[i] == "耗时(%)" || detail.Total.Columns[i] == "耗时.")
                    {
                        if (!String.IsNullOrWhiteSpace(line[i]))
                        {
                            // For example, a cell of 2.5 with unit 0.001 gives 0.0025 before
                            // formatting; blank cells are copied as they are.
                            double c = double.Parse(line[i]) * each_time;
                            row[detail.Total.Columns[i]] = TimeConvert.DoubleTimeConvert(c);
                        }
                        else
                        {
                            row[detail.Total.Columns[i]] = line[i];
                        }

                    }
                    else
                    {
                        row[detail.Total.Columns[i]] = line[i];
                    }
                }
            }
            double time_t = 0;
            // Unlike unit, TryParse leaves time at 0 when Total_time is missing or not a number.
            double.TryParse(detail.Total.Total_time, out time_t);
            this.time = time_t;
        }
        //事件
        public ICommand OnSelectionChanged
        {
            // Each read of the property builds a new RelayCommand instance.
            get
            {
                return new HSUCF.WPF.Core.RelayCommand<object>((c =>
                {
                    if (c == null)
                    {
                        return;
                    }
                }));
            }
        }
    }
}
