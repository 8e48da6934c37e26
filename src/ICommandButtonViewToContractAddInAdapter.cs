/*
 * Exposes an add-in side ICommandButton view as an ICommandButtonContract so that it can be passed
 * across the add-in pipeline. Properties and the Execute and UpdateState calls forward straight to
 * the wrapped view. Each event is offered as a pair of Add and Remove methods that take handler
 * contracts instead of delegates. Every added contract is turned into a native delegate,
 * subscribed on the view, and recorded in a per-event dictionary so that the same delegate
 * instance can later be unsubscribed.
 */
using System;
using System.Collections.Generic;
using System.AddIn.Pipeline;
using System.ComponentModel;

using Agilent.Vee.Extensibility;
using Agilent.Vee.Contract;
using Keys = System.Windows.Forms.Keys;

namespace Agilent.Vee.AddInSideAdapter
{

    /// <summary>
    /// ContractBase supplies the contract lifetime handling. The wrapped view is set once in the
    /// constructor and never replaced.
    /// </summary>
    public class ICommandButtonViewToContractAddInAdapter : ContractBase, Agilent.Vee.Contract.ICommandButtonContract
    {
        /// <summary>
        /// Target of every forwarded call and subscription.
        /// </summary>
        private Agilent.Vee.Extensibility.ICommandButton m_view;
        /// <summary>
        /// This map and the four below link each handler contract to the native delegate built for
        /// it. The delegate comes from a fresh wrapper object, so a later Remove could not rebuild
        /// an equal delegate from the contract alone.
        /// </summary>
        private Dictionary<ICancelEventHandlerContract, CancelEventHandler> m_executingHandlers;
        private Dictionary<IEventHandlerContract, EventHandler> m_executedHandlers;
        private Dictionary<ICancelEventHandlerContract, CancelEventHandler> m_updatingStateHandlers;
        private Dictionary<IEventHandlerContract, EventHandler> m_updatedStateHandlers;
        private Dictionary<IPropertyChangedEventHandlerContract, PropertyChangedEventHandler> m_propertyChangedHandlers;


        /// <summary>
        /// All handler maps start empty, so a Remove call made before any Add finds nothing and
        /// does nothing.
        /// </summary>
        public ICommandButtonViewToContractAddInAdapter(ICommandButton view)
        {
            m_view = view;
            m_executingHandlers = new Dictionary<ICancelEventHandlerContract, CancelEventHandler>();
            m_executedHandlers = new Dictionary<IEventHandlerContract, EventHandler>();
            m_updatingStateHandlers = new Dictionary<ICancelEventHandlerContract, CancelEventHandler>();
            m_updatedStateHandlers = new Dictionary<IEventHandlerContract, EventHandler>();
            m_propertyChangedHandlers = new Dictionary<IPropertyChangedEventHandlerContract, PropertyChangedEventHandler>();
        }

        /// <summary>
        /// This property and the ones below read and write the view directly with no local copy, so
        /// a read returns whatever the view reports at that moment.
        /// </summary>
        public bool Checkable
        {
            get
            {
                return m_view.Checkable;
            }
            set
            {
                m_view.Checkable = value;
            }
        }

        public bool Checked
        {
            get
            {
                return m_view.Checked;
            }
            set
            {
                m_view.Checked = value;
            }
        }

        /// <summary>
        /// Category, Name and FullName can only be read through the contract.
        /// </summary>
        public string Category
        {
            get { return m_view.Category; }
        }

        public string Name
        {
            get { return m_view.Name; }
        }

        public string FullName
        {
            get { return m_view.FullName; }
        }

        public string Caption
        {
            get { return m_view.Caption; }
            set { m_view.Caption = value; }
        }

        public string ToolTipText
        {
            get { return m_view.ToolTipText; }
            set { m_view.ToolTipText = value; }
        }

        public bool ToolTipEnabled
        {
            get { return m_view.ToolTipEnabled; }
            set { m_view.ToolTipEnabled = value; }
        }

        public bool Enabled
        {
            get { return m_view.Enabled; }
            set { m_view.Enabled = value; }
        }

        public System.Drawing.Image Image
        {
            get { return m_view.Image; }
            set { m_view.Image = value; }
        }

        public Keys KeyBinding
        {
            get { return m_view.KeyBinding; }
            set { m_view.KeyBinding = value; }
        }

        /// <summary>
        /// Forwards to the view; nothing in this adapter raises the events itself.
        /// </summary>
        public void Execute()
        {
            m_view.Execute();
        }

        public void UpdateState()
        {
            m_view.UpdateState();
        }

        /// <summary>
        /// Removing first means adding the same contract twice leaves one subscription, not two,
        /// and the map entry then holds the newer delegate.
        /// </summary>
        public void ExecutingEventAdd(ICancelEventHandlerContract handler)
        {
            ExecutingEventRemove(handler);
            // The Handler delegate of the wrapper calls into the contract. This exact instance is
            // stored below so that Remove can unsubscribe it.
            CancelEventHandler nativeHandler = new ICancelEventHandlerContractToViewAddInAdapter(handler).Handler;

            m_view.Executing += nativeHandler;

            m_executingHandlers[handler] = nativeHandler;
        }

        /// <summary>
        /// Looks up the delegate that Add stored; a contract that was never added or was already
        /// removed is ignored. The map entry is dropped before the view is unsubscribed.
        /// </summary>
        public void ExecutingEventRemove(ICancelEventHandlerContract handler)
        {
            CancelEventHandler nativeHandler;

            if (m_executingHandlers.TryGetValue(handler, out nativeHandler))
            {
                m_executingHandlers.Remove(handler);

                m_view.Executing -= nativeHandler;
            }
        }

        /// <summary>
        /// Follows the same remove, wrap, subscribe and record sequence as ExecutingEventAdd, but
        /// for plain EventHandler delegates.
        /// </summary>
        public void ExecutedEventAdd(IEventHandlerContract handler)
        {
            ExecutedEventRemove(handler);
            EventHandler nativeHandler = new IEventHandlerContractToViewAddInAdapter(handler).Handler;

            m_view.Executed += nativeHandler;

            m_executedHandlers[handler] = nativeHandler;
        }

        public void ExecutedEventRemove(IEventHandlerContract handler)
        {
            EventHandler nativeHandler;

            if (m_executedHandlers.TryGetValue(handler, out nativeHandler))
            {
                m_executedHandlers.Remove(handler);

                m_view.Executed -= nativeHandler;
            }
        }

        /// <summary>
        /// Same sequence as ExecutingEventAdd, applied to the view's UpdatingState event.
        /// </summary>
        public void UpdatingStateEventAdd(ICancelEventHandlerContract handler)
        {
            UpdatingStateEventRemove(handler);
            CancelEventHandler nativeHandler = new ICancelEventHandlerContractToViewAddInAdapter(handler).Handler;

            m_view.UpdatingState += nativeHandler;

            m_updatingStateHandlers[handler] = nativeHandler;
        }

        public void UpdatingStateEventRemove(ICancelEventHandlerContract handler)
        {
            CancelEventHandler nativeHandler;

            if (m_updatingStateHandlers.TryGetValue(handler, out nativeHandler))
            {
                m_updatingStateHandlers.Remove(handler);

                m_view.UpdatingState -= nativeHandler;
            }
        }

        /// <summary>
        /// Same sequence as ExecutedEventAdd, applied to the view's UpdatedState event.
        /// </summary>
        public void UpdatedStateEventAdd(IEventHandlerContract handler)
        {
            UpdatedStateEventRemove(handler);
            EventHandler nativeHandler = new IEventHandlerContractToViewAddInAdapter(handler).Handler;

            m_view.UpdatedState += nativeHandler;

            m_updatedStateHandlers[handler] = nativeHandler;
        }

        public void UpdatedStateEventRemove(IEventHandlerContract handler)
        {
            EventHandler nativeHandler;

            if (m_updatedStateHandlers.TryGetValue(handler, out nativeHandler))
            {
                m_updatedStateHandlers.Remove(handler);

                m_view.UpdatedState -= nativeHandler;
            }
        }

        /// <summary>
        /// Same sequence again, with a wrapper that produces a PropertyChangedEventHandler.
        /// </summary>
        public void PropertyChangedEventAdd(IPropertyChangedEventHandlerContract handler)
        {
            PropertyChangedEventRemove(handler);
            PropertyChangedEventHandler  nativeHandler = new IPropertyChangedEventHandlerContractToViewAddInAdapter(handler).Handler;

            m_view.PropertyChanged += nativeHandler;

            m_propertyChangedHandlers[handler] = nativeHandler;
        }

        public void PropertyChangedEventRemove(IPropertyChangedEventHandlerContract handler)
        {
            PropertyChangedEventHandler nativeHandler;

            if (m_propertyChangedHandlers.TryGetValue(handler, out nativeHandler))
            {
                m_propertyChangedHandlers.Remove(handler);

                m_view.PropertyChanged -= nativeHandler;
            }
        }
        /// <summary>
        /// Lets a contract-to-view conversion hand back the original view instead of putting
        /// another adapter on top of this one, as ICommandCollectionAddInAdapter does for
        /// collections.
        /// </summary>
        internal ICommandButton GetSourceView()
        {
            return m_view;
        }
    }
}
