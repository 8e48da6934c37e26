/*
 * Converts tool window cancel event arguments between contract and view form. When the input is
 * already an adapter of the opposite kind, the wrapped object is returned. A Cancel flag set on
 * either side therefore lands on the original arguments and not on a chain of wrappers.
 */
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Remoting;

namespace Agilent.Vee.AddInSideAdapter
{
public class ToolWindowCancelEventArgsAddInAdapter
{
	internal static Agilent.Vee.Extensibility.ToolWindowCancelEventArgs ContractToViewAdapter(Agilent.Vee.Contract.IToolWindowCancelEventArgsContract contract)
	{
		// Only in-domain objects are unwrapped; here GetType is the contract's own method, which
		// ToolWindowCancelEventArgsViewToContractAddInAdapter implements to return its runtime
		// type.
		if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(Agilent.Vee.AddInSideAdapter.ToolWindowCancelEventArgsViewToContractAddInAdapter)))
			return ((Agilent.Vee.AddInSideAdapter.ToolWindowCancelEventArgsViewToContractAddInAdapter)contract).GetSourceView();
		return new Agilent.Vee.AddInSideAdapter.ToolWindowCancelEventArgsContractToViewAddInAdapter(contract);
	}

	internal static Agilent.Vee.Contract.IToolWindowCancelEventArgsContract ViewToContractAdapter(Agilent.Vee.Extensibility.ToolWindowCancelEventArgs view)
	{
		if (view.GetType().Equals(typeof(Agilent.Vee.AddInSideAdapter.ToolWindowCancelEventArgsContractToViewAddInAdapter)))
			return ((Agilent.Vee.AddInSideAdapter.ToolWindowCancelEventArgsContractToViewAddInAdapter)view).GetSourceContract();
		return new Agilent.Vee.AddInSideAdapter.ToolWindowCancelEventArgsViewToContractAddInAdapter(view);
	}
}
}
