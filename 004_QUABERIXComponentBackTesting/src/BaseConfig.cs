/*
 * Defines typed settings entries, each with a key, description, enabled flag and value, all read
 * and written through the base class's GetValue/SetValue accessors. The generic base assigns key
 * and default value in its constructor. The concrete classes only fix the value type, and the
 * drop-down variant also copies its list of choices.
 */
using HSUCF.WPF.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace QUABERIX.Component.BackTesting
{
    public abstract class BaseConfig : ViewModelBase
    {
        public string Key { get => GetValue(() => Key); set => SetValue(() => Key, value); }

        public string Description { get => GetValue(() => Description); set => SetValue(() => Description, value); }

        public bool IsEnabled { get => GetValue(() => IsEnabled); set => SetValue(() => IsEnabled, value); }
    }

    public abstract class BaseConfig<T> : BaseConfig
    {
        public BaseConfig(string key, T defaultValue)
        {
            Key = key;
            Value = defaultValue;
        }
        /// <summary>
        /// Chains to the two-argument constructor, so Key and Value are assigned before
        /// Description.
        /// </summary>
        public BaseConfig(string key, T defaultValue, string description) : this(key, defaultValue)
        {
            Description = description;
        }

        public T Value { get => GetValue(() => Value); set => SetValue(() => Value, value); }

    }

    public class TextConfig : BaseConfig<string>
    {
        public TextConfig(string key, string defaultValue) : base(key, defaultValue) { }

        public TextConfig(string key, string defaultValue, string description) : base(key, defaultValue, description) { }
    }

    public class NumberConfig : BaseConfig<decimal>
    {
        public NumberConfig(string key, decimal defaultValue) : base(key, defaultValue) { }
        public NumberConfig(string key, decimal defaultValue, string description) : base(key, defaultValue, description) { }
    }

    public class IntegerConfig : BaseConfig<int>
    {
        public IntegerConfig(string key, int defaultValue) : base(key, defaultValue) { }
        public IntegerConfig(string key, int defaultValue, string description) : base(key, defaultValue, description) { }
    }

    /// <summary>
    /// Unlike most other variants, there is no overload that takes a description, so Description
    /// can only be set through the property afterwards.
    /// </summary>
    public class DateTimeConfig : BaseConfig<DateTime>
    {
        public DateTimeConfig(string key, DateTime defaultValue) : base(key, defaultValue) { }
    }

    /// <summary>
    /// Holds the same string value type as TextConfig and adds only the list of choices.
    /// </summary>
    public class DropDownConfig : BaseConfig<string>
    {
        public ObservableCollection<string> ItemsSource { get; set; }
        /// <summary>
        /// The default value is not checked against items, so it can be a string that is not in
        /// ItemsSource.
        /// </summary>
        public DropDownConfig(string key, string defaultValue, IEnumerable<string> items) : base(key, defaultValue)
        {
            // Copies items into a new collection, so later changes to the passed sequence do not
            // show up here. A null items throws ArgumentNullException from the collection
            // constructor.
            ItemsSource = new ObservableCollection<string>(items);
        }
    }

    public class CheckBoxConfig : BaseConfig<bool>
    {
        public CheckBoxConfig(string key, bool defaultValue) : base(key, defaultValue) { }
        public CheckBoxConfig(string key, bool defaultValue, string description) : base(key, defaultValue, description) { }
    }

}
