/*
 * Exposes an IOutputWindow view as an output-window contract. Panes are converted to contract form
 * through IOutputWindowPaneAddInAdapter on every read or creation, incoming pane contracts are
 * converted to views before being set, and name-based calls pass the name to the view unchanged.
 */
using System.AddIn.Pipeline;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IOutputWindowViewToContractAddInAdapter : ContractBase, IOutputWindowContract
    {
        private IOutputWindow m_view;

        public IOutputWindowViewToContractAddInAdapter(IOutputWindow view)
        {
            m_view = view;
        }

        /// <summary>
        /// Set or retrieve the active pane
        /// </summary>
        public IOutputWindowPaneContract ActivePane
        {
            set
            {
                // A pane contract that is a local view-to-contract adapter is unwrapped to its
                // original view; a proxied one is wrapped in a new view adapter.
                m_view.ActivePane = IOutputWindowPaneAddInAdapter.ContractToViewAdapter(value);
            }
            get
            {
                // A null active pane on the view throws during conversion, at the GetType call.
                return IOutputWindowPaneAddInAdapter.ViewToContractAdapter(m_view.ActivePane);
            }
        }

        public IOutputWindowPaneContract CreatePane(string name)
        {
            // Each created pane is wrapped for the contract side unless it is already a
            // contract-to-view adapter, in which case its original contract is returned.
            return IOutputWindowPaneAddInAdapter.ViewToContractAdapter(m_view.CreatePane(name));
        }

        public IOutputWindowPaneContract GetPane(string name)
        {
            return IOutputWindowPaneAddInAdapter.ViewToContractAdapter(m_view.GetPane(name));
        }
        
        public void ShowPane(string name)
        {
            m_view.ShowPane(name);
        }

        public void RemovePane(string name)
        {
            m_view.RemovePane(name);
        }
 
        public void ClearAllPanes()
        {
            m_view.ClearAllPanes();
        }


        /// <summary>
        /// Used by IOutputWindowAddInAdapter to return the original view on a round trip.
        /// </summary>
        internal IOutputWindow GetSourceView()
        {
            return m_view;
        }

    }
}
