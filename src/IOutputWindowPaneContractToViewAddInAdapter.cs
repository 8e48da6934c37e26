/*
 * Presents an output-window pane contract as an IOutputWindowPane view; every member makes one
 * call across the contract, passing text unchanged.
 */
using System.AddIn.Pipeline;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IOutputWindowPaneContractToViewAddInAdapter : IOutputWindowPane
    {
        private IOutputWindowPaneContract m_contract;
        /// <summary>
        /// Holds the contract's lifetime token for as long as this adapter lives, keeping the pane
        /// on the other side available.
        /// </summary>
        private ContractHandle m_handle;


        public IOutputWindowPaneContractToViewAddInAdapter(IOutputWindowPaneContract contract)
        {
            m_contract = contract;
            m_handle = new ContractHandle(m_contract);
        }


        public string Name
        {
            get
            {
                return m_contract.Name;
            }

        }

        public void Clear()
        {
            m_contract.Clear();
        }

        public void Write(string text)
        {
            m_contract.Write(text);
        }

        public void WriteLine(string text)
        {
            m_contract.WriteLine(text);
        }

        /// <summary>
        /// Lets IOutputWindowPaneAddInAdapter pass the original contract back when this view
        /// crosses the boundary again.
        /// </summary>
        internal IOutputWindowPaneContract GetSourceContract()
        {
            return m_contract;
        }

    }
}
