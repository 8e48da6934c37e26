/*
 * Wraps a local view-typed event-args object as a contract, with ContractBase supplying lifetime
 * handling.
 */
using System.AddIn.Pipeline;
using Agilent.Vee.Extensibility;
using Agilent.Vee.Contract;

namespace Agilent.Vee.AddInSideAdapter
{
    public class VeeObjectEventArgsViewToContractAddInAdapter : ContractBase, IVeeObjectEventArgsContract
    {
        private VeeObjectEventArgs m_view;

        public VeeObjectEventArgsViewToContractAddInAdapter(VeeObjectEventArgs view)
        {
            this.m_view = view;
        }

        public Agilent.Vee.Contract.IVeeObjectContract VeeObject
        {
            get
            {
                // Converted on every read, not cached.
                return Agilent.Vee.AddInSideAdapter.IVeeObjectAddInAdapter.ViewToContractAdapter(m_view.VeeObject);
            }
        }

        /// <summary>
        /// Lets the converter return the wrapped view rather than wrapping it twice.
        /// </summary>
        internal VeeObjectEventArgs GetSourceView()
        {
            return this.m_view;
        }
    }
}
