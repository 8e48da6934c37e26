/*
 * Converts toolbar dock positions between the contract and view enums by numeric cast, keeping the
 * underlying number; the cast does no range check, so unnamed values pass through.
 */
using Agilent.Vee.Contract;
using System.Diagnostics.CodeAnalysis;

namespace Agilent.Vee.AddInSideAdapter
{
public class ToolBarDockPositionAddInAdapter
{
	internal static Agilent.Vee.Extensibility.ToolBarDockPosition ContractToViewAdapter(Agilent.Vee.Contract.ToolBarDockPositionContract contract)
	{
		return (Agilent.Vee.Extensibility.ToolBarDockPosition)contract;
	}

	internal static Agilent.Vee.Contract.ToolBarDockPositionContract ViewToContractAdapter(Agilent.Vee.Extensibility.ToolBarDockPosition view)
	{
		return (Agilent.Vee.Contract.ToolBarDockPositionContract)view;
	}
}
}
