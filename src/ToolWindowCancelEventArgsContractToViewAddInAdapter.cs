/*
 * Wraps a host's tool window cancel contract as ToolWindowCancelEventArgs for add-in handlers;
 * both properties read and write the contract directly.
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
public class ToolWindowCancelEventArgsContractToViewAddInAdapter : Agilent.Vee.Extensibility.ToolWindowCancelEventArgs
{
	private Agilent.Vee.Contract.IToolWindowCancelEventArgsContract m_contract;
	private ContractHandle m_handle;
	public ToolWindowCancelEventArgsContractToViewAddInAdapter(Agilent.Vee.Contract.IToolWindowCancelEventArgsContract contract)
	{
		this.m_contract = contract;
		// Keeps the contract alive through a lifetime token while this adapter exists.
		this.m_handle = new ContractHandle(this.m_contract);
	}
	public override System.Guid ToolWindowId
	{
		get
		{
			return this.m_contract.ToolWindowId;
		}
	}
	/// <summary>
	/// The setter writes through to the contract, so an add-in handler that sets Cancel changes the
	/// host's arguments and not a local copy.
	/// </summary>
	public override bool Cancel
	{
		get
		{
			return this.m_contract.Cancel;
		}
		set
		{
			this.m_contract.Cancel = value;
		}
	}
	internal Agilent.Vee.Contract.IToolWindowCancelEventArgsContract GetSourceContract()
	{
		return this.m_contract;
	}
}
}
