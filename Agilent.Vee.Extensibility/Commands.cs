/*
 * Defines the add-in side views of commands, command collections, tool bars, command links and
 * context menus. These views mirror the contract interfaces member for member. Where the contracts
 * use handler contract pairs, the views use ordinary .NET events, INotifyPropertyChanged, WinForms
 * Keys and Control, and System.Drawing types. Adapter classes convert each view to its contract
 * and back, so a member changed here needs the matching change in the contract and in its
 * adapters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.Vee.Extensibility
{
    // Commands, tool bars and the links that place commands on them.

    public interface ICommand : INotifyPropertyChanged
    {
        string Category { get; }
        string Name { get; }
        string FullName { get; }
        string Caption { get; set; }
        string ToolTipText { get; set; }
        bool ToolTipEnabled { get; set; }
        bool Enabled { get; set; }
        Image Image { get; set; }
        Keys KeyBinding { get; set; }
        void UpdateState();
        /// <summary>
        /// Handlers receive a CancelEventArgs whose Cancel flag they can set. UpdatedState passes
        /// plain EventArgs.
        /// </summary>
        event CancelEventHandler UpdatingState;
        event EventHandler UpdatedState;
    }

    /// <summary>
    /// Checkable and Checked describe a toggle state. Execute is paired with a cancelable Executing
    /// event and an Executed event.
    /// </summary>
    public interface ICommandButton : ICommand
    {
        bool Checkable { get; set; }
        bool Checked { get; set; }
        void Execute();
        event CancelEventHandler Executing;
        event EventHandler Executed;
    }

    public interface ICommandExpanderButton : ICommand
    {
        /// <summary>
        /// The collection adapters convert each link in this collection as it is enumerated.
        /// </summary>
        ICommandLinkCollection CommandLinks { get; }
    }

    public interface ICommandPopupButton : ICommand
    {
    }

    public interface ICommandCollection : IEnumerable<ICommand>
    {
        int Count { get; }
        ICommand this[int index] { get; }
        ICommand this[string fullName] { get; }
        bool Contains(string commandFullName);
        int IndexOf(string commandFullName);
        void Remove(ICommand command);
        void Remove(string commandFullName);
        void RemoveAt(int index);
        ICommandPopupButton AddPopupButtonCommand(string category, string name, string caption);
        ICommandPopupButton AddPopupButtonCommand(string category, string name, string caption, EventHandler updatedHandler);
        ICommandExpanderButton AddExpanderButtonCommand(string category, string name, string caption);
        ICommandExpanderButton AddExpanderButtonCommand(string category, string name, string caption, EventHandler updatedHandler);
        /// <summary>
        /// Unlike the other AddButtonCommand overloads, this one adds a button the caller built and
        /// returns nothing.
        /// </summary>
        void AddButtonCommand(ICommandButton buttonCommand);
        ICommandButton AddButtonCommand(string category, string name, string caption);
        ICommandButton AddButtonCommand(string category, string name, string caption, EventHandler executedHandler);
        ICommandButton AddButtonCommand(string category, string name, string caption, bool checkable);
        ICommandButton AddButtonCommand(string category, string name, string caption, bool checkable, EventHandler executedHandler);
        /// <summary>
        /// The longest overload takes the check flag, an executed handler and an updated handler;
        /// each shorter overload leaves some of these out.
        /// </summary>
        ICommandButton AddButtonCommand(string category, string name, string caption, bool checkable, EventHandler executedHandler, EventHandler updatedHandler);
        void RaiseCommand(string fullName);
        void RaiseCommand(ICommand command);
    }

    public interface ICommandBar
    {
        ICommandLinkCollection CommandLinks { get; }
        bool HasOptionsButton { get; set; }
        string Name { get; }
        string Text { get; set; }
        bool Visible { get; set; }
        void DockTo(ToolBarDockPosition dockPosition, int dockedRow, int dockedColumn, bool requiresNewRow);
        void UpdateLayout();
    }

    public interface ICommandBarCollection : IEnumerable<ICommandBar>
    {
        /// <summary>
        /// Tool bars are found, added and removed by name only.
        /// </summary>
        ICommandBar this[string name] { get; }
        ICommandBar AddToolBar(string name);
        ICommandBar RemoveToolBar(string name);
    }

    public interface ICommandLink
    {
        bool Visible { get; set; }
        bool BeginGroup { get; set; }
        ICommand Command { get; }
    }

    /// <summary>
    /// Marker subtypes with no members, so each link kind maps to its own contract type and its own
    /// adapters.
    /// </summary>
    public interface ICommandLinkButton : ICommandLink
    {
    }

    public interface ICommandLinkExpanderButton : ICommandLink
    {
    }

    public interface ICommandLinkPopupButton : ICommandLink
    {
    }

    /// <summary>
    /// Enumeration is the only operation offered.
    /// </summary>
    public interface ICommandLinkCollection : IEnumerable<ICommandLink>
    {
    }

    public interface IContextMenu
    {
        string Name { get; }
        ICommandLinkCollection CommandLinks { get; }
        /// <summary>
        /// Takes a WinForms Control as owner, where the contract form takes an
        /// INativeHandleContract.
        /// </summary>
        void Show(Control ownerControl, Point location);
    }
}
