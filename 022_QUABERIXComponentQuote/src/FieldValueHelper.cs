/*
 * Turns a quote board cell's display text into a decimal by stripping the field's configured
 * prefix and suffix characters and then parsing. It also keeps a single hidden instance that
 * subscribes to theme change messages and records the current theme name. That instance is built
 * and subscribed when the type is first used.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common.Model;
using System;

namespace QUABERIX.Component.Quote
{
    internal class FieldValueHelper : IHandle<ThemeChangedMessage>
    {
        private string currentTheme;

        private static readonly FieldValueHelper instance;

        private static FieldValueHelper Instance
        {
            get { return instance; }
        }

        static FieldValueHelper()
        {
            instance = new FieldValueHelper();
        }

        private FieldValueHelper()
        {
            UcfContext.EventAggregator.Subscribe(this);
        }

        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            if (value != null && value.ThemeName != Instance.currentTheme)
            {
                Instance.currentTheme = value.ThemeName;
            }
        }

        public static decimal GetDecimalFrom(string valueString, QuaberixQuoteBoardLayoutField field)
        {
            if (field != null && !string.IsNullOrEmpty(field.ValuePrefix))
            {
                // TrimStart removes any leading run of the given characters rather than the prefix
                // as a whole string, so the prefix "+$" strips "$+12" down to "12".
                valueString = valueString.TrimStart(field.ValuePrefix.ToCharArray());
            }
            if (field != null && !string.IsNullOrEmpty(field.ValueSuffix))
            {
                valueString = valueString.TrimEnd(field.ValueSuffix.ToCharArray());
            }
            decimal result;
            // A failed parse leaves result at 0, so text that is not a number, such as "--", reads
            // as zero.
            Decimal.TryParse(valueString, out result);
            return result;
        }
    }
}
