/*
 * Presents an IContext view from this side as a context contract for the other side of the
 * pipeline, with properties forwarding to the view and converting results through the matching
 * adapters. For each of the five events, a contract handler passed to an EventAdd method is
 * wrapped in a handler adapter whose Handler method is subscribed on the view. One dictionary per
 * event remembers that delegate, so the matching EventRemove can unsubscribe exactly that
 * delegate.
 */
using System.AddIn.Pipeline;

namespace Agilent.Vee.AddInSideAdapter
{
	/// <summary>
	/// ContractBase supplies the contract plumbing the pipeline relies on, such as lifetime tokens
	/// and QueryContract.
	/// </summary>
	public class IContextViewToContractAddInAdapter : System.AddIn.Pipeline.ContractBase, Agilent.Vee.Contract.IContextContract
	{
		private Agilent.Vee.Extensibility.IContext m_view;

		/// <summary>
		/// Keyed by the handler contract given to the add method; the value is the delegate
		/// actually attached to the view, which is the only thing that can detach it again.
		/// </summary>
		private System.Collections.Generic.Dictionary<Agilent.Vee.Contract.IVeeObjectEventHandlerContract, System.EventHandler<Agilent.Vee.Extensibility.VeeObjectEventArgs>> m_veeObjectAddedHandlers;
		private System.Collections.Generic.Dictionary<Agilent.Vee.Contract.IVeeObjectEventHandlerContract, System.EventHandler<Agilent.Vee.Extensibility.VeeObjectEventArgs>> m_veeObjectDeletedHandlers;
		private System.Collections.Generic.Dictionary<Agilent.Vee.Contract.IVariableEventHandlerContract, System.EventHandler<Agilent.Vee.Extensibility.VariableEventArgs>> m_contextVariableAddedHandlers;
		private System.Collections.Generic.Dictionary<Agilent.Vee.Contract.IVariableEventHandlerContract, System.EventHandler<Agilent.Vee.Extensibility.VariableEventArgs>> m_contextVariableDeletedHandlers;
		private System.Collections.Generic.Dictionary<Agilent.Vee.Contract.IVeeObjectEventHandlerContract, System.EventHandler<Agilent.Vee.Extensibility.VeeObjectEventArgs>> m_veeObjectTitleChangedHandlers;

		/// <summary>
		/// Starts with empty handler maps; the view is subscribed only once an EventAdd call
		/// arrives.
		/// </summary>
		public IContextViewToContractAddInAdapter(Agilent.Vee.Extensibility.IContext view)
		{
			m_view = view;

			m_veeObjectAddedHandlers = new System.Collections.Generic.Dictionary<Agilent.Vee.Contract.IVeeObjectEventHandlerContract, System.EventHandler<Agilent.Vee.Extensibility.VeeObjectEventArgs>>();
			m_veeObjectDeletedHandlers = new System.Collections.Generic.Dictionary<Agilent.Vee.Contract.IVeeObjectEventHandlerContract, System.EventHandler<Agilent.Vee.Extensibility.VeeObjectEventArgs>>();
			m_contextVariableAddedHandlers = new System.Collections.Generic.Dictionary<Agilent.Vee.Contract.IVariableEventHandlerContract, System.EventHandler<Agilent.Vee.Extensibility.VariableEventArgs>>();
			m_contextVariableDeletedHandlers = new System.Collections.Generic.Dictionary<Agilent.Vee.Contract.IVariableEventHandlerContract, System.EventHandler<Agilent.Vee.Extensibility.VariableEventArgs>>();
			m_veeObjectTitleChangedHandlers = new System.Collections.Generic.Dictionary<Agilent.Vee.Contract.IVeeObjectEventHandlerContract, System.EventHandler<Agilent.Vee.Extensibility.VeeObjectEventArgs>>();
		}

		#region IContext implementation

		public Agilent.Vee.Contract.IContextWindowContract ContextWindow
		{
			get
			{
				return IContextWindowAddInAdapter.ViewToContractAdapter(m_view.ContextWindow);
			}
		}

		public bool IsSecured
		{
			get
			{
				return m_view.IsSecured;
			}
		}

		public System.AddIn.Contract.IListContract<Agilent.Vee.Contract.IVeeObjectContract> VeeObjects
		{
			get
			{
				// The list contract converts items in both directions, so items sent back through
				// it become views again.
				return System.AddIn.Pipeline.CollectionAdapters.ToIListContract(m_view.VeeObjects, IVeeObjectAddInAdapter.ViewToContractAdapter, IVeeObjectAddInAdapter.ContractToViewAdapter);
			}
		}

		public System.AddIn.Contract.IListContract<Agilent.Vee.Contract.IContextVariableContract> ContextVariables
		{
			get
			{
				return System.AddIn.Pipeline.CollectionAdapters.ToIListContract(m_view.ContextVariables, IContextVariableAddInAdapter.ViewToContractAdapter, IContextVariableAddInAdapter.ContractToViewAdapter);
			}
		}

		public void VeeObjectAddedEventAdd(Agilent.Vee.Contract.IVeeObjectEventHandlerContract handler)
		{
			// Removing first keeps at most one subscription per handler: adding H twice detaches
			// and forgets the first delegate D1, then attaches D2 and stores H to D2, so one later
			// remove detaches everything.
			VeeObjectAddedEventRemove(handler);
			// A fresh handler adapter is built on each add, so its delegate differs from any
			// earlier one, which is why the exact delegate has to be stored.
			System.EventHandler<Agilent.Vee.Extensibility.VeeObjectEventArgs> actionEvent = new System.EventHandler<Agilent.Vee.Extensibility.VeeObjectEventArgs>(new IVeeObjectEventHandlerContractToViewAddInAdapter(handler).Handler);
			m_view.VeeObjectAdded += actionEvent;
			// Stored after subscribing, so the map only names delegates that were actually
			// attached to the view.
			m_veeObjectAddedHandlers[handler] = actionEvent;
		}

		public void VeeObjectAddedEventRemove(Agilent.Vee.Contract.IVeeObjectEventHandlerContract handler)
		{
			System.EventHandler<Agilent.Vee.Extensibility.VeeObjectEventArgs> actionEvent = null;
			// A handler that was never added, or was already removed, is ignored.
			if (m_veeObjectAddedHandlers.TryGetValue(handler, out actionEvent))
			{
				m_veeObjectAddedHandlers.Remove(handler);
				m_view.VeeObjectAdded -= actionEvent;
			}
		}

		/// <summary>
		/// Uses the same remove-then-add scheme as VeeObjectAddedEventAdd, for the deleted event.
		/// </summary>
		public void VeeObjectDeletedEventAdd(Agilent.Vee.Contract.IVeeObjectEventHandlerContract handler)
		{
			VeeObjectDeletedEventRemove(handler);
			System.EventHandler<Agilent.Vee.Extensibility.VeeObjectEventArgs> actionEvent = new System.EventHandler<Agilent.Vee.Extensibility.VeeObjectEventArgs>(new IVeeObjectEventHandlerContractToViewAddInAdapter(handler).Handler);
			m_view.VeeObjectDeleted += actionEvent;
			m_veeObjectDeletedHandlers[handler] = actionEvent;
		}

		public void VeeObjectDeletedEventRemove(Agilent.Vee.Contract.IVeeObjectEventHandlerContract handler)
		{
			System.EventHandler<Agilent.Vee.Extensibility.VeeObjectEventArgs> actionEvent = null;
			if (m_veeObjectDeletedHandlers.TryGetValue(handler, out actionEvent))
			{
				m_veeObjectDeletedHandlers.Remove(handler);
				m_view.VeeObjectDeleted -= actionEvent;
			}
		}

		/// <summary>
		/// Variable events use the same scheme, with a variable handler adapter and
		/// VariableEventArgs.
		/// </summary>
		public void ContextVariableAddedEventAdd(Agilent.Vee.Contract.IVariableEventHandlerContract handler)
		{
			ContextVariableAddedEventRemove(handler);
			System.EventHandler<Agilent.Vee.Extensibility.VariableEventArgs> actionEvent = new System.EventHandler<Agilent.Vee.Extensibility.VariableEventArgs>(new IVariableEventHandlerContractToViewAddInAdapter(handler).Handler);
			m_view.ContextVariableAdded += actionEvent;
			m_contextVariableAddedHandlers[handler] = actionEvent;
		}

		public void ContextVariableAddedEventRemove(Agilent.Vee.Contract.IVariableEventHandlerContract handler)
		{
			System.EventHandler<Agilent.Vee.Extensibility.VariableEventArgs> actionEvent = null;
			if (m_contextVariableAddedHandlers.TryGetValue(handler, out actionEvent))
			{
				m_contextVariableAddedHandlers.Remove(handler);
				m_view.ContextVariableAdded -= actionEvent;
			}
		}

		/// <summary>
		/// Deleted-variable handlers are tracked in their own map, separate from added-variable
		/// handlers, so one handler contract can be registered for both events.
		/// </summary>
		public void ContextVariableDeletedEventAdd(Agilent.Vee.Contract.IVariableEventHandlerContract handler)
		{
			ContextVariableDeletedEventRemove(handler);
			System.EventHandler<Agilent.Vee.Extensibility.VariableEventArgs> actionEvent = new System.EventHandler<Agilent.Vee.Extensibility.VariableEventArgs>(new IVariableEventHandlerContractToViewAddInAdapter(handler).Handler);
			m_view.ContextVariableDeleted += actionEvent;
			m_contextVariableDeletedHandlers[handler] = actionEvent;
		}

		public void ContextVariableDeletedEventRemove(Agilent.Vee.Contract.IVariableEventHandlerContract handler)
		{
			System.EventHandler<Agilent.Vee.Extensibility.VariableEventArgs> actionEvent = null;
			if (m_contextVariableDeletedHandlers.TryGetValue(handler, out actionEvent))
			{
				m_contextVariableDeletedHandlers.Remove(handler);
				m_view.ContextVariableDeleted -= actionEvent;
			}
		}

		public Agilent.Vee.Contract.IConnectionsContract Connections
		{
			get
			{
				return IConnectionsAddInAdapter.ViewToContractAdapter(m_view.Connections);
			}
		}

		#endregion


		#region IVeeObject implementation

		/// <summary>
		/// Id and the other IVeeObject members forward straight to the view.
		/// </summary>
		public string Id
		{
			get
			{
				return m_view.Id;
			}
		}

		public Agilent.Vee.Contract.ICodeModelContract CodeModel
		{
			get
			{
				return ICodeModelAddInAdapter.ViewToContractAdapter(m_view.CodeModel);
			}
		}

		public string Title
		{
			get
			{
				return m_view.Title;
			}
		}

		public string FullName
		{
			get
			{
				return m_view.FullName;
			}
		}

		public string DeviceName
		{
			get
			{
				return m_view.DeviceName;
			}
		}

		public Agilent.Vee.Contract.IContextContract Context
		{
			get
			{
				// Routed through IContextAddInAdapter, so a parent that is a user function or user
				// object becomes that specialized contract, and a view that wraps a contract
				// returns the original contract.
				return IContextAddInAdapter.ViewToContractAdapter(m_view.Context);
			}
		}

		/// <summary>
		/// Title changes belong to the IVeeObject part of the contract but reuse the same
		/// dictionary-backed add and remove pattern.
		/// </summary>
		public void VeeObjectTitleChangedEventAdd(Agilent.Vee.Contract.IVeeObjectEventHandlerContract handler)
		{
			VeeObjectTitleChangedEventRemove(handler);
			System.EventHandler<Agilent.Vee.Extensibility.VeeObjectEventArgs> actionEvent = new System.EventHandler<Agilent.Vee.Extensibility.VeeObjectEventArgs>(new IVeeObjectEventHandlerContractToViewAddInAdapter(handler).Handler);
			m_view.VeeObjectTitleChanged += actionEvent;
			m_veeObjectTitleChangedHandlers[handler] = actionEvent;
		}

		/// <summary>
		/// Unlike the view-side accessors, there is no subscriber count here; each handler contract
		/// maps to its own view subscription.
		/// </summary>
		public void VeeObjectTitleChangedEventRemove(Agilent.Vee.Contract.IVeeObjectEventHandlerContract handler)
		{
			System.EventHandler<Agilent.Vee.Extensibility.VeeObjectEventArgs> actionEvent = null;
			if (m_veeObjectTitleChangedHandlers.TryGetValue(handler, out actionEvent))
			{
				m_veeObjectTitleChangedHandlers.Remove(handler);
				m_view.VeeObjectTitleChanged -= actionEvent;
			}
		}

		public string Description
		{
			get
			{
				return m_view.Description;
			}
		}

		public void MakeVisible()
		{
			m_view.MakeVisible();
		}
		#endregion


		#region Private and Protected members

		// used when converting back to the source view
		internal Agilent.Vee.Extensibility.IContext GetSourceView()
		{
			// IContextAddInAdapter.ContractToViewAdapter calls this for a local object of exactly
			// this type, so the original view is returned instead of this adapter being wrapped
			// again.
			return m_view;
		}
		#endregion
	}
}
