/*
 * Models an account group that spreads a volume across its members. GroupUser holds the member
 * entries, a reference to the full bound account list and the accounts not yet in the group. It
 * scales a volume for each member either by a plain multiplier or by that member's share of the
 * total weight. GroupUserBase wraps one account with its multiplier and level. It keeps AccountID
 * as the serialized key because the account object itself is excluded from XML.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using HSUCF.WPF.Core;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 帐户组信息
    /// </summary>
    [Serializable]
    public class GroupUser : ViewModelBase, ICloneable
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GroupUser(string newGroupName, ObservableCollection<UserBase> bindUserBases)
        {
            Name = newGroupName;
            AllUserBase = bindUserBases;
            this.Mode = GroupModeType.倍率;
            this.RestUserBase = new ObservableCollection<UserBase>();
            if (Users != null)
            {
                this.RestUserBase = new ObservableCollection<UserBase>(bindUserBases.Where(e => !Users.Select(user => user.User).ToList().Contains(e)));
            }
            else
            {
                // Every bound account starts as not included, which matches the empty Users
                // collection created below.
                foreach (UserBase userBase in bindUserBases)
                {
                    this.RestUserBase.Add(userBase);
                }
            }
            this.Users = new ObservableCollection<GroupUserBase>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GroupUser()
        {
            // Leaves every collection empty rather than null, so instances built by the XML
            // serializer or by Clone can be filled directly.
            this.Name = "";
            this.Mode = GroupModeType.倍率;
            this.AllUserBase = new ObservableCollection<UserBase>();
            this.Users = new ObservableCollection<GroupUserBase>();
            this.RestUserBase = new ObservableCollection<UserBase>();
        }



        /// <summary>
        /// 分组名。
        /// </summary>
        public string Name { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// 分组模式 倍率/权重。
        /// </summary>
        public GroupModeType Mode { get { return GetValue(() => Mode); } set { SetValue(() => Mode, value); } }


        /// <summary>
        /// 包含的账户集合。
        /// </summary>
        public ObservableCollection<GroupUserBase> Users { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// 绑定的账户集合的引用
        /// </summary>
        [XmlIgnore]
        public ObservableCollection<UserBase> AllUserBase { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// 未包含的账户集合。
        /// </summary>
        [XmlIgnore]
        public ObservableCollection<UserBase> RestUserBase { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CalcVolume(GroupUserBase userBase, int volume)
        {
            // An entry not found in Users gets a volume of 0.
            if (!Users.Contains(userBase))
            {

                return 0;
            }
            if (this.Mode == GroupModeType.倍率)
            {
                // Multiplier mode: a volume of 10 with Multiply 1.5 gives floor(15) = 15.
                return (int)(Math.Floor(volume * userBase.Multiply));
            }
            else
            {
                // Weight mode divides by the sum of all members' Multiply values. For example, a
                // volume of 10 with weights 1 and 3 gives floor(30 / 4) = 7 and floor(10 / 4) = 2,
                // so the rounded-down shares can total less than the volume.
                return (int)(Math.Floor(volume * userBase.Multiply / this.GetTotalWeight()));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetTotalWeight()
        {
            // Only weight mode sums the members' Multiply values; the other mode returns 1 as a
            // neutral divisor.
            if (Mode == GroupModeType.权重)
            {
                double num = 0;
                foreach (GroupUserBase userBase in this.Users)
                {
                    num += userBase.Multiply;
                }
                return num;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Users holds new copies of each entry and RestUserBase is a new collection with the same
        /// accounts, but AllUserBase is the same collection as the source.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Clone()
        {
            GroupUser result = new GroupUser();
            result.Name = this.Name;
            result.Mode = this.Mode;
            result.AllUserBase = this.AllUserBase;
            result.RestUserBase = new ObservableCollection<UserBase>(this.RestUserBase);
            result.Users = new ObservableCollection<GroupUserBase>();
            foreach (GroupUserBase userBase in this.Users)
            {
                // Each entry is cloned, so changing a copy's Multiply or Level leaves the source
                // group unchanged.
                result.Users.Add(userBase.Clone() as GroupUserBase);
            }
            return result;
        }
    }

    [Serializable]
    public class GroupUserBase : ViewModelBase, ICloneable
    {

        public string AccountID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        private UserBase _user;
        /// <summary>
        /// User is excluded from XML, so AccountID is what persists; after loading, User stays null
        /// until it is reassigned, while AccountID still holds the key.
        /// </summary>
        [XmlIgnore]
        public UserBase User
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _user; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _user = value;
                // Setting User keeps AccountID in step, and clearing User to null also clears
                // AccountID.
                AccountID = value != null ? value.AccountID : null;
            }
        }

        public double Multiply { get { return GetValue(() => Multiply); } set { SetValue(() => Multiply, value); } }

        public int Level { get { return GetValue(() => Level); } set { SetValue(() => Level, value); } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GroupUserBase(UserBase user)
        {
            this.User = user;
            // New members default to a multiplier of 1 and a level of 1.
            this.Multiply = 1;
            this.Level = 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GroupUserBase()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Clone()
        {
            GroupUserBase result = new GroupUserBase();
            result.User = this.User;
            // AccountID is copied after User because a null User would have cleared it; this keeps
            // the key on entries loaded from XML.
            result.AccountID = this.AccountID;
            result.Multiply = this.Multiply;
            result.Level = this.Level;
            return result;
        }
    }
}
