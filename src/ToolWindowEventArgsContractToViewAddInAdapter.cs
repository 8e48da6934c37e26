/*
 * Wraps a host's tool window event contract as ToolWindowEventArgs for add-in code; ToolWindowId
 * is read from the contract on each access.
 */
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;
using System;
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Remoting;

namespace Agilent.Vee.AddInSideAdapter
{
public class ToolWindowEventArgsContractToViewAddInAdapter : Agilent.Vee.Extensibility.ToolWindowEventArgs
{
	private Agilent.Vee.Contract.IToolWindowEventArgsContract m_contract;
	private ContractHandle m_handle;
	public ToolWindowEventArgsContractToViewAddInAdapter(Agilent.Vee.Contract.IToolWindowEventArgsContract contract)
	{
		this.m_contract = contract;
		// Keeps the contract alive through a lifetime token for as long as this adapter exists.
		this.m_handle = new ContractHandle(this.m_contract);
	}
	public override System.Guid ToolWindowId
	{
		get
		{
			return this.m_contract.ToolWindowId;
		}
	}
	internal Agilent.Vee.Contract.IToolWindowEventArgsContract GetSourceContract()
	{
		return this.m_contract;
	}
}
}
