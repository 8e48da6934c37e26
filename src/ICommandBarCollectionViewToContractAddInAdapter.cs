/*
 * Exposes an add-in-side ICommandBarCollection implementation as an ICommandBarCollectionContract
 * so it can be called across the add-in boundary. Each command bar view the wrapped collection
 * returns is converted by ICommandBarAddInAdapter.ViewToContractAdapter. That returns the original
 * contract when the view is itself a contract-to-view adapter, and otherwise wraps the view.
 * ContractBase supplies the contract's lifetime handling. GetSourceView lets
 * ICommandBarCollectionAddInAdapter.ContractToViewAdapter unwrap this object when it is used
 * within its own app domain.
 */
using System.AddIn.Pipeline;
using Agilent.Vee.Extensibility;
using Agilent.Vee.Contract;
using System.Collections.Generic;
using System.Collections;

namespace Agilent.Vee.AddInSideAdapter
{
    /// <summary>
    /// Allows a ICommandBarCollecton implementation to expose a ICommandBarCollectionContract contract.
    /// </summary>
    public class ICommandBarCollectionViewToContractAddInAdapter : ContractBase, ICommandBarCollectionContract
    {
        /// <summary>
        /// Constructs a ICommandBarCollectionViewToContractAddInAdapter.
        /// </summary>
        /// <param name="view">The ICommandBarCollection implementation to expose as a contract.</param>
        public ICommandBarCollectionViewToContractAddInAdapter(ICommandBarCollection view) 
        {
            m_view = view; 
        }

        /// <inheritdoc />
        public ICommandBarContract this[string name]
        {
            get
            {
                return ICommandBarAddInAdapter.ViewToContractAdapter(m_view[name]); 
            }
        }

        /// <inheritdoc />
        public ICommandBarContract AddToolBar(string name)
        {
            return ICommandBarAddInAdapter.ViewToContractAdapter(m_view.AddToolBar(name));
        }

        /// <inheritdoc />
        public ICommandBarContract RemoveToolBar(string name)
        {
            return ICommandBarAddInAdapter.ViewToContractAdapter(m_view.RemoveToolBar(name));
        }

        #region IEnumerable<ICommandBarContract> Members

        /// <inheritdoc />
        public IEnumerator<ICommandBarContract> GetEnumerator()
        {
            // RemotableEnumerator is given the view's enumerator together with
            // ViewToContractAdapter, so each command bar is converted into a contract as it is
            // enumerated.
            return new RemotableEnumerator<ICommandBarContract, ICommandBar>(m_view.GetEnumerator(), 
                    ICommandBarAddInAdapter.ViewToContractAdapter);
        }

        #endregion

        #region IEnumerable Members

        #pragma warning disable 0419
        IEnumerator IEnumerable.GetEnumerator()
        { 
            // The non-generic path reuses the generic enumerator, so both hand out converted
            // contracts.
            return ((IEnumerable<ICommandBarContract>)this).GetEnumerator(); 
        }
        #pragma warning restore

        #endregion

        #region Internal Members

        internal ICommandBarCollection GetSourceView()
        {
            return m_view; 
        }

        #endregion

        #region Private Members

        /// <summary>
        /// The wrapped collection; every contract member forwards to it.
        /// </summary>
        private ICommandBarCollection m_view; 

        #endregion
    }
    
}
