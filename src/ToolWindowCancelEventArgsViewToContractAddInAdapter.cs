/*
 * Wraps ToolWindowCancelEventArgs from add-in code as a contract for the host; ToolWindowId and
 * Cancel read and write the wrapped arguments directly.
 */
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;
using System;
using System.Diagnostics.CodeAnalysis;
using System.AddIn.Pipeline;
using System.AddIn.Contract;

namespace Agilent.Vee.AddInSideAdapter
{
public class ToolWindowCancelEventArgsViewToContractAddInAdapter : ContractBase, Agilent.Vee.Contract.IToolWindowCancelEventArgsContract
{
	private Agilent.Vee.Extensibility.ToolWindowCancelEventArgs m_view;
	public ToolWindowCancelEventArgsViewToContractAddInAdapter(Agilent.Vee.Extensibility.ToolWindowCancelEventArgs view)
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
	public bool Cancel
	{
		get
		{
			return this.m_view.Cancel;
		}
		set
		{
			this.m_view.Cancel = value;
		}
	}
	internal Agilent.Vee.Extensibility.ToolWindowCancelEventArgs GetSourceView()
	{
		return this.m_view;
	}
	/// <summary>
	/// Answers the contract's GetType with the adapter's runtime type; inside this method
	/// this.GetType() binds to Object.GetType, not back to this method.
	/// </summary>
	System.Type Agilent.Vee.Contract.IToolWindowCancelEventArgsContract.GetType()
	{
		return this.GetType();
	}
}
}
