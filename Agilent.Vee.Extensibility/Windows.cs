/*
 * Declares the add-in side of VEE's windowing, mirroring WindowContracts.cs with .NET events and a
 * WinForms Control, instead of INativeHandleContract, as a tool window's content. IWindowManager
 * creates tool windows and declares their events. IToolWindowCollection finds and removes them by
 * Guid or by instance. IOutputWindow manages text panes by name, as HelloAddIn does with its
 * "Hello" pane.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.Vee.Extensibility
{
    // VEE's window manager, its tool windows, and the output window.

    public interface IWindowManager
    {
        Form MainWindow { get; }
        IToolWindowCollection ToolWindows { get; }
        /// <summary>
        /// The Guid given here is the same kind of id that the collection indexer, Contains,
        /// RemoveToolWindow and DockTo take.
        /// </summary>
        IToolWindow CreateToolWindow(Guid id, Control childControl, string caption, Image image);
        event EventHandler<ToolWindowEventArgs> ToolWindowInitializing;
        event EventHandler<ToolWindowEventArgs> ToolWindowActivating;
        event EventHandler<ToolWindowEventArgs> ToolWindowActivated;
        /// <summary>
        /// ToolWindowClosing uses ToolWindowCancelEventArgs, so a handler can set Cancel. The other
        /// tool window events carry only the id, and ToolWindowLayoutInitialized carries nothing.
        /// </summary>
        event EventHandler<ToolWindowCancelEventArgs> ToolWindowClosing;
        event EventHandler<ToolWindowEventArgs> ToolWindowClosed;
        event EventHandler ToolWindowLayoutInitialized;
    }

    public interface IToolWindow
    {
        string Caption { get; set; }
        Guid Id { get; }
        Point FloatingLocation { get; set; }
        Size FloatingSize { get; set; }
        Image Image { get; set; }
        ToolWindowState State { get; }
        Control ChildControl { get; set; }
        bool Active { get; }
        void Activate();
        void Activate(bool setFocus);
        void AutoHide();
        void Close();
        void DockTo(Guid dockTargetId, ToolWindowDockPosition dockPosition);
        void DockToMainWindow(ToolWindowDockPosition dockPosition);
        void Undock();
    }

    public interface IToolWindowCollection : IEnumerable<IToolWindow>
    {
        /// <summary>
        /// The indexer looks a window up by Guid. Both RemoveToolWindow overloads return an
        /// IToolWindow.
        /// </summary>
        IToolWindow this[Guid toolWindowId] { get; }
        IToolWindow RemoveToolWindow(IToolWindow toolWindow);
        IToolWindow RemoveToolWindow(Guid toolWindowId);
        bool Contains(Guid toolWindowId);
        bool Contains(IToolWindow toolWindow);
    }

    public interface IOutputWindow
    {
        /// <summary>
        /// ActivePane can be read or set. The other members find, show or remove a pane by its
        /// name.
        /// </summary>
        IOutputWindowPane ActivePane { get; set; }
        IOutputWindowPane CreatePane(string name);
        IOutputWindowPane GetPane(string name);
        void ShowPane(string name);
        void RemovePane(string name);
        void ClearAllPanes();
    }

    public interface IOutputWindowPane
    {
        string Name { get; }
        void Clear();
        void Write(string text);
        void WriteLine(string text);
    }
}
