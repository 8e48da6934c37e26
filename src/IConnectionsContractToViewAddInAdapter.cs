/*
 * Presents a connection-collection contract as an IConnections view. The end-terminal list and the
 * start terminal are converted through ITerminalAddInAdapter on each access, and enumeration
 * converts each connection contract to a view lazily as the caller steps through it.
 */
using Agilent.Vee.Extensibility;
using System.Collections.Generic;
using Agilent.Vee.Contract;
using System.AddIn.Pipeline;
using System.Collections;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IConnectionsContractToViewAddInAdapter : IConnections
    {
        private IConnectionsContract m_contract;
        /// <summary>
        /// Holds the contract's lifetime token while this adapter lives.
        /// </summary>
        private ContractHandle m_handle;

        public IConnectionsContractToViewAddInAdapter(IConnectionsContract contract)
        {
            m_contract = contract;
            m_handle = new ContractHandle(m_contract);
        }

        public IList<ITerminal> GetEndTerminals
        {
            get
            {
                // The list adapter gets converters in both directions, so items read become views
                // and items written go back as contracts; a new list wrapper is made on each read.
                return CollectionAdapters.ToIList<ITerminalContract, ITerminal>(m_contract.GetEndTerminals, ITerminalAddInAdapter.ContractToViewAdapter, ITerminalAddInAdapter.ViewToContractAdapter);
            }
        }

        public ITerminal GetStartTerminal
        {
            get
            {
                return ITerminalAddInAdapter.ContractToViewAdapter(m_contract.GetStartTerminal);
            }
        }

        public IEnumerator<IConnection> GetEnumerator()
        {
            // As an iterator, nothing is read from the contract until enumeration starts, and each
            // item is converted only when it is reached.
            foreach (IConnectionContract contract in m_contract) { yield return IConnectionAddInAdapter.ContractToViewAdapter(contract); }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator reuses the converting generic one.
            return this.GetEnumerator();
        }
        
        internal IConnectionsContract GetSourceContract()
        {
            return m_contract;
        }

    }
}
