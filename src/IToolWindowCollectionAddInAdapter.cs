/*
 * Adapts a keyed collection of tool windows between the add-in's view interface and its contract.
 * The static helper converts in either direction and unwraps an adapter of the opposite kind
 * instead of adding another layer. Each adapter converts tool windows on the way in and on the way
 * out through IToolWindowAddInAdapter, so lookups, removals and membership tests by window object
 * get the form each side expects. Lookups by Guid pass the id straight through. Enumeration is
 * adapted item by item in both directions.
 */
using System;
using System.Collections.Generic;
using System.AddIn.Pipeline;
using Agilent.Vee.Contract;
using System.AddIn.Contract;
using System.Collections;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IToolWindowCollectionAddInAdapter
    {
        internal static Agilent.Vee.Extensibility.IToolWindowCollection ContractToViewAdapter(Agilent.Vee.Contract.IToolWindowCollectionContract contract)
        {
            // Only an in-domain object whose exact type is the view-to-contract adapter is
            // unwrapped. Proxies from another domain and any other type get a new wrapper.
            if (System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) == false && contract.GetType().Equals(typeof(IToolWindowCollectionViewToContractAddInAdapter)))
            {
                return ((IToolWindowCollectionViewToContractAddInAdapter)contract).GetSourceView();
            }
            return new IToolWindowCollectionContractToViewAddInAdapter(contract);
        }

        internal static IToolWindowCollectionContract ViewToContractAdapter(Agilent.Vee.Extensibility.IToolWindowCollection view)
        {
            if (view.GetType().Equals(typeof(IToolWindowCollectionContractToViewAddInAdapter)))
            {
                return ((IToolWindowCollectionContractToViewAddInAdapter)view).GetSourceContract();
            }
            return new IToolWindowCollectionViewToContractAddInAdapter(view);
        }
    }
    /// <summary>
    /// Class to adapt a Contract to a View.
    /// </summary>
    public class IToolWindowCollectionContractToViewAddInAdapter : Agilent.Vee.Extensibility.IToolWindowCollection
    {
        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.IToolWindowCollection"/>
        /// </summary>
        public IToolWindowCollectionContractToViewAddInAdapter(IToolWindowCollectionContract contract)
        {
            m_contract = contract;
            // The handle holds a lifetime token on the collection contract for as long as this
            // wrapper lives.
            m_handle = new ContractHandle(m_contract);
        }

        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.IToolWindowCollection"/>
        /// </summary>
        public Agilent.Vee.Extensibility.IToolWindow this[System.Guid toolWindowId]
        {
            get
            {
                // The result is converted on each access and not cached, so two reads of the same
                // id can return separate wrapper objects unless the contract is an in-domain
                // view-to-contract adapter.
                return IToolWindowAddInAdapter.ContractToViewAdapter(m_contract[toolWindowId]);
            }
        }

        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.IToolWindowCollection"/>
        /// </summary>
        public Agilent.Vee.Extensibility.IToolWindow RemoveToolWindow(Agilent.Vee.Extensibility.IToolWindow toolWindow)
        {
            // The argument is converted to a contract first, so a window that came from a
            // contract-to-view adapter reaches the host as its original contract rather than as a
            // second wrapper. The removed window that comes back is converted to a view.
            return IToolWindowAddInAdapter.ContractToViewAdapter(m_contract.RemoveToolWindow(IToolWindowAddInAdapter.ViewToContractAdapter(toolWindow)));
        }

        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.IToolWindowCollection"/>
        /// </summary>
        public Agilent.Vee.Extensibility.IToolWindow RemoveToolWindow(System.Guid toolWindowId)
        {
            return IToolWindowAddInAdapter.ContractToViewAdapter(m_contract.RemoveToolWindow(toolWindowId));
        }

        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.IToolWindowCollection"/>
        /// </summary>
        public bool Contains(System.Guid toolWindowId)
        {
            return m_contract.Contains(toolWindowId);
        }

        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.IToolWindowCollection"/>
        /// </summary>
        public bool Contains(Agilent.Vee.Extensibility.IToolWindow toolWindow)
        {
            // Membership by window object uses the same argument conversion as RemoveToolWindow.
            return m_contract.Contains(IToolWindowAddInAdapter.ViewToContractAdapter(toolWindow));
        }

        #region IEnumerable<IToolWindow> Members

        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.IToolWindowCollection"/>
        /// </summary>
        public System.Collections.Generic.IEnumerator<Agilent.Vee.Extensibility.IToolWindow> GetEnumerator()
        {
            // The iterator is lazy: the contract enumeration starts only on the first MoveNext,
            // and each item is wrapped when it is reached rather than all at once.
            foreach (IToolWindowContract contract in m_contract)
            {
                yield return IToolWindowAddInAdapter.ContractToViewAdapter(contract);
            }
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator delegates to the generic one, so both yield the same
            // converted items.
            return this.GetEnumerator();
        }

        #endregion

        internal IToolWindowCollectionContract GetSourceContract()
        {
            return m_contract;
        }

        private IToolWindowCollectionContract m_contract;
        private ContractHandle m_handle;

    }//IToolWindowCollectionContractToViewAddInAdapter

    /// <summary>
    /// Class to adapt a View to a Contract.
    /// </summary>
    public class IToolWindowCollectionViewToContractAddInAdapter : ContractBase, IToolWindowCollectionContract
    {
        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.IToolWindowCollection"/>
        /// </summary>
        public IToolWindowCollectionViewToContractAddInAdapter(Agilent.Vee.Extensibility.IToolWindowCollection view)
        {
            // No handle is kept here, because ContractBase handles this object's own lifetime as a
            // contract.
            m_view = view;
        }

        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.IToolWindowCollection"/>
        /// </summary>
        public IToolWindowContract this[System.Guid toolWindowId]
        {
            get
            {
                return IToolWindowAddInAdapter.ViewToContractAdapter(m_view[toolWindowId]);
            }
        }

        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.IToolWindowCollection"/>
        /// </summary>
        public IToolWindowContract RemoveToolWindow(IToolWindowContract toolWindow)
        {
            // This mirrors removal on the view side. The incoming contract is turned into a view,
            // which unwraps an in-domain adapter, and the view's result is turned back into a
            // contract.
            return IToolWindowAddInAdapter.ViewToContractAdapter(m_view.RemoveToolWindow(IToolWindowAddInAdapter.ContractToViewAdapter(toolWindow)));
        }

        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.IToolWindowCollection"/>
        /// </summary>
        public IToolWindowContract RemoveToolWindow(System.Guid toolWindowId)
        {
            return IToolWindowAddInAdapter.ViewToContractAdapter(m_view.RemoveToolWindow(toolWindowId));
        }

        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.IToolWindowCollection"/>
        /// </summary>
        public bool Contains(System.Guid toolWindowId)
        {
            return m_view.Contains(toolWindowId);
        }

        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.IToolWindowCollection"/>
        /// </summary>
        public bool Contains(IToolWindowContract toolWindow)
        {
            return m_view.Contains(IToolWindowAddInAdapter.ContractToViewAdapter(toolWindow));
        }

        #region IEnumerable<IToolWindowContract> Members

        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.IToolWindowCollection"/>
        /// </summary>
        public System.Collections.Generic.IEnumerator<IToolWindowContract> GetEnumerator()
        {
            // The view's enumerator is handed to RemotableEnumerator together with
            // IToolWindowAddInAdapter.ViewToContractAdapter as the conversion for each item.
            return new RemotableEnumerator<IToolWindowContract, Agilent.Vee.Extensibility.IToolWindow>(m_view.GetEnumerator(), IToolWindowAddInAdapter.ViewToContractAdapter);
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// The static helper uses this to return the original collection when this adapter comes
        /// back within the same application domain.
        /// </summary>
        internal Agilent.Vee.Extensibility.IToolWindowCollection GetSourceView()
        {
            return m_view;
        }
        private Agilent.Vee.Extensibility.IToolWindowCollection m_view;

    }//IToolWindowCollectionViewToContractAddInAdapter

}
