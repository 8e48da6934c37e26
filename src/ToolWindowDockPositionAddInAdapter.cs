/*
 * Converts tool window dock positions between the contract and view enums by numeric cast; values
 * keep their underlying number and are not range-checked.
 */
using Agilent.Vee.Contract;
using System.Diagnostics.CodeAnalysis;

namespace Agilent.Vee.AddInSideAdapter
{
public class ToolWindowDockPositionAddInAdapter
{
	internal static Agilent.Vee.Extensibility.ToolWindowDockPosition ContractToViewAdapter(Agilent.Vee.Contract.ToolWindowDockPositionContract contract)
	{
		return (Agilent.Vee.Extensibility.ToolWindowDockPosition)contract;
	}

	internal static Agilent.Vee.Contract.ToolWindowDockPositionContract ViewToContractAdapter(Agilent.Vee.Extensibility.ToolWindowDockPosition view)
	{
		return (Agilent.Vee.Contract.ToolWindowDockPositionContract)view;
	}
}
}
