/*
 * Keeps named groups of followed stock codes in an XML file and mirrors them in memory, with a
 * HashSet of "code.mic.group" keys for fast membership checks. The constructor loads and repairs
 * the file: it renames duplicate group names, makes sure the default group exists, drops duplicate
 * entries and fills the key set. Each later change that gets past its checks edits the in-memory
 * tree, keeps the key set in step where stocks are involved, and rewrites the whole file through
 * SaveConfig. All public methods except GetIndividualGroup take one static lock shared by every
 * instance. The default group cannot be added again, removed or renamed.
 */
using HSUCF.Log;
using HSUCF.WPF.Core;
using QUABERIX.Common.Config;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using QUABERIX.Common.Keys;
using QUABERIX.QuoteAdapter.QuoteCommon;
using System.Xml.Serialization;
using System.Xml.Linq;
using System.IO;
using HSUCF.WPF.Controls;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 个股关注配置提供者
    /// </summary>
    public sealed class IndividualConfigurationProvider : IIndividualProvider
    {
        /// <summary>
        /// 所有类别
        /// </summary>
        private IndividualRoot individualRoot;

        /// <summary>
        /// 用来记录重复的代码
        /// </summary>
        private HashSet<string> hashsetCodesCache;

        /// <summary>
        /// 个人关注默认的分组名称
        /// </summary>
        private string IndividualStockName = string.Empty;

        /// <summary>
        /// 线程同步锁
        /// </summary>
        private static readonly object lockObjOld = new object();

        /// <summary>
        /// 个股添加方式
        /// </summary>
        public IndividualAddMode IndividualAddMode { get; set; }

        #region 子股票时 值定义

        /// <summary>
        /// 配置文件路径
        /// </summary>
        private string filePath;

        /// <summary>
        /// 配置文件存在但未能读取，此时不写回，以免覆盖已保存的分组
        /// </summary>
        private bool loadFailed;

        #endregion 子股票时 值定义

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="path">相关文件路径</param>
        /// <param name="individualStockName">个股名称</param>
        /// <param name="individualAddMode">添加模式</param>
        public IndividualConfigurationProvider(string path, string individualStockName, IndividualAddMode individualAddMode)
        {
            // The key set is created before the try block because the dedupe loop after the catch
            // fills it on both the success path and the failure path.
            this.hashsetCodesCache = new HashSet<string>();
            this.filePath = path;
            this.IndividualStockName = individualStockName;
            this.IndividualAddMode = individualAddMode;
            try
            {
                this.hashsetCodesCache.Clear();
                //显示自选股
                string directory = Path.GetDirectoryName(this.filePath);
                // Creating the directory lets a later SaveConfig write the file even if it was
                // never saved before; a missing file still makes ReadAllText throw below, which
                // lands in the catch.
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                // When the file does not exist this throws, and the catch starts from a tree
                // holding only the default group. Because the file is absent, loadFailed stays
                // false and saves are allowed.
                string xmlString = File.ReadAllText(this.filePath);

                // If Deserialize returns null, the Data access on the next line throws and is
                // handled by the same catch.
                this.individualRoot = XmlFileSerializerHelper.Deserialize<IndividualRoot>(xmlString);
                if (this.individualRoot.Data != null)
                {
                    //在这里记录了分组重名的情况并且，中止处理添加新的分组，在载入个股时如果存在自动改成新的名字
                    List<IGrouping<string, IndividualItemGroup>> repeatGroups = this.individualRoot.Data.GroupBy(p => p.Name).ToList().Where(p => p.Count() > 1).ToList();
                    // Example: groups named "A", "A", "B" become "A1", "A2", "B" in list order.
                    // Renaming runs before the default-group check, so if the default name was
                    // duplicated, both copies are renamed and a fresh empty default group is
                    // appended below.
                    if (repeatGroups.Count > 0)
                    {
                        for (int i = 0; i < repeatGroups.Count; i++)
                        {
                            string repeatName = repeatGroups[i].Key;
                            List<IndividualItemGroup> resovleGroups = repeatGroups[i].ToList();
                            for (int j = 0; j < resovleGroups.Count; j++)
                            {
                                // j + 1 makes the suffixes start at 1.
                                resovleGroups[j].Name = string.Format("{0}{1}", repeatName, j + 1);
                            }
                        }
                        QuoteLogger.Logger.LogWarn("个股加载过程中，发现存在重名分组，分组名称可能已经改变！", null);
                    }

                    //如果不存在该分组，那么创建一个该分组
                    if (!this.individualRoot.Data.Exists(IsDefaultGroup))
                    {
                        // The empty default group goes at the end of the list, so the default-name
                        // rules in the add, remove and rename methods have a real group to refer
                        // to after loading.
                        var group = new IndividualItemGroup();
                        group.Name = this.IndividualStockName;
                        this.individualRoot.Data.Add(group);
                    }
                }
                else
                {
                    //必须存在一个默认的股票
                    var data = new List<IndividualItemGroup>();
                    // The file parsed but held no group list, so the tree gets a list containing
                    // only the default group.
                    var defaultGroup = new IndividualItemGroup();
                    defaultGroup.Name = this.IndividualStockName;
                    data.Add(defaultGroup);
                    this.individualRoot.Data = data;
                }
            }
            catch (Exception e)
            {
                QuoteLogger.Logger.LogException(e, "IndividualConfigurationProvider", HSLogLevel.Fatal);
                // Only a file that exists and has content counts as a failed load. A missing or
                // zero-length file leaves loadFailed false, so the first save creates or fills it.
                // A non-empty file that cannot be read blocks every save for this instance.
                this.loadFailed = File.Exists(this.filePath) && new FileInfo(this.filePath).Length > 0;
                var data = new List<IndividualItemGroup>();
                var defaultGroup = new IndividualItemGroup();
                defaultGroup.Name = this.IndividualStockName;
                data.Add(defaultGroup);
                // A new root replaces anything partly loaded, so the in-memory tree holds just the
                // default group.
                this.individualRoot = new IndividualRoot();
                this.individualRoot.Data = data;
            }

            // Runs after both paths and is outside the try, so every group's IndividualItems must
            // be a non-null list here.
            foreach (IndividualItemGroup group in this.individualRoot.Data)
            {
                for (int j = 0; j < group.IndividualItems.Count; j++)
                {
                    IndividualItem item = group.IndividualItems[j];
                    // Two entries in one group with the same ProdCode and Mic give the same key.
                    // The later one is removed, and j is stepped back so the item that shifted
                    // into slot j is checked next. The same code in different groups is kept,
                    // because the group name is part of the key.
                    if (hashsetCodesCache.Contains(this.BuildCacheKey(item.ProdCode, item.Mic, group.Name)))
                    {
                        group.IndividualItems.Remove(item);
                        j--;
                    }
                    else
                    {
                        hashsetCodesCache.Add(this.BuildCacheKey(item.ProdCode, item.Mic, group.Name));
                    }
                }
            }
        }

        /// <summary>
        /// Example: prodCode "600000", mic "M", group "G" give "600000.M.G". RenameIndividualGroup
        /// splits these keys on '.', so it only rewrites keys that split into exactly three parts.
        /// </summary>
        private string BuildCacheKey(string prodCode, string mic, string groupName)
        {
            return prodCode + "." + mic + "." + groupName;
        }

        /// <summary>
        /// 保存配置
        /// </summary>
        /// <returns></returns>
        private bool SaveConfig()
        {
            // loadFailed is set only in the constructor's catch and is never cleared. After a
            // failed load, changes stay in memory only and each save returns false, so the
            // unreadable file is not overwritten by the default-only tree.
            if (this.loadFailed)
            {
                QuoteLogger.Logger.LogWarn("个股配置文件读取失败，本次修改未保存！", null);
                return false;
            }

            try
            {
                // The whole tree is serialized and the file is overwritten each time. A write
                // failure is logged and returned as false, but the in-memory change stays.
                var xml = XmlFileSerializerHelper.Serialize<IndividualRoot>(this.individualRoot);
                File.WriteAllText(this.filePath, xml);
                return true;
            }
            catch (Exception e)
            {
                QuoteLogger.Logger.LogException(e, "SaveConfig", HSLogLevel.Fatal);
                return false;
            }
        }

        /// <summary>
        /// 新增个股组
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public bool AddIndividualGroup(string groupName)
        {
            // A null or empty name returns false, while a clash with the default or an existing
            // name throws; callers must handle both outcomes.
            if (string.IsNullOrEmpty(groupName))
            {
                return false;
            }

            if (groupName == this.IndividualStockName)
            {
                throw new InvalidOperationException("该分组已存在，请选择其他名称！");
            }

            lock (lockObjOld)
            {
                // Names are compared with ordinal, case-sensitive string equality.
                if (this.individualRoot.Data.Exists(p => p.Name == groupName))
                {
                    throw new InvalidOperationException("该分组已存在，请选择其他名称！");
                }

                var group = new IndividualItemGroup();
                group.Name = groupName;
                this.individualRoot.Data.Add(group);

                // The result reflects only the save; the group is already in memory even when this
                // returns false.
                bool bResult = this.SaveConfig();
                return bResult;
            }
        }

        /// <summary>
        /// 添加个股，如果存在则无需添加
        /// </summary>
        /// <param name="items"></param>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public bool AddIndividualStock(List<QuoteCode> items, string groupName)
        {
            if (items == null || items.Count <= 0)
            {
                return false;
            }

            lock (lockObjOld)
            {
                // An unknown group throws here, unlike RemoveIndividualStock, which returns false.
                var group = this.individualRoot.Data.Find(p => p.Name == groupName);
                if (group == null)
                {
                    throw new InvalidOperationException("添加个股前请创建分组或请查找该分组是否存在！");
                }

                //批量添加
                List<QuoteCode> addItems = new List<QuoteCode>();
                // Tail appends new codes in input order. Any other mode inserts each new code at
                // index 0, so a batch [X, Y] ends up as [Y, X, ...existing].
                if (this.IndividualAddMode == IndividualAddMode.Tail)
                {
                    foreach (var item in items)
                    {
                        // The check runs against the group as it grows, so a code repeated within
                        // items is added only once.
                        if (group.IndividualItems.Find(p => p.Mic == item.Mic && p.ProdCode == item.ProdCode) == null)
                        {
                            // The stored item gets ProdCode and MarketCode; the cache key takes
                            // Mic from the incoming QuoteCode.
                            group.IndividualItems.Add(new IndividualItem() { ProdCode = item.ProdCode, MarketCode = item.MarketCode });
                            addItems.Add(new QuoteCode() { ProdCode = item.ProdCode, MarketCode = item.MarketCode });
                            hashsetCodesCache.Add(this.BuildCacheKey(item.ProdCode, item.Mic, groupName));
                        }
                    }
                }
                else
                {
                    foreach (var item in items)
                    {
                        if (group.IndividualItems.Find(p => p.Mic == item.Mic && p.ProdCode == item.ProdCode) == null)
                        {
                            group.IndividualItems.Insert(0, new IndividualItem() { ProdCode = item.ProdCode, MarketCode = item.MarketCode });
                            addItems.Insert(0, new QuoteCode() { ProdCode = item.ProdCode, MarketCode = item.MarketCode });
                            hashsetCodesCache.Add(this.BuildCacheKey(item.ProdCode, item.Mic, groupName));
                        }
                    }
                }

                // The file is saved even when every code was already present, so the result tells
                // whether the save worked, not whether anything was added.
                bool bResult = this.SaveConfig();
                return bResult;
            }
        }

        /// <summary>
        /// 获取所有分组名称
        /// </summary>
        /// <returns></returns>
        public List<string> GetIndividualGroup()
        {
            // Names come back in list order, which is the order MoveIndividualGroup arranges. This
            // read does not take the lock.
            return this.individualRoot.Data.Select(p => p.Name).ToList();
        }

        /// <summary>
        /// 获取相应分组的股票代码
        /// </summary>
        /// <param name="groupName">分组名称</param>
        /// <returns></returns>
        public List<QuoteCode> GetIndividualStock(string groupName)
        {
            lock (lockObjOld)
            {
                try
                {
                    // For an unknown group, FirstOrDefault returns null and the member access
                    // throws. The catch logs this and rethrows it as InvalidOperationException, so
                    // callers get an exception rather than null. Each entry is copied into a new
                    // QuoteCode that carries ProdCode and MarketCode.
                    return this.individualRoot.Data.FirstOrDefault(p => p.Name == groupName).IndividualItems.Select(p => new QuoteCode()
                    {
                        ProdCode = p.ProdCode,
                        MarketCode = p.MarketCode
                    }).ToList();
                }
                catch (Exception prodInit)
                {
                    QuoteLogger.Logger.LogException(prodInit, "SaveConfig", HSLogLevel.Fatal);
                    throw new InvalidOperationException("读取数据出现异常！");
                }
            }
        }

        /// <summary>
        /// 移动个股
        /// </summary>
        /// <param name="items"></param>
        /// <param name="targetIndex"></param>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public bool MoveIndividualStock(List<QuoteCode> items, int targetIndex, string groupName)
        {
            // targetIndex 0 is allowed here, unlike in MoveIndividualGroup. A targetIndex equal to
            // the item count moves the selection to the end.
            if (items == null || items.Count <= 0 || targetIndex < 0)
            {
                return false;
            }

            lock (lockObjOld)
            {
                var group = this.individualRoot.Data.FirstOrDefault(p => p.Name == groupName);
                if (group == null)
                {
                    throw new InvalidOperationException("请查找该分组是否存在！");
                }

                if (targetIndex > group.IndividualItems.Count)
                {
                    throw new InvalidOperationException("请检查是否超出范围！");
                }

                // Entries are matched by Mic and ProdCode. Codes in items that are not in the
                // group are ignored, and the file is still saved.
                MoveItems(group.IndividualItems, targetIndex, i => items.Exists(p => p.Mic == i.Mic && p.ProdCode == i.ProdCode));

                bool bResult = this.SaveConfig();
                return bResult;
            }
        }

        /// <summary>
        /// 移动分组
        /// </summary>
        /// <param name="items"></param>
        /// <param name="targetIndex"></param>
        /// <returns></returns>
        public bool MoveIndividualGroup(List<string> items, int targetIndex)
        {
            /*处理10088，防止默认分组被挤掉*/
            if (items == null || items.Count <= 0 || targetIndex < 1)
            {
                // Index 0 is refused, so moved groups are never inserted in front of the first
                // position.
                return false;
            }

            lock (lockObjOld)
            {
                var lists = this.individualRoot.Data;
                if (lists == null)
                {
                    throw new InvalidOperationException("请查找该分组是否存在！");
                }

                if (targetIndex > lists.Count)
                {
                    throw new InvalidOperationException("请检查是否超出范围！");
                }

                // Reorders groups with the same remove-then-reinsert steps as MoveItems, applied
                // to the group list.
                lock (lists)
                {
                    // Selected groups keep their current relative order, not the order given in
                    // items. Names that are not present are skipped; if nothing matches, the
                    // method returns false without saving.
                    List<IndividualItemGroup> selected = lists.Where(p => items.Exists((i) => i == p.Name)).ToList();

                    if (selected.Count() <= 0)
                    {
                        return false;
                    }

                    foreach (var item in selected)
                    {
                        var index = lists.IndexOf(item);
                        if (index != -1)
                        {
                            /* 先从集合中删除项 */
                            lists.RemoveAt(index);

                            // Each removed group that sat before the target shifts the target left
                            // by one, so the target still points at the same neighbour.
                            if (index < targetIndex)
                            {
                                targetIndex--;
                            }
                        }
                    }

                    // Reinserting at consecutive positions keeps the selected groups together as
                    // one block.
                    foreach (var item in selected)
                    {
                        /* 重新插入项，同时插入点向后移动一位 */
                        lists.Insert(targetIndex++, item);
                    }
                }

                bool bResult = this.SaveConfig();
                return bResult;
            }
        }

        /// <summary>
        /// Moves every element matching predicate into one block that starts at targetIndex,
        /// counted in the list as it was before the move. Example: [A,B,C,D,E] with B and D
        /// selected and target 4. Removing B moves the target to 3, and removing D moves it to 2,
        /// leaving [A,C,E]. Inserting B at 2 and D at 3 gives [A,C,B,D,E].
        /// </summary>
        private void MoveItems<T>(IList<T> items, int targetIndex, Func<T, bool> predicate)
        {
            lock (items)
            {
                // Selected items keep the order they have in the list.
                List<T> selected = items.Where(predicate).ToList();

                if (selected.Count() <= 0)
                {
                    return;
                }

                foreach (var item in selected)
                {
                    // IndexOf uses Equals, so for types that do not override it, this finds the
                    // same instance that was selected.
                    var index = items.IndexOf(item);
                    if (index != -1)
                    {
                        /* 先从集合中删除项 */
                        items.RemoveAt(index);

                        // An item removed from before the target shifts later positions down by
                        // one; without this decrement the block would land one slot too far right
                        // per removed item.
                        if (index < targetIndex)
                        {
                            targetIndex--;
                        }
                    }
                }

                foreach (var item in selected)
                {
                    /* 重新插入项，同时插入点向后移动一位 */
                    items.Insert(targetIndex++, item);
                }
            }
        }

        /// <summary>
        /// 移除个股组
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public bool RemoveIndividualGroup(string groupName)
        {
            if (string.IsNullOrEmpty(groupName))
            {
                return false;
            }

            // The default group can never be removed; this is checked before taking the lock.
            if (groupName == this.IndividualStockName)
            {
                throw new InvalidOperationException("无法删除默认分组！");
            }

            lock (lockObjOld)
            {
                // For an unknown group, the method returns false without saving.
                var group = this.individualRoot.Data.Find(p => p.Name == groupName);
                if (group != null)
                {
                    this.individualRoot.Data.Remove(group);

                    bool bResult = this.SaveConfig();
                    return bResult;
                }

                return false;
            }
        }

        /// <summary>
        /// 移除个股
        /// </summary>
        /// <param name="items"></param>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public bool RemoveIndividualStock(List<QuoteCode> items, string groupName)
        {
            if (items == null || items.Count <= 0)
            {
                return false;
            }

            lock (lockObjOld)
            {
                // For an unknown group, the method returns false rather than throwing. Codes that
                // are not in the group are ignored, but the file is still saved.
                var group = this.individualRoot.Data.Find(p => p.Name == groupName);
                if (group != null)
                {
                    List<QuoteCode> deleteItems = new List<QuoteCode>();
                    foreach (var item in items)
                    {
                        var itemToAdd = group.IndividualItems.Find(p => p.Mic == item.Mic && p.ProdCode == item.ProdCode);
                        if (itemToAdd != null)
                        {
                            group.IndividualItems.Remove(itemToAdd);
                            deleteItems.Add(new QuoteCode() { ProdCode = item.ProdCode, MarketCode = item.MarketCode });
                            // The key uses the stored item's Mic, which is the value its cache key
                            // was built from when the constructor loaded it.
                            hashsetCodesCache.Remove(this.BuildCacheKey(itemToAdd.ProdCode, itemToAdd.Mic, groupName));
                        }
                    }

                    bool bResult = this.SaveConfig();
                    return bResult;
                }

                return false;
            }
        }

        /// <summary>
        /// 修改个股组
        /// </summary>
        /// <param name="oldGroupName"></param>
        /// <param name="newGroupName"></param>
        /// <returns></returns>
        public bool RenameIndividualGroup(string oldGroupName, string newGroupName)
        {
            // Renaming a group to its own name returns false without saving anything.
            if (string.IsNullOrEmpty(oldGroupName) || oldGroupName == newGroupName)
            {
                return false;
            }

            if (oldGroupName == this.IndividualStockName)
            {
                throw new InvalidOperationException("无法修改默认分组！");
            }

            lock (lockObjOld)
            {
                // The new name is checked before the old group is looked up. If oldGroupName is
                // not found, no group is renamed, but the key rewrite and the save still run.
                if (this.individualRoot.Data.Exists(p => p.Name == newGroupName))
                {
                    throw new InvalidOperationException("该分组已存在，请选择其他名称！");
                }

                var group = this.individualRoot.Data.FirstOrDefault(p => p.Name == oldGroupName);

                if (group != null)
                {
                    group.Name = newGroupName;
                }

                List<string> neeAddCode = new List<string>();
                List<string> neeDelCode = new List<string>();
                // Matching keys are collected first and changed after the loop, because a HashSet
                // cannot be modified while it is being enumerated. Example: "600000.M.Old" becomes
                // "600000.M.New".
                foreach (var item in this.hashsetCodesCache)
                {
                    string[] strs = item.Split('.');
                    if (strs.Length == 3 && strs[2] == oldGroupName)
                    {
                        var str = this.BuildCacheKey(strs[0], strs[1], newGroupName);
                        neeAddCode.Add(str);
                        neeDelCode.Add(item);
                    }
                }

                foreach (var item in neeDelCode)
                {
                    this.hashsetCodesCache.Remove(item);
                }

                foreach (var itemAdd in neeAddCode)
                {
                    this.hashsetCodesCache.Add(itemAdd);
                }

                bool bResult = this.SaveConfig();
                return bResult;
            }
        }

        /// <summary>
        /// 是否存在指定spoeCode
        /// </summary>
        /// <param name="quoteCode"></param>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public bool ExistIndividualStock(QuoteCode quoteCode, string groupName = "")
        {
            if (quoteCode == null)
            {
                return false;
            }

            // Both parts are required; an empty code or market returns false instead of looking up
            // a partial key.
            if (string.IsNullOrEmpty(quoteCode.ProdCode) || string.IsNullOrEmpty(quoteCode.MarketCode))
            {
                return false;
            }

            lock (lockObjOld)
            {
                // The market part is the text before the first dot of MarketCode; for example,
                // "M.X" gives "M". A lookup only hits if this equals the Mic that was used when
                // the key was added.
                var e = string.IsNullOrEmpty(quoteCode.MarketCode) ? string.Empty : quoteCode.MarketCode.Split('.')[0];
                // The group name is part of the key, so the default argument "" only matches codes
                // in a group whose name is empty; other groups are not searched.
                return this.hashsetCodesCache.Contains(this.BuildCacheKey(quoteCode.ProdCode, e, groupName));
            }
        }

        /// <summary>
        /// Used when loading; matches the default group by exact name.
        /// </summary>
        private bool IsDefaultGroup(IndividualItemGroup group)
        {
            return group.Name == IndividualStockName;
        }
    }
}
