/*
 * Exposes an IContextMenu view as a context-menu contract, converting command links on each read
 * and rebuilding a Windows Forms owner control when Show is called.
 */
using System.AddIn.Pipeline;
using System.Windows.Forms;
using System.Drawing;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IContextMenuViewToContractAddInAdapter : ContractBase, IContextMenuContract
    {
        private IContextMenu m_view;

        public IContextMenuViewToContractAddInAdapter(IContextMenu view)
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

        public ICommandLinkCollectionContract CommandLinks
        {
            get
            {
                return ICommandLinkCollectionAddInAdapter.ViewToContractAdapter(m_view.CommandLinks);
            }
        }

        public void Show(System.AddIn.Contract.INativeHandleContract ownerControl, Point location)
        {
            // The native-handle contract is turned back into a WPF element and placed in a new
            // ElementHost so the view receives a Windows Forms Control; a new host is made on
            // every call, and a null owner stays null.
            m_view.Show(ownerControl!=null? new System.Windows.Forms.Integration.ElementHost(){Child= System.AddIn.Pipeline.FrameworkElementAdapters.ContractToViewAdapter(ownerControl)} : null, location);
        }

        /// <summary>
        /// Lets IContextMenuAddInAdapter return the original view on a round trip.
        /// </summary>
        internal IContextMenu GetSourceView()
        {
            return m_view;
        }

    }
}
