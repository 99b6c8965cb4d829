/*
 * Shows a modal dialog for editing a SpreadsFormulaEngine's two unit groups and their divisors.
 * The window keeps the engine it was opened for. The view model reads that engine at construction
 * to fill editable collections, and its commands add, delete, save or cancel. Saving writes the
 * edits back into the engine before setting DialogResult, so ShowDialog returns true only once the
 * engine is updated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.ComponentModel;
using System.Collections.ObjectModel;

using HSUCF.WPF.Controls;
using QUABERIX.Engine.SpreadsFormula;
using SpreadsSettingViewModels;

namespace QUABERIX.Engine.SpreadsFormula
{
    /// <summary>
    /// SpreadsEngineSetting.xaml 的互動邏輯
    /// </summary>
    public partial class SpreadsEngineSetting : HsWindow
    {
        private SpreadsFormulaEngine formulaArgs;

        /// <summary>
        /// Runs once, before the first dialog is created, and merges the assembly's style and
        /// converter dictionaries into the application resources so the window's XAML can resolve
        /// them; it needs a running WPF Application.
        /// </summary>
        static SpreadsEngineSetting() 
        {
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("/QUABERIX.Engine.SpreadsFormula;component/Style/SpreadsDictionary.xaml", UriKind.RelativeOrAbsolute) });
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("/QUABERIX.Engine.SpreadsFormula;component/Style/Converter.xaml", UriKind.RelativeOrAbsolute) });
        }

        public SpreadsEngineSetting(SpreadsFormulaEngine formulaArgs)
        {
            InitializeComponent();
            // The engine must be stored before the view model is created, because the view model
            // constructor reads it straight away through GetFormulaEngine.
            this.formulaArgs = formulaArgs;
            this.DataContext = new SpreadsSettingViewModel(this);
        }

        internal SpreadsFormulaEngine GetFormulaEngine()
        {
            return formulaArgs;
        }

        internal SpreadsFormulaEngine FormulaArgs { get { return formulaArgs; } }

        /// <summary>
        /// Setting DialogResult on a window shown with ShowDialog closes it and makes ShowDialog
        /// return true, which is what SpreadsSettingDialog checks.
        /// </summary>
        internal void Save()
        {
            this.DialogResult = true;
        }
    }
}

namespace SpreadsSettingViewModels
{
    /// <summary>
    /// Keeps the settings window it belongs to in parameterSetting, and uses it to reach the
    /// engine, to own message boxes and to close the dialog.
    /// </summary>
    class SpreadsSettingViewModel : INotifyPropertyChanged
    {
        public List<string> StockList { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
        SpreadsEngineSetting parameterSetting = null;
        public void OnPropertyChanged(string name) { if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(name)); } }
        public SpreadsSettingViewModel(SpreadsEngineSetting c)
        {
            StockList = new List<string>();
            parameterSetting = c;
            // The collections hold clones of the engine's units, so edits made through bindings
            // reach the engine only when the settings are saved.
            c.GetFormulaEngine().GroupA.Units.ForEach(s => AddNewGroupAUnit(s.Clone()));
            c.GetFormulaEngine().GroupB.Units.ForEach(s => AddNewGroupBUnit(s.Clone()));

            // StockList is a separate copy of the engine's codes as they were when the dialog
            // opened.
            StockList.AddRange(c.GetFormulaEngine().StockList.ToArray());
            this.DivisorA = c.GetFormulaEngine().GroupA.SpreadsDivisor;
            this.DivisorB = c.GetFormulaEngine().GroupB.SpreadsDivisor;
        }

        private void AddNewGroupAUnit(SpreadsUnit o)
        {
            this.GroupA.Add(o);
        }
        private void AddNewGroupBUnit(SpreadsUnit o)
        {
            this.GroupB.Add(o);
        }

        ObservableCollection<SpreadsUnit> groupA = new ObservableCollection<SpreadsUnit>();
        ObservableCollection<SpreadsUnit> groupB = new ObservableCollection<SpreadsUnit>();

        public ObservableCollection<SpreadsUnit> GroupA
        {
            get
            {
                return groupA;
            }

            set
            {
                groupA = value;
                this.OnPropertyChanged("GroupA");
            }
        }
        public ObservableCollection<SpreadsUnit> GroupB
        {
            get
            {
                return groupB;
            }

            set
            {
                groupB = value;
                this.OnPropertyChanged("GroupB");
            }
        }

        double divisorA = 1;
        public double DivisorA
        {
            get
            {
                return divisorA;
            }
            set
            {
                divisorA = value;
                OnPropertyChanged("DivisorA");
            }
        }

        double divisorB = 1;
        public double DivisorB
        {
            get
            {
                return divisorB;
            }

            set
            {
                divisorB = value;
                OnPropertyChanged("DivisorB");
            }
        }

        /// <summary>
        /// Each command getter returns a new command object on every read.
        /// </summary>
        public ICommand Add
        {
            get
            {
                return new DeletegateCommand<Object>(AddUnit);
            }
        }

        public ICommand DeleteA
        {
            get
            {
                return new DeletegateCommand<Object>(DeleteUnitA);
            }
        }

        public ICommand DeleteB
        {
            get
            {
                return new DeletegateCommand<Object>(DeleteUnitB);
            }
        }

        public ICommand Save
        {
            get
            {
                return new DeletegateCommand(SaveSettings);
            }
        }

        public ICommand Cancel
        {
            get
            {
                return new DeletegateCommand(CancelSettings);
            }
        }

        /// <summary>
        /// The parameter is turned into text with t + "", so any object whose text is exactly
        /// "GroupA" or "GroupB" picks the group, and other values do nothing; the new unit is a
        /// default SpreadsUnit.
        /// </summary>
        private void AddUnit(object t)
        {
            if (t == null)
                return;
            if (t + "" == "GroupA")
            {
                GroupA.Add(new SpreadsUnit());
            }
            else if (t + "" == "GroupB")
            {
                GroupB.Add(new SpreadsUnit());
            }
        }

        /// <summary>
        /// Ignores anything that is not a SpreadsUnit. A group is never emptied from here: with one
        /// unit left, a message box owned by the settings window is shown instead, which keeps
        /// Calculate from throwing for a group with no units.
        /// </summary>
        private void DeleteUnitA(object p)
        {
            if (p == null || p as SpreadsUnit == null)
                return;
            SpreadsUnit removing = p as SpreadsUnit;
            if (this.GroupA.Count <= 1)
            {
                HsMessageBox.Show(parameterSetting, "至少需要一項設定");
                return;
            }
            else
            {
                if (this.GroupA.Contains(removing))
                    this.GroupA.Remove(removing);
            }
        }

        /// <summary>
        /// Same rule as DeleteUnitA, applied to GroupB.
        /// </summary>
        private void DeleteUnitB(object p)
        {
            if (p == null || p as SpreadsUnit == null)
                return;
            SpreadsUnit removing = p as SpreadsUnit;
            if (this.GroupB.Count <= 1)
            {
                HsMessageBox.Show(parameterSetting, "至少需要一項設定");
                return;
            }
            else
            {
                if (this.GroupB.Contains(removing))
                    this.GroupB.Remove(removing);
            }
        }

        /// <summary>
        /// Replaces the engine's unit lists with clones of the edited units, so later edits to the
        /// dialog's objects cannot reach the engine, then copies both divisors; Save comes last so
        /// the dialog closes only after the engine holds the new values.
        /// </summary>
        private void SaveSettings()
        {
            var owner = parameterSetting;
            if (owner == null)
                return;
            owner.GetFormulaEngine().GroupA.Units.Clear();
            foreach (var unit in this.GroupA)
            {
                owner.GetFormulaEngine().GroupA.Units.Add(unit.Clone());
            }
            owner.GetFormulaEngine().GroupB.Units.Clear();
            foreach (var unit in this.GroupB)
            {
                owner.GetFormulaEngine().GroupB.Units.Add(unit.Clone());
            }
            owner.GetFormulaEngine().GroupA.SpreadsDivisor = this.DivisorA;
            owner.GetFormulaEngine().GroupB.SpreadsDivisor = this.DivisorB;
            parameterSetting.Save();
        }

        /// <summary>
        /// Closing without setting DialogResult makes ShowDialog return false, and the engine keeps
        /// its old units and divisors.
        /// </summary>
        private void CancelSettings()
        {
            parameterSetting.Close();
        }
    }
}
