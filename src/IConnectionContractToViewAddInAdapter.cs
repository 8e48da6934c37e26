/*
 * Presents a connection contract as an IConnection view, converting its start and end terminals
 * through ITerminalAddInAdapter on every read.
 */
using Agilent.Vee.Extensibility;
using Agilent.Vee.Contract;
using System.AddIn.Pipeline;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IConnectionContractToViewAddInAdapter : IConnection
    {
        private IConnectionContract m_contract;
        /// <summary>
        /// Holds the contract's lifetime token for as long as this adapter lives.
        /// </summary>
        private ContractHandle m_handle;

        public IConnectionContractToViewAddInAdapter(IConnectionContract contract)
        {
            m_contract = contract;
            m_handle = new ContractHandle(m_contract);
        }

        public ITerminal StartTerminal
        {
            get
            {
                // Nothing is cached, so each read calls across the contract and goes through the
                // terminal adapter again.
                return ITerminalAddInAdapter.ContractToViewAdapter(m_contract.StartTerminal);
            }
        }

        public ITerminal EndTerminal
        {
            get
            {
                return ITerminalAddInAdapter.ContractToViewAdapter(m_contract.EndTerminal);
            }
        }

        internal IConnectionContract GetSourceContract()
        {
            return m_contract;
        }

    }
}
