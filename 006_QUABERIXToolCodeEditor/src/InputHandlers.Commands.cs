using System.Windows.Input;

namespace QUABERIX.Tool.CodeEditor
{
    /// <summary>
    /// 调试快捷键：F9 断点，F5 继续，Shift+F5 停止，F10 逐过程，F11 逐语句，Shift+F11 跳出，Ctrl+Break 中断。
    /// </summary>
    public partial class DebugInputHandler
    {
        public static readonly RoutedCommand ToggleBreakpointCommand = Command("ToggleBreakpoint", Key.F9);
        public static readonly RoutedCommand ContinueCommand = Command("Continue", Key.F5);
        public static readonly RoutedCommand StopCommand = Command("Stop", Key.F5, ModifierKeys.Shift);
        public static readonly RoutedCommand StepOverCommand = Command("StepOver", Key.F10);
        public static readonly RoutedCommand StepIntoCommand = Command("StepInto", Key.F11);
        public static readonly RoutedCommand StepOutCommand = Command("StepOut", Key.F11, ModifierKeys.Shift);
        public static readonly RoutedCommand BreakCommand = Command("Break", Key.Cancel, ModifierKeys.Control);

        public DebugInputHandler(CodeEditor editor) : base(editor.TextEditor.TextArea)
        {
            this.editor = editor;
            CanExecute = true;
            CommandBindings.Add(new CommandBinding(ToggleBreakpointCommand, ExecuteToggleBreakpointRoutedEvent));
            // Continue and the steps need a break; Break needs a running debuggee; Stop needs an attached one.
            CommandBindings.Add(new CommandBinding(ContinueCommand, ExecuteContinueRoutedEvent, CanExecuteBreak));
            CommandBindings.Add(new CommandBinding(StepOverCommand, ExecuteStepOverRoutedEvent, CanExecuteBreak));
            CommandBindings.Add(new CommandBinding(StepIntoCommand, ExecuteStepIntoRoutedEvent, CanExecuteBreak));
            CommandBindings.Add(new CommandBinding(StepOutCommand, ExecuteStepOutRoutedEvent, CanExecuteBreak));
            CommandBindings.Add(new CommandBinding(BreakCommand, ExecuteBreakRoutedEvent, CanExecuteDebugOperation));
            CommandBindings.Add(new CommandBinding(StopCommand, ExecuteStopRoutedEvent, CanExecuteStart));
        }

        internal static RoutedCommand Command(string name, Key key, ModifierKeys modifiers = ModifierKeys.None)
        {
            return new RoutedCommand(name, typeof(CodeEditor), new InputGestureCollection { new KeyGesture(key, modifiers) });
        }
    }

    /// <summary>
    /// 跳转快捷键：Ctrl+G 跳到行，F12 跳到声明。
    /// </summary>
    public partial class JumpInputHandler
    {
        public static readonly RoutedCommand JumpToLineCommand = DebugInputHandler.Command("JumpToLine", Key.G, ModifierKeys.Control);
        public static readonly RoutedCommand GoToDeclarationCommand = DebugInputHandler.Command("GoToDeclaration", Key.F12);

        public JumpInputHandler(CodeEditor editor) : base(editor.TextEditor.TextArea)
        {
            CodeEditor = editor;
            CommandBindings.Add(new CommandBinding(JumpToLineCommand, JumpExecuted));
            CommandBindings.Add(new CommandBinding(GoToDeclarationCommand, DeclExecuted));
        }
    }

    /// <summary>
    /// 编辑快捷键：Ctrl+M 折叠/展开全部，Ctrl+F 查找替换，Ctrl+K 格式化当前行。
    /// </summary>
    public partial class SaveInputHandler
    {
        public static readonly RoutedCommand ToggleFoldingCommand = DebugInputHandler.Command("ToggleFolding", Key.M, ModifierKeys.Control);
        public static readonly RoutedCommand FindReplaceCommand = DebugInputHandler.Command("FindReplace", Key.F, ModifierKeys.Control);
        public static readonly RoutedCommand FormatLineCommand = DebugInputHandler.Command("FormatLine", Key.K, ModifierKeys.Control);

        public SaveInputHandler(CodeEditor editor) : base(editor.TextEditor.TextArea)
        {
            CodeEditor = editor;
            CommandBindings.Add(new CommandBinding(ToggleFoldingCommand, SaveExecuted));
            CommandBindings.Add(new CommandBinding(FindReplaceCommand, SaveAsExecuted));
            CommandBindings.Add(new CommandBinding(FormatLineCommand, NewExecuted));
        }
    }
}
