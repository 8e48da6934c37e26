/*
 * Wraps ToolWindowEventArgs from add-in code as a contract for the host, reading ToolWindowId from
 * the wrapped arguments on each access.
 */
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;
using System;
using System.Diagnostics.CodeAnalysis;
using System.AddIn.Pipeline;
using System.AddIn.Contract;

namespace Agilent.Vee.AddInSideAdapter
{
public class ToolWindowEventArgsViewToContractAddInAdapter : ContractBase, Agilent.Vee.Contract.IToolWindowEventArgsContract
{
	private Agilent.Vee.Extensibility.ToolWindowEventArgs m_view;
	public ToolWindowEventArgsViewToContractAddInAdapter(Agilent.Vee.Extensibility.ToolWindowEventArgs view)
	{
		this.m_view = view;
	}
	public System.Guid ToolWindowId
	{
		get
		{
			return this.m_view.ToolWindowId;
		}
	}
	internal Agilent.Vee.Extensibility.ToolWindowEventArgs GetSourceView()
	{
		return this.m_view;
	}
	/// <summary>
	/// Returns the adapter's runtime type for the contract's GetType; this.GetType() here is
	/// Object.GetType, so the call does not recurse.
	/// </summary>
	System.Type Agilent.Vee.Contract.IToolWindowEventArgsContract.GetType()
	{
		return this.GetType();
	}
}
}
