/*
 * Exposes an IConnection view as a connection contract, converting each terminal to its contract
 * form on every read.
 */
using Agilent.Vee.Extensibility;
using Agilent.Vee.Contract;
using System.AddIn.Pipeline;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IConnectionViewToContractAddInAdapter : ContractBase, IConnectionContract
    {
        private IConnection m_view;

        public IConnectionViewToContractAddInAdapter(IConnection view)
        {
            m_view = view;
        }

        public ITerminalContract StartTerminal
        {
            get
            {
                return ITerminalAddInAdapter.ViewToContractAdapter(m_view.StartTerminal);
            }
        }

        public ITerminalContract EndTerminal
        {
            get
            {
                return ITerminalAddInAdapter.ViewToContractAdapter(m_view.EndTerminal);
            }
        }

        
        /// <summary>
        /// Lets IConnectionAddInAdapter return the original view when this adapter crosses back.
        /// </summary>
        internal IConnection GetSourceView()
        {
            return m_view;
        }

    }
}
