/*
 * Represents one node in a tree of selectable chart types, holding a name, display flags, an
 * optional parent link and key, and child nodes. Only the parent link and key are plain fields
 * outside the base class's GetValue/SetValue storage.
 */
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using HSUCF.WPF.Core;

namespace QUABERIX.Component.Quote
{
    public class ItemType : ViewModelBase
    {
        private ItemType _parentItemType;
        private string _Key;
        
        public string Name
        {
            get { return GetValue(() => Name); }
            set { SetValue(() => Name, value); }
        }
        
        public bool IsSelected
        {
            get { return GetValue(() => IsSelected); }
            set 
            {
                SetValue(() => IsSelected, value);

                // A node with children stays selected only if one child has the same Name as the
                // node itself. For example, a node named "5分钟" with children "1分钟" and "5分钟" keeps
                // true, but with children "1分钟" and "3分钟" it is set back to false. That reset
                // passes false, so this check is skipped and the setter does not recurse further.
                if (value && this.Children.Count > 0)
                {
                    var selectedChild = this.Children.FirstOrDefault(a => a.Name == this.Name);
                    if (selectedChild == null)
                        this.IsSelected = false;
                    
                }
            }
        }
        
        
        public bool IsDetail
        {
            get { return GetValue(() => IsDetail); }
            set { SetValue(() => IsDetail, value); }
        }
        
        public bool IsHidden
        {
            get { return GetValue(() => IsHidden); }
            set { SetValue(() => IsHidden, value); }
        }
        
        public ItemType ParentItemType
        {
            get { return this._parentItemType; }
            set { _parentItemType = value; }
        }


        
        public string Key
        {
            get { return this._Key; }
            set { _Key = value; }
        }
        
        public ObservableCollection<ItemType> Children
        {
            get { return GetValue(() => Children); }
            set { SetValue(() => Children, value); }
        }

        public ItemType()
        {
            this.IsDetail = false;
            this.Children = new ObservableCollection<ItemType>();
            this.IsSelected = false;
        }
    }
}
