/*
 * Converts tool window states between the contract and view enums by numeric cast, keeping each
 * underlying number without a range check.
 */
using Agilent.Vee.Contract;
using System.Diagnostics.CodeAnalysis;

namespace Agilent.Vee.AddInSideAdapter
{
public class ToolWindowStateAddInAdapter
{
	internal static Agilent.Vee.Extensibility.ToolWindowState ContractToViewAdapter(Agilent.Vee.Contract.ToolWindowStateContract contract)
	{
		return (Agilent.Vee.Extensibility.ToolWindowState)contract;
	}

	internal static Agilent.Vee.Contract.ToolWindowStateContract ViewToContractAdapter(Agilent.Vee.Extensibility.ToolWindowState view)
	{
		return (Agilent.Vee.Contract.ToolWindowStateContract)view;
	}
}
}
