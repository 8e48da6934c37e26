/*
 * Converts remote-function objects between the contract form that crosses the add-in boundary and
 * the view form that add-in code uses. Each adapter forwards every member to the object it wraps.
 * The static pair of methods chooses the direction and unwraps an existing adapter of the opposite
 * kind instead of wrapping it again, so an object that goes out and comes back is returned as its
 * original instance. Library is converted through the library adapters in the same way.
 */
using System;
using System.AddIn;
using System.AddIn.Pipeline;
using System.Runtime.Remoting;

using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
	public class IRemoteFunctionAddInAdapter
	{
		internal static IRemoteFunction ContractToViewAdapter(IRemoteFunctionContract contract)
		{
			// Only an in-domain object of exactly the view-to-contract adapter type is unwrapped.
			// A proxy from another domain, or any other contract class, gets a new wrapper.
			if (!RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(IRemoteFunctionViewToContractAddInAdapter))) {
				return ((IRemoteFunctionViewToContractAddInAdapter)contract).GetSourceView();
			}
			return new IRemoteFunctionContractToViewAddInAdapter(contract);			
		}
		internal static IRemoteFunctionContract ViewToContractAdapter(IRemoteFunction view)
		{
			// The view must be non-null, because GetType is called on it. The exact-type match
			// means a subclass of the adapter is wrapped rather than unwrapped.
			if (view.GetType().Equals(typeof(IRemoteFunctionContractToViewAddInAdapter))) {
				return ((IRemoteFunctionContractToViewAddInAdapter)view).GetSourceContract();
			}
			return new IRemoteFunctionViewToContractAddInAdapter(view);			
		}
	}
	
	public class IRemoteFunctionContractToViewAddInAdapter : IRemoteFunction
	{
		private IRemoteFunctionContract m_contract;
		private ContractHandle m_handle;
		
		public IRemoteFunctionContractToViewAddInAdapter(IRemoteFunctionContract contract) {
		  m_contract = contract;
		  // The ContractHandle takes a lifetime token on the contract and holds it while this
		  // adapter keeps the handle, so the contract's other side stays alive while the view is
		  // in use.
		  m_handle = new System.AddIn.Pipeline.ContractHandle(m_contract);
		}
		
		public string Description { 
		  get { return m_contract.Description; }
		}
		public ILibrary Library { 
		  get { return ILibraryAddInAdapter.ContractToViewAdapter(m_contract.Library); }
		}
		public bool IsUserFunction {
		  get { return m_contract.IsUserFunction; }
		}
		public bool IsCompiledFunction {
		  get { return m_contract.IsCompiledFunction; }
		}
		public bool IsRemoteFunction {
		  get { return m_contract.IsRemoteFunction; }
		}
		public string Name { 
		  get { return m_contract.Name; }
		}
		public string CallingName { 
		  get { return m_contract.CallingName; }
		}
		public string CallingNameWithInputParameters { 
		  get { return m_contract.CallingNameWithInputParameters; }
		}		
		internal IRemoteFunctionContract GetSourceContract() {
			return m_contract;
		}
	}
	
	[AddInAdapter]
	public class IRemoteFunctionViewToContractAddInAdapter : ContractBase, IRemoteFunctionContract
	{
		private IRemoteFunction m_view;
		public IRemoteFunctionViewToContractAddInAdapter(IRemoteFunction view)
		{
			m_view = view;
		}
		
		public string Description {
		  get { return m_view.Description; }
		}
		public ILibraryContract Library { 
		  get { return ILibraryAddInAdapter.ViewToContractAdapter(m_view.Library); }
		}
		public bool IsUserFunction {
		  get { return m_view.IsUserFunction; }
		}
		public bool IsCompiledFunction {
		  get { return m_view.IsCompiledFunction; }
		}
		public bool IsRemoteFunction {
		  get { return m_view.IsRemoteFunction; }
		}
		public string Name {
		  get { return m_view.Name; }
		}
		public string CallingName {
		  get { return m_view.CallingName; }
		}
		public string CallingNameWithInputParameters {
		  get { return m_view.CallingNameWithInputParameters; }
		}
		
		internal IRemoteFunction GetSourceView()
		{
			return m_view;
		}
	}
}
