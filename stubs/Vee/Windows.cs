// Plain stand-in for Agilent VEE (see Application.cs). This file: the window manager, VEE's
// main window and its tool windows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Agilent.Vee.Extensibility;

namespace Vee
{
    public class WindowManager : IWindowManager
    {
        private Form m_mainWindow;
        private readonly ToolWindowCollection m_toolWindows = new ToolWindowCollection();

        /// <summary>VEE's main window, made when first asked for (Windows Forms needs a display).</summary>
        public Form MainWindow
        {
            get { return m_mainWindow ?? (m_mainWindow = new Form { Text = "Agilent VEE" }); }
        }

        public IToolWindowCollection ToolWindows { get { return m_toolWindows; } }

        public event EventHandler<ToolWindowEventArgs> ToolWindowInitializing;
        public event EventHandler<ToolWindowEventArgs> ToolWindowActivating;
        public event EventHandler<ToolWindowEventArgs> ToolWindowActivated;
        public event EventHandler<ToolWindowCancelEventArgs> ToolWindowClosing;
        public event EventHandler<ToolWindowEventArgs> ToolWindowClosed;
        public event EventHandler ToolWindowLayoutInitialized;

        public IToolWindow CreateToolWindow(Guid id, Control childControl, string caption, Image image)
        {
            ToolWindow toolWindow = new ToolWindow(this, id, caption) { ChildControl = childControl, Image = image };
            ToolWindowInitializing?.Invoke(this, new ToolWindowEventArgs(id));
            m_toolWindows.Add(toolWindow);
            return toolWindow;
        }

        /// <summary>VEE opens one of its own tool windows.</summary>
        public ToolWindow OpenToolWindow(Guid id, string caption)
        {
            return (ToolWindow)CreateToolWindow(id, null, caption, null);
        }

        /// <summary>VEE has laid out its tool windows.</summary>
        public void InitializeLayout()
        {
            ToolWindowLayoutInitialized?.Invoke(this, EventArgs.Empty);
        }

        internal void Activate(ToolWindow toolWindow)
        {
            ToolWindowActivating?.Invoke(this, new ToolWindowEventArgs(toolWindow.Id));
            foreach (ToolWindow other in m_toolWindows)
            {
                other.Active = other == toolWindow;
            }
            ToolWindowActivated?.Invoke(this, new ToolWindowEventArgs(toolWindow.Id));
        }

        internal void Close(ToolWindow toolWindow)
        {
            ToolWindowCancelEventArgs e = new ToolWindowCancelEventArgs(toolWindow.Id);
            ToolWindowClosing?.Invoke(this, e);
            if (!e.Cancel)
            {
                toolWindow.Active = false;
                toolWindow.State = ToolWindowState.Hidden;
                ToolWindowClosed?.Invoke(this, new ToolWindowEventArgs(toolWindow.Id));
            }
        }
    }

    public class ToolWindowCollection : IToolWindowCollection
    {
        private readonly List<IToolWindow> m_toolWindows = new List<IToolWindow>();

        public IToolWindow this[Guid toolWindowId]
        {
            get
            {
                IToolWindow toolWindow = m_toolWindows.Find(t => t.Id == toolWindowId);
                if (toolWindow == null)
                {
                    throw new ArgumentException("VEE has no tool window " + toolWindowId + ".");
                }
                return toolWindow;
            }
        }

        public bool Contains(Guid toolWindowId)
        {
            return m_toolWindows.Exists(t => t.Id == toolWindowId);
        }

        public bool Contains(IToolWindow toolWindow)
        {
            return m_toolWindows.Contains(toolWindow);
        }

        public IToolWindow RemoveToolWindow(Guid toolWindowId)
        {
            return RemoveToolWindow(this[toolWindowId]);
        }

        public IToolWindow RemoveToolWindow(IToolWindow toolWindow)
        {
            if (!m_toolWindows.Remove(toolWindow))
            {
                throw new ArgumentException("The tool window is not one of VEE's tool windows.");
            }
            return toolWindow;
        }

        public IEnumerator<IToolWindow> GetEnumerator()
        {
            return m_toolWindows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal void Add(IToolWindow toolWindow)
        {
            m_toolWindows.Add(toolWindow);
        }
    }

    public class ToolWindow : IToolWindow
    {
        private readonly WindowManager m_windowManager;

        public ToolWindow(WindowManager windowManager, Guid id, string caption)
        {
            m_windowManager = windowManager;
            Id = id;
            Caption = caption;
        }

        public string Caption { get; set; }
        public Guid Id { get; private set; }
        public Point FloatingLocation { get; set; }
        public Size FloatingSize { get; set; }
        public Image Image { get; set; }
        public ToolWindowState State { get; internal set; } = ToolWindowState.Docked;
        public Control ChildControl { get; set; }
        public bool Active { get; internal set; }
        /// <summary>Whether the last activation also took the keyboard focus.</summary>
        public bool Focused { get; private set; }
        /// <summary>The window it was last docked to (empty: the main window), and where.</summary>
        public Tuple<Guid, ToolWindowDockPosition> Dock { get; private set; }

        public void Activate()
        {
            Activate(true);
        }

        public void Activate(bool setFocus)
        {
            Focused = setFocus;
            m_windowManager.Activate(this);
        }

        public void AutoHide()
        {
            State = ToolWindowState.AutoHidden;
        }

        /// <summary>VEE closes the window, unless a handler of ToolWindowClosing cancels.</summary>
        public void Close()
        {
            m_windowManager.Close(this);
        }

        public void DockTo(Guid dockTargetId, ToolWindowDockPosition dockPosition)
        {
            State = ToolWindowState.Docked;
            Dock = Tuple.Create(dockTargetId, dockPosition);
        }

        public void DockToMainWindow(ToolWindowDockPosition dockPosition)
        {
            DockTo(Guid.Empty, dockPosition);
        }

        public void Undock()
        {
            State = ToolWindowState.Floating;
        }
    }
}
