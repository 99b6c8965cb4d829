using System.Windows;

// Control styles (SettingDataGrid, ShowCapLock, AutoCompleteTextBox) are in Themes/Generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
