/*
 * Holds the display state for nineteen cells so a WPF view can bind to it: nine in a C series, one
 * CP cell, and nine in a P series. Each cell has four bindable properties: its text, a foreground
 * brush, a background brush and a header string. Each property is backed by its own private field.
 * Every setter compares the incoming value with the stored one, and only when they differ does it
 * store the value and call OnPropertyChanged with that property's own name. That call raises
 * PropertyChanged for any bound listener. No property reads another, so properties can be set in
 * any order, and a new instance starts with every field null until something assigns it.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Media;

namespace Prironor.Plugin.HQ.Model
{
    /// <summary>
    /// There is no constructor logic and no validation, so a null string or a null brush is stored
    /// and announced like any other value.
    /// </summary>
    public class DisplayTQuote : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for C1Txt. Code inside the class that assigns C1 directly bypasses the
        /// setter and so raises no change notification.
        /// </summary>
        private string C1;
        /// <summary>
        /// String inequality compares contents. Assigning "1.25" over a stored "1.25" does nothing,
        /// while changing it to "1.30" stores the new text and raises exactly one PropertyChanged
        /// named "C1Txt". A change from null to any text also counts as a difference.
        /// </summary>
        public string C1Txt { get { return C1; } set { if (C1 != value) { C1 = value; OnPropertyChanged("C1Txt"); } } }
        private System.Windows.Media.SolidColorBrush C1TXT_F;
        /// <summary>
        /// SolidColorBrush defines no equality operator of its own, so this != compares references.
        /// Setting a new brush instance with the same colour as the current one still raises
        /// "C1Fg". Changing the colour of the stored brush in place raises no PropertyChanged here,
        /// because the reference is unchanged.
        /// </summary>
        public System.Windows.Media.SolidColorBrush C1Fg { get { return C1TXT_F; } set { if (C1TXT_F != value) { C1TXT_F = value; OnPropertyChanged("C1Fg"); } } }
        private System.Windows.Media.SolidColorBrush C1TXT_B;
        /// <summary>
        /// Uses the same reference comparison as C1Fg, so listeners receive "C1Bg" only when a
        /// different brush object is assigned.
        /// </summary>
        public System.Windows.Media.SolidColorBrush C1Bg { get { return C1TXT_B; } set { if (C1TXT_B != value) { C1TXT_B = value; OnPropertyChanged("C1Bg"); } } }

        /// <summary>
        /// Header text is held apart from the cell text. A header and its value therefore update
        /// independently, and each raises only its own property name.
        /// </summary>
        private string C1H;
        /// <summary>
        /// The literal passed to OnPropertyChanged must match the property name exactly. If a
        /// property is renamed without its string, bindings to it stop refreshing even though the
        /// stored value still changes.
        /// </summary>
        public string C1Header { get { return C1H; } set { if (C1H != value) { C1H = value; OnPropertyChanged("C1Header"); } } }

        /// <summary>
        /// C2 through C9 repeat the C1 pattern field for field. Each group reads and writes only
        /// its own four fields, so a change in one cell never notifies another.
        /// </summary>
        private string C2;
        public string C2Txt { get { return C2; } set { if (C2 != value) { C2 = value; OnPropertyChanged("C2Txt"); } } }
        private System.Windows.Media.SolidColorBrush C2TXT_F;
        public System.Windows.Media.SolidColorBrush C2Fg { get { return C2TXT_F; } set { if (C2TXT_F != value) { C2TXT_F = value; OnPropertyChanged("C2Fg"); } } }
        private System.Windows.Media.SolidColorBrush C2TXT_B;
        public System.Windows.Media.SolidColorBrush C2Bg { get { return C2TXT_B; } set { if (C2TXT_B != value) { C2TXT_B = value; OnPropertyChanged("C2Bg"); } } }

        private string C2H;
        public string C2Header { get { return C2H; } set { if (C2H != value) { C2H = value; OnPropertyChanged("C2Header"); } } }

        private string C3;
        public string C3Txt { get { return C3; } set { if (C3 != value) { C3 = value; OnPropertyChanged("C3Txt"); } } }
        private System.Windows.Media.SolidColorBrush C3TXT_F;
        public System.Windows.Media.SolidColorBrush C3Fg { get { return C3TXT_F; } set { if (C3TXT_F != value) { C3TXT_F = value; OnPropertyChanged("C3Fg"); } } }
        private System.Windows.Media.SolidColorBrush C3TXT_B;
        public System.Windows.Media.SolidColorBrush C3Bg { get { return C3TXT_B; } set { if (C3TXT_B != value) { C3TXT_B = value; OnPropertyChanged("C3Bg"); } } }

        private string C3H;
        public string C3Header { get { return C3H; } set { if (C3H != value) { C3H = value; OnPropertyChanged("C3Header"); } } }

        private string C4;
        public string C4Txt { get { return C4; } set { if (C4 != value) { C4 = value; OnPropertyChanged("C4Txt"); } } }
        private System.Windows.Media.SolidColorBrush C4TXT_F;
        public System.Windows.Media.SolidColorBrush C4Fg { get { return C4TXT_F; } set { if (C4TXT_F != value) { C4TXT_F = value; OnPropertyChanged("C4Fg"); } } }
        private System.Windows.Media.SolidColorBrush C4TXT_B;
        public System.Windows.Media.SolidColorBrush C4Bg { get { return C4TXT_B; } set { if (C4TXT_B != value) { C4TXT_B = value; OnPropertyChanged("C4Bg"); } } }

        private string C4H;
        public string C4Header { get { return C4H; } set { if (C4H != value) { C4H = value; OnPropertyChanged("C4Header"); } } }

        private string C5;
        public string C5Txt { get { return C5; } set { if (C5 != value) { C5 = value; OnPropertyChanged("C5Txt"); } } }
        private System.Windows.Media.SolidColorBrush C5TXT_F;
        public System.Windows.Media.SolidColorBrush C5Fg { get { return C5TXT_F; } set { if (C5TXT_F != value) { C5TXT_F = value; OnPropertyChanged("C5Fg"); } } }
        private System.Windows.Media.SolidColorBrush C5TXT_B;
        public System.Windows.Media.SolidColorBrush C5Bg { get { return C5TXT_B; } set { if (C5TXT_B != value) { C5TXT_B = value; OnPropertyChanged("C5Bg"); } } }

        private string C5H;
        public string C5Header { get { return C5H; } set { if (C5H != value) { C5H = value; OnPropertyChanged("C5Header"); } } }

        private string C6;
        public string C6Txt { get { return C6; } set { if (C6 != value) { C6 = value; OnPropertyChanged("C6Txt"); } } }
        private System.Windows.Media.SolidColorBrush C6TXT_F;
        public System.Windows.Media.SolidColorBrush C6Fg { get { return C6TXT_F; } set { if (C6TXT_F != value) { C6TXT_F = value; OnPropertyChanged("C6Fg"); } } }
        private System.Windows.Media.SolidColorBrush C6TXT_B;
        public System.Windows.Media.SolidColorBrush C6Bg { get { return C6TXT_B; } set { if (C6TXT_B != value) { C6TXT_B = value; OnPropertyChanged("C6Bg"); } } }

        private string C6H;
        public string C6Header { get { return C6H; } set { if (C6H != value) { C6H = value; OnPropertyChanged("C6Header"); } } }

        private string C7;
        public string C7Txt { get { return C7; } set { if (C7 != value) { C7 = value; OnPropertyChanged("C7Txt"); } } }
        private System.Windows.Media.SolidColorBrush C7TXT_F;
        public System.Windows.Media.SolidColorBrush C7Fg { get { return C7TXT_F; } set { if (C7TXT_F != value) { C7TXT_F = value; OnPropertyChanged("C7Fg"); } } }
        private System.Windows.Media.SolidColorBrush C7TXT_B;
        public System.Windows.Media.SolidColorBrush C7Bg { get { return C7TXT_B; } set { if (C7TXT_B != value) { C7TXT_B = value; OnPropertyChanged("C7Bg"); } } }

        private string C7H;
        public string C7Header { get { return C7H; } set { if (C7H != value) { C7H = value; OnPropertyChanged("C7Header"); } } }

        private string C8;
        public string C8Txt { get { return C8; } set { if (C8 != value) { C8 = value; OnPropertyChanged("C8Txt"); } } }
        private System.Windows.Media.SolidColorBrush C8TXT_F;
        public System.Windows.Media.SolidColorBrush C8Fg { get { return C8TXT_F; } set { if (C8TXT_F != value) { C8TXT_F = value; OnPropertyChanged("C8Fg"); } } }
        private System.Windows.Media.SolidColorBrush C8TXT_B;
        public System.Windows.Media.SolidColorBrush C8Bg { get { return C8TXT_B; } set { if (C8TXT_B != value) { C8TXT_B = value; OnPropertyChanged("C8Bg"); } } }

        private string C8H;
        public string C8Header { get { return C8H; } set { if (C8H != value) { C8H = value; OnPropertyChanged("C8Header"); } } }

        private string C9;
        public string C9Txt { get { return C9; } set { if (C9 != value) { C9 = value; OnPropertyChanged("C9Txt"); } } }
        private System.Windows.Media.SolidColorBrush C9TXT_F;
        public System.Windows.Media.SolidColorBrush C9Fg { get { return C9TXT_F; } set { if (C9TXT_F != value) { C9TXT_F = value; OnPropertyChanged("C9Fg"); } } }
        private System.Windows.Media.SolidColorBrush C9TXT_B;
        public System.Windows.Media.SolidColorBrush C9Bg { get { return C9TXT_B; } set { if (C9TXT_B != value) { C9TXT_B = value; OnPropertyChanged("C9Bg"); } } }

        private string C9H;
        public string C9Header { get { return C9H; } set { if (C9H != value) { C9H = value; OnPropertyChanged("C9Header"); } } }

        /// <summary>
        /// CP is a tenth group with the same four properties. It sits outside the numbered C and P
        /// series but is handled the same way.
        /// </summary>
        private string CP;
        public string CPTxt { get { return CP; } set { if (CP != value) { CP = value; OnPropertyChanged("CPTxt"); } } }
        private System.Windows.Media.SolidColorBrush CPTXT_F;
        public System.Windows.Media.SolidColorBrush CPFg { get { return CPTXT_F; } set { if (CPTXT_F != value) { CPTXT_F = value; OnPropertyChanged("CPFg"); } } }
        private System.Windows.Media.SolidColorBrush CPTXT_B;
        public System.Windows.Media.SolidColorBrush CPBg { get { return CPTXT_B; } set { if (CPTXT_B != value) { CPTXT_B = value; OnPropertyChanged("CPBg"); } } }

        private string CPH;
        public string CPHeader { get { return CPH; } set { if (CPH != value) { CPH = value; OnPropertyChanged("CPHeader"); } } }

        /// <summary>
        /// P1 through P9 mirror C1 through C9 member for member, giving nine more cells, each with
        /// text, two brushes and a header.
        /// </summary>
        private string P1;
        public string P1Txt { get { return P1; } set { if (P1 != value) { P1 = value; OnPropertyChanged("P1Txt"); } } }
        private System.Windows.Media.SolidColorBrush P1TXT_F;
        public System.Windows.Media.SolidColorBrush P1Fg { get { return P1TXT_F; } set { if (P1TXT_F != value) { P1TXT_F = value; OnPropertyChanged("P1Fg"); } } }
        private System.Windows.Media.SolidColorBrush P1TXT_B;
        public System.Windows.Media.SolidColorBrush P1Bg { get { return P1TXT_B; } set { if (P1TXT_B != value) { P1TXT_B = value; OnPropertyChanged("P1Bg"); } } }

        private string P1H;
        public string P1Header { get { return P1H; } set { if (P1H != value) { P1H = value; OnPropertyChanged("P1Header"); } } }

        private string P2;
        public string P2Txt { get { return P2; } set { if (P2 != value) { P2 = value; OnPropertyChanged("P2Txt"); } } }
        private System.Windows.Media.SolidColorBrush P2TXT_F;
        public System.Windows.Media.SolidColorBrush P2Fg { get { return P2TXT_F; } set { if (P2TXT_F != value) { P2TXT_F = value; OnPropertyChanged("P2Fg"); } } }
        private System.Windows.Media.SolidColorBrush P2TXT_B;
        public System.Windows.Media.SolidColorBrush P2Bg { get { return P2TXT_B; } set { if (P2TXT_B != value) { P2TXT_B = value; OnPropertyChanged("P2Bg"); } } }

        private string P2H;
        public string P2Header { get { return P2H; } set { if (P2H != value) { P2H = value; OnPropertyChanged("P2Header"); } } }

        private string P3;
        public string P3Txt { get { return P3; } set { if (P3 != value) { P3 = value; OnPropertyChanged("P3Txt"); } } }
        private System.Windows.Media.SolidColorBrush P3TXT_F;
        public System.Windows.Media.SolidColorBrush P3Fg { get { return P3TXT_F; } set { if (P3TXT_F != value) { P3TXT_F = value; OnPropertyChanged("P3Fg"); } } }
        private System.Windows.Media.SolidColorBrush P3TXT_B;
        public System.Windows.Media.SolidColorBrush P3Bg { get { return P3TXT_B; } set { if (P3TXT_B != value) { P3TXT_B = value; OnPropertyChanged("P3Bg"); } } }

        private string P3H;
        public string P3Header { get { return P3H; } set { if (P3H != value) { P3H = value; OnPropertyChanged("P3Header"); } } }

        private string P4;
        public string P4Txt { get { return P4; } set { if (P4 != value) { P4 = value; OnPropertyChanged("P4Txt"); } } }
        private System.Windows.Media.SolidColorBrush P4TXT_F;
        public System.Windows.Media.SolidColorBrush P4Fg { get { return P4TXT_F; } set { if (P4TXT_F != value) { P4TXT_F = value; OnPropertyChanged("P4Fg"); } } }
        private System.Windows.Media.SolidColorBrush P4TXT_B;
        public System.Windows.Media.SolidColorBrush P4Bg { get { return P4TXT_B; } set { if (P4TXT_B != value) { P4TXT_B = value; OnPropertyChanged("P4Bg"); } } }

        private string P4H;
        public string P4Header { get { return P4H; } set { if (P4H != value) { P4H = value; OnPropertyChanged("P4Header"); } } }

        private string P5;
        public string P5Txt { get { return P5; } set { if (P5 != value) { P5 = value; OnPropertyChanged("P5Txt"); } } }
        private System.Windows.Media.SolidColorBrush P5TXT_F;
        public System.Windows.Media.SolidColorBrush P5Fg { get { return P5TXT_F; } set { if (P5TXT_F != value) { P5TXT_F = value; OnPropertyChanged("P5Fg"); } } }
        private System.Windows.Media.SolidColorBrush P5TXT_B;
        public System.Windows.Media.SolidColorBrush P5Bg { get { return P5TXT_B; } set { if (P5TXT_B != value) { P5TXT_B = value; OnPropertyChanged("P5Bg"); } } }

        private string P5H;
        public string P5Header { get { return P5H; } set { if (P5H != value) { P5H = value; OnPropertyChanged("P5Header"); } } }

        private string P6;
        public string P6Txt { get { return P6; } set { if (P6 != value) { P6 = value; OnPropertyChanged("P6Txt"); } } }
        private System.Windows.Media.SolidColorBrush P6TXT_F;
        public System.Windows.Media.SolidColorBrush P6Fg { get { return P6TXT_F; } set { if (P6TXT_F != value) { P6TXT_F = value; OnPropertyChanged("P6Fg"); } } }
        private System.Windows.Media.SolidColorBrush P6TXT_B;
        public System.Windows.Media.SolidColorBrush P6Bg { get { return P6TXT_B; } set { if (P6TXT_B != value) { P6TXT_B = value; OnPropertyChanged("P6Bg"); } } }

        private string P6H;
        public string P6Header { get { return P6H; } set { if (P6H != value) { P6H = value; OnPropertyChanged("P6Header"); } } }

        private string P7;
        public string P7Txt { get { return P7; } set { if (P7 != value) { P7 = value; OnPropertyChanged("P7Txt"); } } }
        private System.Windows.Media.SolidColorBrush P7TXT_F;
        public System.Windows.Media.SolidColorBrush P7Fg { get { return P7TXT_F; } set { if (P7TXT_F != value) { P7TXT_F = value; OnPropertyChanged("P7Fg"); } } }
        private System.Windows.Media.SolidColorBrush P7TXT_B;
        public System.Windows.Media.SolidColorBrush P7Bg { get { return P7TXT_B; } set { if (P7TXT_B != value) { P7TXT_B = value; OnPropertyChanged("P7Bg"); } } }

        private string P7H;
        public string P7Header { get { return P7H; } set { if (P7H != value) { P7H = value; OnPropertyChanged("P7Header"); } } }

        private string P8;
        public string P8Txt { get { return P8; } set { if (P8 != value) { P8 = value; OnPropertyChanged("P8Txt"); } } }
        private System.Windows.Media.SolidColorBrush P8TXT_F;
        public System.Windows.Media.SolidColorBrush P8Fg { get { return P8TXT_F; } set { if (P8TXT_F != value) { P8TXT_F = value; OnPropertyChanged("P8Fg"); } } }
        private System.Windows.Media.SolidColorBrush P8TXT_B;
        public System.Windows.Media.SolidColorBrush P8Bg { get { return P8TXT_B; } set { if (P8TXT_B != value) { P8TXT_B = value; OnPropertyChanged("P8Bg"); } } }

        private string P8H;
        public string P8Header { get { return P8H; } set { if (P8H != value) { P8H = value; OnPropertyChanged("P8Header"); } } }

        private string P9;
        public string P9Txt { get { return P9; } set { if (P9 != value) { P9 = value; OnPropertyChanged("P9Txt"); } } }
        private System.Windows.Media.SolidColorBrush P9TXT_F;
        public System.Windows.Media.SolidColorBrush P9Fg { get { return P9TXT_F; } set { if (P9TXT_F != value) { P9TXT_F = value; OnPropertyChanged("P9Fg"); } } }
        private System.Windows.Media.SolidColorBrush P9TXT_B;
        public System.Windows.Media.SolidColorBrush P9Bg { get { return P9TXT_B; } set { if (P9TXT_B != value) { P9TXT_B = value; OnPropertyChanged("P9Bg"); } } }

        private string P9H;
        /// <summary>
        /// This is the last property of the nineteen groups, which gives seventy-six bindable
        /// properties in total, four per group.
        /// </summary>
        public string P9Header { get { return P9H; } set { if (P9H != value) { P9H = value; OnPropertyChanged("P9Header"); } } }


        /// <summary>
        /// Raised by OnPropertyChanged with the changed property's name. It stays null while no
        /// listener is attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// NoInlining stops the runtime from inlining this method into the setters. Because the
        /// method is public, outside code can also raise a notification for any name without
        /// changing a value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPropertyChanged(string Name)
        {
            // Copying the delegate to a local before testing it means a handler removed on another
            // thread between the null check and the call cannot turn the call into a null
            // invocation.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            // With no subscribers the setters still store their new values; only the notification
            // is skipped.
            if (propertyChanged != null)
            {
                // Handlers run synchronously on the caller's thread before the setter returns.
                // Because every setter assigns its field first, an exception thrown by a handler
                // propagates out of the setter after the new value is already in place.
                propertyChanged(this, new PropertyChangedEventArgs(Name));
            }

        }
    }
}
