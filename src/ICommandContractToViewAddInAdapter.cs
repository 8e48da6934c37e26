/*
 * Presents an ICommandContract from across the add-in boundary as the ICommand view. Properties,
 * setters included, and UpdateState are forwarded straight to the contract with no local copy.
 * UpdatingState, UpdatedState and PropertyChanged each keep a local delegate and a contract
 * subscription that exists only while that delegate is non-null. Each also has a handler adapter
 * created once in the constructor from this instance and the MethodInfo of the matching protected
 * Fire method, which invokes the local delegate with this adapter as sender.
 * ICommandAddInAdapter.ViewToContractAdapter unwraps an object of exactly this type through
 * GetSourceContract.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.AddIn.Pipeline;
using System.Windows.Forms;
using System.Drawing;

using Agilent.Vee;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;
using System.AddIn.Contract;

namespace Agilent.Vee.AddInSideAdapter
{
	public class ICommandContractToViewAddInAdapter : ICommand
	{
		#region LOCAL_VARIABLES



		/// <summary>
		/// The wrapped contract; every member reads, writes or subscribes through it.
		/// </summary>
		private ICommandContract m_contract;
		/// <summary>
		/// Creating the handle acquires a lifetime token on the contract, and holding it in a field
		/// keeps that token for this adapter's lifetime.
		/// </summary>
		private ContractHandle m_handle;
		/// <summary>
		/// Handler adapters are created once so the Add and the matching Remove call on the
		/// contract receive the same object.
		/// </summary>
		private ICancelEventHandlerViewToContractAddInAdapter m_updatingStateHandler;
		private IEventHandlerViewToContractAddInAdapter m_updatedStateHandler;
		private IPropertyChangedEventHandlerViewToContractAddInAdapter m_propertyChangedHandler;

		// Proxy event fire method references (MethodInfos)
		private readonly static MethodInfo s_updatingStateEventAddFire;
		private readonly static MethodInfo s_updatedStateEventAddFire;
		private readonly static MethodInfo s_propertyChangedEventAddFire;





		#endregion




		#region EVENTS



		/// <summary>
		/// Null means no local subscriber; the accessors test this to decide when the contract
		/// subscription is made or dropped.
		/// </summary>
		private event CancelEventHandler m_updatingState;
		private event EventHandler m_updatedState;
		private event PropertyChangedEventHandler m_propertyChanged;

		public event CancelEventHandler UpdatingState
		{
			add {
				// Only the first local handler subscribes on the contract. Example: adding A and
				// B, then removing A and B, gives one UpdatingStateEventAdd and one
				// UpdatingStateEventRemove.
				if (m_updatingState == null)
				{
					m_contract.UpdatingStateEventAdd(m_updatingStateHandler);
				}
				m_updatingState += value;
			}
			remove {
				// The local unsubscribe comes before the check, so the contract is released only
				// once the last handler is gone.
				m_updatingState -= value;
				if (m_updatingState == null)
				{
					m_contract.UpdatingStateEventRemove(m_updatingStateHandler);
				}
			}
		}

		public event EventHandler UpdatedState
		{
			add {
				if (m_updatedState == null)
				{
					m_contract.UpdatedStateEventAdd(m_updatedStateHandler);
				}
				m_updatedState += value;
			}
			remove {
				m_updatedState -= value;
				if (m_updatedState == null)
				{
					m_contract.UpdatedStateEventRemove(m_updatedStateHandler);
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged
		{
			add {
				if (m_propertyChanged == null)
				{
					m_contract.PropertyChangedEventAdd(m_propertyChangedHandler);
				}
				m_propertyChanged += value;
			}
			remove {
				m_propertyChanged -= value;
				if (m_propertyChanged == null)
				{
					m_contract.PropertyChangedEventRemove(m_propertyChangedHandler);
				}
			}
		}


		#endregion




		#region CONSTRUCTORS



		// Static constructor
		static ICommandContractToViewAddInAdapter()
		{
			// Fire methods are looked up by name with non-public instance flags, and GetMethod
			// returns null if a name here stops matching a method.
			s_updatingStateEventAddFire = typeof(ICommandContractToViewAddInAdapter).GetMethod("FireUpdatingState", BindingFlags.Instance | BindingFlags.NonPublic);
			s_updatedStateEventAddFire = typeof(ICommandContractToViewAddInAdapter).GetMethod("FireUpdatedState", BindingFlags.Instance | BindingFlags.NonPublic);
			s_propertyChangedEventAddFire = typeof(ICommandContractToViewAddInAdapter).GetMethod("FirePropertyChanged", BindingFlags.Instance | BindingFlags.NonPublic);

		}

		public ICommandContractToViewAddInAdapter(ICommandContract contract)
		{
			m_contract = contract;
			m_handle = new ContractHandle(m_contract);
			m_updatingStateHandler = new ICancelEventHandlerViewToContractAddInAdapter(this, s_updatingStateEventAddFire);
			m_updatedStateHandler = new IEventHandlerViewToContractAddInAdapter(this, s_updatedStateEventAddFire);
			m_propertyChangedHandler = new IPropertyChangedEventHandlerViewToContractAddInAdapter(this, s_propertyChangedEventAddFire);

		}


		#endregion




		#region PROPERTIES





        public string Category
		{
			get { return m_contract.Category; }
		}

		public string Name
		{
			get { return m_contract.Name; }
		}

        public string FullName
        {
            get { return m_contract.FullName; }
        }

        public string Caption
        {
            get { return m_contract.Caption; }
            // Setters write straight through; the next get reads the contract again, so it returns
            // whatever value the contract keeps.
            set { m_contract.Caption = value; }
        }

        public string ToolTipText
        {
            get { return m_contract.ToolTipText; }
            set { m_contract.ToolTipText = value; }
        }

        public bool ToolTipEnabled
        {
            get { return m_contract.ToolTipEnabled; }
            set { m_contract.ToolTipEnabled = value; }
        }

        public bool Enabled
        {
			get { return m_contract.Enabled; }
			set { m_contract.Enabled = value; }
        }

        public Image Image
        {
            get { return m_contract.Image; }
            set { m_contract.Image = value; }
        }

        public Keys KeyBinding
        {
            get { return m_contract.KeyBinding; }
            set { m_contract.KeyBinding = value; }
        }


		#endregion




		#region METHODS



		public void UpdateState()
		{
			// Forwards to the contract; nothing is done locally.
			m_contract.UpdateState();
		}

		/// <summary>
		/// Handlers receive the same CancelEventArgs instance passed in, so a handler that sets
		/// Cancel changes that object.
		/// </summary>
		protected void FireUpdatingState(CancelEventArgs args)
		{
			if (m_updatingState != null)
			{
				m_updatingState(this, args);
			}
		}

		protected void FireUpdatedState(EventArgs args)
		{
			if (m_updatedState != null)
			{
				m_updatedState(this, args);
			}
		}

		protected void FirePropertyChanged(PropertyChangedEventArgs args)
		{
			if (m_propertyChanged != null)
			{
				m_propertyChanged(this, args);
			}
		}




		#endregion




		#region HELPERS



		// Returns the source contract of this target adapter.
		internal ICommandContract GetSourceContract()
		{
			// Used by ICommandAddInAdapter.ViewToContractAdapter when a view's exact type is this
			// class. The contract that came in is handed back unwrapped instead of being wrapped
			// again.
			return m_contract;
		}


		#endregion
	}
}
