/*
 * Exposes an add-in's ICommandExpanderButton view as a contract that can cross the add-in
 * boundary. Members forward to the view, and CommandLinks is converted to contract form on each
 * read. For each of the three events, the other side registers handler contracts through the Add
 * and Remove methods. Each registration wraps the handler contract in a view delegate, subscribes
 * that delegate to the view's event, and records the pair in a dictionary so the same delegate can
 * be unsubscribed later. ContractBase supplies the general contract behaviour, such as
 * QueryContract and lifetime handling.
 */
namespace Agilent.Vee.AddInSideAdapter
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.AddIn.Pipeline;
    using System.Windows.Forms;

    using Agilent.Vee.Extensibility;
    using Agilent.Vee.Contract;

    public class ICommandExpanderButtonViewToContractAddInAdapter : ContractBase, ICommandExpanderButtonContract
    {
        /// <summary>
        /// The view being adapted. GetSourceView returns it, so it can be handed back unwrapped.
        /// </summary>
        private ICommandExpanderButton m_view;

        public ICommandExpanderButtonViewToContractAddInAdapter(ICommandExpanderButton view)
        {
            m_view = view;

            // The dictionaries must exist before any EventAdd call, because each add first calls
            // the matching Remove, which reads its dictionary.
            m_updatingStateHandlers = new Dictionary<ICancelEventHandlerContract, CancelEventHandler>();
            m_updatedStateHandlers = new Dictionary<IEventHandlerContract, EventHandler>();
            m_propertyChangedHandlers = new Dictionary<IPropertyChangedEventHandlerContract, PropertyChangedEventHandler>();
        }

        public ICommandLinkCollectionContract CommandLinks
        {
            get
            {
                return ICommandLinkCollectionAddInAdapter.ViewToContractAdapter(m_view.CommandLinks);
            }
        }

        public string Category
        {
            get
            {
                return m_view.Category;
            }
        }

        public string Name
        {
            get
            {
                return m_view.Name;
            }
        }

        public string FullName
        {
            get
            {
                return m_view.FullName;
            }
        }

        public string Caption
        {
            get
            {
                return m_view.Caption;
            }
            set
            {
                m_view.Caption = value;
            }
        }

        public string ToolTipText
        {
            get
            {
                return m_view.ToolTipText;
            }
            set
            {
                m_view.ToolTipText = value;
            }
        }

        public bool ToolTipEnabled
        {
            get
            {
                return m_view.ToolTipEnabled;
            }
            set
            {
                m_view.ToolTipEnabled = value;
            }
        }

        public bool Enabled
        {
            get
            {
                return m_view.Enabled;
            }
            set
            {
                m_view.Enabled = value;
            }
        }

        public System.Drawing.Image Image
        {
            get
            {
                return m_view.Image;
            }
            set
            {
                m_view.Image = value;
            }
        }

        public Keys KeyBinding
        {
            get
            {
                return m_view.KeyBinding;
            }
            set
            {
                m_view.KeyBinding = value;
            }
        }

        public void UpdateState()
        {
            m_view.UpdateState();
        }

        #region Event Handling Support

        /// <summary>
        /// Maps each registered handler contract to the delegate subscribed on its behalf. Removal
        /// needs that exact delegate, since a newly built delegate around a new adapter would not
        /// match the subscription.
        /// </summary>
        private Dictionary<ICancelEventHandlerContract, CancelEventHandler> m_updatingStateHandlers;
        public void UpdatingStateEventAdd(ICancelEventHandlerContract handler)
        {
            // Removing first makes a repeated add replace the earlier one rather than stack. If H
            // is added twice, the second add unsubscribes the first delegate, subscribes a new one
            // and overwrites the entry, leaving one subscription.
            UpdatingStateEventRemove(handler);
            CancelEventHandler viewHandler = new CancelEventHandler(new ICancelEventHandlerContractToViewAddInAdapter(handler).Handler);

            m_view.UpdatingState += viewHandler;
            // Indexer assignment stores the entry, or replaces an existing one, for this handler.
            m_updatingStateHandlers[handler] = viewHandler;
        }

        public void UpdatingStateEventRemove(ICancelEventHandlerContract handler)
        {
            CancelEventHandler viewHandler;
            // Unknown handlers are ignored, so removing a handler twice, or removing one that was
            // never added, does nothing.
            if (m_updatingStateHandlers.TryGetValue(handler, out viewHandler))
            {
                m_updatingStateHandlers.Remove(handler);
                m_view.UpdatingState -= viewHandler;
            }
        }

        private Dictionary<IEventHandlerContract, EventHandler> m_updatedStateHandlers;
        /// <summary>
        /// This follows the same replace-on-add pattern as UpdatingStateEventAdd, for the plain
        /// EventHandler event.
        /// </summary>
        public void UpdatedStateEventAdd(IEventHandlerContract handler)
        {
            UpdatedStateEventRemove(handler);
            EventHandler viewHandler = new EventHandler(new IEventHandlerContractToViewAddInAdapter(handler).Handler);

            m_view.UpdatedState += viewHandler;
            m_updatedStateHandlers[handler] = viewHandler;
        }

        public void UpdatedStateEventRemove(IEventHandlerContract handler)
        {
            EventHandler viewHandler;
            if (m_updatedStateHandlers.TryGetValue(handler, out viewHandler))
            {
                m_updatedStateHandlers.Remove(handler);
                m_view.UpdatedState -= viewHandler;
            }
        }

        private Dictionary<IPropertyChangedEventHandlerContract, PropertyChangedEventHandler> m_propertyChangedHandlers;
        /// <summary>
        /// This follows the same replace-on-add pattern, for PropertyChanged; the dictionary below
        /// keeps the delegate for later removal.
        /// </summary>
        public void PropertyChangedEventAdd(IPropertyChangedEventHandlerContract handler)
        {
            PropertyChangedEventRemove(handler);
            PropertyChangedEventHandler viewHandler = new PropertyChangedEventHandler(new IPropertyChangedEventHandlerContractToViewAddInAdapter(handler).Handler);

            m_view.PropertyChanged += viewHandler;
            m_propertyChangedHandlers[handler] = viewHandler;
        }

        public void PropertyChangedEventRemove(IPropertyChangedEventHandlerContract handler)
        {
            PropertyChangedEventHandler viewHandler;
            if (m_propertyChangedHandlers.TryGetValue(handler, out viewHandler))
            {
                m_propertyChangedHandlers.Remove(handler);
                m_view.PropertyChanged -= viewHandler;
            }
        }
        #endregion

        /// <summary>
        /// Lets a converter return the original view instead of wrapping this adapter again.
        /// </summary>
        internal ICommandExpanderButton GetSourceView()
        {
            return m_view;
        }
    }
}
