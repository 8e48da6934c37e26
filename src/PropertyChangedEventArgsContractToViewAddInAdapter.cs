/*
 * Wraps a property-changed contract as a PropertyChangedEventArgs so add-in code can handle it as
 * ordinary event arguments.
 */
using Agilent.Vee.Contract;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.AddIn.Pipeline;
using System.AddIn.Contract;
using System.Windows.Forms;

namespace Agilent.Vee.AddInSideAdapter
{
public class PropertyChangedEventArgsContractToViewAddInAdapter : PropertyChangedEventArgs
{
	private Agilent.Vee.Contract.IPropertyChangedEventArgsContract m_contract;
	private ContractHandle m_handle;
	/// <summary>
	/// The base constructor gets the name read once at creation, but the override below reads the
	/// contract on every access.
	/// </summary>
	public PropertyChangedEventArgsContractToViewAddInAdapter(Agilent.Vee.Contract.IPropertyChangedEventArgsContract contract) : base(contract.PropertyName)
	{
		this.m_contract = contract;
		// Keeps the contract alive through a lifetime token for as long as this adapter exists.
		this.m_handle = new ContractHandle(this.m_contract);
	}
	public override string PropertyName
	{
		get
		{
			return this.m_contract.PropertyName;
		}
	}
	internal Agilent.Vee.Contract.IPropertyChangedEventArgsContract GetSourceContract()
	{
		return this.m_contract;
	}
}
}
