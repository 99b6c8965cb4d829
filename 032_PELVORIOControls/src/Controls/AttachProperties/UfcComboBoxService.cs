/*
 * Lets XAML fill an HsComboBox's ItemsSource by setting an attached DictEntry string, optionally
 * narrowed by a comma-separated FilterStr attached to the same element. Only DictEntry has a
 * change callback: it reads FilterStr at that moment, splits it, and asks PelvorioContext.UfcDic
 * for the items, logging any exception instead of throwing.
 */
using System;
using System.Windows;
using PELVORIO.Framework;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;

namespace PELVORIO.Controls.Controls.AttachProperties
{
    public class UfcComboBoxService
    {
        public static readonly DependencyProperty DictEntryProperty =
        DependencyProperty.RegisterAttached("DictEntry", typeof(string), typeof(UfcComboBoxService), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(DictEntryPropertyChangedCallBack)));

        public static string GetDictEntry(DependencyObject obj)
        {
            return (string) obj.GetValue(DictEntryProperty);
        }

        public static void SetDictEntry(DependencyObject obj, string value)
        {
            obj.SetValue(DictEntryProperty, value);
        }

        /// <summary>
        /// Runs on each DictEntry change, and elements that are not HsComboBox are ignored.
        /// FilterStr must already be set when this runs, because changing FilterStr alone reloads
        /// nothing.
        /// </summary>
        private static void DictEntryPropertyChangedCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var comboBox = d as HsComboBox;
            if (comboBox != null)
            {
                if (e.NewValue != e.OldValue)
                {
                    var strFilter = GetFilterStr(d);
                    string[] filter = null;
                    // Empty or whitespace gives a null filter. Otherwise the string is split
                    // without trimming, so "A, B" yields "A" and " B".
                    if (!string.IsNullOrWhiteSpace(strFilter))
                        filter=   GetFilterStr(d).Split(',');
                    try
                    {
                        // A null new value throws in ToString, and the exception lands in the
                        // catch below.
                        comboBox.ItemsSource = PelvorioContext.UfcDic.GetLightSysDictionaryByDictEntry(e.NewValue.ToString(), filter);
                    }
                    catch (Exception ex)
                    {
                        UcfContext.LogError(ex.ToString());
                    }
                }
            }
        }

        public static readonly DependencyProperty FilterStrProperty =
           DependencyProperty.RegisterAttached("FilterStr", typeof(string), typeof(UfcComboBoxService), new PropertyMetadata(string.Empty));

        public static string GetFilterStr(DependencyObject obj)
        {
            return (string)obj.GetValue(FilterStrProperty);
        }

        public static void SetFilterStr(DependencyObject obj, string value)
        {
            obj.SetValue(FilterStrProperty, value);
        }


    }
}
