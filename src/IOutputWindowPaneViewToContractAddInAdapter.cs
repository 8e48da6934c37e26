/*
 * Exposes an IOutputWindowPane view as a pane contract, with every member forwarding straight to
 * the view and text passed unchanged.
 */
using System.AddIn.Pipeline;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IOutputWindowPaneViewToContractAddInAdapter : ContractBase, IOutputWindowPaneContract
    {
        private IOutputWindowPane m_view;

        public IOutputWindowPaneViewToContractAddInAdapter(IOutputWindowPane view)
        {
            m_view = view;
        }

        public string Name
        {
            get
            {
                return m_view.Name;
            }
        }

        public void Clear()
        {
            m_view.Clear();
        }

        public void Write(string text)
        {
            m_view.Write(text);
        }

        public void WriteLine(string text)
        {
            m_view.WriteLine(text);
        }

        /// <summary>
        /// Lets IOutputWindowPaneAddInAdapter return the original view when this adapter comes
        /// back, so a round trip does not stack wrappers.
        /// </summary>
        internal IOutputWindowPane GetSourceView()
        {
            return m_view;
        }

    }
}
