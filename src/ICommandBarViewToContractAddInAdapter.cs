/*
 * Exposes an add-in-side ICommandBar implementation as an ICommandBarContract, mirroring
 * ICommandBarContractToViewAddInAdapter. Calls arriving through the contract are forwarded to the
 * wrapped view. The command link collection is converted with
 * ICommandLinkCollectionAddInAdapter.ViewToContractAdapter, and the dock position with
 * ToolBarDockPositionAddInAdapter.ContractToViewAdapter. GetSourceView allows
 * ICommandBarAddInAdapter.ContractToViewAdapter to return the original view when this object is
 * used in its own app domain.
 */
using System.AddIn.Pipeline;
using System.AddIn.Contract;
using Agilent.Vee.Extensibility;
using Agilent.Vee.Contract;

namespace Agilent.Vee.AddInSideAdapter
{
    /// <summary>
    /// Allows a ICommandBar implementation to expose a ICommandBarContract contract.
    /// </summary>
    public class ICommandBarViewToContractAddInAdapter : ContractBase, ICommandBarContract
    {
        /// <summary>
        /// Constructs a ICommandBarViewToContractAddInAdapter.
        /// </summary>
        /// <param name="view">The ICommandBar implementation to expose as a contract.</param>
        public ICommandBarViewToContractAddInAdapter(ICommandBar view)
        {
            m_view = view; 
        }

        #region ICommandBarContract Members

        /// <inheritdoc />
        public ICommandLinkCollectionContract CommandLinks 
        { 
            get 
            {
                // The collection is converted on each read, so repeated reads may return different
                // contract objects for the same links.
                return ICommandLinkCollectionAddInAdapter.ViewToContractAdapter(m_view.CommandLinks);
            }
        }

        /// <inheritdoc />
        public bool HasOptionsButton { get { return m_view.HasOptionsButton; } set { m_view.HasOptionsButton = value; } }

        /// <inheritdoc />
        public string Name { get { return m_view.Name; } }

        /// <inheritdoc />
        public string Text { get { return m_view.Text; } set { m_view.Text = value; } }

        /// <inheritdoc />
        public bool Visible { get { return m_view.Visible; } set { m_view.Visible = value; } }

        /// <inheritdoc />
        public void DockTo(ToolBarDockPositionContract dockPosition, int dockedRow, int dockedColumn, bool requiresNewRow)
        {		
            // The dock position arrives in contract form and is turned back into the view's type
            // before the view is docked; the numeric arguments and the flag are passed as given.
            m_view.DockTo(ToolBarDockPositionAddInAdapter.ContractToViewAdapter(dockPosition), dockedRow, dockedColumn, requiresNewRow);
        }

        /// <inheritdoc />
        public void UpdateLayout()
        {
            m_view.UpdateLayout(); 
        }
        #endregion

        #region Internal Members
        /// <summary>
        /// Returning the original view lets a round trip through the contract end with the same
        /// ICommandBar object it started with.
        /// </summary>
        internal ICommandBar GetSourceView()
        {
            return m_view; 
        }
        #endregion

        #region Private Members

        /// <summary>
        /// The wrapped bar that every contract member reads from or writes to.
        /// </summary>
        private ICommandBar m_view;

        #endregion
    }
   
}
