/*
 * Wraps PropertyChangedEventArgs from add-in code as a contract for the host; PropertyName reads
 * the wrapped arguments on each access.
 */
using Agilent.Vee.Contract;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.AddIn.Pipeline;
using System.AddIn.Contract;
using System.Windows.Forms;

namespace Agilent.Vee.AddInSideAdapter
{
public class PropertyChangedEventArgsViewToContractAddInAdapter : ContractBase, Agilent.Vee.Contract.IPropertyChangedEventArgsContract
{
	private System.ComponentModel.PropertyChangedEventArgs m_view;
	public PropertyChangedEventArgsViewToContractAddInAdapter(System.ComponentModel.PropertyChangedEventArgs view)
	{
		this.m_view = view;
	}
	public string PropertyName
	{
		get
		{
			return this.m_view.PropertyName;
		}
	}
	/// <summary>
	/// Returns the wrapped arguments so PropertyChangedEventArgsAddInAdapter can hand back the
	/// original.
	/// </summary>
	internal System.ComponentModel.PropertyChangedEventArgs GetSourceView()
	{
		return this.m_view;
	}
}
}
