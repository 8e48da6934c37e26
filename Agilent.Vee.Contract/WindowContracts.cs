/*
 * Declares the contracts for VEE's windowing: the window manager that creates and tracks tool
 * windows, each tool window, the collection that holds them, and the output window with its named
 * panes. A tool window's content crosses as an INativeHandleContract, while MainWindow, Image,
 * Point and Size are passed as WinForms and System.Drawing types. The window manager's events
 * follow the Add/Remove handler pattern. Only ToolWindowClosing uses the cancel handler, so a
 * handler of that event can set Cancel.
 */
using System;
using System.AddIn.Contract;
using System.Collections.Generic;
using System.Drawing;

namespace Agilent.Vee.Contract
{
    // VEE's window manager, its tool windows, and the output window.

    public interface IWindowManagerContract : IContract
    {
        System.Windows.Forms.Form MainWindow { get; }
        IToolWindowCollectionContract ToolWindows { get; }
        /// <summary>
        /// Tool windows are identified by Guid throughout: this id, the collection indexer,
        /// Contains, RemoveToolWindow, DockTo's target and the event arguments all use one.
        /// </summary>
        IToolWindowContract CreateToolWindow(Guid id, INativeHandleContract childControl, string caption, Image image);
        void ToolWindowInitializingEventAdd(IToolWindowEventHandlerContract handler);
        void ToolWindowInitializingEventRemove(IToolWindowEventHandlerContract handler);
        void ToolWindowActivatingEventAdd(IToolWindowEventHandlerContract handler);
        void ToolWindowActivatingEventRemove(IToolWindowEventHandlerContract handler);
        void ToolWindowActivatedEventAdd(IToolWindowEventHandlerContract handler);
        void ToolWindowActivatedEventRemove(IToolWindowEventHandlerContract handler);
        void ToolWindowClosingEventAdd(IToolWindowCancelEventHandlerContract handler);
        void ToolWindowClosingEventRemove(IToolWindowCancelEventHandlerContract handler);
        void ToolWindowClosedEventAdd(IToolWindowEventHandlerContract handler);
        void ToolWindowClosedEventRemove(IToolWindowEventHandlerContract handler);
        /// <summary>
        /// The layout event takes the plain handler, so it carries no tool window id.
        /// </summary>
        void ToolWindowLayoutInitializedEventAdd(IEventHandlerContract handler);
        void ToolWindowLayoutInitializedEventRemove(IEventHandlerContract handler);
    }

    public interface IToolWindowContract : IContract
    {
        string Caption { get; set; }
        Guid Id { get; }
        /// <summary>
        /// FloatingLocation and FloatingSize are System.Drawing values. State is read-only and
        /// reports Docked, Floating, AutoHidden or Hidden.
        /// </summary>
        Point FloatingLocation { get; set; }
        Size FloatingSize { get; set; }
        Image Image { get; set; }
        ToolWindowStateContract State { get; }
        INativeHandleContract ChildControl { get; set; }
        bool Active { get; }
        void Activate();
        /// <summary>
        /// This overload adds a setFocus flag to Activate.
        /// </summary>
        void Activate(bool setFocus);
        void AutoHide();
        void Close();
        /// <summary>
        /// DockTo places the window against a target identified by Guid at one of five positions,
        /// including Fill. DockToMainWindow takes only the position.
        /// </summary>
        void DockTo(Guid dockTargetId, ToolWindowDockPositionContract dockPosition);
        void DockToMainWindow(ToolWindowDockPositionContract dockPosition);
        void Undock();
    }

    /// <summary>
    /// The collection can be enumerated and also looked up by Guid. Both RemoveToolWindow overloads
    /// return an IToolWindowContract.
    /// </summary>
    public interface IToolWindowCollectionContract : IContract, IEnumerable<IToolWindowContract>
    {
        IToolWindowContract this[Guid toolWindowId] { get; }
        IToolWindowContract RemoveToolWindow(IToolWindowContract toolWindow);
        IToolWindowContract RemoveToolWindow(Guid toolWindowId);
        bool Contains(Guid toolWindowId);
        bool Contains(IToolWindowContract toolWindow);
    }

    public interface IOutputWindowContract : IContract
    {
        IOutputWindowPaneContract ActivePane { get; set; }
        /// <summary>
        /// Panes are addressed by name in CreatePane, GetPane, ShowPane and RemovePane. ActivePane
        /// can also be set directly.
        /// </summary>
        IOutputWindowPaneContract CreatePane(string name);
        IOutputWindowPaneContract GetPane(string name);
        void ShowPane(string name);
        void RemovePane(string name);
        void ClearAllPanes();
    }

    public interface IOutputWindowPaneContract : IContract
    {
        string Name { get; }
        void Clear();
        void Write(string text);
        void WriteLine(string text);
    }
}
