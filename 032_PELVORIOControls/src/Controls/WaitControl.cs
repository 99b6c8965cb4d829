/*
 * Control with no logic of its own; its static constructor makes its type the default style key.
 */
using System.Windows;
using System.Windows.Controls;

namespace PELVORIO.Controls.Controls
{
    public class WaitControl:Control
    {
         
        static WaitControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WaitControl), new FrameworkPropertyMetadata(typeof(WaitControl)));
        }
    }
}
