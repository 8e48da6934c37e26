/*
 * Presents a command bar collection contract, received across the add-in boundary, as the
 * ICommandBarCollection view that add-in code works with. Every command bar coming back from the
 * contract, whether by name lookup, add, remove or enumeration, passes through
 * ICommandBarAddInAdapter.ContractToViewAdapter. That call unwraps a bar that began as a view in
 * this app domain and otherwise wraps it in a new ICommandBarContractToViewAddInAdapter.
 * GetSourceContract lets ICommandBarCollectionAddInAdapter.ViewToContractAdapter hand back the
 * original contract instead of stacking a second adapter on top of this one.
 */
using System.AddIn.Pipeline;
using Agilent.Vee.Extensibility;
using Agilent.Vee.Contract;
using System.Collections;
using System.Collections.Generic;

namespace Agilent.Vee.AddInSideAdapter
{
    /// <summary>
    /// Allows a client to adapt a ICommandBarCollectionContract contract to a view of ICommandBarCollection.
    /// </summary>
    public class ICommandBarCollectionContractToViewAddInAdapter : ICommandBarCollection
    {
        /// <summary>
        /// Constructs an ICommandBarCollectionContractToViewAddInAdapter.
        /// </summary>
        /// <param name="contract">The ICommandBarCollection contract to adapt into a view.</param>
        public ICommandBarCollectionContractToViewAddInAdapter(ICommandBarCollectionContract contract) 
        {
            m_contract = contract; 
            // The ContractHandle acquires a lifetime token on the contract, and keeping it in a
            // field holds the remote collection alive for as long as this view exists.
            m_handle = new ContractHandle(m_contract);
        }

        #region ICommandBarCollection Members

        /// <inheritdoc />
        public ICommandBar this[string name]  
        { 
            get 
            {
                return ICommandBarAddInAdapter.ContractToViewAdapter(m_contract[name]); 
            }
        }

        /// <inheritdoc />
        public ICommandBar AddToolBar(string name) 
        {
            return ICommandBarAddInAdapter.ContractToViewAdapter(m_contract.AddToolBar(name)); 
        }
        
        /// <inheritdoc />
        public ICommandBar RemoveToolBar(string name) 
        {
            return ICommandBarAddInAdapter.ContractToViewAdapter(m_contract.RemoveToolBar(name));
        }

        #endregion

        #region IEnumerable<Agilent.Vee.Extensibility.ICommandBar> Members

        /// <inheritdoc />
        public IEnumerator<ICommandBar> GetEnumerator()
        {
            // Each bar is adapted lazily as the caller advances, so an enumeration stopped early
            // adapts only the bars it reached.
            foreach (ICommandBarContract item in m_contract)
            {
                yield return ICommandBarAddInAdapter.ContractToViewAdapter(item); 
            }
            yield break;
        }

        #endregion

        #region IEnumerable Members

        #pragma warning disable 0419
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Delegating to the generic enumerator means both enumeration paths yield the same
            // adapted ICommandBar objects.
            return ((IEnumerable<ICommandBar>)this).GetEnumerator(); 
        }
        #pragma warning restore

        #endregion

        #region Internal Members

        internal ICommandBarCollectionContract GetSourceContract()
        {
            return m_contract; 
        }

        #endregion

        #region Private Members

        private ICommandBarCollectionContract m_contract;
        private ContractHandle m_handle;

        #endregion
    }
}
