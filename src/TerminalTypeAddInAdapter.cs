/*
 * Converts terminal type values between the contract and view enums by numeric cast; each keeps
 * its underlying number, and one with no named member in the target passes through unchecked.
 */
using Agilent.Vee.Contract;
using System.Diagnostics.CodeAnalysis;

namespace Agilent.Vee.AddInSideAdapter
{
public class TerminalTypeAddInAdapter
{
	internal static Agilent.Vee.Extensibility.TerminalType ContractToViewAdapter(Agilent.Vee.Contract.TerminalTypeContract contract)
	{
		return (Agilent.Vee.Extensibility.TerminalType)contract;
	}

	internal static Agilent.Vee.Contract.TerminalTypeContract ViewToContractAdapter(Agilent.Vee.Extensibility.TerminalType view)
	{
		return (Agilent.Vee.Contract.TerminalTypeContract)view;
	}
}
}
