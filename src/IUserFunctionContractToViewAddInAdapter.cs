/*
 * Presents an IUserFunctionContract to add-in code as an IUserFunction. Properties forward to the
 * contract, and complex values pass through the matching contract-to-view adapters. Each of the
 * five events has one handler object that is registered with the contract only while at least one
 * local subscriber exists. When the contract raises an event, that handler reflectively invokes
 * the matching protected Fire method, which passes the event to the local subscribers with this
 * adapter as sender. GetSourceContract lets IUserFunctionAddInAdapter unwrap this adapter back to
 * its contract.
 */
using System;
using System.Collections.Generic;
using System.AddIn.Pipeline;
using System.Collections;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;
using System.Reflection;


namespace Agilent.Vee.AddInSideAdapter
{
	public class IUserFunctionContractToViewAddInAdapter : IUserFunction
	{
		/// <summary>
		/// The wrapped contract. Every property, event registration and MakeVisible call goes to
		/// it.
		/// </summary>
		private IUserFunctionContract m_contract;
		/// <summary>
		/// The ContractHandle holds a lifetime token on the contract, so the contract stays alive
		/// for as long as this adapter does.
		/// </summary>
		private ContractHandle m_handle;

		// Event handlers for each event
		#region EventHandlerDecls
		private IVeeObjectEventHandlerViewToContractAddInAdapter m_veeObjectAddedHandler;
		private IVeeObjectEventHandlerViewToContractAddInAdapter m_veeObjectDeletedHandler;
		private IVariableEventHandlerViewToContractAddInAdapter m_contextVariableAddedHandler;
		private IVariableEventHandlerViewToContractAddInAdapter m_contextVariableDeletedHandler;
		private IVeeObjectEventHandlerViewToContractAddInAdapter m_veeObjectTitleChangedHandler;
		#endregion

		#region FireMethodInfos
		/// <summary>
		/// These are looked up by name as non-public instance methods. If a Fire method is renamed
		/// or made public, GetMethod returns null and the event can no longer reach local
		/// subscribers.
		/// </summary>
		private static MethodInfo s_veeObjectAddedEventAddFire;
		private static MethodInfo s_veeObjectDeletedEventAddFire;
		private static MethodInfo s_contextVariableAddedEventAddFire;
		private static MethodInfo s_contextVariableDeletedEventAddFire;
		private static MethodInfo s_veeObjectTitleChangedEventAddFire;
		#endregion

		static IUserFunctionContractToViewAddInAdapter()
		{
			s_veeObjectAddedEventAddFire = typeof(IUserFunctionContractToViewAddInAdapter).GetMethod("FireVeeObjectAdded", BindingFlags.Instance | BindingFlags.NonPublic);
			s_veeObjectDeletedEventAddFire = typeof(IUserFunctionContractToViewAddInAdapter).GetMethod("FireVeeObjectDeleted", BindingFlags.Instance | BindingFlags.NonPublic);
			s_contextVariableAddedEventAddFire = typeof(IUserFunctionContractToViewAddInAdapter).GetMethod("FireContextVariableAdded", BindingFlags.Instance | BindingFlags.NonPublic);
			s_contextVariableDeletedEventAddFire = typeof(IUserFunctionContractToViewAddInAdapter).GetMethod("FireContextVariableDeleted", BindingFlags.Instance | BindingFlags.NonPublic);
			s_veeObjectTitleChangedEventAddFire = typeof(IUserFunctionContractToViewAddInAdapter).GetMethod("FireVeeObjectTitleChanged", BindingFlags.Instance | BindingFlags.NonPublic);
		}

		/// <summary>
		/// Handlers are built here but not yet registered. Registration with the contract waits for
		/// the first local subscriber.
		/// </summary>
		public IUserFunctionContractToViewAddInAdapter(IUserFunctionContract contract)
		{
			m_contract = contract;
			m_handle = new ContractHandle(m_contract);

			#region AddEventHandlers
			// Each handler pairs this instance with one Fire method, so a callback from the
			// contract ends in that method.
			m_veeObjectAddedHandler = new IVeeObjectEventHandlerViewToContractAddInAdapter(this, s_veeObjectAddedEventAddFire);
			m_veeObjectDeletedHandler = new IVeeObjectEventHandlerViewToContractAddInAdapter(this, s_veeObjectDeletedEventAddFire);
			m_contextVariableAddedHandler = new IVariableEventHandlerViewToContractAddInAdapter(this, s_contextVariableAddedEventAddFire);
			m_contextVariableDeletedHandler = new IVariableEventHandlerViewToContractAddInAdapter(this, s_contextVariableDeletedEventAddFire);
			m_veeObjectTitleChangedHandler = new IVeeObjectEventHandlerViewToContractAddInAdapter(this, s_veeObjectTitleChangedEventAddFire);
			#endregion
		}

		#region Properties
		public bool IsPrivate { get { return m_contract.IsPrivate; } }
		public bool IsImported { get { return m_contract.IsImported; } }
		public ILibrary Library { get { return ILibraryAddInAdapter.ContractToViewAdapter(m_contract.Library); } }
		public bool IsUserFunction { get { return m_contract.IsUserFunction; } }
		public bool IsCompiledFunction { get { return m_contract.IsCompiledFunction; } }
		public bool IsRemoteFunction { get { return m_contract.IsRemoteFunction; } }
		public string Name { get { return m_contract.Name; } }
		public string CallingName { get { return m_contract.CallingName; } }
		public string CallingNameWithInputParameters { get { return m_contract.CallingNameWithInputParameters; } }
		public IContextWindow ContextWindow { get { return IContextWindowAddInAdapter.ContractToViewAdapter(m_contract.ContextWindow); } }
		public bool IsSecured { get { return m_contract.IsSecured; } }
		/// <summary>
		/// Each read builds a new list adapter over the contract's list. The two functions convert
		/// elements from contract to view and from view to contract.
		/// </summary>
		public IList<IVeeObject> VeeObjects { get { return CollectionAdapters.ToIList<IVeeObjectContract, IVeeObject>(m_contract.VeeObjects, IVeeObjectAddInAdapter.ContractToViewAdapter, IVeeObjectAddInAdapter.ViewToContractAdapter); } }
		public IList<IContextVariable> ContextVariables { get { return CollectionAdapters.ToIList<IContextVariableContract, IContextVariable>(m_contract.ContextVariables, IContextVariableAddInAdapter.ContractToViewAdapter, IContextVariableAddInAdapter.ViewToContractAdapter); } }
		public IConnections Connections { get { return IConnectionsAddInAdapter.ContractToViewAdapter(m_contract.Connections); } }
		public string Id { get { return m_contract.Id; } }
		public ICodeModel CodeModel { get { return ICodeModelAddInAdapter.ContractToViewAdapter(m_contract.CodeModel); } }
		public string Title { get { return m_contract.Title; } }
		public string FullName { get { return m_contract.FullName; } }
		public string DeviceName { get { return m_contract.DeviceName; } }
		public IContext Context { get { return IContextAddInAdapter.ContractToViewAdapter(m_contract.Context); } }
		public string Description { get { return m_contract.Description; } }
		#endregion

		#region Events
		#region EventRegistrations
		/// <summary>
		/// Holds the local subscribers. Null means there are none.
		/// </summary>
		private event EventHandler<VeeObjectEventArgs>     m_veeObjectAdded;

		public event EventHandler<VeeObjectEventArgs> VeeObjectAdded
		{
			add
			{
				// The check comes before the += so the contract sees at most one registration,
				// however many subscribers there are. For example, two subscribers cause one
				// VeeObjectAddedEventAdd call, and removing both causes one
				// VeeObjectAddedEventRemove call, after the second removal.
				if(m_veeObjectAdded == null)
					m_contract.VeeObjectAddedEventAdd(m_veeObjectAddedHandler);
				m_veeObjectAdded += value;
			}
			remove
			{
				m_veeObjectAdded -= value;
				// The subscriber is removed first, so the contract is unregistered only once the
				// local list has become empty.
				if(m_veeObjectAdded == null)
					m_contract.VeeObjectAddedEventRemove(m_veeObjectAddedHandler);
			}
		}
		/// <summary>
		/// The remaining events follow the same register-on-first, unregister-on-last pattern as
		/// VeeObjectAdded.
		/// </summary>
		private event EventHandler<VeeObjectEventArgs>     m_veeObjectDeleted;

		public event EventHandler<VeeObjectEventArgs> VeeObjectDeleted
		{
			add
			{
				if(m_veeObjectDeleted == null)
					m_contract.VeeObjectDeletedEventAdd(m_veeObjectDeletedHandler);
				m_veeObjectDeleted += value;
			}
			remove
			{
				m_veeObjectDeleted -= value;
				if(m_veeObjectDeleted == null)
					m_contract.VeeObjectDeletedEventRemove(m_veeObjectDeletedHandler);
			}
		}
		private event EventHandler<VariableEventArgs>     m_contextVariableAdded;

		public event EventHandler<VariableEventArgs> ContextVariableAdded
		{
			add
			{
				if(m_contextVariableAdded == null)
					m_contract.ContextVariableAddedEventAdd(m_contextVariableAddedHandler);
				m_contextVariableAdded += value;
			}
			remove
			{
				m_contextVariableAdded -= value;
				if(m_contextVariableAdded == null)
					m_contract.ContextVariableAddedEventRemove(m_contextVariableAddedHandler);
			}
		}
		private event EventHandler<VariableEventArgs>     m_contextVariableDeleted;

		public event EventHandler<VariableEventArgs> ContextVariableDeleted
		{
			add
			{
				if(m_contextVariableDeleted == null)
					m_contract.ContextVariableDeletedEventAdd(m_contextVariableDeletedHandler);
				m_contextVariableDeleted += value;
			}
			remove
			{
				m_contextVariableDeleted -= value;
				if(m_contextVariableDeleted == null)
					m_contract.ContextVariableDeletedEventRemove(m_contextVariableDeletedHandler);
			}
		}
		private event EventHandler<VeeObjectEventArgs>     m_veeObjectTitleChanged;

		public event EventHandler<VeeObjectEventArgs> VeeObjectTitleChanged
		{
			add
			{
				if(m_veeObjectTitleChanged == null)
					m_contract.VeeObjectTitleChangedEventAdd(m_veeObjectTitleChangedHandler);
				m_veeObjectTitleChanged += value;
			}
			remove
			{
				m_veeObjectTitleChanged -= value;
				if(m_veeObjectTitleChanged == null)
					m_contract.VeeObjectTitleChangedEventRemove(m_veeObjectTitleChangedHandler);
			}
		}
		#endregion

		#region FireEventMethods
		/// <summary>
		/// The handler adapters call these Fire methods through the cached MethodInfo fields. When
		/// no subscriber is attached, the null check makes the call a no-op.
		/// </summary>
		protected void FireVeeObjectAdded(VeeObjectEventArgs args)
		{
			if(m_veeObjectAdded != null)
				m_veeObjectAdded(this, args);
		}
		protected void FireVeeObjectDeleted(VeeObjectEventArgs args)
		{
			if(m_veeObjectDeleted != null)
				m_veeObjectDeleted(this, args);
		}
		protected void FireContextVariableAdded(VariableEventArgs args)
		{
			if(m_contextVariableAdded != null)
				m_contextVariableAdded(this, args);
		}
		protected void FireContextVariableDeleted(VariableEventArgs args)
		{
			if(m_contextVariableDeleted != null)
				m_contextVariableDeleted(this, args);
		}
		protected void FireVeeObjectTitleChanged(VeeObjectEventArgs args)
		{
			if(m_veeObjectTitleChanged != null)
				m_veeObjectTitleChanged(this, args);
		}
		#endregion
		#endregion

		#region VeeObjectInterfaceMethods
		public void MakeVisible()
		{
			m_contract.MakeVisible();
		}
		#endregion

		/// <summary>
		/// IUserFunctionAddInAdapter.ViewToContractAdapter uses this to return the original
		/// contract instead of wrapping this adapter.
		/// </summary>
		internal IUserFunctionContract GetSourceContract()
		{
			return m_contract;
		}
	}
}
