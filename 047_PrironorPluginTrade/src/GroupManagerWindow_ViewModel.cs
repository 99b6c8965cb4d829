/*
 * Backs a window for editing user groups. The constructor loads every user and a clone of each
 * existing group from the ClientService singleton, and selects the first group. The selected group
 * is the state every command shares: its setter drives the mode selector's visibility, and the
 * move commands shift users between that group's Users and RestUserBase collections. Save sends
 * the non-blank-named groups back to the service and then closes the window.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.DataModel.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Prironor.Plugin.Trade
{
    class GroupManagerWindow_ViewModel : HSUCF.WPF.Core.ViewModelBase
    {

        public GroupManagerWindow_ViewModel()
        {
            // The full user list is loaded once here and is handed to every group that AddGroup
            // creates.
            BindUserBases = new ObservableCollection<UserBase>(Prironor.Business.Core.Services.ClientService.GetInstance().GetAllUsers());
            var d = Prironor.Business.Core.Services.ClientService.GetInstance().GetAllGroupUsers();
            BindGroupUsers = new ObservableCollection<GroupUser>();
            foreach (var item in d)
            {
                // Each group is cloned before it is bound, so edits in this window act on these
                // copies, and Save passes the copies to the service.
                BindGroupUsers.Add(item.Clone() as GroupUser);
            }
            // With no groups this is null, and the setter then hides the mode selector.
            SelectedGroup = BindGroupUsers.FirstOrDefault();
        }
        /// <summary>
        /// 组数据
        /// </summary>
        public ObservableCollection<GroupUser> BindGroupUsers { get; set; }
        /// <summary>
        /// 用户数据
        /// </summary>
        public ObservableCollection<UserBase> BindUserBases { get; set; }
        /// <summary>
        /// 当前选中组
        /// </summary>
        public GroupUser SelectedGroup
        {
            get
            {
               
                return _SelectedGroup;
            }
            set
            {
                _SelectedGroup = value;
                // A null selection hides the mode selector. Hidden, unlike Collapsed, keeps its
                // layout space.
                if (value==null)
                {
                    ModeVisiable = Visibility.Hidden;
                }
                else
                {
                    ModeVisiable = Visibility.Visible;
                } 
                // The notification is raised after ModeVisiable has already been updated and has
                // raised its own notification.
                base.OnPropertyChanged(() => this.SelectedGroup);
            }
        }
        /// <summary>
        /// 模式选择可见性
        /// </summary>
        public Visibility ModeVisiable
        {
            get
            {
               return _ModeVisiable;
            }
            set
            {
                _ModeVisiable = value;
                base.OnPropertyChanged(() => this.ModeVisiable);
            }
        }
        /// <summary>
        /// 新建组名称
        /// </summary>
        public string NewGroupName
        {
            get
            {
                // Unlike the two properties above, this value is kept by the base class's
                // GetValue/SetValue store rather than in a backing field.
                return base.GetValue<string>(() => this.NewGroupName);
            }
            set
            {
                base.SetValue(() => this.NewGroupName, value);
            }
        }

        /// <summary>
        /// 选中组
        /// </summary>
        private Prironor.DataModel.Common.GroupUser _SelectedGroup;
        /// <summary>
        /// 模式选择可见性
        /// </summary>
        private Visibility _ModeVisiable;

        /// <summary>
        /// 添加组 命令
        /// </summary>
        public ICommand AddGroupCmd => new RelayCommand(AddGroup);
        /// <summary>
        /// 添加组 是否可用
        /// </summary>
        /// <returns></returns>
        bool IsCanAddGroup()
        {
            // Returns true only for a non-null, non-empty name that matches no existing group
            // name. The check is exact and case-sensitive, so "A" passes when only "a" exists.
            if (BindGroupUsers.Select(u=>u.Name).Contains(NewGroupName)==false&&NewGroupName!="" &&NewGroupName!=null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 添加组
        /// </summary>
        public void AddGroup()
        {  
            // The new group starts with an empty name and the full user list. Inserting it at
            // index 0 puts it at the top, and it becomes the selection.
            GroupUser groupUser = new GroupUser("",BindUserBases);
            BindGroupUsers.Insert(0, groupUser);
            SelectedGroup = groupUser;
            NewGroupName = "";
        }
        /// <summary>
        /// 删除组 命令
        /// </summary>
        public ICommand DelGroupCmd => new RelayCommand(DelGroup);
        /// <summary>
        /// 删除组 是否可用
        /// </summary>
        /// <returns></returns>
        bool IsCanDelGroup()
        {
            // Groups with an empty name are treated as not deletable.
            if (SelectedGroup!=null&&SelectedGroup.Name!="")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 删除组
        /// </summary>
        public void DelGroup()
        {
            // Same guard as IsCanDelGroup, so a group with an empty name stays in the list. Save
            // still skips such groups when their name is blank.
            if (SelectedGroup == null || SelectedGroup.Name == "")
            {
                return;
            }
            // The group is only removed from the bound collection. The service sees the change
            // when Save sends the remaining list.
            BindGroupUsers.Remove(SelectedGroup);
        }

        /// <summary>
        /// 所有用户添加到组 命令
        /// </summary>
        public ICommand AllAddGroupCmd => new RelayCommand(AllAddGroupUser);
        /// <summary>
        /// 所有用户添加到组 是否可用
        /// </summary>
        /// <returns></returns>
        bool IsCanAllAddGroupUser()
        {
            if (SelectedGroup!=null)
            {
                // True when at least one user in RestUserBase is checked.
                if (SelectedGroup.RestUserBase.Where(u=>u.IsCheck==true).Count()>0)
                { 
                    return true;
                }               
            }

            return false;
        }
        /// <summary>
        /// 所有用户添加到组
        /// </summary>
        public void AllAddGroupUser()
        {
            List<UserBase> users = new List<UserBase>();   
            if (SelectedGroup==null)
            {
                return;
            }
            foreach (var item in SelectedGroup.RestUserBase.Where(u=>u.IsCheck==true))
            {
                // The check mark is cleared before the move, so users arrive in the group
                // unchecked.
                item.IsCheck = false;
                if (item != null)
                {
                    SelectedGroup.Users.Add(new GroupUserBase(item));
                }
                users.Add(item);
            }
            // Removal happens after the loop. Removing from RestUserBase while its filtered query
            // is being enumerated would change the collection mid-enumeration.
            for (int i = 0; i < users.Count; i++)
            {
                SelectedGroup.RestUserBase.Remove(users[i]);
            }
        }
        /// <summary>
        /// 前台选中用户  添加到组命令  通过参数传进来
        /// </summary>
        /// <param name="c"></param>
        public void AddGroupUser(object c)
        {
            // Expects the selected items as an IList<object>. Each UserBase is wrapped in a new
            // GroupUserBase in Users, then removed from RestUserBase after the loop.
            var g = c as IList<object>;
            List<UserBase> users = new List<UserBase>();
            foreach (var item in g)
            {
                UserBase i = item as UserBase;

                if (i != null)
                {
                    SelectedGroup.Users.Add(new GroupUserBase(i));
                }
                users.Add(i);
            }
            for (int i = 0; i < users.Count; i++)
            {
                SelectedGroup.RestUserBase.Remove(users[i]);
            }
        }
        /// <summary>
        /// 切换用户模式
        /// </summary>
        public ICommand ChangeModeCmd
        {
            get
            {
                return new RelayCommand(ChangeUserMode);
            }
        }
        /// <summary>
        /// 切换用户模式
        /// </summary>
        void ChangeUserMode()
        {
            if (this.SelectedGroup != null)
            {
                // Toggles the mode: 倍率 becomes 权重, and any other value becomes 倍率.
                if (this.SelectedGroup.Mode == GroupModeType.倍率)
                {
                    this.SelectedGroup.Mode = GroupModeType.权重;
                    return;
                }
                this.SelectedGroup.Mode = GroupModeType.倍率;
            }
        }
        /// <summary>
        /// 用户移出组到开放用户中  通过参数传进来
        /// </summary>
        /// <param name="c"></param>
        public void RemoveGroupUser(object c)
        {
            // This is the reverse of AddGroupUser. Each GroupUserBase's User goes back into
            // RestUserBase, and the wrapper is removed from Users afterwards.
            var g = c as IList<object>;
            List<GroupUserBase> users = new List<GroupUserBase>();
            foreach (var item in g)
            {
                GroupUserBase i = item as GroupUserBase;

                if (i != null)
                {
                    SelectedGroup.RestUserBase.Add(i.User);
                }
                users.Add(i);
            }
            for (int i = 0; i < users.Count; i++)
            {
                SelectedGroup.Users.Remove(users[i]);
            }
        }
        /// <summary>
        /// 所选用户移出组  命令
        /// </summary>
        public ICommand AllRemoveGroupCmd => new RelayCommand(AllRemoveGroupUser);
        /// <summary>
        /// 所选用户移出组 是否可用
        /// </summary>
        /// <returns></returns>
        bool IsCanAllRemoveGroupUser()
        {
            if (SelectedGroup != null)
            {
                // The checked state is read from the wrapped user, not from the GroupUserBase.
                if (SelectedGroup.Users.Where(u => u.User.IsCheck == true).Count() > 0)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// 所选用户移出组
        /// </summary>
        public void AllRemoveGroupUser()
        {
            List<GroupUserBase> users = new List<GroupUserBase>();
            if (SelectedGroup==null)
            {
                return;
            }
            // As in AllAddGroupUser, the user is unchecked before the move, and the removals are
            // deferred until after enumeration.
            foreach (var item in SelectedGroup.Users.Where(u=>u.User.IsCheck==true))
            {
                item.User.IsCheck = false;
                if (item != null)
                {
                    SelectedGroup.RestUserBase.Add(item.User);
                }

                users.Add(item);
            }
            for (int i = 0; i < users.Count; i++)
            {
                SelectedGroup.Users.Remove(users[i]);
            }
        }
        /// <summary>
        /// 保存更改  命令
        /// </summary>
        public ICommand SaveCommand => new RelayCommand<HsWindow>(Save);

        /// <summary>
        /// 保存已命名的组并关闭窗口
        /// </summary>

        private void Save(HsWindow c)
        {
            // Groups whose names are null, empty or whitespace are dropped. For example, a group
            // added but never named is not passed to SaveGroup.
            Prironor.Business.Core.Services.ClientService.GetInstance().SaveGroup(BindGroupUsers.Where(u => string.IsNullOrWhiteSpace(u.Name) == false).ToList());
            // A null window skips the close, but the save has already happened.
            c?.Close();
        }
    }
}
