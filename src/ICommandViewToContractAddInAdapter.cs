/*
 * Exposes an add-in-side ICommand as an ICommandContract. Properties and UpdateState forward to
 * the view, and event subscriptions from the other side arrive as handler contracts. Three events
 * are handled this way: UpdatingState, UpdatedState and PropertyChanged. Each Add method wraps the
 * handler contract in a contract-to-view handler adapter and attaches that adapter's Handler
 * delegate to the view's event. It records the pair in a dictionary keyed by the handler contract,
 * so the matching Remove method can find and detach exactly that delegate.
 */
using System;
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Agilent.Vee.Extensibility;
using Agilent.Vee.Contract;
using Keys = System.Windows.Forms.Keys;

namespace Agilent.Vee.AddInSideAdapter
{
    /// <summary>
    /// Allows a Command implementation to expose a ICommandContract contract.
    /// </summary>
    public class ICommandViewToContractAddInAdapter : ContractBase, ICommandContract
    {
        /// <summary>
        /// Constructs an ICommandViewToContractAddInAdapter.
        /// </summary>
        /// <param name="view">The Command implementation to expose externally as a contract.</param>
        public ICommandViewToContractAddInAdapter(ICommand view)
        {
            m_view = view;
            // The dictionaries are created up front because each Add method calls Remove first,
            // which reads them.
            m_updatingStateHandlers = new Dictionary<ICancelEventHandlerContract, CancelEventHandler>();
            m_updatedStateHandlers = new Dictionary<IEventHandlerContract, EventHandler>();
            m_propertyChangedHandlers = new Dictionary<IPropertyChangedEventHandlerContract, PropertyChangedEventHandler>();
        } 

        #region ICommandContract Members

        /// <inheritdoc />
        public string Category 
		{ 
			get 
			{
                return m_view.Category; 
			}
		}

        /// <inheritdoc />
        public string Name
        {
            get
            {
                return m_view.Name; 
            }
        }

        /// <inheritdoc />
        public string FullName
        {
            get
            {
                return m_view.FullName; 
            }
        }
        
        /// <inheritdoc />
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

        /// <inheritdoc />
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

        /// <inheritdoc />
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

        /// <inheritdoc />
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

        /// <inheritdoc />
        public Image Image 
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

        /// <inheritdoc />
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

        /// <inheritdoc />
        public void UpdateState()
        {
            m_view.UpdateState(); 
        }

        /// <inheritdoc />
        public void UpdatingStateEventAdd(ICancelEventHandlerContract handler)
        {
            // Removing first keeps one view subscription per handler. Adding the same handler
            // twice detaches the earlier delegate and replaces its dictionary entry, leaving a
            // single subscription.
            UpdatingStateEventRemove(handler);
            System.ComponentModel.CancelEventHandler viewHandler = new ICancelEventHandlerContractToViewAddInAdapter(handler).Handler;
            m_view.UpdatingState += viewHandler;
            // The exact delegate attached above is stored. A Handler taken from a fresh adapter
            // would have a different target, and unsubscribing with it would detach nothing.
            m_updatingStateHandlers[handler] = viewHandler; 
        }

        /// <inheritdoc />
        public void UpdatingStateEventRemove(ICancelEventHandlerContract handler)
        {
            System.ComponentModel.CancelEventHandler viewHandler;
            // An unknown handler is ignored: nothing is detached and no exception is raised.
            if (m_updatingStateHandlers.TryGetValue(handler, out viewHandler))
            {
                m_updatingStateHandlers.Remove(handler);
                m_view.UpdatingState -= viewHandler; 
            }
        }

        /// <inheritdoc />
        public void UpdatedStateEventAdd(IEventHandlerContract handler)
        {
            // Same remove-then-add sequence as UpdatingStateEventAdd, for the UpdatedState event.
            UpdatedStateEventRemove(handler);
            System.EventHandler viewHandler = new IEventHandlerContractToViewAddInAdapter(handler).Handler;
            m_view.UpdatedState += viewHandler;
            m_updatedStateHandlers[handler] = viewHandler; 
        }

        /// <inheritdoc />
        public void UpdatedStateEventRemove(IEventHandlerContract handler)
        {
            System.EventHandler viewHandler;
            if (m_updatedStateHandlers.TryGetValue(handler, out viewHandler))
            {
                m_updatedStateHandlers.Remove(handler);
                m_view.UpdatedState -= viewHandler; 
            }
        }

        /// <inheritdoc />
        public void PropertyChangedEventAdd(IPropertyChangedEventHandlerContract handler)
        {
            // Same remove-then-add sequence, so a repeated add leaves exactly one PropertyChanged
            // subscription for this handler.
            PropertyChangedEventRemove(handler);
            System.ComponentModel.PropertyChangedEventHandler viewHandler = new IPropertyChangedEventHandlerContractToViewAddInAdapter(handler).Handler;
            m_view.PropertyChanged += viewHandler;
            m_propertyChangedHandlers[handler] = viewHandler; 
        }

        /// <inheritdoc />
        public void PropertyChangedEventRemove(IPropertyChangedEventHandlerContract handler)
        {
            System.ComponentModel.PropertyChangedEventHandler viewHandler;
            // As with the other remove methods, a handler that was never added is silently
            // ignored.
            if (m_propertyChangedHandlers.TryGetValue(handler, out viewHandler))
            {
                m_propertyChangedHandlers.Remove(handler);
                m_view.PropertyChanged -= viewHandler; 
            }
        }

        #endregion

        #region Internal members

        /// <summary>
        /// Returns the wrapped command, so code holding this contract in its own app domain can use
        /// the original view instead of wrapping it again.
        /// </summary>
        internal ICommand GetSourceView() {
            return m_view; 
        }

        #endregion

        #region Private members

        private ICommand m_view;
        /// <summary>
        /// Keys are compared using the handler contracts' own equality. A remove call matches only
        /// if the caller passes a handler equal to the one it added.
        /// </summary>
        private Dictionary<ICancelEventHandlerContract, System.ComponentModel.CancelEventHandler> m_updatingStateHandlers;
        private Dictionary<IEventHandlerContract, System.EventHandler> m_updatedStateHandlers;
        private Dictionary<IPropertyChangedEventHandlerContract, System.ComponentModel.PropertyChangedEventHandler> m_propertyChangedHandlers;

        #endregion
    }
}
