/*
 * Exposes an ExecutionModeEventArgs view as a contract, converting the mode on every read;
 * GetSourceView lets ExecutionModeEventArgsAddInAdapter hand back the original view on a round
 * trip.
 */
using System.AddIn.Pipeline;
using System.Windows.Forms;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    public class ExecutionModeEventArgsViewToContractAddInAdapter : ContractBase, IExecutionModeEventArgsContract
    {
        private ExecutionModeEventArgs m_view;

        public ExecutionModeEventArgsViewToContractAddInAdapter(ExecutionModeEventArgs view)
        {
            m_view = view;
        }

        public ExecutionModeContract ExecutionMode
        {
            get 
            {
                // The read-only mode is converted by cast each time, so the contract side sees the
                // view's current value.
                return ExecutionModeAddInAdapter.ViewToContractAdapter(m_view.ExecutionMode);
            }
        }

        internal ExecutionModeEventArgs GetSourceView()
        {
            return m_view;
        }

    }
}
