/*
 * Presents an output-window contract as an IOutputWindow view. Pane-returning members convert each
 * pane contract through IOutputWindowPaneAddInAdapter, and the name-based calls pass the name
 * straight through, so what an unknown or duplicate name does is decided on the contract side.
 */
using System.AddIn.Pipeline;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IOutputWindowContractToViewAddInAdapter : IOutputWindow
    {
        private IOutputWindowContract m_contract;
        /// <summary>
        /// Holds the contract's lifetime token while this adapter lives.
        /// </summary>
        private ContractHandle m_handle;


        public IOutputWindowContractToViewAddInAdapter(IOutputWindowContract contract)
        {
            m_contract = contract;
            m_handle = new ContractHandle(m_contract);
        }

        /// <summary>
        /// Set or retrieve the active pane
        /// </summary>
        public IOutputWindowPane ActivePane
        {
            set
            {
                // If value is a contract-to-view pane adapter, the conversion hands back its
                // original contract rather than a new wrapper; a null value throws during the
                // conversion's GetType call.
                m_contract.ActivePane = IOutputWindowPaneAddInAdapter.ViewToContractAdapter(value);
            }
            get
            {
                // Read across the contract on each access; nothing is cached on this side.
                return IOutputWindowPaneAddInAdapter.ContractToViewAdapter(m_contract.ActivePane);
            }
        }

        public IOutputWindowPane CreatePane(string name)
        {
            // The new pane arrives as a contract and is wrapped, or unwrapped if it is a local
            // view-to-contract adapter.
            return IOutputWindowPaneAddInAdapter.ContractToViewAdapter(m_contract.CreatePane(name));
        }

        public IOutputWindowPane GetPane(string name)
        {
            return IOutputWindowPaneAddInAdapter.ContractToViewAdapter(m_contract.GetPane(name));
        }
        
        public void ShowPane(string name)
        {
            m_contract.ShowPane(name);
        }

        public void RemovePane(string name)
        {
            m_contract.RemovePane(name);
        }
 
        public void ClearAllPanes()
        {
            m_contract.ClearAllPanes();
        }


        internal IOutputWindowContract GetSourceContract()
        {
            return m_contract;
        }

    }
}
