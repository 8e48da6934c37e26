/*
 * Presents a context-menu contract as an IContextMenu view. Name and command links are read from
 * the contract on each access, and Show carries a Windows Forms owner control across as a
 * native-handle contract.
 */
using System.Windows.Forms;
using System.AddIn.Pipeline;
using System.Drawing;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IContextMenuContractToViewAddInAdapter : IContextMenu
    {
        private IContextMenuContract m_contract;
        /// <summary>
        /// Holds the contract's lifetime token while this adapter lives.
        /// </summary>
        private ContractHandle m_handle;


        public IContextMenuContractToViewAddInAdapter(IContextMenuContract contract)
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

        public ICommandLinkCollection CommandLinks 
        {
        get
        {
            return ICommandLinkCollectionAddInAdapter.ContractToViewAdapter(m_contract.CommandLinks);
        }
        }

        public void Show(Control ownerControl, Point location)
        {
            // A Windows Forms control cannot cross the contract directly, so it is placed in a new
            // WPF WindowsFormsHost with the system control brush as background and converted to a
            // native-handle contract; a null owner passes null, and the location goes through
            // unchanged.
            m_contract.Show(ownerControl!=null? System.AddIn.Pipeline.FrameworkElementAdapters.ViewToContractAdapter(new System.Windows.Forms.Integration.WindowsFormsHost { Child = ownerControl, Background = System.Windows.SystemColors.ControlBrush }): null, location);
        }

        internal IContextMenuContract GetSourceContract()
        {
            return m_contract;
        }

    }
}
