/*
 * Describes one toolbar button: a display name, icon markup for the normal, hover and disabled
 * states, the element type that marks where an icon is swapped, and the command to run. The class
 * implements INotifyPropertyChanged, but the property setters here only store values.
 */
using HSUCF.WPF.Core;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace QUABERIX.Tool.CodeEditor
{
    public class CodeEditorToolbarItem : INotifyPropertyChanged
    {
        /// <summary>
        /// A fresh item already has a command, so a button bound to it can run before a real
        /// command is assigned; running it shows a message box.
        /// </summary>
        public CodeEditorToolbarItem()
        {
            Command = new RelayCommand(() =>
            {
                MessageBox.Show("未实现命令");
            });
        }

        string _Name;
        /// <summary>
        /// 菜单名称
        /// </summary>
        /// <returns></returns>
        public string Name { get => _Name; set => _Name = value; }


        /// <summary>
        /// The icon is held as a string, so the consumer must turn the XAML text into an element.
        /// </summary>
        string _Icon;
        /// <summary>
        /// 图标,支持xaml
        /// </summary>
        public string Icon { get => _Icon; set => _Icon = value; }

        string _MouseOverIcon;
        /// <summary>
        /// 鼠标悬停时替换的图标
        /// </summary>
        public string MouseOverIcon { get => _MouseOverIcon; set => _MouseOverIcon = value; }

        string _DisableIcon;
        /// <summary>
        /// 禁用时替换的图标
        /// </summary>
        /// <returns></returns>
        public string DisableIcon { get => _DisableIcon; set => _DisableIcon = value; }

        Type _IconTarget;
        /// <summary>
        /// 图标元素的元素类型，用于定位替换图标的位置
        /// </summary>
        public Type IconTarget
        {
            get { return _IconTarget; }
            set { _IconTarget = value; }
        }

        ICommand _Command;
        /// <summary>
        /// 执行命令
        /// </summary>
        public ICommand Command
        {
            get
            {
                return _Command;
            }
            set
            {
                _Command = value;
            }
        }

        /// <summary>
        /// This is raised only through OnPropertyChanged, which subclasses can override or call.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null-conditional invoke makes the call a no-op when no one is listening.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        }
    }

}
