namespace QUABERIX.Core.LayoutManager
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// 布局面板：承载LayoutElement的画布，提供布局读写、拖放、移动、缩放、吸附与消息服务
    /// </summary>
    public class LayoutPanel : Canvas, ILayoutPanel
    {
        private bool _isLocked = true;

        public LayoutPanel()
        {
            // A background is needed for the empty canvas to receive mouse and drop events.
            Background = Brushes.Transparent;
            AllowDrop = true;
            Context = new DefaultContextService();
            DataService = new DataService(this);
            LayoutService = new LayoutService(this);
            EventManagerService = new EventManagerService(this);
            ExceptionService = new ExceptionService(this);
            MoveService = new MoveService(this);
            ResizeService = new ResizeService(this);
            SnapService = new SnapService(this);
            DropService = new DropService(this);
            ToolBoxService = new ToolBoxService(this);
        }

        public UIElement SelectedElement { get; set; }

        /// <summary>
        /// 锁定时不能移动或缩放元素，并随之锁定所有子元素
        /// </summary>
        public bool IsLocked
        {
            get { return _isLocked; }
            set
            {
                _isLocked = value;
                foreach (var element in Children.OfType<LayoutElement>())
                {
                    element.IsLocked = value;
                }
            }
        }

        public DefaultContextService Context { get; set; }

        public DataService DataService { get; private set; }

        public LayoutService LayoutService { get; private set; }

        public EventManagerService EventManagerService { get; private set; }

        public ExceptionService ExceptionService { get; private set; }

        public MoveService MoveService { get; private set; }

        public ResizeService ResizeService { get; private set; }

        public SnapService SnapService { get; private set; }

        public DropService DropService { get; private set; }

        public ToolBoxService ToolBoxService { get; private set; }
    }
}
