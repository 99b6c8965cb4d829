/*
 * Builds a tree of saved back-testing researches for display. After the component's content is
 * initialized, and only outside the designer, a background task reads each research file and
 * parses it as JSON. Each readable file becomes a child node under a fixed root. The root is
 * assigned only once the scan has finished, and its children are added right after that.
 */
using QUABERIX.Common.Controls;
using QUABERIX.Core;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace QUABERIX.Component.BackTesting
{
    public class QuaberixResearchOverview : ComponentBase
    {
        static QuaberixResearchOverview()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixResearchOverview), new FrameworkPropertyMetadata(typeof(QuaberixResearchOverview)));
        }
        public ResearchTreeNode Root
        {
            get => GetValue<ResearchTreeNode>(() => this.Root);
            set => SetValue<ResearchTreeNode>(() => this.Root, value);
        }
        /// <summary>
        /// async void: a missing folder gives an empty tree; any other failure while listing the
        /// folder is not caught here.
        /// </summary>
        protected override async void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
            // In the designer no disk is touched and Root stays null.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;
            var researchs = await GetResearchs();
            // The await resumes on the context captured by this UI event, so Root and its children
            // are set on the UI thread.
            this.Root = new ResearchTreeNode();
            // The root is only a fixed label: it has no edit button and starts expanded so the
            // entries show at once.
            this.Root.DisplayEditButton = false;
            this.Root.ResearchName = "Researchs";
            this.Root.IsExpanded = true;
            this.Root.Children.AddRange(researchs);
        }
        public async Task<List<ResearchTreeNode>> GetResearchs()
        {
            // File reading and JSON parsing run on a pool thread, which keeps the UI responsive
            // while the folder is scanned.
            var task=Task.Run<List<ResearchTreeNode>>(() =>
            {
                var list = new List<ResearchTreeNode>();
                // Reads only *.research files from DataFiles\BackTesting\Researchs under the
                // program folder; a missing folder yields an empty list.
                string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"DataFiles\BackTesting\Researchs");
                if (!Directory.Exists(folder)) return list;
                string[] files = Directory.GetFiles(folder, "*.research");
                foreach (var path in files)
                {
                    // Any exception while reading or parsing one file drops only that file; the
                    // rest are still listed.
                    try
                    {
                        var item = new ResearchTreeNode();
                        var file=new FileInfo(path);
                        JObject ret = JObject.Parse(File.ReadAllText(file.FullName));
                        // The name keeps the .research extension.
                        item.ResearchName = file.Name;
                        // Local write time as text, with a 24-hour clock and second precision.
                        item.LastModify = file.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss");
                        // A missing kernel or params object throws here, so the file is skipped.
                        item.Kernal = (ret["kernel"]["params"]["name"]).Value<string>();
                        // The version is optional: the null-conditional chain leaves it null when
                        // any level is absent.
                        item.KernalVersion=ret["kernel"]?["params"]?["version"]?.Value<string>();
                        list.Add(item);
                    }
                    catch
                    {
                             
                    }
                  
                }
                return list; 
            });
            return await task;
            
        }
    }
}
