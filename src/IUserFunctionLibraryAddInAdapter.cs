/*
 * Converts between IUserFunctionLibraryContract and IUserFunctionLibrary in both directions. It
 * unwraps an existing adapter of the opposite kind instead of nesting adapters, so a round trip
 * returns the original object.
 */
using System;
using System.AddIn.Pipeline;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
	public class IUserFunctionLibraryAddInAdapter
	{
		internal static IUserFunctionLibrary ContractToViewAdapter(IUserFunctionLibraryContract contract)
		{
			// Unwrapping happens only for a contract in this app domain whose exact type is the
			// view-to-contract adapter. Remote proxies and subclasses are wrapped afresh.
			if(!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(IUserFunctionLibraryViewToContractAddInAdapter)))
			{
				return ((IUserFunctionLibraryViewToContractAddInAdapter)contract).GetSourceView();
			}
			return new IUserFunctionLibraryContractToViewAddInAdapter(contract);
		}

		internal static IUserFunctionLibraryContract ViewToContractAdapter(IUserFunctionLibrary view)
		{
			// The exact type test means a subclass of the contract-to-view adapter is wrapped
			// rather than unwrapped.
			if(view.GetType().Equals(typeof(IUserFunctionLibraryContractToViewAddInAdapter)))
			{
				return ((IUserFunctionLibraryContractToViewAddInAdapter)view).GetSourceContract();
			}
			return new IUserFunctionLibraryViewToContractAddInAdapter(view);
		}
	}
}
