/*
 * Code-behind for a user control whose constructor only builds its XAML-defined layout. It loads
 * no data and sets no bindings in code.
 */
using System.CodeDom.Compiler;
using HSUCF.WPF.Controls;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace QUABERIX.Component.Community
{
    /// <summary>
    ///     QuaberixFinanceAnalysis.xaml 的交互逻辑
    /// </summary>
    public partial class QuaberixFinanceAnalysis : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public QuaberixFinanceAnalysis()
        {
            InitializeComponent();
        }
    }
}
