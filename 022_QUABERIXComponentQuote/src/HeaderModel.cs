/*
 * Holds a key/value pair for a header entry, plus a flag that tells whether the user may delete
 * it.
 */
namespace QUABERIX.Component.Quote
{
    using HSUCF.WPF.Core;

    public class HeaderModel : ViewModelBase
    {
        private string key;

        private string value;
        private bool canUserDelete = true;

        /// <summary>
        /// Runs the two-argument constructor first and then overrides the flag, which otherwise
        /// stays true.
        /// </summary>
        public HeaderModel(string key, string value , bool canUserDelete):this(key , value)
        {
            CanUserDelete = canUserDelete;

        }

        public HeaderModel(string key, string value) : base()
        {
            Key = key;
            Value = value;
        }

        public string Key { get => key; set => key = value; }
        public string Value { get => this.value; set => this.value = value; }

        public bool CanUserDelete { get => this.canUserDelete; set => this.canUserDelete = value; }
    }


}
