/*
 * Resolves a contract code to its quote snapshot in a bound list. In the other direction, it
 * splits a selected snapshot back into exchange type and code for two source bindings.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Globalization;
using Prironor.DataModel.Hq.Rsponse;
using System.Collections.ObjectModel;
namespace Prironor.Plugin.HQ.Converter
{
    public class CodeToContractConverter : System.Windows.Data.IMultiValueConverter
    {
        #region IMultiValueConverter 成员

        /// <summary>
        /// Expects values[1] to be the code string and values[2] an ObservableCollection of
        /// snapshots; any other collection type gives null.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            //配置文件
            var index = values[0];

            //合约代码
            var code = values[1] as string;

            //合约列表
            var codeList = values[2] as ObservableCollection<RspQryHQSnapshot>;

            if (codeList == null)
            {
                return null;
            }

            // Gives the first snapshot whose Code equals the code, so duplicates resolve to the
            // earliest one. It returns null when there is no match, and a null code matches only
            // snapshots with a null Code.
            var hq = codeList.FirstOrDefault(x => x.Code == code);

            return hq;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            var hq = value as RspQryHQSnapshot;

            if(hq != null)
            {
                return new object[] { hq.ExchangeType, hq.Code };
            }

            return new object[] { "", "" };
        }

        #endregion
    }
}
