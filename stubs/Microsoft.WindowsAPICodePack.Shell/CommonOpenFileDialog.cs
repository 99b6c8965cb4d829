// Stands in for the Windows API Code Pack (Microsoft.WindowsAPICodePack.Dialogs): the common open dialog,
// shown through the framework's folder and file pickers.
using System;
using System.IO;
using System.Windows;
using System.Windows.Interop;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        None = 0,
        Ok = 1,
        Cancel = 2
    }

    public class CommonOpenFileDialog : IDisposable
    {
        public CommonOpenFileDialog()
        {
        }

        public CommonOpenFileDialog(string title)
        {
            Title = title;
        }

        public string Title { get; set; }

        public bool IsFolderPicker { get; set; }

        /// <summary>Folder the picker starts in when no InitialDirectory is given.</summary>
        public string DefaultDirectory { get; set; }

        public string InitialDirectory { get; set; }

        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog()
        {
            return ShowDialog((Window)null);
        }

        public CommonFileDialogResult ShowDialog(Window ownerWindow)
        {
            string start = !string.IsNullOrEmpty(InitialDirectory) && Directory.Exists(InitialDirectory) ? InitialDirectory : DefaultDirectory;
            if (IsFolderPicker)
            {
                using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
                {
                    dialog.Description = Title ?? string.Empty;
                    if (!string.IsNullOrEmpty(start) && Directory.Exists(start))
                        dialog.SelectedPath = start;
                    System.Windows.Forms.DialogResult result = ownerWindow == null
                        ? dialog.ShowDialog()
                        : dialog.ShowDialog(new OwnerHandle(new WindowInteropHelper(ownerWindow).Handle));
                    if (result != System.Windows.Forms.DialogResult.OK)
                        return CommonFileDialogResult.Cancel;
                    FileName = dialog.SelectedPath;
                    return CommonFileDialogResult.Ok;
                }
            }
            var fileDialog = new Microsoft.Win32.OpenFileDialog { Title = Title ?? string.Empty };
            if (!string.IsNullOrEmpty(start) && Directory.Exists(start))
                fileDialog.InitialDirectory = start;
            bool? ok = ownerWindow == null ? fileDialog.ShowDialog() : fileDialog.ShowDialog(ownerWindow);
            if (ok != true)
                return CommonFileDialogResult.Cancel;
            FileName = fileDialog.FileName;
            return CommonFileDialogResult.Ok;
        }

        public void Dispose()
        {
        }

        private sealed class OwnerHandle : System.Windows.Forms.IWin32Window
        {
            public OwnerHandle(IntPtr handle)
            {
                Handle = handle;
            }

            public IntPtr Handle { get; }
        }
    }
}
