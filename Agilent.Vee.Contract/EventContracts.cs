/*
 * Declares the argument and handler contracts used by the Add/Remove event pairs in the other
 * contract files. Each handler contract has a single EventHandler method that takes one argument
 * contract. Each argument contract exposes the one value its event carries: a solution, library,
 * variable, user function, VEE object, execution mode, property name or tool window id.
 * ICancelEventArgsContract and IToolWindowCancelEventArgsContract add a writable Cancel that the
 * handler can set.
 */
using System.AddIn.Contract;

namespace Agilent.Vee.Contract
{
    // Event arguments and the handlers that receive them.

    public interface IEventArgsContract : IContract
    {
    }

    /// <summary>
    /// Every argument contract here derives directly from IContract and not from
    /// IEventArgsContract.
    /// </summary>
    public interface ICancelEventArgsContract : IContract
    {
        /// <summary>
        /// Cancel can be read and written, so a handler can change it.
        /// </summary>
        bool Cancel { get; set; }
    }

    public interface IExecutionModeEventArgsContract : IContract
    {
        ExecutionModeContract ExecutionMode { get; }
    }

    public interface ILibraryEventArgsContract : IContract
    {
        ILibraryContract Library { get; }
    }

    public interface IPropertyChangedEventArgsContract : IContract
    {
        string PropertyName { get; }
    }

    public interface ISolutionEventArgsContract : IContract
    {
        ISolutionContract Solution { get; }
    }

    public interface IToolWindowEventArgsContract : IContract
    {
        /// <summary>
        /// The id is a Guid, the same kind of value that the view's ToolWindowEventArgs carries.
        /// </summary>
        System.Guid ToolWindowId { get; }
        System.Type GetType();
    }

    /// <summary>
    /// This contract repeats ToolWindowId and GetType instead of deriving from
    /// IToolWindowEventArgsContract, whereas the view class ToolWindowCancelEventArgs derives from
    /// ToolWindowEventArgs.
    /// </summary>
    public interface IToolWindowCancelEventArgsContract : IContract
    {
        System.Guid ToolWindowId { get; }
        bool Cancel { get; set; }
        System.Type GetType();
    }

    public interface IUserFunctionEventArgsContract : IContract
    {
        IUserFunctionContract UserFunction { get; }
    }

    public interface IVariableEventArgsContract : IContract
    {
        IVariableContract Variable { get; }
    }

    public interface IVeeObjectEventArgsContract : IContract
    {
        IVeeObjectContract VeeObject { get; }
    }

    public interface IEventHandlerContract : IContract
    {
        /// <summary>
        /// IEventArgsContract declares no members, so a handler of this type learns only that the
        /// event fired.
        /// </summary>
        void EventHandler(IEventArgsContract eventArgs);
    }

    public interface ICancelEventHandlerContract : IContract
    {
        void EventHandler(ICancelEventArgsContract eventArgs);
    }

    public interface IExecutionModeEventHandlerContract : IContract
    {
        /// <summary>
        /// This handler serves IProjectContract's ExecutionModeChanged event.
        /// </summary>
        void EventHandler(IExecutionModeEventArgsContract eventArgs);
    }

    public interface ILibraryEventHandlerContract : IContract
    {
        /// <summary>
        /// This handler serves the code model's LibraryLoaded and LibraryDeleted events.
        /// </summary>
        void EventHandler(ILibraryEventArgsContract eventArgs);
    }

    public interface IPropertyChangedEventHandlerContract : IContract
    {
        void EventHandler(IPropertyChangedEventArgsContract eventArgs);
    }

    public interface ISolutionEventHandlerContract : IContract
    {
        /// <summary>
        /// This handler serves only SolutionOpened.
        /// </summary>
        void EventHandler(ISolutionEventArgsContract eventArgs);
    }

    public interface IToolWindowEventHandlerContract : IContract
    {
        void EventHandler(IToolWindowEventArgsContract args);
    }

    public interface IToolWindowCancelEventHandlerContract : IContract
    {
        /// <summary>
        /// The window manager uses this handler for ToolWindowClosing alone.
        /// </summary>
        void EventHandler(IToolWindowCancelEventArgsContract args);
    }

    public interface IUserFunctionEventHandlerContract : IContract
    {
        /// <summary>
        /// This handler serves user functions added to or deleted from a user-function library.
        /// </summary>
        void EventHandler(IUserFunctionEventArgsContract eventArgs);
    }

    public interface IVariableEventHandlerContract : IContract
    {
        /// <summary>
        /// This handler serves global, context and library variable events. The argument is typed
        /// as the base IVariableContract.
        /// </summary>
        void EventHandler(IVariableEventArgsContract eventArgs);
    }

    public interface IVeeObjectEventHandlerContract : IContract
    {
        /// <summary>
        /// This handler serves object added, object deleted and title changed events.
        /// </summary>
        void EventHandler(IVeeObjectEventArgsContract eventArgs);
    }
}
