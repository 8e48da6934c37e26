/*
 * Wraps an expander-button link contract as an ICommandLinkExpanderButton view. Visible and
 * BeginGroup read and write the contract on every access and keep no local copy. Command converts
 * the contract's command through ICommandAddInAdapter on each read.
 */
namespace Agilent.Vee.AddInSideAdapter
{
    using System.AddIn.Pipeline;
    using System.Windows.Forms;

    using Agilent.Vee.Extensibility;
    using Agilent.Vee.Contract;

    public class ICommandLinkExpanderButtonContractToViewAddInAdapter : ICommandLinkExpanderButton
    {
        private ICommandLinkExpanderButtonContract m_contract;
        private ContractHandle m_handle;

        public ICommandLinkExpanderButtonContractToViewAddInAdapter(ICommandLinkExpanderButtonContract contract)
        {
            m_contract = contract;
            // Acquires a lifetime token so the contract stays alive while this adapter does; the
            // field is not read anywhere.
            m_handle = new ContractHandle(m_contract);
        }

        #region ICommandLink Members

        public bool Visible
        {
            get
            {
                return m_contract.Visible;
            }
            set
            {
                m_contract.Visible = value;
            }
        }

        public bool BeginGroup
        {
            get
            {
                return m_contract.BeginGroup;
            }
            set
            {
                m_contract.BeginGroup = value;
            }
        }

        public ICommand Command
        {
            get
            {
                return ICommandAddInAdapter.ContractToViewAdapter(m_contract.Command);
            }
        }

        #endregion

        /// <summary>
        /// Lets ICommandLinkExpanderButtonAddInAdapter.ViewToContractAdapter return the original
        /// contract instead of wrapping this adapter.
        /// </summary>
        internal ICommandLinkExpanderButtonContract GetSourceContract()
        {
            return m_contract;
        }
    }
}
