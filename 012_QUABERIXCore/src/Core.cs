/*
 * Declares shared contracts for a WPF layout system: two integer structs with fixed field order, a
 * message-box abstraction, a hit-test enum, and interfaces for layout persistence, layout elements
 * and the panel holding them. No behavior lives here, so implementing classes and data services
 * must supply all of it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using QUABERIX.Core.LayoutManager;
using System.Windows.Threading;
using System.Runtime.CompilerServices;
using QUABERIX.Common.Models;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using QUABERIX.Core.Common;

namespace QUABERIX.Core
{
    /// <summary>
    /// Sequential layout keeps X then Y as consecutive 32-bit integers, so the struct can be
    /// marshaled to unmanaged code in declared order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int X;
        public int Y;
    }
    /// <summary>
    /// Marshaled as four consecutive 32-bit integers in the declared order Left, Top, Right,
    /// Bottom.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}
namespace QUABERIX.Core.Common
{
    public interface IQuaberixMessageBox
    {
        void Show(string info);
        void Show(string message, Exception exception);
    }
}
namespace QUABERIX.Core.LayoutManager
{
    /// <summary>
    /// None is the first member, so it is the value 0 that any uninitialized HitType field holds.
    /// </summary>
    public enum HitType
    {
        None,
        Body,
        UL,
        UR,
        LR,
        LL,
        L,
        R,
        T,
        B,
    }
}
namespace QUABERIX.Core.LayoutManager
{
    /// <summary>
    /// Provides data access operations required for persistence of Layout information.
    /// </summary>
    public interface IDataServiceBase
    {
        bool Save(TemplateInfo source);
        IList<ElementItem> Select(string filePath);
        IList<ElementItemGroup> SelectToolBox();
        IList<GroupSetting> SelectGroupSetting();
    }
}
namespace QUABERIX.Core.LayoutManager
{
    public interface ILayoutElement
    {
        Size MaxSize { get; set; }
        Size MinSize { get; set; }
        bool IsSelected { get; set; }
        bool IsLocked { get; set; }
        int GroupID { get; set; }

        Brush TitleBarBackground { get; set; }

        Brush BorderBrush { get; set; }

        void Publish<T>(T message);
        void Receive<T>(T message);
    }
}

namespace QUABERIX.Core.LayoutManager
{
    public interface ILayoutPanel
    {
        UIElement SelectedElement { get; set; }

        bool IsLocked { get; set; }

        /// <summary>
        /// 上下文
        /// </summary>
        DefaultContextService Context { get; set; }

    }
}
