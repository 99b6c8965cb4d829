/*
 * Edits a spreads formula's two unit groups and their divisors as a working copy, and writes them
 * back to the owning settings object only when Save runs. The constructor clones each unit of the
 * settings' GroupA and GroupB into observable collections and copies both divisors and the stock
 * list. Add and the two delete commands change only these copies. Save replaces the settings' unit
 * lists with fresh clones, sets both divisors and calls the owner's Save. Cancel closes the owner
 * without writing anything back.
 */
using HSUCF.WPF.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace QUABERIX.Engine.SpreadsFormula
{
    class EngineSettingVM : INotifyPropertyChanged
    {
        /// <summary>
        /// Filled once from the settings in the constructor; nothing in this class writes it back
        /// on Save.
        /// </summary>
        public List<string> StockList { get; set; } = new List<string>();

        /// <summary>
        /// Set by the constructor; Save, Cancel and the delete warnings all use it.
        /// </summary>
        private SpreadsEngineSetting Owner = null;

        private ObservableCollection<SpreadsUnit> _groupA = new ObservableCollection<SpreadsUnit>();
        private ObservableCollection<SpreadsUnit> _groupB = new ObservableCollection<SpreadsUnit>();
        /// <summary>
        /// The default of 1 is replaced by the settings' divisors in the constructor.
        /// </summary>
        private double _divisorA = 1;
        private double _divisorB = 1;

        /// <summary>
        /// 价差子A组合成员
        /// </summary>
        public ObservableCollection<SpreadsUnit> GroupA
        {
            get { return _groupA; }
            set
            {
                // Save reads whichever collection is current, so a replaced collection is what
                // gets saved.
                _groupA = value;
                OnPropertyChanged("GroupA");
            }
        }
        /// <summary>
        /// 价差子B组合成员
        /// </summary>
        public ObservableCollection<SpreadsUnit> GroupB
        {
            get { return _groupB; }
            set
            {
                _groupB = value;
                OnPropertyChanged("GroupB");
            }
        }
        /// <summary>
        /// 价差A组合除数
        /// </summary>
        public double DivisorA
        {
            get { return _divisorA; }
            set
            {
                _divisorA = value;
                OnPropertyChanged("DivisorA");
            }
        }
        /// <summary>
        /// 价差B组合除数
        /// </summary>
        public double DivisorB
        {
            get { return _divisorB; }
            set
            {
                _divisorB = value;
                OnPropertyChanged("DivisorB");
            }
        }


        public ICommand Add
        {
            get
            {
                // Each read of the property builds a new command. The parameter's ToString text
                // picks the group, so "GroupA" or "GroupB" appends a default-constructed unit, and
                // null or any other value does nothing.
                return new DeletegateCommand<object>((e) =>
                {
                    if (e == null) return;
                    if (e.ToString()=="GroupA")
                    {
                        GroupA.Add(new SpreadsUnit());
                    }
                    else if (e.ToString() == "GroupB")
                    {
                        GroupB.Add(new SpreadsUnit());
                    }
                });
            }
        }

        public ICommand DeleteA
        {
            get
            {
                return new DeletegateCommand<object>((e) =>
                {
                    // Parameters that are not SpreadsUnit are ignored.
                    if (e == null || e as SpreadsUnit == null) return;
                    SpreadsUnit item = e as SpreadsUnit;
                    // The count is checked before membership. With one unit left, the warning
                    // shows and nothing is removed, even when the item is not in GroupA.
                    if(GroupA.Count <= 1)
                    {
                        HsMessageBox.Show(Owner, "组合中至少包含一只股票成分");
                        return;
                    }
                    if (GroupA.Contains(item)) GroupA.Remove(item);
                });
            }
        }
        public ICommand DeleteB
        {
            get
            {
                return new DeletegateCommand<object>((e) =>
                {
                    if (e == null || e as SpreadsUnit == null) return;
                    SpreadsUnit item = e as SpreadsUnit;
                    // Same one-member floor as DeleteA, applied to GroupB.
                    if (GroupB.Count <= 1)
                    {
                        HsMessageBox.Show(Owner, "组合中至少包含一只股票成分");
                        return;
                    }
                    if (GroupB.Contains(item)) GroupB.Remove(item);
                });
            }
        }

        public ICommand Save
        {
            get
            {
                return new DeletegateCommand(() =>
                {
                    SpreadsEngineSetting engine = Owner;
                    if (engine == null) return;
                    //保存数据
                    engine.FormulaArgs.GroupA.Units.Clear();
                    foreach (var item in GroupA)
                    {
                        engine.FormulaArgs.GroupA.Units.Add(item.Clone());
                    }
                    engine.FormulaArgs.GroupB.Units.Clear();
                    foreach (var item in GroupB)
                    {
                        engine.FormulaArgs.GroupB.Units.Add(item.Clone());
                    }

                    engine.FormulaArgs.GroupA.SpreadsDivisor = DivisorA;
                    engine.FormulaArgs.GroupB.SpreadsDivisor = DivisorB;

                    // Called after both groups and divisors are written, so the owner's Save sees
                    // the complete new state.
                    Owner.Save();

                });
            }
        }
        /// <summary>
        /// 取消
        /// </summary>
        public ICommand Cancel
        {
            get
            {
                return new DeletegateCommand(() =>
                {
                    // Closing discards edits, because they exist only in the cloned collections
                    // and divisor fields.
                    Owner.Close();
                });
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string propertyName)
        {
            // The check skips raising the event when no handler is attached.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }




        /// <summary>
        /// Loads both groups, their divisors and the stock list from the formula's settings. The
        /// groups receive copies of the settings' units, not the settings' own instances.
        /// </summary>
        public EngineSettingVM(SpreadsEngineSetting formula)
        {
            Owner = formula;


            //A组
            formula.FormulaArgs.GroupA.Units.ForEach(c =>
            {
                // Clones keep dialog edits away from the settings until Save copies them back.
                GroupA.Add(c.Clone());
            });
            formula.FormulaArgs.GroupB.Units.ForEach(c =>
            {
                GroupB.Add(c.Clone());
            });

            // Takes a snapshot of the settings' stock list at construction time.
            StockList.AddRange(formula.FormulaArgs.StockList.ToArray());


            // The values go through the properties, so PropertyChanged is raised for both
            // divisors.
            DivisorA = formula.FormulaArgs.GroupA.SpreadsDivisor;
            DivisorB = formula.FormulaArgs.GroupB.SpreadsDivisor;




        }
    }
}
