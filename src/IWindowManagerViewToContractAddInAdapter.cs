/*
 * Presents a window manager view as a contract that can be handed across the add-in boundary.
 * Properties and CreateToolWindow forward to the view and convert what they pass or return through
 * other adapters. Each contract event handler is wrapped in a view-side delegate that is
 * subscribed to the view's matching event. Six dictionaries, one per event, remember which
 * delegate was subscribed for which handler contract, so that a later Remove can unsubscribe that
 * same delegate. The dictionaries must exist before any Add or Remove runs, which is why the
 * constructor fills them.
 */
using System;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using Agilent.Vee.Extensibility;
using System.AddIn.Contract;
using System.Windows.Forms.Integration;
using System.Drawing;
using Agilent.Vee.Contract;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IWindowManagerViewToContractAddInAdapter : ContractBase, IWindowManagerContract
    {
        /// <summary>
        /// Every member reads from or subscribes to this view, and GetSourceView hands it back
        /// unwrapped.
        /// </summary>
        private readonly IWindowManager m_view;

        //backward event handlers
        private readonly Dictionary<IToolWindowEventHandlerContract, EventHandler<ToolWindowEventArgs>> m_toolWindowInitializingHandlers;
        /// <summary>
        /// Each of these maps a handler contract, as passed to Add, to the delegate subscribed on
        /// the view for it. The stored delegate is needed for -=: a new adapter's Handler is bound
        /// to a different object, so unsubscribing it would leave the original subscription in
        /// place. Remove finds an entry only when given a contract the dictionary considers equal
        /// to the one passed to Add.
        /// </summary>
        private readonly Dictionary<IToolWindowEventHandlerContract, EventHandler<ToolWindowEventArgs>> m_toolWindowActivatedHandlers;
        private readonly Dictionary<IToolWindowEventHandlerContract, EventHandler<ToolWindowEventArgs>> m_toolWindowActivatingHandlers;
        private readonly Dictionary<IToolWindowCancelEventHandlerContract, EventHandler<ToolWindowCancelEventArgs>> m_toolWindowClosingHandlers;
        private readonly Dictionary<IToolWindowEventHandlerContract, EventHandler<ToolWindowEventArgs>> m_toolWindowClosedHandlers;
        /// <summary>
        /// The layout event carries no tool window, so it uses the plain EventHandler and
        /// IEventHandlerContract pair rather than the tool window argument types.
        /// </summary>
        private readonly Dictionary<IEventHandlerContract, EventHandler> m_toolWindowLayoutInitializedHandlers;

        #region IWindowManagerContract implementation

        public System.Windows.Forms.Form MainWindow
        {
            get { return m_view.MainWindow; }
        }

        public IToolWindowCollectionContract ToolWindows
        {
            // The collection is adapted again through IToolWindowCollectionAddInAdapter on every
            // read rather than once.
            get { return IToolWindowCollectionAddInAdapter.ViewToContractAdapter(m_view.ToolWindows); }
        }

        public IToolWindowContract CreateToolWindow(Guid id, INativeHandleContract childControl, string caption, Image image)
        {
            // A null childControl reaches the view as a null control. Otherwise the contract is
            // turned into a WPF element and placed in a Windows Forms ElementHost before the view
            // creates the window. The window it returns is then adapted back to a contract.
            return IToolWindowAddInAdapter.ViewToContractAdapter(m_view.CreateToolWindow(id, childControl != null ? new ElementHost { Child = FrameworkElementAdapters.ContractToViewAdapter(childControl) } : null, caption, image));
        }

        public void ToolWindowInitializingEventAdd(IToolWindowEventHandlerContract handler)
        {
            // Removing first keeps each handler subscribed at most once: two Adds of the same
            // handler still leave one subscription, and a single Remove undoes it.
            ToolWindowInitializingEventRemove(handler);
            // The adapter's Handler method forwards each raised view event to the handler
            // contract.
            EventHandler<ToolWindowEventArgs> adapterHandler = new IToolWindowEventHandlerContractToViewAddInAdapter(handler).Handler;
            m_view.ToolWindowInitializing += adapterHandler;
            // The indexer is used rather than Add. The Remove above has already cleared any
            // existing entry for this handler, so nothing is overwritten.
            m_toolWindowInitializingHandlers[handler] = adapterHandler;
        }

        public void ToolWindowInitializingEventRemove(IToolWindowEventHandlerContract handler)
        {
            EventHandler<ToolWindowEventArgs> adapterHandler;
            // A handler that was never added, or was already removed, falls through and changes
            // nothing, without throwing.
            if (m_toolWindowInitializingHandlers.TryGetValue(handler, out adapterHandler))
            {
                m_toolWindowInitializingHandlers.Remove(handler);
                // This delegate is the very instance that was added, so -= takes it off the view's
                // event.
                m_view.ToolWindowInitializing -= adapterHandler;
            }
        }

        public void ToolWindowActivatedEventAdd(IToolWindowEventHandlerContract handler)
        {
            // The same Remove-then-Add pattern as ToolWindowInitializing, here applied to the
            // Activated event and its own dictionary.
            ToolWindowActivatedEventRemove(handler);
            EventHandler<ToolWindowEventArgs> adapterHandler = new IToolWindowEventHandlerContractToViewAddInAdapter(handler).Handler;
            m_view.ToolWindowActivated += adapterHandler;
            m_toolWindowActivatedHandlers[handler] = adapterHandler;
        }

        public void ToolWindowActivatedEventRemove(IToolWindowEventHandlerContract handler)
        {
            EventHandler<ToolWindowEventArgs> adapterHandler;
            if (m_toolWindowActivatedHandlers.TryGetValue(handler, out adapterHandler))
            {
                m_toolWindowActivatedHandlers.Remove(handler);
                m_view.ToolWindowActivated -= adapterHandler;
            }
        }

        public void ToolWindowActivatingEventAdd(IToolWindowEventHandlerContract handler)
        {
            ToolWindowActivatingEventRemove(handler);
            EventHandler<ToolWindowEventArgs> adapterHandler = new IToolWindowEventHandlerContractToViewAddInAdapter(handler).Handler;
            m_view.ToolWindowActivating += adapterHandler;
            m_toolWindowActivatingHandlers[handler] = adapterHandler;
        }

        public void ToolWindowActivatingEventRemove(IToolWindowEventHandlerContract handler)
        {
            EventHandler<ToolWindowEventArgs> adapterHandler;
            if (m_toolWindowActivatingHandlers.TryGetValue(handler, out adapterHandler))
            {
                m_toolWindowActivatingHandlers.Remove(handler);
                m_view.ToolWindowActivating -= adapterHandler;
            }
        }

        public void ToolWindowClosingEventAdd(IToolWindowCancelEventHandlerContract handler)
        {
            ToolWindowClosingEventRemove(handler);
            // Closing is the only event that uses ToolWindowCancelEventArgs, so it gets its own
            // handler contract type and adapter.
            EventHandler<ToolWindowCancelEventArgs> adapterHandler = new IToolWindowCancelEventHandlerContractToViewAddInAdapter(handler).Handler;
            m_view.ToolWindowClosing += adapterHandler;
            m_toolWindowClosingHandlers[handler] = adapterHandler;
        }

        public void ToolWindowClosingEventRemove(IToolWindowCancelEventHandlerContract handler)
        {
            EventHandler<ToolWindowCancelEventArgs> adapterHandler;
            if (m_toolWindowClosingHandlers.TryGetValue(handler, out adapterHandler))
            {
                m_toolWindowClosingHandlers.Remove(handler);
                m_view.ToolWindowClosing -= adapterHandler;
            }
        }

        public void ToolWindowClosedEventAdd(IToolWindowEventHandlerContract handler)
        {
            // Each Remove and Add pair must use the same dictionary and view event. Mixing them up
            // would leave delegates subscribed that no Remove can reach.
            ToolWindowClosedEventRemove(handler);
            EventHandler<ToolWindowEventArgs> adapterHandler = new IToolWindowEventHandlerContractToViewAddInAdapter(handler).Handler;
            m_view.ToolWindowClosed += adapterHandler;
            m_toolWindowClosedHandlers[handler] = adapterHandler;
        }

        public void ToolWindowClosedEventRemove(IToolWindowEventHandlerContract handler)
        {
            EventHandler<ToolWindowEventArgs> adapterHandler;
            if (m_toolWindowClosedHandlers.TryGetValue(handler, out adapterHandler))
            {
                m_toolWindowClosedHandlers.Remove(handler);
                m_view.ToolWindowClosed -= adapterHandler;
            }
        }

        public void ToolWindowLayoutInitializedEventAdd(IEventHandlerContract handler)
        {
            ToolWindowLayoutInitializedEventRemove(handler);
            EventHandler adapterHandler = new IEventHandlerContractToViewAddInAdapter(handler).Handler;
            m_view.ToolWindowLayoutInitialized += adapterHandler;
            m_toolWindowLayoutInitializedHandlers[handler] = adapterHandler;
        }

        public void ToolWindowLayoutInitializedEventRemove(IEventHandlerContract handler)
        {
            EventHandler adapterHandler;
            if (m_toolWindowLayoutInitializedHandlers.TryGetValue(handler, out adapterHandler))
            {
                m_toolWindowLayoutInitializedHandlers.Remove(handler);
                m_view.ToolWindowLayoutInitialized -= adapterHandler;
            }
        }

        #endregion

        /// <summary>
        /// The view is stored without a null check, so a null view only fails later, when a member
        /// first uses it.
        /// </summary>
        public IWindowManagerViewToContractAddInAdapter(IWindowManager view)
        {
            m_view = view;

            // All six maps start empty, one for each event pair in the contract.
            m_toolWindowInitializingHandlers = new Dictionary<IToolWindowEventHandlerContract, EventHandler<ToolWindowEventArgs>>();
            m_toolWindowActivatedHandlers = new Dictionary<IToolWindowEventHandlerContract, EventHandler<ToolWindowEventArgs>>();
            m_toolWindowActivatingHandlers = new Dictionary<IToolWindowEventHandlerContract, EventHandler<ToolWindowEventArgs>>();
            m_toolWindowClosingHandlers = new Dictionary<IToolWindowCancelEventHandlerContract, EventHandler<ToolWindowCancelEventArgs>>();
            m_toolWindowClosedHandlers = new Dictionary<IToolWindowEventHandlerContract, EventHandler<ToolWindowEventArgs>>();
            m_toolWindowLayoutInitializedHandlers = new Dictionary<IEventHandlerContract, EventHandler>();
        }

        /// <summary>
        /// Returns the wrapped view so internal code that holds this adapter can reach the view
        /// without adding another layer of wrapping.
        /// </summary>
        internal IWindowManager GetSourceView() { return m_view; }
    }
}
