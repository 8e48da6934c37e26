/*
 * Declares the contract interfaces through which commands, command collections, tool bars, command
 * links and context menus cross the add-in isolation boundary. Every interface derives from
 * IContract, directly or through its base, so its implementations can be handed between
 * AppDomains. No .NET events are declared here. Each event is instead a pair of Add and Remove
 * methods taking a handler contract, and adapters turn these pairs into ordinary events on the
 * view side. Commands form a small hierarchy under ICommandContract. Link contracts place a
 * command on a bar, an expander button or a context menu, and carry flags for that placement.
 */
using System.AddIn.Contract;
using System.Collections.Generic;

namespace Agilent.Vee.Contract
{
    // Commands, tool bars and the links that place commands on them.

    public interface ICommandContract : IContract
    {
        string Category { get; }
        string Name { get; }
        string FullName { get; }
        string Caption { get; set; }
        string ToolTipText { get; set; }
        bool ToolTipEnabled { get; set; }
        bool Enabled { get; set; }
        System.Drawing.Image Image { get; set; }
        System.Windows.Forms.Keys KeyBinding { get; set; }
        void UpdateState();
        /// <summary>
        /// Each Add/Remove pair stands for one event. UpdatingState takes a cancel handler
        /// contract, matching CancelEventHandler on the view side.
        /// </summary>
        void UpdatingStateEventAdd(ICancelEventHandlerContract handler);
        void UpdatingStateEventRemove(ICancelEventHandlerContract handler);
        void UpdatedStateEventAdd(IEventHandlerContract handler);
        void UpdatedStateEventRemove(IEventHandlerContract handler);
        /// <summary>
        /// Property change notification also travels as a handler contract pair; on the view side
        /// it becomes INotifyPropertyChanged.
        /// </summary>
        void PropertyChangedEventAdd(IPropertyChangedEventHandlerContract handler);
        void PropertyChangedEventRemove(IPropertyChangedEventHandlerContract handler);
    }

    /// <summary>
    /// A button command adds a check state and direct execution. Executing takes a cancel handler
    /// contract and Executed a plain one, in the same way as UpdatingState and UpdatedState.
    /// </summary>
    public interface ICommandButtonContract : ICommandContract
    {
        bool Checkable { get; set; }
        bool Checked { get; set; }
        void Execute();
        void ExecutingEventAdd(ICancelEventHandlerContract handler);
        void ExecutingEventRemove(ICancelEventHandlerContract handler);
        void ExecutedEventAdd(IEventHandlerContract handler);
        void ExecutedEventRemove(IEventHandlerContract handler);
    }

    public interface ICommandExpanderButtonContract : ICommandContract
    {
        /// <summary>
        /// An expander button owns its own link collection, so commands can be placed beneath it.
        /// </summary>
        ICommandLinkCollectionContract CommandLinks { get; }
    }

    /// <summary>
    /// Declares no members; the separate type is what tells popup buttons apart from other
    /// commands.
    /// </summary>
    public interface ICommandPopupButtonContract : ICommandContract
    {
    }

    public interface ICommandCollectionContract : IContract, IEnumerable<ICommandContract>
    {
        int Count { get; }
        ICommandContract this[int index] { get; }
        ICommandContract this[string fullName] { get; }
        bool Contains(string commandFullName);
        int IndexOf(string commandFullName);
        void Remove(ICommandContract command);
        void Remove(string commandFullName);
        void RemoveAt(int index);
        ICommandPopupButtonContract AddPopupButtonCommand(string category, string name, string caption);
        ICommandPopupButtonContract AddPopupButtonCommand(string category, string name, string caption, IEventHandlerContract updatedHandler);
        ICommandExpanderButtonContract AddExpanderButtonCommand(string category, string name, string caption);
        ICommandExpanderButtonContract AddExpanderButtonCommand(string category, string name, string caption, IEventHandlerContract updatedHandler);
        /// <summary>
        /// This overload adds a button the caller already built and returns nothing; the other
        /// AddButtonCommand overloads create the button and return it.
        /// </summary>
        void AddButtonCommand(ICommandButtonContract buttonCommand);
        ICommandButtonContract AddButtonCommand(string category, string name, string caption);
        ICommandButtonContract AddButtonCommand(string category, string name, string caption, IEventHandlerContract executedHandler);
        ICommandButtonContract AddButtonCommand(string category, string name, string caption, bool checkable);
        ICommandButtonContract AddButtonCommand(string category, string name, string caption, bool checkable, IEventHandlerContract executedHandler);
        ICommandButtonContract AddButtonCommand(string category, string name, string caption, bool checkable, IEventHandlerContract executedHandler, IEventHandlerContract updatedHandler);
        void RaiseCommand(string fullName);
        void RaiseCommand(ICommandContract command);
    }

    public interface ICommandBarContract : IContract
    {
        ICommandLinkCollectionContract CommandLinks { get; }
        bool HasOptionsButton { get; set; }
        string Name { get; }
        string Text { get; set; }
        bool Visible { get; set; }
        void DockTo(ToolBarDockPositionContract dockPosition, int dockedRow, int dockedColumn, bool requiresNewRow);
        void UpdateLayout();
    }

    /// <summary>
    /// Bars are reached only by name: there is no count or positional indexer, and RemoveToolBar
    /// returns a bar contract rather than a flag.
    /// </summary>
    public interface ICommandBarCollectionContract : IContract, IEnumerable<ICommandBarContract>
    {
        ICommandBarContract this[string name] { get; }
        ICommandBarContract AddToolBar(string name);
        ICommandBarContract RemoveToolBar(string name);
    }

    /// <summary>
    /// A link is one placement of a command. Visible and BeginGroup belong to the link, and Command
    /// returns the command it places.
    /// </summary>
    public interface ICommandLinkContract : IContract
    {
        bool Visible { get; set; }
        bool BeginGroup { get; set; }
        ICommandContract Command { get; }
    }

    /// <summary>
    /// The three link subtypes add no members. They exist so that each kind of link can be
    /// converted by its own pair of adapters.
    /// </summary>
    public interface ICommandLinkButtonContract : ICommandLinkContract
    {
    }

    public interface ICommandLinkExpanderButtonContract : ICommandLinkContract
    {
    }

    public interface ICommandLinkPopupButtonContract : ICommandLinkContract
    {
    }

    /// <summary>
    /// Offers enumeration only, with no count, indexer or add and remove members.
    /// </summary>
    public interface ICommandLinkCollectionContract : IContract, IEnumerable<ICommandLinkContract>
    {
    }

    public interface IContextMenuContract : IContract
    {
        string Name { get; }
        ICommandLinkCollectionContract CommandLinks { get; }
        /// <summary>
        /// The owner is passed as an INativeHandleContract because a WinForms Control is not a
        /// contract; IContextMenu on the view side takes a Control.
        /// </summary>
        void Show(INativeHandleContract ownerControl, System.Drawing.Point location);
    }
}
