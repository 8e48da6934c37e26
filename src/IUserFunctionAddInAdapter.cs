/*
 * Converts between IUserFunctionContract and IUserFunction in both directions. It unwraps an
 * existing adapter instead of wrapping it again, so a value that crosses the boundary and comes
 * back yields the original object.
 */
using System;
using System.AddIn;
using System.AddIn.Pipeline;
using System.Runtime.Remoting;

using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
	public class IUserFunctionAddInAdapter
	{
		internal static IUserFunction ContractToViewAdapter(IUserFunctionContract contract)
		{
			// Only a contract in this app domain whose exact type is the view-to-contract adapter
			// is unwrapped. A subclass or a remote proxy gets a new wrapper.
			if (!RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(IUserFunctionViewToContractAddInAdapter))) {
				return ((IUserFunctionViewToContractAddInAdapter)contract).GetSourceView();
			}
			return new IUserFunctionContractToViewAddInAdapter(contract);			
		}
		internal static IUserFunctionContract ViewToContractAdapter(IUserFunction view)
		{
			// A null view throws NullReferenceException here.
			if (view.GetType().Equals(typeof(IUserFunctionContractToViewAddInAdapter))) {
				return ((IUserFunctionContractToViewAddInAdapter)view).GetSourceContract();
			}
			return new IUserFunctionViewToContractAddInAdapter(view);			
		}
	}
}
