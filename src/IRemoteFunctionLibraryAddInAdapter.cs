/*
 * Adapts remote function libraries across the add-in boundary in both directions, using the same
 * wrap-or-unwrap scheme as the other adapters here. Each adapter forwards members to the object it
 * wraps and returns that object through GetSourceContract or GetSourceView. Nested members are
 * converted as well: CodeModel goes through the code-model adapters, and Functions goes through
 * the function adapters, with the list itself wrapped by CollectionAdapters.
 */
using System;
using System.AddIn;
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.Runtime.Remoting;

using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
	public class IRemoteFunctionLibraryAddInAdapter
	{
		internal static IRemoteFunctionLibrary ContractToViewAdapter(IRemoteFunctionLibraryContract contract)
		{
			// On a round trip, a view that ViewToContractAdapter wrapped and that is passed back
			// within the same domain is returned as that same view, not as a contract-to-view
			// wrapper around a wrapper.
			if (!RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(IRemoteFunctionLibraryViewToContractAddInAdapter))) {
				return ((IRemoteFunctionLibraryViewToContractAddInAdapter)contract).GetSourceView();
			}
			return new IRemoteFunctionLibraryContractToViewAddInAdapter(contract);			
		}
		internal static IRemoteFunctionLibraryContract ViewToContractAdapter(IRemoteFunctionLibrary view)
		{
			if (view.GetType().Equals(typeof(IRemoteFunctionLibraryContractToViewAddInAdapter))) {
				return ((IRemoteFunctionLibraryContractToViewAddInAdapter)view).GetSourceContract();
			}
			return new IRemoteFunctionLibraryViewToContractAddInAdapter(view);			
		}
	}
	
	public class IRemoteFunctionLibraryContractToViewAddInAdapter : IRemoteFunctionLibrary
	{
		private IRemoteFunctionLibraryContract m_contract;
		private ContractHandle m_handle;
		
		public IRemoteFunctionLibraryContractToViewAddInAdapter(IRemoteFunctionLibraryContract contract) {
		  m_contract = contract;
		  // Keeping the handle in a field ties the contract's lifetime token to this adapter. When
		  // the handle is disposed or finalized, the token is revoked.
		  m_handle = new System.AddIn.Pipeline.ContractHandle(m_contract);
		}
		
		public ICodeModel CodeModel { 
		  get { return ICodeModelAddInAdapter.ContractToViewAdapter(m_contract.CodeModel); }
		}
		public string Name { 
		  get { return m_contract.Name; }
		}
		public string FileName { 
		  get { return m_contract.FileName; }
		}
		public bool IsUserFunctionLibrary { 
		  get { return m_contract.IsUserFunctionLibrary; }
		}
		public bool IsCompiledFunctionLibrary { 
		  get { return m_contract.IsCompiledFunctionLibrary; }
		}
		public bool IsRemoteFunctionLibrary { 
		  get { return m_contract.IsRemoteFunctionLibrary; }
		}
		public IList<IFunction> Functions {
		  // Both adapter directions are passed, so elements become views when they are read and
		  // are turned back into contracts when they are stored into the list.
		  get { return CollectionAdapters.ToIList<IFunctionContract, IFunction>(m_contract.Functions, IFunctionAddInAdapter.ContractToViewAdapter, IFunctionAddInAdapter.ViewToContractAdapter); }
		}
		internal IRemoteFunctionLibraryContract GetSourceContract() {
			return m_contract;
		}
	}
	
	[AddInAdapter]
	public class IRemoteFunctionLibraryViewToContractAddInAdapter : ContractBase, IRemoteFunctionLibraryContract
	{
		private IRemoteFunctionLibrary m_view;
		public IRemoteFunctionLibraryViewToContractAddInAdapter(IRemoteFunctionLibrary view)
		{
			m_view = view;
		}
		
		public ICodeModelContract CodeModel {
		  get { return ICodeModelAddInAdapter.ViewToContractAdapter(m_view.CodeModel); }
		}
		public string Name {
		  get { return m_view.Name; }
		}
		public string FileName {
		  get { return m_view.FileName; }
		}
		public bool IsUserFunctionLibrary {
		  get { return m_view.IsUserFunctionLibrary; }
		}
		public bool IsCompiledFunctionLibrary {
		  get { return m_view.IsCompiledFunctionLibrary; }
		}
		public bool IsRemoteFunctionLibrary {
		  get { return m_view.IsRemoteFunctionLibrary; }
		}
		public IListContract<IFunctionContract> Functions {
		  // This mirrors the contract side: the view's list is exposed as a list contract, and
		  // each IFunction is converted to a contract on the way out.
		  get { return CollectionAdapters.ToIListContract<IFunction, IFunctionContract>(m_view.Functions, IFunctionAddInAdapter.ViewToContractAdapter, IFunctionAddInAdapter.ContractToViewAdapter); }
		}
		
		internal IRemoteFunctionLibrary GetSourceView()
		{
			return m_view;
		}
	}
}
