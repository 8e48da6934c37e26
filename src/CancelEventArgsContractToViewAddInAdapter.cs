/*
 * Presents a cancel-event contract as a CancelEventArgs for add-in code, forwarding Cancel reads
 * and writes to the contract.
 */
using System.ComponentModel;
using System.AddIn.Pipeline;

namespace Agilent.Vee.AddInSideAdapter
{
    public class CancelEventArgsContractToViewAddInAdapter : System.ComponentModel.CancelEventArgs
    {
        private Agilent.Vee.Contract.ICancelEventArgsContract m_contract;
        /// <summary>
        /// Holds a lifetime token on the contract for as long as this adapter lives, so the other
        /// side keeps the contract alive.
        /// </summary>
        private ContractHandle m_handle;

        /// <summary>
        /// The base value is seeded once from the contract's Cancel at construction.
        /// </summary>
        public CancelEventArgsContractToViewAddInAdapter(Agilent.Vee.Contract.ICancelEventArgsContract contract) : base(contract.Cancel)
        {
            m_contract = contract;
            m_handle = new ContractHandle(m_contract);
        }

        /// <summary>
        /// Declared without override, this hides the base property: code holding the object as this
        /// adapter type reaches the contract, but code holding it as CancelEventArgs reads and
        /// writes only the base value seeded in the constructor.
        /// </summary>
        public bool Cancel
            {
                get
                {
                    return m_contract.Cancel;
                }
                set
                {
                    m_contract.Cancel = value;
                }
        }

 
        internal Agilent.Vee.Contract.ICancelEventArgsContract GetSourceContract()
        {
            return m_contract;
        }

    }

}
