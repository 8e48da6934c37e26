/*
 * Presents a generic ICommandLinkContract as an ICommandLink view. ICommandLinkAddInAdapter uses
 * it as the fallback when the contract supports none of the button-specific contracts and is not
 * an adapter from this side. Visible and BeginGroup forward to the contract, and Command is
 * converted on each read.
 */
namespace Agilent.Vee.AddInSideAdapter
{
    using System.AddIn.Pipeline;

    using Agilent.Vee.Extensibility;
    using Agilent.Vee.Contract;

    public class ICommandLinkContractToViewAddInAdapter : ICommandLink
    {
        ICommandLinkContract m_contract;
        /// <summary>
        /// Holds a lifetime token on the contract for as long as this adapter lives; the field is
        /// otherwise unused.
        /// </summary>
        ContractHandle m_handle;

        public ICommandLinkContractToViewAddInAdapter(ICommandLinkContract contract)
        {
            m_contract = contract;
            m_handle = new ContractHandle(m_contract); 
        }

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

        /// <summary>
        /// Lets ICommandLinkAddInAdapter.ViewToContractAdapter return the original contract rather
        /// than wrapping this view.
        /// </summary>
        internal ICommandLinkContract GetSourceContract()
        {
            return m_contract;
        }
    }
}
