/*
 * Exposes an ICommandLinkCollection view as a contract. Enumeration, the only operation, returns a
 * RemotableEnumerator. It wraps the view's enumerator and converts each ICommandLink with
 * ICommandLinkAddInAdapter.ViewToContractAdapter.
 */
using System.AddIn.Pipeline;
using Agilent.Vee.Extensibility;
using Agilent.Vee.Contract;
using System.Collections.Generic;
using System.Collections;

namespace Agilent.Vee.AddInSideAdapter
{
    /// <summary>
    /// Allows a ICommandLinkCollection implementation to expose a ICommandLinkCollectionContract contract.
    /// </summary>
    public class ICommandLinkCollectionViewToContractAddInAdapter : ContractBase, ICommandLinkCollectionContract
    {
        /// <summary>
        /// Constructs a ICommandLinkCollectionViewToContractAddInAdapter.
        /// </summary>
        /// <param name="view">The ICommandLinkCollection implementation to expose as a contract.</param>
        public ICommandLinkCollectionViewToContractAddInAdapter(ICommandLinkCollection view)
        {
            m_view = view;
        }

        #region IEnumerable<ICommandLinkContract> Members

        /// <inheritdoc />
        public IEnumerator<ICommandLinkContract> GetEnumerator()
        {
            // The view's enumerator is obtained at call time, and each element is converted only
            // when it is reached.
            return new RemotableEnumerator<ICommandLinkContract, ICommandLink>(m_view.GetEnumerator(),
                    ICommandLinkAddInAdapter.ViewToContractAdapter);
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<ICommandLinkContract>)this).GetEnumerator();
        }

        #endregion

        #region Internal Members

        /// <summary>
        /// Returns the wrapped view so it can be unwrapped rather than wrapped again.
        /// </summary>
        internal ICommandLinkCollection GetSourceView()
        {
            return m_view;
        }

        #endregion

        #region Private Members

        private ICommandLinkCollection m_view;

        #endregion
    }
}
