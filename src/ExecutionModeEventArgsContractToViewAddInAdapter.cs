/*
 * Presents an execution-mode event contract as the add-in's ExecutionModeEventArgs view, reading
 * the mode from the contract on each access.
 */
using System.AddIn.Pipeline;

namespace Agilent.Vee.AddInSideAdapter
{
    public class ExecutionModeEventArgsContractToViewAddInAdapter : Agilent.Vee.Extensibility.ExecutionModeEventArgs
    {
        private Agilent.Vee.Contract.IExecutionModeEventArgsContract m_contract;
        /// <summary>
        /// Keeps the contract's lifetime token held while this adapter is reachable.
        /// </summary>
        private ContractHandle m_handle;

        public ExecutionModeEventArgsContractToViewAddInAdapter(Agilent.Vee.Contract.IExecutionModeEventArgsContract contract)
        {
            m_contract = contract;
            m_handle = new ContractHandle(m_contract);
        }

        public override Extensibility.ExecutionMode ExecutionMode
        {
            get 
            {
                // Nothing is cached: every read calls across the contract and casts the result
                // into the view's mode type.
                return ExecutionModeAddInAdapter.ContractToViewAdapter(m_contract.ExecutionMode);
            }
        }

        internal Agilent.Vee.Contract.IExecutionModeEventArgsContract GetSourceContract()
        {
            return m_contract;
        }

    }

}
