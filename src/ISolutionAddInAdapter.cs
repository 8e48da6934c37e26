/*
 * Adapts solutions and solution event handlers across the add-in boundary. The solution adapters
 * forward Modified and Name directly and convert Projects and StartupProject through the project
 * adapters. Their static pair unwraps an adapter of the opposite kind, so round trips return the
 * original object. Event delivery takes two hops. First, the contract-to-view handler's Handler
 * method, shaped like an event callback, converts its args to a contract and calls the contract's
 * EventHandler. Then the view-to-contract handler wraps the args back into a view and invokes a
 * stored method on a target object by reflection.
 */
using System;
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using Agilent.Vee.Extensibility;
using Agilent.Vee.Contract;

namespace Agilent.Vee.AddInSideAdapter
{
	public class ISolutionAddInAdapter
	{
		internal static ISolution ContractToViewAdapter(ISolutionContract contract)
		{
			// This is the same unwrap test as in the other adapters: only a local instance of
			// exactly ISolutionViewToContractAddInAdapter yields its original view.
			if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(ISolutionViewToContractAddInAdapter))) {
				return ((ISolutionViewToContractAddInAdapter)contract).GetSourceView();
			}
			return new ISolutionContractToViewAddInAdapter(contract);			
		}
		internal static ISolutionContract ViewToContractAdapter(ISolution view)
		{
			if (view.GetType().Equals(typeof(ISolutionContractToViewAddInAdapter))) {
				return ((ISolutionContractToViewAddInAdapter)view).GetSourceContract();
			}
			return new ISolutionViewToContractAddInAdapter(view);			
		}
	}
	
	public class ISolutionContractToViewAddInAdapter : ISolution
	{
		private ISolutionContract m_contract;
		private ContractHandle m_handle;
		
		public ISolutionContractToViewAddInAdapter(ISolutionContract contract) {
		  m_contract = contract;
		  m_handle = new System.AddIn.Pipeline.ContractHandle(m_contract);
		}
		
		public bool Modified { 
		  get { return m_contract.Modified; }
		}
		public String Name { 
		  get { return m_contract.Name; }
		}
		public IList<IProject> Projects { 
		  get { return CollectionAdapters.ToIList<IProjectContract, IProject>(m_contract.Projects, IProjectAddInAdapter.ContractToViewAdapter, IProjectAddInAdapter.ViewToContractAdapter); }
		}
		public IProject StartupProject { 
		  get { return IProjectAddInAdapter.ContractToViewAdapter(m_contract.StartupProject); }
		}
		internal ISolutionContract GetSourceContract() {
			return m_contract;
		}
	}

	public class ISolutionEventHandlerContractToViewAddInAdapter
	{
		private ISolutionEventHandlerContract m_contract;
		private ContractHandle m_handle;
		
		public ISolutionEventHandlerContractToViewAddInAdapter(ISolutionEventHandlerContract contract) {
		  m_contract = contract;
		  m_handle = new System.AddIn.Pipeline.ContractHandle(m_contract);
		}
		internal ISolutionEventHandlerContract GetSourceContract() {
			return m_contract;
		}

		/// <summary>
		/// The sender is not forwarded; only the converted arguments reach the contract.
		/// </summary>
		public void Handler(Object sender, SolutionEventArgs args) {
		  m_contract.EventHandler(SolutionEventArgsAddInAdapter.ViewToContractAdapter(args));
		}
	}
	[AddInAdapter]
	public class ISolutionEventHandlerViewToContractAddInAdapter : ContractBase, ISolutionEventHandlerContract
	{
		private Object m_view;
		private System.Reflection.MethodInfo m_event;
		/// <summary>
		/// eventInfo must be a method on the type of view that takes a single parameter able to
		/// accept a SolutionEventArgsContractToViewAddInAdapter, because EventHandler passes
		/// exactly one argument.
		/// </summary>
		public ISolutionEventHandlerViewToContractAddInAdapter(Object view, System.Reflection.MethodInfo eventInfo)
		{
			m_view = view;
			m_event = eventInfo;
		}
		
		public void EventHandler(ISolutionEventArgsContract eventArgs) {
		  // A new args adapter is built for each call. Exceptions thrown by the target method
		  // arrive wrapped in TargetInvocationException.
		  m_event.Invoke(m_view, new Object[] { new SolutionEventArgsContractToViewAddInAdapter(eventArgs) });
		}
		internal Object GetSourceView()
		{
			return m_view;
		}
	}
	
	[AddInAdapter]
	public class ISolutionViewToContractAddInAdapter : ContractBase, ISolutionContract
	{
		private ISolution m_view;
		public ISolutionViewToContractAddInAdapter(ISolution view)
		{
			m_view = view;
		}
		
		public bool Modified {
		  get { return m_view.Modified; }
		}
		public String Name {
		  get { return m_view.Name; }
		}
		public IListContract<IProjectContract> Projects {
		  get { return CollectionAdapters.ToIListContract<IProject, IProjectContract>(m_view.Projects, IProjectAddInAdapter.ViewToContractAdapter, IProjectAddInAdapter.ContractToViewAdapter); }
		}
		public IProjectContract StartupProject {
		  // StartupProject is converted on every read, so the result reflects whatever the view
		  // reports at that moment.
		  get { return IProjectAddInAdapter.ViewToContractAdapter(m_view.StartupProject); }
		}
		
		internal ISolution GetSourceView()
		{
			return m_view;
		}
	}
}
