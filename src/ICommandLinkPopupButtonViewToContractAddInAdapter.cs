/*
 * Exposes an ICommandLinkPopupButton view as its contract, with ContractBase supplying the
 * IContract members. Every property forwards to the view on each access. Command is converted to a
 * contract through ICommandAddInAdapter on every read.
 */
namespace Agilent.Vee.AddInSideAdapter
{
    using System.AddIn.Pipeline;

    using Agilent.Vee.Extensibility;
    using Agilent.Vee.Contract;

    public class ICommandLinkPopupButtonViewToContractAddInAdapter : ContractBase, ICommandLinkPopupButtonContract
    {
        ICommandLinkPopupButton m_view;

        public ICommandLinkPopupButtonViewToContractAddInAdapter(ICommandLinkPopupButton view)
        {
            m_view = view; 
        }
       
        #region ICommandLinkContract Members
        
        public bool Visible
        {
            get
            {
                return m_view.Visible;
            }
            set
            {
                m_view.Visible = value;
            }
        }

        public bool BeginGroup
        {
            get
            {
                return m_view.BeginGroup;
            }
            set
            {
                m_view.BeginGroup = value;
            }
        }

        public ICommandContract Command
        {
            get
            {
                return ICommandAddInAdapter.ViewToContractAdapter(m_view.Command);
            }
        }

        #endregion

        /// <summary>
        /// Used by ICommandLinkPopupButtonAddInAdapter.ContractToViewAdapter to return the original
        /// view when this adapter comes back within this AppDomain.
        /// </summary>
        internal ICommandLinkPopupButton GetSourceView()
        {
            return m_view;
        }
    }
}
