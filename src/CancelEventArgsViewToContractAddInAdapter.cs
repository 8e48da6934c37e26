/*
 * Exposes a CancelEventArgs view as a cancel-event contract, with Cancel reading and writing the
 * wrapped view directly and ContractBase supplying the contract lifetime handling.
 */
using System.AddIn.Pipeline;
using System.Windows.Forms;
using System.ComponentModel;

namespace Agilent.Vee.AddInSideAdapter
{
    public class CancelEventArgsViewToContractAddInAdapter : ContractBase, Agilent.Vee.Contract.ICancelEventArgsContract
    {
        private CancelEventArgs m_view;

        public CancelEventArgsViewToContractAddInAdapter(CancelEventArgs view)
        {
            m_view = view;
        }

        public bool Cancel
        {
            get
            {
                return m_view.Cancel;
            }
            set
            {
                m_view.Cancel = value;
            }
        }


        /// <summary>
        /// Used by CancelEventArgsAddInAdapter to return the original view when this adapter comes
        /// back across the boundary.
        /// </summary>
        internal CancelEventArgs GetSourceView()
        {
            return m_view;
        }

    }
}
