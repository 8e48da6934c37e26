/*
 * Presents an IApplicationContract received across the add-in boundary as the IApplication view
 * that add-ins use. Property reads go straight to the contract, and each result passes through the
 * matching static ContractToViewAdapter, so nothing is cached here. Each of the four solution
 * events has three parts. A local delegate holds the add-in's handlers. A subscription on the
 * contract exists only while that delegate is non-null. A handler adapter is built once in the
 * constructor from this instance and the MethodInfo of the matching protected Fire method, and
 * that Fire method invokes the local delegate with this adapter as sender.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.AddIn.Pipeline;
using System.Windows.Forms;

using System.AddIn;
using Agilent.Vee;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
	public class IApplicationContractToViewAddInAdapter : IApplication
	{
		#region LOCAL_VARIABLES



		/// <summary>
		/// The wrapped contract; every property read and event subscription goes through it.
		/// </summary>
		private IApplicationContract m_contract;
		/// <summary>
		/// Creating the ContractHandle acquires a lifetime token on the contract, and keeping it in
		/// a field holds that token for as long as this adapter lives.
		/// </summary>
		private ContractHandle m_handle;
		/// <summary>
		/// One handler adapter per event, created once so the same object reaches both the Add and
		/// the Remove call on the contract; the contract-side adapter in this document keys
		/// subscriptions by the handler object, so a fresh instance on Remove would find nothing.
		/// </summary>
		private IEventHandlerViewToContractAddInAdapter m_solutionOpeningHandler;
		private ISolutionEventHandlerViewToContractAddInAdapter m_solutionOpenedHandler;
		private IEventHandlerViewToContractAddInAdapter m_solutionClosingHandler;
		private IEventHandlerViewToContractAddInAdapter m_solutionClosedHandler;

		// Proxy event fire method references (MethodInfos)
		private readonly static MethodInfo s_solutionOpeningEventAddFire;
		private readonly static MethodInfo s_solutionOpenedEventAddFire;
		private readonly static MethodInfo s_solutionClosingEventAddFire;
		private readonly static MethodInfo s_solutionClosedEventAddFire;





		#endregion




		#region EVENTS



		/// <summary>
		/// Local multicast delegates holding the add-in's subscribers; null means none, and the
		/// accessors below test that to decide when to subscribe or unsubscribe on the contract.
		/// </summary>
		private event EventHandler m_solutionOpening;
		private event EventHandler<SolutionEventArgs> m_solutionOpened;
		private event EventHandler m_solutionClosing;
		private event EventHandler m_solutionClosed;

		public event EventHandler SolutionOpening
		{
			add {
				// Only the first local handler subscribes on the contract, so the host side holds
				// one subscription however many add-in handlers exist. Example: attaching A then B
				// makes a single SolutionOpeningEventAdd call, because the second add sees a
				// non-null delegate.
				if (m_solutionOpening == null)
				{
					m_contract.SolutionOpeningEventAdd(m_solutionOpeningHandler);
				}
				m_solutionOpening += value;
			}
			remove {
				// The handler is removed locally first, and the contract subscription is dropped
				// only once the delegate becomes null, meaning the last handler is gone.
				m_solutionOpening -= value;
				if (m_solutionOpening == null)
				{
					m_contract.SolutionOpeningEventRemove(m_solutionOpeningHandler);
				}
			}
		}

		/// <summary>
		/// Uses a separate handler adapter type because its arguments are SolutionEventArgs rather
		/// than plain EventArgs.
		/// </summary>
		public event EventHandler<SolutionEventArgs> SolutionOpened
		{
			add {
				if (m_solutionOpened == null)
				{
					m_contract.SolutionOpenedEventAdd(m_solutionOpenedHandler);
				}
				m_solutionOpened += value;
			}
			remove {
				m_solutionOpened -= value;
				if (m_solutionOpened == null)
				{
					m_contract.SolutionOpenedEventRemove(m_solutionOpenedHandler);
				}
			}
		}

		public event EventHandler SolutionClosing
		{
			add {
				if (m_solutionClosing == null)
				{
					m_contract.SolutionClosingEventAdd(m_solutionClosingHandler);
				}
				m_solutionClosing += value;
			}
			remove {
				m_solutionClosing -= value;
				if (m_solutionClosing == null)
				{
					m_contract.SolutionClosingEventRemove(m_solutionClosingHandler);
				}
			}
		}

		public event EventHandler SolutionClosed
		{
			add {				
				if (m_solutionClosed == null)
				{
					m_contract.SolutionClosedEventAdd(m_solutionClosedHandler);
				}
				m_solutionClosed += value;
			}
			remove {
				m_solutionClosed -= value;
				if (m_solutionClosed == null)
				{
					m_contract.SolutionClosedEventRemove(m_solutionClosedHandler);
				}
			}
		}


		#endregion




		#region CONSTRUCTORS



		// Static constructor
		static IApplicationContractToViewAddInAdapter()
		{
			// The Fire methods are found by name with instance and non-public binding flags;
			// GetMethod returns null when a name no longer matches, and that null would then be
			// handed to every handler adapter.
			s_solutionOpeningEventAddFire = typeof(IApplicationContractToViewAddInAdapter).GetMethod("FireSolutionOpening", BindingFlags.Instance | BindingFlags.NonPublic);
			s_solutionOpenedEventAddFire = typeof(IApplicationContractToViewAddInAdapter).GetMethod("FireSolutionOpened", BindingFlags.Instance | BindingFlags.NonPublic);
			s_solutionClosingEventAddFire = typeof(IApplicationContractToViewAddInAdapter).GetMethod("FireSolutionClosing", BindingFlags.Instance | BindingFlags.NonPublic);
			s_solutionClosedEventAddFire = typeof(IApplicationContractToViewAddInAdapter).GetMethod("FireSolutionClosed", BindingFlags.Instance | BindingFlags.NonPublic);

		}

		public IApplicationContractToViewAddInAdapter(IApplicationContract contract)
		{
			m_contract = contract;
			// The handle is created first, then all four handler adapters, so the event accessors
			// always have an instance to pass.
			m_handle = new ContractHandle(m_contract);
			m_solutionOpeningHandler = new IEventHandlerViewToContractAddInAdapter(this, s_solutionOpeningEventAddFire);
			m_solutionOpenedHandler = new ISolutionEventHandlerViewToContractAddInAdapter(this, s_solutionOpenedEventAddFire);
			m_solutionClosingHandler = new IEventHandlerViewToContractAddInAdapter(this, s_solutionClosingEventAddFire);
			m_solutionClosedHandler = new IEventHandlerViewToContractAddInAdapter(this, s_solutionClosedEventAddFire);

		}


		#endregion




		#region PROPERTIES



		public string InstallationDirectory
		{
			get { return m_contract.InstallationDirectory; }
		}

		public string Version
		{
			get { return m_contract.Version; }
		}

		public ProductEdition ProductEdition
		{
			// Converted through the static adapter on every read; the contract's value is not
			// stored.
			get { return ProductEditionAddInAdapter.ContractToViewAdapter(m_contract.ProductEdition); }
		}

		public ISolution Solution
		{
			get { return ISolutionAddInAdapter.ContractToViewAdapter(m_contract.Solution); }
		}

		public ICommandCollection Commands
		{
			get { return ICommandCollectionAddInAdapter.ContractToViewAdapter(m_contract.Commands); }
		}

		public ICommandBarCollection CommandBars
		{
			get { return ICommandBarCollectionAddInAdapter.ContractToViewAdapter(m_contract.CommandBars); }
		}

		public IWindowManager WindowManager
		{
			get { return IWindowManagerAddInAdapter.ContractToViewAdapter(m_contract.WindowManager); }
		}

		public IOutputWindow OutputWindow
		{
			get { return IOutputWindowAddInAdapter.ContractToViewAdapter(m_contract.OutputWindow); }
		}


		#endregion




		#region METHODS



		/// <summary>
		/// Protected and referenced through the MethodInfo captured in the static constructor
		/// rather than called directly in this class; the null check skips the call when no local
		/// handler is attached.
		/// </summary>
		protected void FireSolutionOpening(EventArgs args)
		{
			if (m_solutionOpening != null)
			{
				m_solutionOpening(this, args);
			}
		}

		protected void FireSolutionOpened(SolutionEventArgs args)
		{
			if (m_solutionOpened != null)
			{
				m_solutionOpened(this, args);
			}
		}

		protected void FireSolutionClosing(EventArgs args)
		{
			if (m_solutionClosing != null)
			{
				m_solutionClosing(this, args);
			}
		}

		protected void FireSolutionClosed(EventArgs args)
		{
			if (m_solutionClosed != null)
			{
				m_solutionClosed(this, args);
			}
		}




		#endregion




		#region HELPERS



		// Returns the source contract of this target adapter.
		internal IApplicationContract GetSourceContract()
		{
			// Lets pipeline code unwrap this adapter back to the original contract instead of
			// wrapping it a second time.
			return m_contract;
		}


		#endregion
	}
}
