/*
 * Presents a contract as a view-typed event-args object, passing each property read through to the
 * contract.
 */
using System.AddIn.Pipeline;
using Agilent.Vee.Extensibility;
using Agilent.Vee.Contract;

namespace Agilent.Vee.AddInSideAdapter
{
    public class VeeObjectEventArgsContractToViewAddInAdapter : VeeObjectEventArgs
    {
        private IVeeObjectEventArgsContract m_contract;
        private ContractHandle m_handle;

        public VeeObjectEventArgsContractToViewAddInAdapter(IVeeObjectEventArgsContract contract)
        {
            this.m_contract = contract;
            // The ContractHandle acquires a lifetime token on the contract, keeping the remote
            // object alive while this adapter holds it.
            this.m_handle = new ContractHandle(m_contract);
        }

        public override IVeeObject VeeObject
        {
            get
            {
                // Nothing is cached; each read asks the contract again and converts the result.
                return Agilent.Vee.AddInSideAdapter.IVeeObjectAddInAdapter.ContractToViewAdapter(m_contract.VeeObject);
            }
        }

        /// <summary>
        /// Lets the converter return the wrapped contract rather than wrapping it twice.
        /// </summary>
        internal IVeeObjectEventArgsContract GetSourceContract()
        {
            return this.m_contract;
        }
    }
}
