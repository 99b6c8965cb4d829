/*
 * View model for one entry in a group list, exposing Name, IsStock and Count through
 * ViewModelBase's value storage, plus delete and rename menu commands. The constructor keeps the
 * owning QuaberixQuoteIndividualGroup and wires both commands to private handlers; each handler
 * returns at once if that owner is null. Delete finds the entry in the owner's IndividualSource by
 * Name, removes it there and from UserContext.IndividualManager, then resets the owner's list
 * selection. Rename opens a modal AddIndividualGroup dialog seeded with the current name.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuoteIndividual : ViewModelBase
    {
        private ICommand deleteMenuCommand;
	    private ICommand renameMenuCommand;

        /// <summary>
        /// 界面显示名称
        /// </summary>
        public string Name
        {
            get { return GetValue(() => this.Name); }
            set { SetValue(() => this.Name, value); }
        }
        /// <summary>
        /// 是否为股票
        /// </summary>
        public bool IsStock
        {
            get { return GetValue(() => this.IsStock); }
            set { SetValue(() => this.IsStock, value); }
        }

        public int Count
        {
            get { return GetValue(() => this.Count); }
            set { SetValue(() => this.Count, value); }
        }

        public ICommand DeleteMenuCommand
        {
            get { return deleteMenuCommand; }
            set { deleteMenuCommand = value; }
        }

        public ICommand RenameMenuCommand
        {
            get { return renameMenuCommand; }
            set { renameMenuCommand = value; }
        }


        private QuaberixQuoteIndividualGroup quaberixQuoteIndividual;


        public QuaberixQuoteIndividual(QuaberixQuoteIndividualGroup quaberixQuoteIndividual)
        {
            this.quaberixQuoteIndividual = quaberixQuoteIndividual;
            // Both handlers ignore the command parameter, so whatever the menu binding passes has
            // no effect.
            DeleteMenuCommand = new RelayCommand<Object>(a => this.DeleteClick(a));
            RenameMenuCommand = new RelayCommand<Object>(a => this.RenameClick(a));
        }


        private void RenameClick(object a)
        {
            if (this.quaberixQuoteIndividual == null) return;
            // The dialog is owned by the window hosting the group control; its result is not read
            // here, so this method never changes Name itself.
            var addGroupWindow = new AddIndividualGroup(Name)
            {
                Owner = Window.GetWindow(this.quaberixQuoteIndividual)
            };
            addGroupWindow.ShowDialog();
            

        }

        private void DeleteClick(object a)
        {
            if (this.quaberixQuoteIndividual == null) return;
            // Matching is by Name only, so with duplicate names just the first match is removed.
            var existOne = this.quaberixQuoteIndividual.IndividualSource.FirstOrDefault(x => x.Name == this.Name);
            if (existOne != null)
            {
                this.quaberixQuoteIndividual.IndividualSource.Remove(existOne);
                // The manager is updated only when a matching entry was found in the source.
                UserContext.IndividualManager.RemoveIndividualGroup(Name);
                this.quaberixQuoteIndividual.ListBox.SelectedIndex = 0;
            }
        }
    }
}
