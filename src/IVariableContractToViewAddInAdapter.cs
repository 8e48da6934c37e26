/*
 * Presents a host variable contract to add-in code as an IVariable view. Each property reads the
 * contract on every call, and scope and type values pass through their own adapters to become view
 * enums.
 */
using System;
using System.AddIn.Contract;
using System.AddIn.Pipeline;

using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
	public class IVariableContractToViewAddInAdapter : Agilent.Vee.Extensibility.IVariable
	{
		private Agilent.Vee.Contract.IVariableContract m_contract;
		/// <summary>
		/// Holding this handle keeps a lifetime token on the contract for as long as the adapter
		/// lives.
		/// </summary>
		private System.AddIn.Pipeline.ContractHandle m_handle;

		public IVariableContractToViewAddInAdapter(Agilent.Vee.Contract.IVariableContract contract)
		{
			m_contract = contract;
			m_handle = new System.AddIn.Pipeline.ContractHandle(m_contract);
		}

		#region IVariable implementation
		public int Dimension
		{
			get
			{
				return m_contract.Dimension;
			}
		}

		public string Name
		{
			get
			{
				return m_contract.Name;
			}
		}

		public Agilent.Vee.Extensibility.VariableScope Scope
		{
			get
			{
				// The contract's scope value is translated by VariableScopeAddInAdapter on each
				// read rather than cast.
				return VariableScopeAddInAdapter.ContractToViewAdapter(m_contract.Scope);
			}
		}

		public Agilent.Vee.Extensibility.VariableType Type
		{
			get
			{
				return VariableTypeAddInAdapter.ContractToViewAdapter(m_contract.Type);
			}
		}

		public void ViewVariable()
		{
			m_contract.ViewVariable();
		}
		#endregion

		#region Private and Protected members

		// used when converting back to the source view
		internal Agilent.Vee.Contract.IVariableContract GetSourceContract()
		{
			// Returns the constructor's contract so IVariableAddInAdapter can unwrap this view
			// instead of wrapping it again.
			return m_contract;
		}

		#endregion
	}
}
