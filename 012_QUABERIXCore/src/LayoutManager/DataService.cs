/*
 * Reads and writes layout data as serialized files through WPFHelper, running each read or write
 * inside a LayoutPanelCommand bound to the panel given to the constructor. The constructor fills
 * the three path fields with defaults from Parser.NCXU, and the setters can replace them later.
 * Saving hands a TemplateInfo to SaveCommand, which writes its ElementItems to the file named by
 * TemplateName. Each Select method builds a list, fills it inside a command and returns it.
 */
namespace QUABERIX.Core.LayoutManager
{
    using System;
    using System.Windows.Input;
    using System.Collections.Generic;

    public class DataService : IDataServiceBase
    {
        private string filePath;
        private string groupSettingPath;
        private string layoutDir;


        public ICommand SaveCommand
        {
            get
            {
                return this.CreateCommand(
                    (s, e) =>
                        {
                            if (null == e)
                                return;

                            TemplateInfo info = e as TemplateInfo;
                            if (null == info) 
                                return;

                            // TemplateName is used directly as the target file path; this local
                            // shadows the filePath field that the toolbox read uses.
                            string filePath = info.TemplateName;
                            WPFHelper.Serialize(info.ElementItems, filePath);
                        });
            }
        }

        protected virtual LayoutPanelCommand<LayoutPanel> CreateCommand(Action<LayoutPanel, object> action)
        {
            return new LayoutPanelCommand<LayoutPanel>(_panel, action);
        }

        public void SetLayoutDir(string dir)
        {
            this.layoutDir = dir;
        }

        public void SetToolBoxDataFilePath(string path)
        {
            this.filePath = path;
        }

        protected LayoutPanel _panel;
        public DataService(LayoutPanel panel)
        {
            this.filePath = Parser.NCXU(Parser.COR.USER);
            this.groupSettingPath = Parser.NCXU(Parser.COR.GAUD);
            this.layoutDir = Parser.NCXU(Parser.COR.GVRP);
            

            _panel = panel;
        }

        public bool Save(TemplateInfo source)
        {
            // Returns true once Execute has returned, whatever the command did.
            this.SaveCommand.Execute(source);

            return true;
        }

        public IList<ElementItem> Select(string filePath)
        {
            List<ElementItem> source = new List<ElementItem>();

            this.CreateCommand(
                (s, e) =>
                {
                    string path = filePath;
                    List<ElementItem> ls = new List<ElementItem>();

                    WPFHelper.Deserialize<List<ElementItem>>(ref ls,path);

                    // Items are copied into source rather than returning ls, so the list passed to
                    // Execute is the same instance this method returns.
                    ls.ForEach((c) => source.Add(c));
                }).Execute(source);

            return source;
        }

        public IList<ElementItemGroup> SelectToolBox()
        {
            List<ElementItemGroup> ls = new List<ElementItemGroup>();

            this.CreateCommand(
               (s, e) =>
               {
                   // The lambda captures ls itself, so the list Deserialize assigns through ref is
                   // the one returned once the command has run.
                   WPFHelper.Deserialize<List<ElementItemGroup>>(ref ls, this.filePath);
               }).Execute(ls);

            return ls;
        }

        public IList<GroupSetting> SelectGroupSetting()
        {
            List<GroupSetting> ls = new List<GroupSetting>();

            this.CreateCommand(
               (s, e) =>
               {
                   WPFHelper.Deserialize<List<GroupSetting>>(ref ls, this.groupSettingPath);
               }).Execute(ls);

            return ls;
        }
    }
}
