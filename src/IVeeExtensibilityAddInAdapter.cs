/*
 * Adapts the add-in's extensibility entry point between its view interface and the contract the
 * host calls. The static helper converts in either direction and unwraps an adapter of the
 * opposite kind instead of nesting another. The view-to-contract class is the one marked as the
 * add-in-side adapter, so host lifecycle calls arrive there and are forwarded to the add-in's
 * view. The contract-to-view class forwards the same calls the other way. Only OnConnection
 * carries arguments, and both are converted on the way through.
 */
using System;
using System.AddIn.Pipeline;
using Agilent.Vee.Contract;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IVeeExtensibilityAddInAdapter
    {
        internal static Agilent.Vee.Extensibility.IVeeExtensibility ContractToViewAdapter(Agilent.Vee.Contract.IVeeExtensibilityContract contract)
        {
            // An in-domain view-to-contract adapter is unwrapped to its original view. A
            // cross-domain proxy, or anything else, is wrapped in a new adapter.
            if (System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) == false && contract.GetType().Equals(typeof(IVeeExtensibilityViewToContractAddInAdapter)))
            {
                return ((IVeeExtensibilityViewToContractAddInAdapter)contract).GetSourceView();
            }
            return new IVeeExtensibilityContractToViewAddInAdapter(contract);
        }

        internal static IVeeExtensibilityContract ViewToContractAdapter(Agilent.Vee.Extensibility.IVeeExtensibility view)
        {
            if (view.GetType().Equals(typeof(IVeeExtensibilityContractToViewAddInAdapter)))
            {
                return ((IVeeExtensibilityContractToViewAddInAdapter)view).GetSourceContract();
            }
            return new IVeeExtensibilityViewToContractAddInAdapter(view);
        }
    }
    /// <summary>
    /// Class to adapt a Contract to a View.
    /// </summary>
    public class IVeeExtensibilityContractToViewAddInAdapter : Agilent.Vee.Extensibility.IVeeExtensibility
    {
        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.IVeeExtensibility"/>
        /// </summary>
        public IVeeExtensibilityContractToViewAddInAdapter(IVeeExtensibilityContract contract)
        {
            m_contract = contract;
            // The handle holds a lifetime token on the extensibility contract while this wrapper
            // lives, so the other side keeps it available.
            m_handle = new ContractHandle(m_contract);
        }

        #region IVeeExtensibility Method Members

        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.IVeeExtensibility"/>
        /// </summary>
        public void OnBeginShutdown()
        {
            m_contract.OnBeginShutdown();
        }

        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.IVeeExtensibility"/>
        /// </summary>
        public void OnConnection(Agilent.Vee.Extensibility.IApplication application, Agilent.Vee.Extensibility.IVeeExtensibility addin)
        {
            // Both arguments are converted to contracts. An add-in view that is already a
            // contract-to-view adapter gives back its original contract instead of a second
            // wrapper.
            m_contract.OnConnection(IApplicationAddInAdapter.ViewToContractAdapter(application), IVeeExtensibilityAddInAdapter.ViewToContractAdapter(addin));
        }

        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.IVeeExtensibility"/>
        /// </summary>
        public void OnDisconnection()
        {
            m_contract.OnDisconnection();
        }

        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.IVeeExtensibility"/>
        /// </summary>
        public void OnStartupComplete()
        {
            m_contract.OnStartupComplete();
        }

        #endregion

        internal IVeeExtensibilityContract GetSourceContract()
        {
            return m_contract;
        }

        private IVeeExtensibilityContract m_contract;
        private ContractHandle m_handle;

    }//IVeeExtensibilityContractToViewAddInAdapter

    /// <summary>
    /// Class to adapt a View to a Contract.
    /// </summary>
    [AddInAdapter()]
    public class IVeeExtensibilityViewToContractAddInAdapter : ContractBase, IVeeExtensibilityContract
    {
        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.IVeeExtensibility"/>
        /// </summary>
        public IVeeExtensibilityViewToContractAddInAdapter(Agilent.Vee.Extensibility.IVeeExtensibility view)
        {
            // The AddInAdapter attribute on the class lets the pipeline construct this adapter
            // around the add-in's view. The view is stored unchanged, and every contract call is
            // forwarded to it.
            m_view = view;
        }

        #region IVeeExtensibilityContract Method Members

        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.IVeeExtensibility"/>
        /// </summary>
        public void OnBeginShutdown()
        {
            m_view.OnBeginShutdown();
        }

        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.IVeeExtensibility"/>
        /// </summary>
        public void OnConnection(Agilent.Vee.Contract.IApplicationContract application, Agilent.Vee.Contract.IVeeExtensibilityContract addin)
        {
            // The host's application and add-in contracts are converted to views before the add-in
            // sees them. An in-domain view-to-contract adapter passed as addin is unwrapped to the
            // add-in's own view.
            m_view.OnConnection(IApplicationAddInAdapter.ContractToViewAdapter(application), IVeeExtensibilityAddInAdapter.ContractToViewAdapter(addin));
        }

        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.IVeeExtensibility"/>
        /// </summary>
        public void OnDisconnection()
        {
            m_view.OnDisconnection();
        }

        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.IVeeExtensibility"/>
        /// </summary>
        public void OnStartupComplete()
        {
            m_view.OnStartupComplete();
        }

        #endregion

        /// <summary>
        /// The static helper uses this to return the add-in's own view when this adapter is passed
        /// back within the same application domain.
        /// </summary>
        internal Agilent.Vee.Extensibility.IVeeExtensibility GetSourceView()
        {
            return m_view;
        }
        private Agilent.Vee.Extensibility.IVeeExtensibility m_view;

    }//IVeeExtensibilityViewToContractAddInAdapter

}
