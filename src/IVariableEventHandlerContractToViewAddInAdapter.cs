/*
 * Wraps a host event handler contract so that an add-in view event can invoke it through an
 * ordinary .NET delegate.
 */
using System;
using System.AddIn.Contract;
using System.AddIn.Pipeline;

using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
	public class IVariableEventHandlerContractToViewAddInAdapter
	{
		private Agilent.Vee.Contract.IVariableEventHandlerContract m_contract;
		/// <summary>
		/// Keeps a lifetime token on the handler contract so it stays reachable while subscribed.
		/// </summary>
		private System.AddIn.Pipeline.ContractHandle m_handle;

		public IVariableEventHandlerContractToViewAddInAdapter(Agilent.Vee.Contract.IVariableEventHandlerContract contract)
		{
			m_contract = contract;
			m_handle = new System.AddIn.Pipeline.ContractHandle(m_contract);
		}

		#region Private and Protected members

		// used when converting back to the source view
		internal Agilent.Vee.Contract.IVariableEventHandlerContract GetSourceContract()
		{
			return m_contract;
		}

		/// <summary>
		/// The signature matches EventHandler of VariableEventArgs so it can be a delegate target;
		/// the sender is dropped, and only the converted args reach the contract.
		/// </summary>
		public void Handler(object sender, Agilent.Vee.Extensibility.VariableEventArgs args)
		{
			m_contract.EventHandler(VariableEventArgsAddInAdapter.ViewToContractAdapter(args));
		}
		
		#endregion
	}
}
