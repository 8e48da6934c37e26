// Plain stand-in for Agilent VEE (see Application.cs). This file: commands, tool bars, the
// links that place commands on them, and context menus.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.Vee.Extensibility;

namespace Vee
{
    public class Command : ICommand
    {
        private string m_caption;
        private string m_toolTipText = "";
        private bool m_toolTipEnabled = true;
        private bool m_enabled = true;
        private Image m_image;
        private Keys m_keyBinding;

        public Command(string category, string name, string caption)
        {
            Category = category;
            Name = name;
            m_caption = caption;
        }

        public string Category { get; private set; }
        public string Name { get; private set; }
        public string FullName { get { return Category + "." + Name; } }
        public string Caption { get { return m_caption; } set { Set(ref m_caption, value, "Caption"); } }
        public string ToolTipText { get { return m_toolTipText; } set { Set(ref m_toolTipText, value, "ToolTipText"); } }
        public bool ToolTipEnabled { get { return m_toolTipEnabled; } set { Set(ref m_toolTipEnabled, value, "ToolTipEnabled"); } }
        public bool Enabled { get { return m_enabled; } set { Set(ref m_enabled, value, "Enabled"); } }
        public Image Image { get { return m_image; } set { Set(ref m_image, value, "Image"); } }
        public Keys KeyBinding { get { return m_keyBinding; } set { Set(ref m_keyBinding, value, "KeyBinding"); } }

        public event CancelEventHandler UpdatingState;
        public event EventHandler UpdatedState;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>VEE asks the command to update its state, unless a handler cancels.</summary>
        public void UpdateState()
        {
            CancelEventArgs e = new CancelEventArgs();
            UpdatingState?.Invoke(this, e);
            if (!e.Cancel)
            {
                UpdatedState?.Invoke(this, EventArgs.Empty);
            }
        }

        protected void Set<T>(ref T field, T value, string propertyName)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class CommandButton : Command, ICommandButton
    {
        private bool m_checkable;
        private bool m_checked;

        public CommandButton(string category, string name, string caption, bool checkable) : base(category, name, caption)
        {
            m_checkable = checkable;
        }

        public bool Checkable { get { return m_checkable; } set { Set(ref m_checkable, value, "Checkable"); } }
        public bool Checked { get { return m_checked; } set { Set(ref m_checked, value, "Checked"); } }
        /// <summary>How many times VEE executed the command.</summary>
        public int ExecutionCount { get; private set; }

        public event CancelEventHandler Executing;
        public event EventHandler Executed;

        /// <summary>VEE executes the command, unless a handler of Executing cancels.</summary>
        public void Execute()
        {
            CancelEventArgs e = new CancelEventArgs();
            Executing?.Invoke(this, e);
            if (e.Cancel)
            {
                return;
            }
            ExecutionCount++;
            if (Checkable)
            {
                Checked = !Checked;
            }
            Executed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class CommandExpanderButton : Command, ICommandExpanderButton
    {
        public CommandExpanderButton(string category, string name, string caption) : base(category, name, caption)
        {
        }

        public ICommandLinkCollection CommandLinks { get; } = new CommandLinkCollection();
    }

    public class CommandPopupButton : Command, ICommandPopupButton
    {
        public CommandPopupButton(string category, string name, string caption) : base(category, name, caption)
        {
        }
    }

    public class CommandCollection : ICommandCollection
    {
        private readonly List<ICommand> m_commands = new List<ICommand>();

        public int Count { get { return m_commands.Count; } }
        public ICommand this[int index] { get { return m_commands[index]; } }

        public ICommand this[string fullName]
        {
            get
            {
                int index = IndexOf(fullName);
                if (index < 0)
                {
                    throw new ArgumentException("VEE has no command named '" + fullName + "'.");
                }
                return m_commands[index];
            }
        }

        public bool Contains(string commandFullName)
        {
            return IndexOf(commandFullName) >= 0;
        }

        public int IndexOf(string commandFullName)
        {
            return m_commands.FindIndex(c => c.FullName == commandFullName);
        }

        public void Remove(ICommand command)
        {
            if (m_commands.RemoveAll(c => c.FullName == command.FullName) == 0)
            {
                throw new ArgumentException("The command is not one of VEE's commands.");
            }
        }

        public void Remove(string commandFullName)
        {
            m_commands.Remove(this[commandFullName]);
        }

        public void RemoveAt(int index)
        {
            m_commands.RemoveAt(index);
        }

        public ICommandPopupButton AddPopupButtonCommand(string category, string name, string caption)
        {
            return Add(new CommandPopupButton(category, name, caption));
        }

        public ICommandPopupButton AddPopupButtonCommand(string category, string name, string caption, EventHandler updatedHandler)
        {
            ICommandPopupButton command = AddPopupButtonCommand(category, name, caption);
            command.UpdatedState += updatedHandler;
            return command;
        }

        public ICommandExpanderButton AddExpanderButtonCommand(string category, string name, string caption)
        {
            return Add(new CommandExpanderButton(category, name, caption));
        }

        public ICommandExpanderButton AddExpanderButtonCommand(string category, string name, string caption, EventHandler updatedHandler)
        {
            ICommandExpanderButton command = AddExpanderButtonCommand(category, name, caption);
            command.UpdatedState += updatedHandler;
            return command;
        }

        /// <summary>Adds a button that the add-in implements itself.</summary>
        public void AddButtonCommand(ICommandButton buttonCommand)
        {
            Add(buttonCommand);
        }

        public ICommandButton AddButtonCommand(string category, string name, string caption)
        {
            return AddButtonCommand(category, name, caption, false);
        }

        public ICommandButton AddButtonCommand(string category, string name, string caption, EventHandler executedHandler)
        {
            return AddButtonCommand(category, name, caption, false, executedHandler);
        }

        public ICommandButton AddButtonCommand(string category, string name, string caption, bool checkable)
        {
            return Add(new CommandButton(category, name, caption, checkable));
        }

        public ICommandButton AddButtonCommand(string category, string name, string caption, bool checkable, EventHandler executedHandler)
        {
            ICommandButton command = AddButtonCommand(category, name, caption, checkable);
            command.Executed += executedHandler;
            return command;
        }

        public ICommandButton AddButtonCommand(string category, string name, string caption, bool checkable, EventHandler executedHandler, EventHandler updatedHandler)
        {
            ICommandButton command = AddButtonCommand(category, name, caption, checkable, executedHandler);
            command.UpdatedState += updatedHandler;
            return command;
        }

        /// <summary>VEE executes the button command of that name.</summary>
        public void RaiseCommand(string fullName)
        {
            RaiseCommand(this[fullName]);
        }

        /// <summary>VEE executes one of its button commands.</summary>
        public void RaiseCommand(ICommand command)
        {
            ICommandButton button = Contains(command.FullName) ? this[command.FullName] as ICommandButton : null;
            if (button == null)
            {
                throw new ArgumentException("The command is not one of VEE's button commands.");
            }
            button.Execute();
        }

        public IEnumerator<ICommand> GetEnumerator()
        {
            return m_commands.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private T Add<T>(T command) where T : ICommand
        {
            m_commands.Add(command);
            return command;
        }
    }

    public class CommandBar : ICommandBar
    {
        public CommandBar(string name)
        {
            Name = name;
            Text = name;
        }

        public ICommandLinkCollection CommandLinks { get; } = new CommandLinkCollection();
        public bool HasOptionsButton { get; set; }
        public string Name { get; private set; }
        public string Text { get; set; }
        public bool Visible { get; set; } = true;
        /// <summary>Where the tool bar was last docked: position, row, column, and whether on a new row.</summary>
        public Tuple<ToolBarDockPosition, int, int, bool> Dock { get; private set; }
        /// <summary>How many times the layout was updated.</summary>
        public int LayoutUpdates { get; private set; }

        public void DockTo(ToolBarDockPosition dockPosition, int dockedRow, int dockedColumn, bool requiresNewRow)
        {
            Dock = Tuple.Create(dockPosition, dockedRow, dockedColumn, requiresNewRow);
        }

        public void UpdateLayout()
        {
            LayoutUpdates++;
        }
    }

    public class CommandBarCollection : ICommandBarCollection
    {
        private readonly List<ICommandBar> m_toolBars = new List<ICommandBar>();

        public ICommandBar this[string name]
        {
            get
            {
                ICommandBar toolBar = m_toolBars.Find(t => t.Name == name);
                if (toolBar == null)
                {
                    throw new ArgumentException("VEE has no tool bar named '" + name + "'.");
                }
                return toolBar;
            }
        }

        public ICommandBar AddToolBar(string name)
        {
            CommandBar toolBar = new CommandBar(name);
            m_toolBars.Add(toolBar);
            return toolBar;
        }

        public ICommandBar RemoveToolBar(string name)
        {
            ICommandBar toolBar = this[name];
            m_toolBars.Remove(toolBar);
            return toolBar;
        }

        public IEnumerator<ICommandBar> GetEnumerator()
        {
            return m_toolBars.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class CommandLink : ICommandLink
    {
        public CommandLink(ICommand command)
        {
            Command = command;
        }

        public bool Visible { get; set; } = true;
        public bool BeginGroup { get; set; }
        public ICommand Command { get; private set; }
    }

    public class CommandLinkButton : CommandLink, ICommandLinkButton
    {
        public CommandLinkButton(ICommandButton command) : base(command)
        {
        }
    }

    public class CommandLinkExpanderButton : CommandLink, ICommandLinkExpanderButton
    {
        public CommandLinkExpanderButton(ICommandExpanderButton command) : base(command)
        {
        }
    }

    public class CommandLinkPopupButton : CommandLink, ICommandLinkPopupButton
    {
        public CommandLinkPopupButton(ICommandPopupButton command) : base(command)
        {
        }
    }

    public class CommandLinkCollection : ICommandLinkCollection
    {
        private readonly List<ICommandLink> m_links = new List<ICommandLink>();

        /// <summary>Places a command: VEE links it as the kind of button it is.</summary>
        public ICommandLink Add(ICommand command)
        {
            ICommandLink link = command is ICommandButton ? new CommandLinkButton((ICommandButton)command)
                : command is ICommandExpanderButton ? new CommandLinkExpanderButton((ICommandExpanderButton)command)
                : (ICommandLink)new CommandLinkPopupButton((ICommandPopupButton)command);
            m_links.Add(link);
            return link;
        }

        public IEnumerator<ICommandLink> GetEnumerator()
        {
            return m_links.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ContextMenu : IContextMenu
    {
        public ContextMenu(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
        public ICommandLinkCollection CommandLinks { get; } = new CommandLinkCollection();

        /// <summary>VEE shows no menu here: an add-in reaches it only through WPF interop, which Mono lacks.</summary>
        public void Show(Control ownerControl, Point location)
        {
        }
    }
}
