/*
 * Converts between the host-side code model contract and the add-in's ICodeModel view, in both
 * directions. When the input is already an adapter of the opposite kind, it returns the object
 * that adapter wraps, so a round trip gives back the original and not a wrapper around a wrapper.
 */
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;
using System;
using System.Diagnostics.CodeAnalysis;
using System.AddIn.Pipeline;
using System.Runtime.Remoting;

namespace Agilent.Vee.AddInSideAdapter
{
public class ICodeModelAddInAdapter
{
	internal static Agilent.Vee.Extensibility.ICodeModel ContractToViewAdapter(Agilent.Vee.Contract.ICodeModelContract contract)
	{
		// Unwrapping applies only to objects in this AppDomain; a remote proxy always gets a new
		// contract-to-view adapter. Equals compares exact types, so a subclass of the adapter
		// would be wrapped again.
		if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(Agilent.Vee.AddInSideAdapter.ICodeModelViewToContractAddInAdapter)))
			return ((Agilent.Vee.AddInSideAdapter.ICodeModelViewToContractAddInAdapter)contract).GetSourceView();
		return new Agilent.Vee.AddInSideAdapter.ICodeModelContractToViewAddInAdapter(contract);
	}

	internal static Agilent.Vee.Contract.ICodeModelContract ViewToContractAdapter(Agilent.Vee.Extensibility.ICodeModel view)
	{
		if (view.GetType().Equals(typeof(Agilent.Vee.AddInSideAdapter.ICodeModelContractToViewAddInAdapter)))
			return ((Agilent.Vee.AddInSideAdapter.ICodeModelContractToViewAddInAdapter)view).GetSourceContract();
		return new Agilent.Vee.AddInSideAdapter.ICodeModelViewToContractAddInAdapter(view);
	}
}
}
