/*
 * Presents a window-manager contract to the add-in as an IWindowManager view. Properties and
 * CreateToolWindow pass through to the contract and convert arguments and results with the sibling
 * adapters. Each view event keeps its own local delegate list. A single reusable backward handler
 * is registered with the contract only while that list is non-empty. Each backward handler is
 * built with this adapter and the reflected MethodInfo of the matching protected Fire method, and
 * that method raises the local event with this adapter as sender.
 */
using System;
using System.AddIn.Pipeline;
using Agilent.Vee.Extensibility;
using System.Reflection;
using System.Windows.Forms.Integration;
using System.Windows.Forms;
using System.Drawing;
using Agilent.Vee.Contract;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IWindowManagerContractToViewAddInAdapter : IWindowManager
    {
        private readonly IWindowManagerContract m_contract;
        /// <summary>
        /// Holds a lifetime token on the contract while this adapter is alive, so the wrapped
        /// contract is kept alive for as long as the add-in uses this view.
        /// </summary>
        private readonly ContractHandle m_handle;

        //backward event handlers
        private readonly IToolWindowEventHandlerViewToContractAddInAdapter m_toolWindowInitializingHandler;
        private readonly IToolWindowEventHandlerViewToContractAddInAdapter m_toolWindowActivatedHandler;
        private readonly IToolWindowEventHandlerViewToContractAddInAdapter m_toolWindowActivatingHandler;
        /// <summary>
        /// Closing uses the cancel variant of the handler, so subscribers receive
        /// ToolWindowCancelEventArgs instead of ToolWindowEventArgs.
        /// </summary>
        private readonly IToolWindowCancelEventHandlerViewToContractAddInAdapter m_toolWindowClosingHandler;
        private readonly IToolWindowEventHandlerViewToContractAddInAdapter m_toolWindowClosedHandler;
        /// <summary>
        /// Layout-initialized carries plain EventArgs, so it uses the non-tool-window handler type.
        /// </summary>
        private readonly IEventHandlerViewToContractAddInAdapter m_toolWindowLayoutInitializedHandler;

        //forward event fire methods
        private static readonly MethodInfo s_toolWindowInitializingEventAddFire;
        /// <summary>
        /// These fields are filled once by the static constructor and shared by every instance, and
        /// each instance pairs them with itself in its own handlers.
        /// </summary>
        private static readonly MethodInfo s_toolWindowActivatedEventAddFire;
        private static readonly MethodInfo s_toolWindowActivatingEventAddFire;
        private static readonly MethodInfo s_toolWindowClosingEventAddFire;
        private static readonly MethodInfo s_toolWindowClosedEventAddFire;
        private static readonly MethodInfo s_toolWindowLayoutInitializedEventAddFire;

        #region IWindowManager implementation

        /// <summary>
        /// This is the private backing list. The public accessor below decides when the contract
        /// must be told about subscription changes.
        /// </summary>
        private event EventHandler<ToolWindowEventArgs> m_toolWindowInitializing;
        public event EventHandler<ToolWindowEventArgs> ToolWindowInitializing
        {
            add
            {
                // The handler is registered with the contract only on the empty-to-non-empty
                // transition, and later subscribers only join the local list.
                if (m_toolWindowInitializing == null)
                    m_contract.ToolWindowInitializingEventAdd(m_toolWindowInitializingHandler);
                m_toolWindowInitializing += value;
            }
            remove
            {
                // The subscriber is removed locally first. The contract is unregistered once the
                // last one is gone, and it receives the same handler instance it was given at
                // registration.
                m_toolWindowInitializing -= value;
                if (m_toolWindowInitializing == null)
                    m_contract.ToolWindowInitializingEventRemove(m_toolWindowInitializingHandler);
            }
        }

        private event EventHandler<ToolWindowEventArgs> m_toolWindowActivated;
        /// <summary>
        /// Same first-subscriber and last-subscriber pattern as ToolWindowInitializing, with its
        /// own backward handler.
        /// </summary>
        public event EventHandler<ToolWindowEventArgs> ToolWindowActivated
        {
            add
            {
                if (m_toolWindowActivated == null)
                    m_contract.ToolWindowActivatedEventAdd(m_toolWindowActivatedHandler);
                m_toolWindowActivated += value;
            }
            remove
            {
                m_toolWindowActivated -= value;
                if (m_toolWindowActivated == null)
                    m_contract.ToolWindowActivatedEventRemove(m_toolWindowActivatedHandler);
            }
        }

        private event EventHandler<ToolWindowEventArgs> m_toolWindowActivating;
        public event EventHandler<ToolWindowEventArgs> ToolWindowActivating
        {
            add
            {
                if (m_toolWindowActivating == null)
                    m_contract.ToolWindowActivatingEventAdd(m_toolWindowActivatingHandler);
                m_toolWindowActivating += value;
            }
            remove
            {
                m_toolWindowActivating -= value;
                if (m_toolWindowActivating == null)
                    m_contract.ToolWindowActivatingEventRemove(m_toolWindowActivatingHandler);
            }
        }

        private event EventHandler<ToolWindowCancelEventArgs> m_toolWindowClosing;
        public event EventHandler<ToolWindowCancelEventArgs> ToolWindowClosing
        {
            add
            {
                // The contract receives the cancel-event handler here, matching the
                // ToolWindowCancelEventArgs signature of this event.
                if (m_toolWindowClosing == null)
                    m_contract.ToolWindowClosingEventAdd(m_toolWindowClosingHandler);
                m_toolWindowClosing += value;
            }
            remove
            {
                m_toolWindowClosing -= value;
                if (m_toolWindowClosing == null)
                    m_contract.ToolWindowClosingEventRemove(m_toolWindowClosingHandler);
            }
        }

        private event EventHandler<ToolWindowEventArgs> m_toolWindowClosed;
        public event EventHandler<ToolWindowEventArgs> ToolWindowClosed
        {
            add
            {
                if (m_toolWindowClosed == null)
                    m_contract.ToolWindowClosedEventAdd(m_toolWindowClosedHandler);
                m_toolWindowClosed += value;
            }
            remove
            {
                m_toolWindowClosed -= value;
                if (m_toolWindowClosed == null)
                    m_contract.ToolWindowClosedEventRemove(m_toolWindowClosedHandler);
            }
        }

        private event EventHandler m_toolWindowLayoutInitialized;
        public event EventHandler ToolWindowLayoutInitialized
        {
            add
            {
                // Same pattern, but registered through the plain EventHandler adapter.
                if (m_toolWindowLayoutInitialized == null)
                    m_contract.ToolWindowLayoutInitializedEventAdd(m_toolWindowLayoutInitializedHandler);
                m_toolWindowLayoutInitialized += value;
            }
            remove
            {
                m_toolWindowLayoutInitialized -= value;
                if (m_toolWindowLayoutInitialized == null)
                    m_contract.ToolWindowLayoutInitializedEventRemove(m_toolWindowLayoutInitializedHandler);
            }
        }

        public System.Windows.Forms.Form MainWindow
        {
            // The Form is returned directly from the contract, with no adapter, unlike ToolWindows
            // below.
            get { return m_contract.MainWindow; }
        }

        public IToolWindowCollection ToolWindows
        {
            // Each read asks the contract for its current collection and converts it, and nothing
            // is cached here.
            get { return IToolWindowCollectionAddInAdapter.ContractToViewAdapter(m_contract.ToolWindows); }
        }

        public IToolWindow CreateToolWindow(Guid id, System.Windows.Forms.Control childControl, string caption, Image image)
        {
            // A WinForms control is placed in a WPF WindowsFormsHost painted with the system
            // control brush, and FrameworkElementAdapters turns that host into a contract that can
            // cross the boundary. A null childControl skips the hosting and sends null. The
            // returned tool-window contract is converted back to an IToolWindow view.
            return IToolWindowAddInAdapter.ContractToViewAdapter(m_contract.CreateToolWindow(id, childControl != null ? FrameworkElementAdapters.ViewToContractAdapter(new WindowsFormsHost() { Child=childControl, Background = System.Windows.SystemColors.ControlBrush }) : null, caption, image));
        }

        #endregion

        /// <summary>
        /// This runs once before the first instance is built, so the MethodInfo fields are set by
        /// the time the constructor hands them to the backward handlers. GetMethod finds the
        /// protected Fire methods by name with NonPublic and Instance, and renaming a method
        /// without changing its string leaves the field null.
        /// </summary>
        static IWindowManagerContractToViewAddInAdapter()
        {
            // populate forward event fire methods
            s_toolWindowInitializingEventAddFire = typeof(IWindowManagerContractToViewAddInAdapter).GetMethod("FireToolWindowInitializing", BindingFlags.NonPublic | BindingFlags.Instance);
            s_toolWindowActivatedEventAddFire = typeof(IWindowManagerContractToViewAddInAdapter).GetMethod("FireToolWindowActivated", BindingFlags.NonPublic | BindingFlags.Instance);
            s_toolWindowActivatingEventAddFire = typeof(IWindowManagerContractToViewAddInAdapter).GetMethod("FireToolWindowActivating", BindingFlags.NonPublic | BindingFlags.Instance);
            s_toolWindowClosingEventAddFire = typeof(IWindowManagerContractToViewAddInAdapter).GetMethod("FireToolWindowClosing", BindingFlags.NonPublic | BindingFlags.Instance);
            s_toolWindowClosedEventAddFire = typeof(IWindowManagerContractToViewAddInAdapter).GetMethod("FireToolWindowClosed", BindingFlags.NonPublic | BindingFlags.Instance);
            s_toolWindowLayoutInitializedEventAddFire = typeof(IWindowManagerContractToViewAddInAdapter).GetMethod("FireToolWindowLayoutInitialized", BindingFlags.NonPublic | BindingFlags.Instance);
        }

        public IWindowManagerContractToViewAddInAdapter(IWindowManagerContract contract)
        {
            //populate contract handle
            m_contract = contract;
            m_handle = new ContractHandle(m_contract);

            //initialize backward event handlers
            m_toolWindowInitializingHandler = new IToolWindowEventHandlerViewToContractAddInAdapter(this, s_toolWindowInitializingEventAddFire);
            // The handlers are built once here, not at first subscription. That way EventAdd and
            // EventRemove on the contract always receive the same object for a given event.
            m_toolWindowActivatedHandler = new IToolWindowEventHandlerViewToContractAddInAdapter(this, s_toolWindowActivatedEventAddFire);
            m_toolWindowActivatingHandler = new IToolWindowEventHandlerViewToContractAddInAdapter(this, s_toolWindowActivatingEventAddFire);
            m_toolWindowClosingHandler = new IToolWindowCancelEventHandlerViewToContractAddInAdapter(this, s_toolWindowClosingEventAddFire);
            m_toolWindowClosedHandler = new IToolWindowEventHandlerViewToContractAddInAdapter(this, s_toolWindowClosedEventAddFire);
            m_toolWindowLayoutInitializedHandler = new IEventHandlerViewToContractAddInAdapter(this, s_toolWindowLayoutInitializedEventAddFire);
        }

        #region Forward Fire Methods

        /// <summary>
        /// This is the target of the reflected call. With no local subscribers the event is
        /// dropped, and subscribers see this adapter, not the contract, as sender.
        /// </summary>
        protected void FireToolWindowInitializing(ToolWindowEventArgs args)
        {
            if (m_toolWindowInitializing != null)
                m_toolWindowInitializing(this, args);
        }

        protected void FireToolWindowActivated(ToolWindowEventArgs args)
        {
            if (m_toolWindowActivated != null)
                m_toolWindowActivated(this, args);
        }

        protected void FireToolWindowActivating(ToolWindowEventArgs args)
        {
            if (m_toolWindowActivating != null)
                m_toolWindowActivating(this, args);
        }

        /// <summary>
        /// Every subscriber receives the same args instance, so changes made by one are visible to
        /// later subscribers and to whatever code passed the args in.
        /// </summary>
        protected void FireToolWindowClosing(ToolWindowCancelEventArgs args)
        {
            if (m_toolWindowClosing != null)
                m_toolWindowClosing(this, args);
        }

        protected void FireToolWindowClosed(ToolWindowEventArgs args)
        {
            if (m_toolWindowClosed != null)
                m_toolWindowClosed(this, args);
        }

        /// <summary>
        /// Takes plain EventArgs, matching the plain EventHandler backward adapter it is paired
        /// with.
        /// </summary>
        protected void FireToolWindowLayoutInitialized(EventArgs args)
        {
            if (m_toolWindowLayoutInitialized != null)
                m_toolWindowLayoutInitialized(this, args);
        }

        #endregion

        /// <summary>
        /// Exposes the wrapped contract, so a view-to-contract conversion can hand back the
        /// original contract instead of wrapping this adapter again.
        /// </summary>
        internal IWindowManagerContract GetSourceContract() { return m_contract; }
    }
}
