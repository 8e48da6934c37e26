/*
 * Presents a command link collection contract as an ICommandLinkCollection view. Each element is
 * converted with ICommandLinkAddInAdapter.ContractToViewAdapter as the caller enumerates. The
 * ContractHandle created in the constructor holds a lifetime token on the contract for as long as
 * this adapter lives.
 */
using System.AddIn.Pipeline;
using Agilent.Vee.Extensibility;
using Agilent.Vee.Contract;
using System.Collections;
using System.Collections.Generic;

namespace Agilent.Vee.AddInSideAdapter
{
    /// <summary>
    /// Allows a client to adapt a ICommandLinkCollectionContract contract to a view of ICommandLinkCollection.
    /// </summary>
    public class ICommandLinkCollectionContractToViewAddInAdapter : ICommandLinkCollection
    {
        /// <summary>
        /// Constructs an ICommandLinkCollectionContractToViewAddInAdapter.
        /// </summary>
        /// <param name="contract">The ICommandLinkCollection contract to adapt into a view.</param>
        public ICommandLinkCollectionContractToViewAddInAdapter(ICommandLinkCollectionContract contract)
        {
            m_contract = contract;
            m_handle = new ContractHandle(m_contract);
        }

        #region IEnumerable<Agilent.Vee.Extensibility.ICommandLink> Members

        /// <inheritdoc />
        public IEnumerator<ICommandLink> GetEnumerator()
        {
            // Each pass builds fresh view objects; nothing is cached between enumerations.
            foreach (ICommandLinkContract item in m_contract)
            {
                yield return ICommandLinkAddInAdapter.ContractToViewAdapter(item);
            }
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<ICommandLink>)this).GetEnumerator();
        }

        #endregion

        #region Internal Members

        /// <summary>
        /// Returns the contract unchanged, so it can be unwrapped instead of being wrapped again.
        /// </summary>
        internal ICommandLinkCollectionContract GetSourceContract()
        {
            return m_contract;
        }

        #endregion

        #region Private Members

        private ICommandLinkCollectionContract m_contract;
        /// <summary>
        /// Never read, but holding it keeps the contract's lifetime token.
        /// </summary>
        private ContractHandle m_handle;

        #endregion
    }
}
