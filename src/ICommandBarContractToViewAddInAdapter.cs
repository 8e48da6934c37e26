/*
 * Wraps an ICommandBarContract from across the add-in boundary as an ICommandBar view. Simple
 * properties and UpdateLayout forward directly to the contract. CommandLinks and DockTo convert
 * their values through the command link collection adapter and the dock position adapter.
 * GetSourceContract lets ICommandBarAddInAdapter.ViewToContractAdapter return the underlying
 * contract rather than wrapping this adapter again.
 */
using System.AddIn.Pipeline;
using System.AddIn.Contract;
using Agilent.Vee.Extensibility;
using Agilent.Vee.Contract;

namespace Agilent.Vee.AddInSideAdapter
{
    /// <summary>
    /// Allows a client to adapt the ICommandBarContract contract to a ICommandBar view.
    /// </summary>
    public class ICommandBarContractToViewAddInAdapter : ICommandBar
    {
        /// <summary>
        /// Constructs an ICommandBarContractToViewAddInAdapter.
        /// </summary>
        /// <param name="contract">The contract to adapt into a view.</param>
        public ICommandBarContractToViewAddInAdapter(ICommandBarContract contract)
        {
            m_contract = contract;
            // Holding the handle keeps a lifetime token on the contract, so the remote bar is not
            // released while this view is still reachable.
            m_handle = new ContractHandle(m_contract); 
        }	

        #region ICommandBar Members
        
        /// <inheritdoc />
        public ICommandLinkCollection CommandLinks 
        { 
            get 
            {
                // The link collection is adapted again on every read rather than cached.
                return ICommandLinkCollectionAddInAdapter.ContractToViewAdapter(m_contract.CommandLinks); 
            }
        }

        /// <inheritdoc />
        public bool HasOptionsButton { get { return m_contract.HasOptionsButton; } set { m_contract.HasOptionsButton = value; } }

        /// <inheritdoc />
        public string Name { get { return m_contract.Name; } }

        /// <inheritdoc />
        public string Text { get { return m_contract.Text; } set { m_contract.Text = value; } }

        /// <inheritdoc />
        public bool Visible { get { return m_contract.Visible; } set { m_contract.Visible = value; } }

        /// <inheritdoc />
        public void DockTo(ToolBarDockPosition dockPosition, int dockedRow, int dockedColumn, bool requiresNewRow)
        {
            // The view's dock position is converted into its contract form before the call; the
            // row, the column and the new-row flag pass through unchanged.
            m_contract.DockTo(ToolBarDockPositionAddInAdapter.ViewToContractAdapter(dockPosition), dockedRow, dockedColumn, requiresNewRow);
        }

        /// <inheritdoc />
        public void UpdateLayout()
        {
            m_contract.UpdateLayout();
        }

        #endregion

        #region Internal Members
        internal ICommandBarContract GetSourceContract()
        {
            return m_contract; 
        }

        #endregion

        #region Private Members

        private ICommandBarContract m_contract;
        private ContractHandle m_handle; 

        #endregion
    }
}
