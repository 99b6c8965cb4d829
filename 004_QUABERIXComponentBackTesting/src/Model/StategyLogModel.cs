/*
 * Holds one log entry as three text values (date, level and description), each set through the
 * base class's SetProperty on its own backing field.
 */
#region Using Directives

using QUABERIX.Component.BackTesting.Model;

#endregion

namespace QUABERIX.Component.BackTesting.Model;

public class StategyLogModel : ModelBase
{
    private string _Date;

    private string _LogLevel;

    private string _LogDescription;

    /// <summary>
    /// The date is stored as plain text, so this class does no parsing or format checking.
    /// </summary>
    public string Date
    {
        get => _Date;
        set => SetProperty(ref _Date, value, null);
    }

    public string LogLevel
    {
        get => _LogLevel;
        set => SetProperty(ref _LogLevel, value, null);
    }

    public string LogDescription
    {
        get => _LogDescription;
        set => SetProperty(ref _LogDescription, value, null);
    }
}
