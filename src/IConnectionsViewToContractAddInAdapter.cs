/*
 * Exposes an IConnections view as a connection-collection contract. Terminals are converted to
 * contract form on each access, the end-terminal list is wrapped as a list contract with
 * converters both ways, and enumeration hands out a RemotableEnumerator that converts each
 * IConnection through IConnectionAddInAdapter.
 */
using System.Collections.Generic;
using System.AddIn.Pipeline;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IConnectionsViewToContractAddInAdapter : ContractBase, IConnectionsContract
    {
        private IConnections m_view;

        public IConnectionsViewToContractAddInAdapter(IConnections view)
        {
            m_view = view;
        }

        public System.AddIn.Contract.IListContract<ITerminalContract> GetEndTerminals
        {
            get
            {
                // The forward converter turns each view terminal into a contract as it is read,
                // and the reverse one converts contracts written into the list back to views.
                return CollectionAdapters.ToIListContract<ITerminal, ITerminalContract>(m_view.GetEndTerminals, ITerminalAddInAdapter.ViewToContractAdapter, ITerminalAddInAdapter.ContractToViewAdapter);
            }
        }

        public ITerminalContract GetStartTerminal
        {
            get
            {
                return ITerminalAddInAdapter.ViewToContractAdapter(m_view.GetStartTerminal);
            }
        }

        public System.Collections.Generic.IEnumerator<IConnectionContract> GetEnumerator()
        {

            // A fresh enumerator over the view is taken on each call and paired with the
            // connection converter.
            return new RemotableEnumerator<IConnectionContract, IConnection>(m_view.GetEnumerator(), IConnectionAddInAdapter.ViewToContractAdapter);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {

            return this.GetEnumerator();
        }


        /// <summary>
        /// Used by IConnectionsAddInAdapter to return the original view on a round trip.
        /// </summary>
        internal IConnections GetSourceView()
        {
            return m_view;
        }

    }
}
