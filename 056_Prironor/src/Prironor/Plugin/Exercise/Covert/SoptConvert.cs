/*
 * Turns single-character option codes from bound data into localized display text for WPF
 * bindings, and holds a few static helpers used alongside it. Convert reads the binding's
 * ConverterParameter as a key and sends the value to one private mapper. Each mapper either looks
 * up a resource string through ResourceUtility.LoadString or returns the value unchanged when no
 * code matches. The enums hold the character codes the mappers compare against, and isNewStatu
 * reuses the order-status codes to decide whether a status update may replace the current one.
 * ConvertBack handles only the buy/sell text-to-code direction.
 */
using HSUCF.WPF.Controls;
using Prironor.Common.Utilities;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Prironor.Plugin.Exercise.Covert
{
    public class SoptConvert : IValueConverter
    {
        /// <summary>
        /// 认购认沽
        /// </summary>
        enum OptionType
        {
            /// <summary>
            /// Enum values are the character codes themselves, so casting a member to char yields
            /// the code the mappers compare. cOptionTypeConvert turns 'C' into the "option_call"
            /// text and 'P' into the "option_put" text.
            /// </summary>
            认购 = 'P',
            认沽 = 'C',
        }

        /// <summary>
        /// 仓位数据
        /// </summary>
        enum HoldType
        {
            权利方 = '0',
            义务方='1',
            备兑方='2'
        }

        /// <summary>
        /// 行权类型类型
        /// </summary>
        enum ExerciseType
        {
            放弃 = '0',
            行权 = '1'
        }

        //仓位数据
        enum PositionDirection
        {
            多头持仓 = '1',
            空头持仓 = '2'
        }

        //仓位数据
        enum HedgeType
        {
            投机 = '0',
            套保 = '1',
            套利 = '2',
            做市商='3',
            备兑 = '4'
        }

        /// <summary>
        /// isNewStatu compares the raw char codes of these members, so their values decide which
        /// updates are accepted. 'V' sorts above every digit.
        /// </summary>
        enum EntrustStatu
        {
            未报 = '0',
            待报 ='1',
            已报 ='2',
            已报待撤 = '3',
            部成待撤 = '4',
            部撤 = '5',
            已撤 = '6',
            部成 = '7',
            已成 = '8',
            废单 = '9',
            已确认 = 'V'


        }


        Dictionary<string, string> Sqzzt = new Dictionary<string, string>()
        {
            {"0", "0-提交申请/未申报" },
            {"2", "2-已申报" },
            {"4", "4-申报拒绝" }
        };
        Dictionary<string, string> ExchangeType = new Dictionary<string, string>()
        {
            {"0", "买入" },
            {"1", "卖出" }
        };
        /// <summary>
        /// Reverse map used by ConvertBack to turn displayed buy/sell text back into its code. Keys
        /// must match the displayed text exactly, because Dictionary lookup is ordinal and
        /// case-sensitive by default.
        /// </summary>
        Dictionary<string, string> ExchangeTypeCode = new Dictionary<string, string>()
        {
            {"买入", "0" },
            {"卖出", "1" }
        };
        Dictionary<char, string> ATypeName = new Dictionary<char, string>()
        {
            {'1', "组合" },
            {'2', "策略" }
        };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value or a missing parameter passes straight through, so no mapper ever casts
            // null to char, which would throw.
            if (null == parameter || null == value)
            {
                return value;
            }
            // The parameter text selects the mapper; "StatusLv" routes to AType, not to the
            // order-status mapper.
            switch (parameter.ToString())
            {
                case "OptionType":
                   
                    return cOptionTypeConvert(value);
                case "HoldType":
                    
                    return HoldTypeConvert(value);
                case "ExerciseType":
                   
                    return ExerciseTypeConvert(value);
                case "PositionDirection":

                    return PositionDirectionConvert(value);
                case "HedgeType":
                    return HedgeTypeConvert(value);
                case "Status":
                    return StatusTypeConvert(value);
                case "StatusLv":
                    return AType(value);
                case "BType":
                    return BTypeConvert(value);
                // Unknown parameters leave the value untouched.
                default:
                    return value;
            }
        }
        
        /// <summary>
        /// Expects a boxed char. Any other boxed type, such as the string "C", makes the unboxing
        /// cast throw InvalidCastException, and the same holds for every mapper below that switches
        /// on (char)a.
        /// </summary>
        private object cOptionTypeConvert(object a)
        {
            switch ((char)a)
            {
                case (char)OptionType.认沽:
                    return Prironor.Common.Utilities.ResourceUtility.LoadString("option_call");
               
                case (char)OptionType.认购:
                    return Prironor.Common.Utilities.ResourceUtility.LoadString("option_put");
               
                default:
                    return a;
            }
        }
        private object HoldTypeConvert(object a)
        {
            switch ((char)a)
            {
                case (char)HoldType.权利方:
                   return Prironor.Common.Utilities.ResourceUtility.LoadString("option_rightPay");

                case (char)HoldType.义务方:
                    return Prironor.Common.Utilities.ResourceUtility.LoadString("option_obligation");

                case (char)HoldType.备兑方:
                    return Prironor.Common.Utilities.ResourceUtility.LoadString("option_convertabil");

                default:
                    return a;
            }
        }
        private object ExerciseTypeConvert(object a)
        {
            switch ((char)a)
            {
                case (char)ExerciseType.放弃:
                    return Prironor.Common.Utilities.ResourceUtility.LoadString("option_abandon");

                case (char)ExerciseType.行权:
                    return Prironor.Common.Utilities.ResourceUtility.LoadString("option_execute");

                default:
                    return a;
            }
        }

        private object PositionDirectionConvert(object a)
        {
            switch ((char)a)
            {
                case (char)PositionDirection.多头持仓:
                    return Prironor.Common.Utilities.ResourceUtility.LoadString("opt_holdlong");

                case (char)PositionDirection.空头持仓:
                    return Prironor.Common.Utilities.ResourceUtility.LoadString("opt_holdshort");

                default:
                    return a;
            }
        }

        private object HedgeTypeConvert(object a)
        {
            switch ((char)a)
            {
                case (char)HedgeType.投机:
                    return Prironor.Common.Utilities.ResourceUtility.LoadString("opt_Speculation");

                case (char)HedgeType.套保:
                    return Prironor.Common.Utilities.ResourceUtility.LoadString("opt_Hedge");

                case (char)HedgeType.套利:
                    return Prironor.Common.Utilities.ResourceUtility.LoadString("opt_Arbitrage");

                case (char)HedgeType.做市商:
                    return Prironor.Common.Utilities.ResourceUtility.LoadString("opt_marketmaker");

                 case (char)HedgeType.备兑:
                    return Prironor.Common.Utilities.ResourceUtility.LoadString("opt_coverd");

                default:
                    return a;
            }
        }
        /// <summary>
        /// Maps each EntrustStatu code to its own resource key; a code outside the enum, for
        /// example 'A', comes back as the original char.
        /// </summary>
        private object StatusTypeConvert(object a)
        {
            switch ((char)a)
            {
                case (char)EntrustStatu.未报:
                    return Prironor.Common.Utilities.ResourceUtility.LoadString("opt_NoOrder");

                case (char)EntrustStatu.待报:
                    return Prironor.Common.Utilities.ResourceUtility.LoadString("opt_Order");

                case (char)EntrustStatu.已报:
                    return Prironor.Common.Utilities.ResourceUtility.LoadString("opt_complete_a");

                case (char)EntrustStatu.已报待撤:
                    return Prironor.Common.Utilities.ResourceUtility.LoadString("opt_complete_q");

                case (char)EntrustStatu.部成待撤:
                    return Prironor.Common.Utilities.ResourceUtility.LoadString("opt_complete_q1");

                case (char)EntrustStatu.部撤:
                    return Prironor.Common.Utilities.ResourceUtility.LoadString("opt_complete_b");

                case (char)EntrustStatu.已撤:
                    return Prironor.Common.Utilities.ResourceUtility.LoadString("opt_complete_q2");

                case (char)EntrustStatu.部成:
                    return Prironor.Common.Utilities.ResourceUtility.LoadString("opt_complete1");

                case (char)EntrustStatu.已成:
                    return Prironor.Common.Utilities.ResourceUtility.LoadString("opt_complete");

                case (char)EntrustStatu.废单:
                    return Prironor.Common.Utilities.ResourceUtility.LoadString("opt_complete_f");

                case (char)EntrustStatu.已确认:
                    return Prironor.Common.Utilities.ResourceUtility.LoadString("Com_ord_sta_ok");

                default:
                    return a;
            }
        }

        /// <summary>
        /// Unlike the char mappers, this one converts any value to its string form first, so both
        /// the char '1' and the int 1 match "1". The checks run in order and the first match wins.
        /// </summary>
        private object BTypeConvert(object a)
        {
            var convertValue = System.Convert.ToString(a);
            if (convertValue.CompareTo("0") == 0)
                return Prironor.Common.Utilities.ResourceUtility.LoadString("opt_exchangeHedge_C");
            if (convertValue.CompareTo("1") == 0)
                return Prironor.Common.Utilities.ResourceUtility.LoadString("opt_exchangeHedge_S");
            if (convertValue.CompareTo("3") == 0)
                return Prironor.Common.Utilities.ResourceUtility.LoadString("opt_exchangeHedge_F");
            if (convertValue.CompareTo("4") == 0)
                return Prironor.Common.Utilities.ResourceUtility.LoadString("opt_exchangeHedge_T");

            // The two-character codes "61" and "62" select the covered call and covered put texts.
            if (convertValue.CompareTo("61") == 0 || convertValue.CompareTo("0") == 0)
                return Prironor.Common.Utilities.ResourceUtility.LoadString("option_coverCall");

            if (convertValue.CompareTo("62") == 0 || convertValue.CompareTo("1") == 0)
                return Prironor.Common.Utilities.ResourceUtility.LoadString("option_coverPut");

            // Any other code, including an empty string, comes back as the original object rather
            // than its string form.
            return a;

        }

        /// <summary>
        /// Reached through the "StatusLv" parameter; '1' and '2' pick the group and strategy texts,
        /// and anything else is returned as is.
        /// </summary>
        private object AType(object a)
        {
            switch ((char)a)
            {
                case '1':
                    return Prironor.Common.Utilities.ResourceUtility.LoadString("opt_rel_Group");

                case '2':
                    return Prironor.Common.Utilities.ResourceUtility.LoadString("opt_strBtn");

                default:
                    return a;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (null == parameter || null == value)
            {
                return value;
            }
            switch (parameter.ToString())
            {
                // Displayed text "买入" becomes "0" and "卖出" becomes "1". Text not found in
                // ExchangeTypeCode, and every other parameter, falls through and returns the value
                // as received.
                case "Type"://买卖方向，保证金优先转码
                    string valueType = value.ToString();
                    if (ExchangeTypeCode.ContainsKey(valueType))
                    {
                        return ExchangeTypeCode[valueType];
                    }
                    break;
            }
            return value;
        }



        /// <summary>
        /// 获得两个日期相差的天数
        /// </summary>
        /// <param name="date">1970-1-1</param>
        /// <returns></returns>
        public static string GetSubDays(string date)
        {
            try
            {
                // The format accepts one- or two-digit month and day. Any mismatch, or a null
                // string, throws and ends in the catch.
                DateTime now = DateTime.ParseExact(date, "yyyy-M-d", CultureInfo.CurrentCulture);
                // Adding a day measures to the end of the given date rather than its start: if the
                // clock reads noon on that date, the span is half a day and the result is "0.500".
                now = now.AddDays(1);
                TimeSpan ts = now.Subtract(DateTime.Now);
                Double days = ts.TotalDays;
                // Once the end of the date has passed the result is negative, and three decimals
                // are always shown.
                return days.ToString("0.000");
            }
            catch
            {
                // Parse failures yield the localized text stored under that key instead of a
                // number.
                return Prironor.Common.Utilities.ResourceUtility.LoadString("无");
            }
        }

        /// <summary>
        /// 通过反射将一个对象的属性全部赋值给另外一个对象
        /// </summary>
        /// <typeparam name="TTarget">被赋值对象</typeparam>
        /// <typeparam name="TSource">属性</typeparam>
        /// <param name="target">值</param>
        /// <param name="source"></param>
        public static void SproTfieCpy<TTarget, TSource>(TTarget target, TSource source)
        {
            // Both arguments must be non-null, since their runtime types are read; a null target
            // or source throws NullReferenceException. Runtime types are used, so a derived
            // object's extra members take part too.
            var tp = target.GetType().GetProperties();
            foreach (var pt in tp)
            {
                // Only public fields on the source are matched, by exact name, against public
                // properties on the target; source properties are never read.
                var fi = source.GetType().GetField(pt.Name);
                // Types must be identical, so an int field will not fill a long or int? property,
                // and such properties keep their old value. A matching property without a setter
                // makes SetValue throw.
                if (fi != null && fi.FieldType == pt.PropertyType)
                {
                    pt.SetValue(target, fi.GetValue(source),null);
                }
            }
        }
        /// <summary> 
        /// 判断新传入的状态是否是可以修改成的状态
        /// </summary>
        public static bool isNewStatu(string ostatus, char nstatu)
        {
            // A null or empty current status accepts any new status.
            if (ostatus == null || ostatus =="" )
            {
                return true;//一开始没有状态
            }
            else
            {
                // Only the first character of the stored status counts, so a stored value
                // beginning with '8' is treated as code '8'.
                var oStatu = ostatus.First<char>();//根据orderList传过来的进行判断                
                // Statuses 6, 5, 9, 8 and V are final, so no later update may replace them.
                if ((oStatu == (char)EntrustStatu.已撤) || (oStatu == (char)EntrustStatu.部撤) || (oStatu == (char)EntrustStatu.废单) || (oStatu == (char)EntrustStatu.已成) || (oStatu == (char)EntrustStatu.已确认))
                {
                    return false;//不允许随便修改状态
                }
                else if (nstatu > oStatu)
                {
                    // Otherwise the raw char codes decide. Old '2' with new '7' is accepted and
                    // old '4' with new '2' is refused. Because 'V' (86) exceeds every digit (48 to
                    // 57), any non-final status may move to it.
                    return true;//如果传来的状态比当前的大，则修改
                }
                else
                {
                    return false;//如果传来的状态比当前的小，还修改，就不同意修改                 
                }      
            }
            
        }
    }
}
