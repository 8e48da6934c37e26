/*
 * Presents an IUserFunction view to the contract side as an IUserFunctionContract. Properties
 * forward to the view, and complex values pass through view-to-contract adapters. For each of the
 * five events, a handler contract passed to the EventAdd method is wrapped in a contract-to-view
 * adapter whose Handler delegate is attached to the view's event. A per-event dictionary keeps
 * that delegate so the EventRemove method can detach it later. GetSourceView lets
 * IUserFunctionAddInAdapter unwrap this adapter back to the view.
 */
using System;
using System.Collections.Generic;
using System.AddIn.Pipeline;
using System.AddIn.Contract;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
	public class IUserFunctionViewToContractAddInAdapter : ContractBase, IUserFunctionContract
	{
		/// <summary>
		/// The wrapped view. All members forward to it.
		/// </summary>
		private IUserFunction m_view;

		// Event handlers for each event
		#region EventHandlerDecls
		private Dictionary<IVeeObjectEventHandlerContract, EventHandler<VeeObjectEventArgs>> m_veeObjectAddedHandlers;
		private Dictionary<IVeeObjectEventHandlerContract, EventHandler<VeeObjectEventArgs>> m_veeObjectDeletedHandlers;
		private Dictionary<IVariableEventHandlerContract, EventHandler<VariableEventArgs>> m_contextVariableAddedHandlers;
		private Dictionary<IVariableEventHandlerContract, EventHandler<VariableEventArgs>> m_contextVariableDeletedHandlers;
		private Dictionary<IVeeObjectEventHandlerContract, EventHandler<VeeObjectEventArgs>> m_veeObjectTitleChangedHandlers;
		#endregion

		public IUserFunctionViewToContractAddInAdapter(IUserFunction view)
		{
			m_view = view;

			#region CreateDictionaries
			m_veeObjectAddedHandlers = new Dictionary<IVeeObjectEventHandlerContract, EventHandler<VeeObjectEventArgs>>();
			m_veeObjectDeletedHandlers = new Dictionary<IVeeObjectEventHandlerContract, EventHandler<VeeObjectEventArgs>>();
			m_contextVariableAddedHandlers = new Dictionary<IVariableEventHandlerContract, EventHandler<VariableEventArgs>>();
			m_contextVariableDeletedHandlers = new Dictionary<IVariableEventHandlerContract, EventHandler<VariableEventArgs>>();
			m_veeObjectTitleChangedHandlers = new Dictionary<IVeeObjectEventHandlerContract, EventHandler<VeeObjectEventArgs>>();
			#endregion
		}

		#region Properties
		public bool IsPrivate { get { return m_view.IsPrivate; } }
		public bool IsImported { get { return m_view.IsImported; } }
		public  ILibraryContract Library { get { return ILibraryAddInAdapter.ViewToContractAdapter(m_view.Library); } }
		public bool IsUserFunction { get { return m_view.IsUserFunction; } }
		public bool IsCompiledFunction { get { return m_view.IsCompiledFunction; } }
		public bool IsRemoteFunction { get { return m_view.IsRemoteFunction; } }
		public string Name { get { return m_view.Name; } }
		public string CallingName { get { return m_view.CallingName; } }
		public string CallingNameWithInputParameters { get { return m_view.CallingNameWithInputParameters; } }
		public  IContextWindowContract ContextWindow { get { return IContextWindowAddInAdapter.ViewToContractAdapter(m_view.ContextWindow); } }
		public bool IsSecured { get { return m_view.IsSecured; } }
		/// <summary>
		/// Each read builds a new contract-side list over the view's list, converting elements
		/// through the two adapter functions.
		/// </summary>
		public IListContract<IVeeObjectContract> VeeObjects { get { return CollectionAdapters.ToIListContract<IVeeObject, IVeeObjectContract>(m_view.VeeObjects, IVeeObjectAddInAdapter.ViewToContractAdapter, IVeeObjectAddInAdapter.ContractToViewAdapter); } }
		public IListContract<IContextVariableContract> ContextVariables { get { return CollectionAdapters.ToIListContract<IContextVariable, IContextVariableContract>(m_view.ContextVariables, IContextVariableAddInAdapter.ViewToContractAdapter, IContextVariableAddInAdapter.ContractToViewAdapter); } }
		public  IConnectionsContract Connections { get { return IConnectionsAddInAdapter.ViewToContractAdapter(m_view.Connections); } }
		public string Id { get { return m_view.Id; } }
		public  ICodeModelContract CodeModel { get { return ICodeModelAddInAdapter.ViewToContractAdapter(m_view.CodeModel); } }
		public string Title { get { return m_view.Title; } }
		public string FullName { get { return m_view.FullName; } }
		public string DeviceName { get { return m_view.DeviceName; } }
		public  IContextContract Context { get { return IContextAddInAdapter.ViewToContractAdapter(m_view.Context); } }
		public string Description { get { return m_view.Description; } }
		#endregion
		
		#region VeeObjectInterface
		public void MakeVisible()
		{
			m_view.MakeVisible();
		}
		#endregion

		#region TypeMappedVirtualMethods
		#endregion

		#region Events
		#region EventRegistration
		/// <summary>
		/// Removing first makes repeated registration idempotent. For example, calling Add(h) twice
		/// leaves the dictionary as {h: d1} after the first call; the second call detaches d1,
		/// attaches d2 and stores {h: d2}. Each raised event then reaches h once.
		/// </summary>
		public void VeeObjectAddedEventAdd(IVeeObjectEventHandlerContract handler)
		{
			VeeObjectAddedEventRemove(handler);
			// The new adapter holds a ContractHandle on the handler contract, which keeps it alive
			// while it is subscribed.
			EventHandler<VeeObjectEventArgs> eventHandler = new IVeeObjectEventHandlerContractToViewAddInAdapter(handler).Handler;
			m_view.VeeObjectAdded += eventHandler;
			m_veeObjectAddedHandlers[handler] = eventHandler;
		}
		/// <summary>
		/// Removing a handler that was never added does nothing. A null handler makes TryGetValue
		/// throw ArgumentNullException.
		/// </summary>
		public void VeeObjectAddedEventRemove(IVeeObjectEventHandlerContract handler)
		{
			EventHandler<VeeObjectEventArgs> eventHandler;
			if(m_veeObjectAddedHandlers.TryGetValue(handler, out eventHandler))
			{
				// The dictionary entry and the view subscription are removed together, so the two
				// stay in step.
				m_veeObjectAddedHandlers.Remove(handler);
				m_view.VeeObjectAdded -= eventHandler;
			}
		}
		/// <summary>
		/// The other four events repeat the same remove-then-add and lookup-then-detach logic as
		/// VeeObjectAdded, each with its own dictionary.
		/// </summary>
		public void VeeObjectDeletedEventAdd(IVeeObjectEventHandlerContract handler)
		{
			VeeObjectDeletedEventRemove(handler);
			EventHandler<VeeObjectEventArgs> eventHandler = new IVeeObjectEventHandlerContractToViewAddInAdapter(handler).Handler;
			m_view.VeeObjectDeleted += eventHandler;
			m_veeObjectDeletedHandlers[handler] = eventHandler;
		}
		public void VeeObjectDeletedEventRemove(IVeeObjectEventHandlerContract handler)
		{
			EventHandler<VeeObjectEventArgs> eventHandler;
			if(m_veeObjectDeletedHandlers.TryGetValue(handler, out eventHandler))
			{
				m_veeObjectDeletedHandlers.Remove(handler);
				m_view.VeeObjectDeleted -= eventHandler;
			}
		}
		public void ContextVariableAddedEventAdd(IVariableEventHandlerContract handler)
		{
			ContextVariableAddedEventRemove(handler);
			EventHandler<VariableEventArgs> eventHandler = new IVariableEventHandlerContractToViewAddInAdapter(handler).Handler;
			m_view.ContextVariableAdded += eventHandler;
			m_contextVariableAddedHandlers[handler] = eventHandler;
		}
		public void ContextVariableAddedEventRemove(IVariableEventHandlerContract handler)
		{
			EventHandler<VariableEventArgs> eventHandler;
			if(m_contextVariableAddedHandlers.TryGetValue(handler, out eventHandler))
			{
				m_contextVariableAddedHandlers.Remove(handler);
				m_view.ContextVariableAdded -= eventHandler;
			}
		}
		public void ContextVariableDeletedEventAdd(IVariableEventHandlerContract handler)
		{
			ContextVariableDeletedEventRemove(handler);
			EventHandler<VariableEventArgs> eventHandler = new IVariableEventHandlerContractToViewAddInAdapter(handler).Handler;
			m_view.ContextVariableDeleted += eventHandler;
			m_contextVariableDeletedHandlers[handler] = eventHandler;
		}
		public void ContextVariableDeletedEventRemove(IVariableEventHandlerContract handler)
		{
			EventHandler<VariableEventArgs> eventHandler;
			if(m_contextVariableDeletedHandlers.TryGetValue(handler, out eventHandler))
			{
				m_contextVariableDeletedHandlers.Remove(handler);
				m_view.ContextVariableDeleted -= eventHandler;
			}
		}
		public void VeeObjectTitleChangedEventAdd(IVeeObjectEventHandlerContract handler)
		{
			VeeObjectTitleChangedEventRemove(handler);
			EventHandler<VeeObjectEventArgs> eventHandler = new IVeeObjectEventHandlerContractToViewAddInAdapter(handler).Handler;
			m_view.VeeObjectTitleChanged += eventHandler;
			m_veeObjectTitleChangedHandlers[handler] = eventHandler;
		}
		public void VeeObjectTitleChangedEventRemove(IVeeObjectEventHandlerContract handler)
		{
			EventHandler<VeeObjectEventArgs> eventHandler;
			if(m_veeObjectTitleChangedHandlers.TryGetValue(handler, out eventHandler))
			{
				m_veeObjectTitleChangedHandlers.Remove(handler);
				m_view.VeeObjectTitleChanged -= eventHandler;
			}
		}
		#endregion
		#endregion

		/// <summary>
		/// IUserFunctionAddInAdapter.ContractToViewAdapter uses this to return the original view
		/// instead of wrapping this adapter.
		/// </summary>
		internal IUserFunction GetSourceView()
		{
			return m_view;
		}
	}
}
