/*
 * Exposes an ICommandLink view as an ICommandLinkContract. ICommandLinkAddInAdapter creates it
 * only when the view implements none of the button interfaces and is not an adapter from this
 * side. The properties forward to the view, and Command is converted to contract form on each
 * read.
 */
namespace Agilent.Vee.AddInSideAdapter
{
    using System.AddIn.Pipeline;

    using Agilent.Vee.Extensibility;
    using Agilent.Vee.Contract;

    public class ICommandLinkViewToContractAddInAdapter : ContractBase, ICommandLinkContract
    {
        ICommandLink m_view;

        public ICommandLinkViewToContractAddInAdapter(ICommandLink view)
        {
            m_view = view; 
        }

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

        /// <summary>
        /// ICommandLinkAddInAdapter.ContractToViewAdapter uses this to return the original view
        /// when this adapter comes back within the same application domain.
        /// </summary>
        internal ICommandLink GetSourceView()
        {
            return m_view;
        }
    }
}
