/*
 * Converts tool window event arguments between contract and view form. An input that is already an
 * adapter of the opposite kind is unwrapped, so a round trip returns the original and never nests
 * wrappers.
 */
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Remoting;

namespace Agilent.Vee.AddInSideAdapter
{
public class ToolWindowEventArgsAddInAdapter
{
	internal static Agilent.Vee.Extensibility.ToolWindowEventArgs ContractToViewAdapter(Agilent.Vee.Contract.IToolWindowEventArgsContract contract)
	{
		// Only in-domain objects are unwrapped, and only on an exact type match; GetType here is
		// the contract's own method, answered by the view-to-contract adapter.
		if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(Agilent.Vee.AddInSideAdapter.ToolWindowEventArgsViewToContractAddInAdapter)))
			return ((Agilent.Vee.AddInSideAdapter.ToolWindowEventArgsViewToContractAddInAdapter)contract).GetSourceView();
		return new Agilent.Vee.AddInSideAdapter.ToolWindowEventArgsContractToViewAddInAdapter(contract);
	}

	internal static Agilent.Vee.Contract.IToolWindowEventArgsContract ViewToContractAdapter(Agilent.Vee.Extensibility.ToolWindowEventArgs view)
	{
		if (view.GetType().Equals(typeof(Agilent.Vee.AddInSideAdapter.ToolWindowEventArgsContractToViewAddInAdapter)))
			return ((Agilent.Vee.AddInSideAdapter.ToolWindowEventArgsContractToViewAddInAdapter)view).GetSourceContract();
		return new Agilent.Vee.AddInSideAdapter.ToolWindowEventArgsViewToContractAddInAdapter(view);
	}
}
}
