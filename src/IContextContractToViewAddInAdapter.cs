/*
 * Presents a context contract from the other side of the pipeline as an IContext view, with
 * properties forwarding to the contract and converting returned objects through the matching
 * adapters. Each of the five events is bridged lazily: the first local subscriber registers one
 * handler adapter with the contract, and the last unsubscribe removes it. Each handler adapter is
 * built around a protected Fire method of this class, which the static constructor finds once by
 * reflection and which raises the local event.
 */
using System.AddIn.Pipeline;
using System.Reflection;

namespace Agilent.Vee.AddInSideAdapter
{
	public class IContextContractToViewAddInAdapter : Agilent.Vee.Extensibility.IContext
	{
		private Agilent.Vee.Contract.IContextContract m_contract;
		/// <summary>
		/// Holds a lifetime token on the contract while this adapter is alive, so the contract is
		/// not released while the view is still in use.
		/// </summary>
		private System.AddIn.Pipeline.ContractHandle m_handle;

		/// <summary>
		/// Each handler adapter is created once per instance and reused, so the contract's add and
		/// remove calls receive the same object.
		/// </summary>
		private IVeeObjectEventHandlerViewToContractAddInAdapter m_veeObjectAddedHandler;
		private IVeeObjectEventHandlerViewToContractAddInAdapter m_veeObjectDeletedHandler;
		private IVariableEventHandlerViewToContractAddInAdapter m_contextVariableAddedHandler;
		private IVariableEventHandlerViewToContractAddInAdapter m_contextVariableDeletedHandler;
		private IVeeObjectEventHandlerViewToContractAddInAdapter m_veeObjectTitleChangedHandler;

		/// <summary>
		/// Shared by all instances; each one points at one of the protected Fire methods below.
		/// </summary>
		private static MethodInfo s_veeObjectAddedEventAddFire;
		private static MethodInfo s_veeObjectDeletedEventAddFire;
		private static MethodInfo s_contextVariableAddedEventAddFire;
		private static MethodInfo s_contextVariableDeletedEventAddFire;
		private static MethodInfo s_veeObjectTitleChangedEventAddFire;

		static IContextContractToViewAddInAdapter()
		{
			// Looked up by name among non-public instance methods, so renaming a Fire method means
			// changing this string too; GetMethod returns null for a name that does not match.
			s_veeObjectAddedEventAddFire = typeof(IContextContractToViewAddInAdapter).GetMethod("FireVeeObjectAdded", BindingFlags.Instance | BindingFlags.NonPublic);
			s_veeObjectDeletedEventAddFire = typeof(IContextContractToViewAddInAdapter).GetMethod("FireVeeObjectDeleted", BindingFlags.Instance | BindingFlags.NonPublic);
			s_contextVariableAddedEventAddFire = typeof(IContextContractToViewAddInAdapter).GetMethod("FireContextVariableAdded", BindingFlags.Instance | BindingFlags.NonPublic);
			s_contextVariableDeletedEventAddFire = typeof(IContextContractToViewAddInAdapter).GetMethod("FireContextVariableDeleted", BindingFlags.Instance | BindingFlags.NonPublic);
			s_veeObjectTitleChangedEventAddFire = typeof(IContextContractToViewAddInAdapter).GetMethod("FireVeeObjectTitleChanged", BindingFlags.Instance | BindingFlags.NonPublic);
		}

		public IContextContractToViewAddInAdapter(Agilent.Vee.Contract.IContextContract contract)
		{
			m_contract = contract;
			m_handle = new System.AddIn.Pipeline.ContractHandle(m_contract);

			// Each handler adapter receives this instance together with the Fire method it is
			// meant to call.
			m_veeObjectAddedHandler = new IVeeObjectEventHandlerViewToContractAddInAdapter(this, s_veeObjectAddedEventAddFire);
			m_veeObjectDeletedHandler = new IVeeObjectEventHandlerViewToContractAddInAdapter(this, s_veeObjectDeletedEventAddFire);
			m_contextVariableAddedHandler = new IVariableEventHandlerViewToContractAddInAdapter(this, s_contextVariableAddedEventAddFire);
			m_contextVariableDeletedHandler = new IVariableEventHandlerViewToContractAddInAdapter(this, s_contextVariableDeletedEventAddFire);
			m_veeObjectTitleChangedHandler = new IVeeObjectEventHandlerViewToContractAddInAdapter(this, s_veeObjectTitleChangedEventAddFire);
		}

		#region IContext implementation

		public Agilent.Vee.Extensibility.IContextWindow ContextWindow
		{
			get
			{
				return IContextWindowAddInAdapter.ContractToViewAdapter(m_contract.ContextWindow);
			}
		}

		public bool IsSecured
		{
			get
			{
				return m_contract.IsSecured;
			}
		}
		public System.Collections.Generic.IList<Agilent.Vee.Extensibility.IVeeObject> VeeObjects
		{
			get
			{
				// The returned list converts items in both directions, so items handed back
				// through it are turned into contracts again.
				return System.AddIn.Pipeline.CollectionAdapters.ToIList(m_contract.VeeObjects, IVeeObjectAddInAdapter.ContractToViewAdapter, IVeeObjectAddInAdapter.ViewToContractAdapter);
			}
		}

		public System.Collections.Generic.IList<Agilent.Vee.Extensibility.IContextVariable> ContextVariables
		{
			get
			{
				return System.AddIn.Pipeline.CollectionAdapters.ToIList(m_contract.ContextVariables, IContextVariableAddInAdapter.ContractToViewAdapter, IContextVariableAddInAdapter.ViewToContractAdapter);
			}
		}

		public event System.EventHandler<Agilent.Vee.Extensibility.VeeObjectEventArgs> VeeObjectAdded
		{
			add
			{
				// Only the first subscriber registers with the contract; later ones are only added
				// to the local event, so the contract sees one registration however many add-in
				// handlers exist.
				if (m_veeObjectAdded == null)
				{
					m_contract.VeeObjectAddedEventAdd(m_veeObjectAddedHandler);
				}
				m_veeObjectAdded += value;
			}
			remove
			{
				// Removal happens locally first, and the registration is dropped only once no
				// subscribers remain: with A and B attached, removing A keeps it and removing B
				// drops it.
				m_veeObjectAdded -= value;
				if (m_veeObjectAdded == null)
				{
					m_contract.VeeObjectAddedEventRemove(m_veeObjectAddedHandler);
				}
			}
		}

		/// <summary>
		/// Uses the same lazy registration as VeeObjectAdded, with its own handler adapter.
		/// </summary>
		public event System.EventHandler<Agilent.Vee.Extensibility.VeeObjectEventArgs> VeeObjectDeleted
		{
			add
			{
				if (m_veeObjectDeleted == null)
				{
					m_contract.VeeObjectDeletedEventAdd(m_veeObjectDeletedHandler);
				}
				m_veeObjectDeleted += value;
			}
			remove
			{
				m_veeObjectDeleted -= value;
				if (m_veeObjectDeleted == null)
				{
					m_contract.VeeObjectDeletedEventRemove(m_veeObjectDeletedHandler);
				}
			}
		}

		/// <summary>
		/// Variable events follow the same pattern but carry VariableEventArgs through a variable
		/// handler adapter.
		/// </summary>
		public event System.EventHandler<Agilent.Vee.Extensibility.VariableEventArgs> ContextVariableAdded
		{
			add
			{
				if (m_contextVariableAdded == null)
				{
					m_contract.ContextVariableAddedEventAdd(m_contextVariableAddedHandler);
				}
				m_contextVariableAdded += value;
			}
			remove
			{
				m_contextVariableAdded -= value;
				if (m_contextVariableAdded == null)
				{
					m_contract.ContextVariableAddedEventRemove(m_contextVariableAddedHandler);
				}
			}
		}

		public event System.EventHandler<Agilent.Vee.Extensibility.VariableEventArgs> ContextVariableDeleted
		{
			add
			{
				if (m_contextVariableDeleted == null)
				{
					m_contract.ContextVariableDeletedEventAdd(m_contextVariableDeletedHandler);
				}
				m_contextVariableDeleted += value;
			}
			remove
			{
				m_contextVariableDeleted -= value;
				if (m_contextVariableDeleted == null)
				{
					m_contract.ContextVariableDeletedEventRemove(m_contextVariableDeletedHandler);
				}
			}
		}

		public Agilent.Vee.Extensibility.IConnections Connections
		{
			get
			{
				return IConnectionsAddInAdapter.ContractToViewAdapter(m_contract.Connections);
			}
		}

		#endregion


		#region IVeeObject implementation

		public string Id
		{
			get
			{
				return m_contract.Id;
			}
		}

		public Agilent.Vee.Extensibility.ICodeModel CodeModel
		{
			get
			{
				return ICodeModelAddInAdapter.ContractToViewAdapter(m_contract.CodeModel);
			}
		}

		public string Title
		{
			get
			{
				return m_contract.Title;
			}
		}

		public string FullName
		{
			get
			{
				return m_contract.FullName;
			}
		}

		public string DeviceName
		{
			get
			{
				return m_contract.DeviceName;
			}
		}

		public Agilent.Vee.Extensibility.IContext Context
		{
			get
			{
				// Goes through IContextAddInAdapter, so the owning context may come back as a
				// user-function or user-object view, or as the original view if the contract was
				// one of this assembly's wrappers.
				return IContextAddInAdapter.ContractToViewAdapter(m_contract.Context);
			}
		}

		/// <summary>
		/// Part of the IVeeObject surface, but uses the same first-add, last-remove registration as
		/// the context events.
		/// </summary>
		public event System.EventHandler<Agilent.Vee.Extensibility.VeeObjectEventArgs> VeeObjectTitleChanged
		{
			add
			{
				if (m_veeObjectTitleChanged == null)
				{
					m_contract.VeeObjectTitleChangedEventAdd(m_veeObjectTitleChangedHandler);
				}
				m_veeObjectTitleChanged += value;
			}
			remove
			{
				m_veeObjectTitleChanged -= value;
				if (m_veeObjectTitleChanged == null)
				{
					m_contract.VeeObjectTitleChangedEventRemove(m_veeObjectTitleChangedHandler);
				}
			}
		}

		public string Description
		{
			get
			{
				return m_contract.Description;
			}
		}

		public void MakeVisible()
		{
			m_contract.MakeVisible();
		}
		#endregion

		#region Private and Protected members

		#region events
		/// <summary>
		/// These are the local subscriber lists; a null value means nobody is subscribed, which is
		/// the condition the add and remove accessors test.
		/// </summary>
		private event System.EventHandler<Agilent.Vee.Extensibility.VeeObjectEventArgs> m_veeObjectAdded;
		private event System.EventHandler<Agilent.Vee.Extensibility.VeeObjectEventArgs> m_veeObjectDeleted;
		private event System.EventHandler<Agilent.Vee.Extensibility.VariableEventArgs> m_contextVariableAdded;
		private event System.EventHandler<Agilent.Vee.Extensibility.VariableEventArgs> m_contextVariableDeleted;
		private event System.EventHandler<Agilent.Vee.Extensibility.VeeObjectEventArgs> m_veeObjectTitleChanged;
		#endregion

		/// <summary>
		/// Called through the reflected MethodInfo rather than directly; the null check skips
		/// raising when no add-in handler is left, and the sender passed on is this view, not the
		/// contract.
		/// </summary>
		protected void FireVeeObjectAdded(Agilent.Vee.Extensibility.VeeObjectEventArgs args)
		{
			if (m_veeObjectAdded != null)
			{
				m_veeObjectAdded(this, args);
			}
		}

		protected void FireVeeObjectDeleted(Agilent.Vee.Extensibility.VeeObjectEventArgs args)
		{
			if (m_veeObjectDeleted != null)
			{
				m_veeObjectDeleted(this, args);
			}
		}

		protected void FireContextVariableAdded(Agilent.Vee.Extensibility.VariableEventArgs args)
		{
			if (m_contextVariableAdded != null)
			{
				m_contextVariableAdded(this, args);
			}
		}

		protected void FireContextVariableDeleted(Agilent.Vee.Extensibility.VariableEventArgs args)
		{
			if (m_contextVariableDeleted != null)
			{
				m_contextVariableDeleted(this, args);
			}
		}

		protected void FireVeeObjectTitleChanged(Agilent.Vee.Extensibility.VeeObjectEventArgs args)
		{
			if (m_veeObjectTitleChanged != null)
			{
				m_veeObjectTitleChanged(this, args);
			}
		}

		// used when converting back to the source view
		internal Agilent.Vee.Contract.IContextContract GetSourceContract()
		{
			// IContextAddInAdapter.ViewToContractAdapter calls this when it is handed an instance
			// of exactly this type, so the original contract goes back instead of a second
			// wrapper.
			return m_contract;
		}

		#endregion
	}
}
