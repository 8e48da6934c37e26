/*
 * Exposes an add-in-side IMainUserObject view as an IMainUserObjectContract so it can cross the
 * add-in boundary. Each property converts the view's value into its contract form through the
 * matching static adapter on every read, and MakeVisible forwards directly. Remote subscribers to
 * the five events arrive as handler contracts. The matching EventAdd wraps each one in a view-side
 * EventHandler, subscribes it to the view and records it in a per-event dictionary. The matching
 * EventRemove looks the handler up there so it can unsubscribe that same delegate.
 */
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;
using System;
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using System.Collections.Generic;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IMainUserObjectViewToContractAddInAdapter : ContractBase, IMainUserObjectContract
    {
        /// <summary>
        /// The wrapped view; GetSourceView returns it so callers can unwrap this adapter.
        /// </summary>
        private IMainUserObject m_view;
        /// <summary>
        /// Per-event maps from a remote handler contract to the delegate subscribed on the view.
        /// That delegate is bound to a fresh adapter object created in EventAdd, so without this
        /// record EventRemove could not build an equal delegate to unsubscribe.
        /// </summary>
        private Dictionary<IVeeObjectEventHandlerContract, EventHandler<VeeObjectEventArgs>> m_veeObjectAddedHandlers;
        private Dictionary<IVeeObjectEventHandlerContract, EventHandler<VeeObjectEventArgs>> m_veeObjectDeletedHandlers;
        private Dictionary<IVariableEventHandlerContract, EventHandler<VariableEventArgs>> m_contextVariableAddedHandlers;
        private Dictionary<IVariableEventHandlerContract, EventHandler<VariableEventArgs>> m_contextVariableDeletedHandlers;
        private Dictionary<IVeeObjectEventHandlerContract, EventHandler<VeeObjectEventArgs>> m_veeObjectTitleChangedHandlers;

        public IMainUserObjectViewToContractAddInAdapter(IMainUserObject view)
        {
            // All five maps start empty; nothing is subscribed on the view until a remote handler
            // is added.
            this.m_view = view;
            this.m_veeObjectAddedHandlers = new Dictionary<IVeeObjectEventHandlerContract, EventHandler<VeeObjectEventArgs>>();
            this.m_veeObjectDeletedHandlers = new Dictionary<IVeeObjectEventHandlerContract, EventHandler<VeeObjectEventArgs>>();
            this.m_contextVariableAddedHandlers = new Dictionary<IVariableEventHandlerContract, EventHandler<VariableEventArgs>>();
            this.m_contextVariableDeletedHandlers = new Dictionary<IVariableEventHandlerContract, EventHandler<VariableEventArgs>>();
            this.m_veeObjectTitleChangedHandlers = new Dictionary<IVeeObjectEventHandlerContract, EventHandler<VeeObjectEventArgs>>();
        }

        public IContextWindowContract ContextWindow
        {
            get
            {
                // Converted on every read, so each call produces the contract form of whatever the
                // view returns at that moment.
                return IContextWindowAddInAdapter.ViewToContractAdapter(this.m_view.ContextWindow);
            }
        }

        public bool IsSecured
        {
            get
            {
                return this.m_view.IsSecured;
            }
        }

        public IListContract<IVeeObjectContract> VeeObjects
        {
            get
            {
                // Returns a list contract over the view's list. Items are converted to contracts
                // when read across the boundary and back to views when the other side writes.
                return CollectionAdapters.ToIListContract<IVeeObject, IVeeObjectContract>(this.m_view.VeeObjects, new Converter<IVeeObject, IVeeObjectContract>(IVeeObjectAddInAdapter.ViewToContractAdapter), new Converter<IVeeObjectContract, IVeeObject>(IVeeObjectAddInAdapter.ContractToViewAdapter));
            }
        }

        public IListContract<IContextVariableContract> ContextVariables
        {
            get
            {
                return CollectionAdapters.ToIListContract<IContextVariable, IContextVariableContract>(this.m_view.ContextVariables, new Converter<IContextVariable, IContextVariableContract>(IContextVariableAddInAdapter.ViewToContractAdapter), new Converter<IContextVariableContract, IContextVariable>(IContextVariableAddInAdapter.ContractToViewAdapter));
            }
        }

        public IConnectionsContract Connections
        {
            get
            {
                return IConnectionsAddInAdapter.ViewToContractAdapter(this.m_view.Connections);
            }
        }

        public string Id
        {
            get
            {
                return this.m_view.Id;
            }
        }

        public ICodeModelContract CodeModel
        {
            get
            {
                return ICodeModelAddInAdapter.ViewToContractAdapter(this.m_view.CodeModel);
            }
        }

        public string Title
        {
            get
            {
                return this.m_view.Title;
            }
        }

        public string FullName
        {
            get
            {
                return this.m_view.FullName;
            }
        }

        public string DeviceName
        {
            get
            {
                return this.m_view.DeviceName;
            }
        }

        public IContextContract Context
        {
            get
            {
                return IContextAddInAdapter.ViewToContractAdapter(this.m_view.Context);
            }
        }

        public string Description
        {
            get
            {
                return this.m_view.Description;
            }
        }

        public void MakeVisible()
        {
            this.m_view.MakeVisible();
        }

        /// <summary>
        /// Calling remove first means a handler is registered at most once: adding the same handler
        /// twice unsubscribes the earlier delegate before the new one is stored. The view is
        /// subscribed before the map entry is written, so if the view's add accessor throws, no
        /// entry refers to a delegate that was never attached.
        /// </summary>
        public void VeeObjectAddedEventAdd(IVeeObjectEventHandlerContract handler)
        {
            this.VeeObjectAddedEventRemove(handler);
            // The delegate is bound to the Handler method of a new adapter around the handler
            // contract, so raising the view event reaches that adapter.
            EventHandler<VeeObjectEventArgs> eventHandler = new EventHandler<VeeObjectEventArgs>(new IVeeObjectEventHandlerContractToViewAddInAdapter(handler).Handler);
            this.m_view.VeeObjectAdded += eventHandler;
            this.m_veeObjectAddedHandlers[handler] = eventHandler;
        }

        /// <summary>
        /// A handler that was never added, or was already removed, is ignored. The entry is dropped
        /// before unsubscribing, so the map no longer lists the handler even if the view's remove
        /// accessor throws.
        /// </summary>
        public void VeeObjectAddedEventRemove(IVeeObjectEventHandlerContract handler)
        {
            EventHandler<VeeObjectEventArgs> eventHandler;
            if (!this.m_veeObjectAddedHandlers.TryGetValue(handler, out eventHandler))
                return;
            this.m_veeObjectAddedHandlers.Remove(handler);
            this.m_view.VeeObjectAdded -= eventHandler;
        }

        /// <summary>
        /// Same registration scheme as VeeObjectAdded, using the deletion map and view event.
        /// </summary>
        public void VeeObjectDeletedEventAdd(IVeeObjectEventHandlerContract handler)
        {
            this.VeeObjectDeletedEventRemove(handler);
            EventHandler<VeeObjectEventArgs> eventHandler = new EventHandler<VeeObjectEventArgs>(new IVeeObjectEventHandlerContractToViewAddInAdapter(handler).Handler);
            this.m_view.VeeObjectDeleted += eventHandler;
            this.m_veeObjectDeletedHandlers[handler] = eventHandler;
        }

        public void VeeObjectDeletedEventRemove(IVeeObjectEventHandlerContract handler)
        {
            EventHandler<VeeObjectEventArgs> eventHandler;
            if (!this.m_veeObjectDeletedHandlers.TryGetValue(handler, out eventHandler))
                return;
            this.m_veeObjectDeletedHandlers.Remove(handler);
            this.m_view.VeeObjectDeleted -= eventHandler;
        }

        /// <summary>
        /// Same scheme for context-variable additions, with the variable-event handler adapter in
        /// place of the object-event one.
        /// </summary>
        public void ContextVariableAddedEventAdd(IVariableEventHandlerContract handler)
        {
            this.ContextVariableAddedEventRemove(handler);
            EventHandler<VariableEventArgs> eventHandler = new EventHandler<VariableEventArgs>(new IVariableEventHandlerContractToViewAddInAdapter(handler).Handler);
            this.m_view.ContextVariableAdded += eventHandler;
            this.m_contextVariableAddedHandlers[handler] = eventHandler;
        }

        /// <summary>
        /// An unknown handler returns early; a known one leaves the map first and is then
        /// unsubscribed from the view.
        /// </summary>
        public void ContextVariableAddedEventRemove(IVariableEventHandlerContract handler)
        {
            EventHandler<VariableEventArgs> eventHandler;
            if (!this.m_contextVariableAddedHandlers.TryGetValue(handler, out eventHandler))
                return;
            this.m_contextVariableAddedHandlers.Remove(handler);
            this.m_view.ContextVariableAdded -= eventHandler;
        }

        /// <summary>
        /// Same scheme for context-variable deletions.
        /// </summary>
        public void ContextVariableDeletedEventAdd(IVariableEventHandlerContract handler)
        {
            this.ContextVariableDeletedEventRemove(handler);
            EventHandler<VariableEventArgs> eventHandler = new EventHandler<VariableEventArgs>(new IVariableEventHandlerContractToViewAddInAdapter(handler).Handler);
            this.m_view.ContextVariableDeleted += eventHandler;
            this.m_contextVariableDeletedHandlers[handler] = eventHandler;
        }

        public void ContextVariableDeletedEventRemove(IVariableEventHandlerContract handler)
        {
            EventHandler<VariableEventArgs> eventHandler;
            if (!this.m_contextVariableDeletedHandlers.TryGetValue(handler, out eventHandler))
                return;
            this.m_contextVariableDeletedHandlers.Remove(handler);
            this.m_view.ContextVariableDeleted -= eventHandler;
        }

        /// <summary>
        /// Same scheme for title changes, using the object-event handler adapter.
        /// </summary>
        public void VeeObjectTitleChangedEventAdd(IVeeObjectEventHandlerContract handler)
        {
            this.VeeObjectTitleChangedEventRemove(handler);
            EventHandler<VeeObjectEventArgs> eventHandler = new EventHandler<VeeObjectEventArgs>(new IVeeObjectEventHandlerContractToViewAddInAdapter(handler).Handler);
            this.m_view.VeeObjectTitleChanged += eventHandler;
            this.m_veeObjectTitleChangedHandlers[handler] = eventHandler;
        }

        /// <summary>
        /// A repeated removal finds no entry and does nothing.
        /// </summary>
        public void VeeObjectTitleChangedEventRemove(IVeeObjectEventHandlerContract handler)
        {
            EventHandler<VeeObjectEventArgs> eventHandler;
            if (!this.m_veeObjectTitleChangedHandlers.TryGetValue(handler, out eventHandler))
                return;
            this.m_veeObjectTitleChangedHandlers.Remove(handler);
            this.m_view.VeeObjectTitleChanged -= eventHandler;
        }

        /// <summary>
        /// Returns the wrapped view, so a contract-to-view conversion can unwrap this adapter
        /// instead of stacking a second wrapper on it.
        /// </summary>
        internal IMainUserObject GetSourceView()
        {
            return this.m_view;
        }
    }
}
