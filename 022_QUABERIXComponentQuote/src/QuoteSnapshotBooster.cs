/*
 * Builds a cache, once per process, holding a type category and the getter method for each public
 * property of QuoteSnapshot and ExchangeBestPriceData, so callers can classify and read properties
 * by name. The static constructor creates four dictionaries and fills them through Initialize.
 * GetPropertyType and GetBestPricePropertyType return a cached category, or Other for unknown
 * names. The two GetValue overloads invoke the cached getter and return the caller's default for
 * an empty or unknown name.
 */
using System;
using System.Collections.Generic;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    public class QuoteSnapshotBooster
    {
        /// <summary>
        /// Full type names such as "System.Int32", compared against PropertyType.ToString(); a
        /// nullable int prints as "System.Nullable`1[System.Int32]", so it matches none of these
        /// and falls into Other.
        /// </summary>
        public static string UIntType = typeof(UInt32).ToString();
        public static string IntType = typeof(Int32).ToString();
        public static string LongType = typeof(Int64).ToString();
        public static string DoubleType = typeof(Double).ToString();
        public static string FloatType = typeof(Single).ToString();
        public static string DecimalType = typeof(Decimal).ToString();
        public static string StringType = typeof(String).ToString();
        public static string BoolType = typeof(Boolean).ToString();
        public static string DateTimeType = typeof(DateTime).ToString();

        /// <summary>
        /// Map each property name to its category, one dictionary per type; a name missing from a
        /// dictionary is reported as Other.
        /// </summary>
        private static readonly Dictionary<string, ReflectionPropertyType> _quoteSnapshotTypeDict;
        private static readonly Dictionary<string, ReflectionPropertyType> _bestPriceTypeDict;

        /// <summary>
        /// Map each property name to its getter; a write-only property stores null here, which
        /// GetValue treats as missing.
        /// </summary>
        private static readonly Dictionary<string, System.Reflection.MethodInfo> _dictInvokeGetGetProperty;
        private static readonly Dictionary<string, System.Reflection.MethodInfo> _dictInvokeGetGetPropertyForBestPrice;

        /// <summary>
        /// Static field initializers run before this body, so the type-name strings are already set
        /// when Initialize compares against them.
        /// </summary>
        static QuoteSnapshotBooster()
        {
            _quoteSnapshotTypeDict = new Dictionary<string, ReflectionPropertyType>();
            _bestPriceTypeDict = new Dictionary<string, ReflectionPropertyType>();
            _dictInvokeGetGetProperty = new Dictionary<string, System.Reflection.MethodInfo>();
            _dictInvokeGetGetPropertyForBestPrice = new Dictionary<string, System.Reflection.MethodInfo>();
            Initialize();
        }

        private static void Initialize()
        {
            // An exception partway through leaves the dictionaries partly filled, and names not
            // yet reached then resolve to Other or to the caller's default.
            try
            {
                foreach (var item in typeof(QuoteSnapshot).GetProperties())
                {
                    string typeName = item.PropertyType.ToString();
                    // Int64 counts as Numeric here, but the ExchangeBestPriceData loop below has
                    // no LongType check, so a long property there is classed Other.
                    if (typeName == IntType ||
                                            typeName == LongType ||
                                            typeName == DoubleType ||
                                            typeName == FloatType ||
                                            typeName == DecimalType ||
                                            typeName == UIntType)
                    {
                        _quoteSnapshotTypeDict[item.Name] = ReflectionPropertyType.Numeric;
                    }
                    else if (typeName == StringType)
                    {
                        _quoteSnapshotTypeDict[item.Name] = ReflectionPropertyType.String;
                    }
                    else if (typeName == DateTimeType)
                    {
                        _quoteSnapshotTypeDict[item.Name] = ReflectionPropertyType.DateTime;
                    }
                    else if (typeName == BoolType)
                    {
                        _quoteSnapshotTypeDict[item.Name] = ReflectionPropertyType.Bool;
                    }
                    else
                    {
                        _quoteSnapshotTypeDict[item.Name] = ReflectionPropertyType.Other;
                    }
                    // Assignment through the indexer overwrites an existing entry instead of
                    // throwing, so a repeated property name keeps its last getter.
                    _dictInvokeGetGetProperty[item.Name] = item.GetMethod;
                }   //end of foreach

                foreach (var item in typeof(ExchangeBestPriceData).GetProperties())
                {
                    string typeName = item.PropertyType.ToString();
                    if (typeName == IntType ||
                                            typeName == DoubleType ||
                                            typeName == FloatType ||
                                            typeName == DecimalType ||
                                            typeName == UIntType)
                    {
                        _bestPriceTypeDict[item.Name] = ReflectionPropertyType.Numeric;
                    }
                    else if (typeName == StringType)
                    {
                        _bestPriceTypeDict[item.Name] = ReflectionPropertyType.String;
                    }
                    else if (typeName == DateTimeType)
                    {
                        _bestPriceTypeDict[item.Name] = ReflectionPropertyType.DateTime;
                    }
                    else if (typeName == BoolType)
                    {
                        _bestPriceTypeDict[item.Name] = ReflectionPropertyType.Bool;
                    }
                    else
                    {
                        _bestPriceTypeDict[item.Name] = ReflectionPropertyType.Other;
                    }
                    _dictInvokeGetGetPropertyForBestPrice[item.Name] = item.GetMethod;
                }   //end of foreach
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Gives the category of a QuoteSnapshot property, so a string property yields String and
        /// an unknown name yields Other; ContainsKey throws on a null name.
        /// </summary>
        public static ReflectionPropertyType GetPropertyType(string name)
        {
            if (_quoteSnapshotTypeDict.ContainsKey(name))
            {
                return _quoteSnapshotTypeDict[name];
            }
            return ReflectionPropertyType.Other;
        }

        public static ReflectionPropertyType GetBestPricePropertyType(string name)
        {
            if (_bestPriceTypeDict.ContainsKey(name))
            {
                return _bestPriceTypeDict[name];
            }
            return ReflectionPropertyType.Other;
        }

        /// <summary>
        /// Reads a QuoteSnapshot property by name and returns value types boxed. A null snapshot
        /// makes Invoke throw TargetException for an instance getter, and an exception inside the
        /// getter arrives wrapped in TargetInvocationException.
        /// </summary>
        public static object GetValue(QuoteSnapshot snapshot, string name, object defaultValue)
        {
            if (string.IsNullOrEmpty(name))
            {
                return defaultValue;
            }

            // Checking the category dictionary is enough because Initialize adds the getter entry
            // for the same name in the same loop pass.
            if (!_quoteSnapshotTypeDict.ContainsKey(name))
            {
                return defaultValue;
            }

            var method = _dictInvokeGetGetProperty[name];
            if (null == method)
            {
                return defaultValue;
            }
            // Property getters take no parameters, so an empty argument array is passed.
            return method.Invoke(snapshot, new object[] { });
        }

        /// <summary>
        /// Uses the ExchangeBestPriceData cache, which is kept apart from the QuoteSnapshot cache,
        /// so a name found on both types resolves against the overload's own type.
        /// </summary>
        public static object GetValue(ExchangeBestPriceData snapshot, string name, object defaultValue)
        {
            if (string.IsNullOrEmpty(name))
            {
                return defaultValue;
            }

            if (!_bestPriceTypeDict.ContainsKey(name))
            {
                return defaultValue;
            }

            var method = _dictInvokeGetGetPropertyForBestPrice[name];
            if (null == method)
            {
                return defaultValue;
            }
            return method.Invoke(snapshot, new object[] { });
        }
    }
}
