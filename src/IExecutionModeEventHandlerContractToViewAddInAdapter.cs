using Agilent.Vee.Contract;
using System.AddIn.Pipeline;
using System;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    /// <summary>
    /// Subscriber delegate/method for internally raised events.
    /// </summary>
    public class IExecutionModeEventHandlerContractToViewAddInAdapter
    {
		private IExecutionModeEventHandlerContract m_contract;
        /// <summary>
        /// Holds a lifetime token on the contract. It is only assigned, yet without it the
        /// contract's lifetime can end while Handler is still subscribed.
        /// </summary>
        private ContractHandle m_handle; // Will create a handle to our Contract that lives as long as the Adapter exists.
        /// <summary>
        /// Subscriber delegate/method for internally raised events.
        /// </summary>
        public IExecutionModeEventHandlerContractToViewAddInAdapter(IExecutionModeEventHandlerContract contract)
        {
            m_contract = contract;
            m_handle = new ContractHandle(m_contract); // Default .ctor for ContractHandle makes it value based, to allow the Contract act like a value object.
        }

        /// <summary>
        /// Internal method to get the Contract that was the source of this adapter.
        /// </summary>
        internal IExecutionModeEventHandlerContract GetSourceContract()
        {
            return m_contract;
        }

        /// <summary>
        /// Subscriber delegate/method for internally raised events.
        /// </summary>
        public void Handler(object sender, ExecutionModeEventArgs args)
        {
			// The sender is dropped. Only the args reach the other side, converted to a contract.
			m_contract.EventHandler(Agilent.Vee.AddInSideAdapter.ExecutionModeEventArgsAddInAdapter.ViewToContractAdapter(args));
        }
    }
}
