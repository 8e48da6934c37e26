/*
 * Exposes an add-in's IApplication view as an IApplicationContract so it can cross the add-in
 * boundary, deriving from ContractBase for the IContract plumbing. Property reads go to the view,
 * and each result is converted through the matching static ViewToContractAdapter. Each solution
 * event has an Add and Remove pair. Add wraps the incoming contract handler in a delegate,
 * subscribes that delegate to the view's event and records it in a per-event dictionary keyed by
 * the handler. Remove uses that record to unsubscribe the exact delegate. Besides the view, the
 * four dictionaries are the only state.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.AddIn;
using System.AddIn.Pipeline;
using System.Windows.Forms;

using Agilent.Vee;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
	public class IApplicationViewToContractAddInAdapter : ContractBase, IApplicationContract
	{
		#region LOCAL_VARIABLES



		/// <summary>
		/// The wrapped view; every property and event call is forwarded to it.
		/// </summary>
		private IApplication m_view;
		/// <summary>
		/// Maps each contract handler to the delegate built for it. A delegate built again from the
		/// same handler would target a new adapter object and so not compare equal, so without this
		/// record the view subscription could not be removed.
		/// </summary>
		private Dictionary<IEventHandlerContract, EventHandler> m_solutionOpeningHandlers;
		private Dictionary<ISolutionEventHandlerContract, EventHandler<SolutionEventArgs>> m_solutionOpenedHandlers;
		private Dictionary<IEventHandlerContract, EventHandler> m_solutionClosingHandlers;
		private Dictionary<IEventHandlerContract, EventHandler> m_solutionClosedHandlers;





		#endregion




		#region CONSTRUCTORS



		public IApplicationViewToContractAddInAdapter(IApplication view)
		{
			m_view = view;
			m_solutionOpeningHandlers = new Dictionary<IEventHandlerContract,EventHandler>();
			m_solutionOpenedHandlers = new Dictionary<ISolutionEventHandlerContract, EventHandler<SolutionEventArgs>>();
			m_solutionClosingHandlers = new Dictionary<IEventHandlerContract,EventHandler>();
			m_solutionClosedHandlers = new Dictionary<IEventHandlerContract, EventHandler>();	
		}


		#endregion




		#region PROPERTIES



		public string InstallationDirectory
		{
			get { return m_view.InstallationDirectory; }
		}

		public string Version
		{
			get { return m_view.Version; }
		}

		public ProductEditionContract ProductEdition
		{
			// Converted on each read; the contract form is not cached.
			get { return ProductEditionAddInAdapter.ViewToContractAdapter(m_view.ProductEdition); }
		}

		public ISolutionContract Solution
		{
			get { return ISolutionAddInAdapter.ViewToContractAdapter(m_view.Solution); }
		}

		public ICommandCollectionContract Commands
		{
			get { return ICommandCollectionAddInAdapter.ViewToContractAdapter(m_view.Commands); }
		}

		public ICommandBarCollectionContract CommandBars
		{
			get { return ICommandBarCollectionAddInAdapter.ViewToContractAdapter(m_view.CommandBars); }
		}

		public IWindowManagerContract WindowManager
		{
			get { return IWindowManagerAddInAdapter.ViewToContractAdapter(m_view.WindowManager); }
		}

		public IOutputWindowContract OutputWindow
		{
			get { return IOutputWindowAddInAdapter.ViewToContractAdapter(m_view.OutputWindow); }
		}


		#endregion




		#region METHODS




		public void SolutionOpeningEventAdd(IEventHandlerContract handler)
		{
			// Removing first makes Add idempotent per handler: adding H twice leaves one view
			// subscription and one dictionary entry, not two delegates firing for one handler.
			SolutionOpeningEventRemove(handler);
			// Each handler gets its own IEventHandlerContractToViewAddInAdapter, whose Handler
			// method becomes the delegate's target.
			EventHandler asEventHandler = new EventHandler(new IEventHandlerContractToViewAddInAdapter(handler).Handler);
			m_view.SolutionOpening += asEventHandler;
			// The indexer would overwrite an existing entry, but the Remove call above has already
			// cleared it.
			m_solutionOpeningHandlers[handler] = asEventHandler;
		}

		public void SolutionOpeningEventRemove(IEventHandlerContract handler)
		{
			EventHandler asEventHandler;
			// An unknown handler does nothing, which is what lets Add call Remove unconditionally.
			if (m_solutionOpeningHandlers.TryGetValue(handler, out asEventHandler))
			{
				// The entry is dropped before the view is unsubscribed; both steps use the
				// delegate already read into asEventHandler.
				m_solutionOpeningHandlers.Remove(handler);
				m_view.SolutionOpening -= asEventHandler;
			}
		}

		public void SolutionOpenedEventAdd(ISolutionEventHandlerContract handler)
		{
			SolutionOpenedEventRemove(handler);
			// SolutionOpened uses the generic handler type and the solution-specific adapter
			// because its arguments are SolutionEventArgs.
			EventHandler<SolutionEventArgs> asEventHandler = new EventHandler<SolutionEventArgs>(new ISolutionEventHandlerContractToViewAddInAdapter(handler).Handler);
			m_view.SolutionOpened += asEventHandler;
			m_solutionOpenedHandlers[handler] = asEventHandler;
		}

		public void SolutionOpenedEventRemove(ISolutionEventHandlerContract handler)
		{
			EventHandler<SolutionEventArgs> asEventHandler;
			if (m_solutionOpenedHandlers.TryGetValue(handler, out asEventHandler))
			{
				m_solutionOpenedHandlers.Remove(handler);
				m_view.SolutionOpened -= asEventHandler;
			}
		}

		public void SolutionClosingEventAdd(IEventHandlerContract handler)
		{
			SolutionClosingEventRemove(handler);
			EventHandler asEventHandler = new EventHandler(new IEventHandlerContractToViewAddInAdapter(handler).Handler);
			m_view.SolutionClosing += asEventHandler;
			m_solutionClosingHandlers[handler] = asEventHandler;
		}

		public void SolutionClosingEventRemove(IEventHandlerContract handler)
		{
			EventHandler asEventHandler;
			if (m_solutionClosingHandlers.TryGetValue(handler, out asEventHandler))
			{
				m_solutionClosingHandlers.Remove(handler);
				m_view.SolutionClosing -= asEventHandler;
			}
		}

		public void SolutionClosedEventAdd(IEventHandlerContract handler)
		{
			SolutionClosedEventRemove(handler);
			EventHandler asEventHandler = new EventHandler(new IEventHandlerContractToViewAddInAdapter(handler).Handler);
			m_view.SolutionClosed += asEventHandler;
			m_solutionClosedHandlers[handler] = asEventHandler;
		}

		public void SolutionClosedEventRemove(IEventHandlerContract handler)
		{
			EventHandler asEventHandler;
			if (m_solutionClosedHandlers.TryGetValue(handler, out asEventHandler))
			{
				m_solutionClosedHandlers.Remove(handler);
				m_view.SolutionClosed -= asEventHandler;
			}
		}




		#endregion




		#region HELPERS



		// Returns the source view of this target adapter.
		internal IApplication GetSourceView()
		{
			// Lets pipeline code recover the original view instead of wrapping this adapter again.
			return m_view;
		}


		#endregion
	}
}
