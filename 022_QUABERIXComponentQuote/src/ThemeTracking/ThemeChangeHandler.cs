/*
 * Tracks the current theme name through one private instance, created by a static field and
 * subscribed to the event aggregator in its constructor. Also offers a static helper that strips a
 * field's prefix and suffix characters from text and parses the rest as a decimal, giving 0 when
 * parsing fails.
 */
using System;

namespace ThemeTracking
{
    using HSUCF.WPF.Core;
    using QUABERIX.Adapter.Quote;
    using QUABERIX.Common.Models;

    internal class ThemeChangeHandler : IHandle<ThemeChangedMessage>
    {
        private string themeName;
        private static readonly ThemeChangeHandler instance = new ThemeChangeHandler();

        private ThemeChangeHandler() => UcfContext.EventAggregator.Subscribe(this);

        public void MsgHandle(ThemeChangedMessage message, string token = null)
        {
            // Writes to the shared instance, and ignores null messages and names that have not
            // changed.
            if ((message != null) && (message.ThemeName != instance.themeName))
            {
                instance.themeName = message.ThemeName;
            }
        }

        public static decimal ParseQuoteValue(string text, QUABERIX.Component.Quote.Common.Model.QuaberixQuoteBoardLayoutField field)
        {
            if (!string.IsNullOrEmpty(field?.ValuePrefix))
            {
                // TrimStart removes any leading characters found in the prefix's character set,
                // not the prefix as a whole string.
                text = text.TrimStart(field?.ValuePrefix.ToCharArray());
            }
            if (!string.IsNullOrEmpty(field == null ? null : field.ValueSuffix))
            {
                text = text.TrimEnd(field == null ? null : field.ValueSuffix.ToCharArray());
            }
            decimal value;
            // The TryParse result is ignored, so a failed parse returns 0.
            decimal.TryParse(text, out value);
            return value;
        }
    }
}
