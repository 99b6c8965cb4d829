using System.Collections.Generic;

namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// A research file (or the root) of the research overview.
    /// </summary>
    public class ResearchTreeNode : ModelBase
    {
        public string ResearchName { get; set; }

        public string LastModify { get; set; }

        public string Kernal { get; set; }

        public string KernalVersion { get; set; }

        public bool DisplayEditButton { get; set; } = true;

        private bool _isExpanded;
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { SetProperty(ref _isExpanded, value, nameof(IsExpanded)); }
        }

        public List<ResearchTreeNode> Children { get; } = new List<ResearchTreeNode>();
    }
}
