// Stands in for the HSUCF host framework (HSUCF.WPF.Controls): an ordered list of validation rules.
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace HSUCF.WPF.Controls
{
    public partial class ValidationRuleCollection : Collection<ValidationRule>
    {
    }
}
