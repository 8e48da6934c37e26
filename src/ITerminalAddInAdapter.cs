/*
 * Translates terminal objects between the add-in's view interface and the contract that crosses
 * the boundary. The static helper picks the direction and avoids stacking adapters: a value that
 * is already one of this file's adapters is unwrapped to the object it wraps, so a terminal that
 * goes out and comes back within one application domain is the same instance. The two adapter
 * classes forward each property read to the wrapped object and convert type-valued and
 * object-valued results through the matching helper classes. Only the Optional flag passes through
 * unchanged.
 */
using System;
using System.AddIn.Pipeline;
using Agilent.Vee.Contract;
using System.AddIn.Contract;



namespace Agilent.Vee.AddInSideAdapter
{
    public class ITerminalAddInAdapter
    {
        internal static Agilent.Vee.Extensibility.ITerminal ContractToViewAdapter(Agilent.Vee.Contract.ITerminalContract contract)
        {
            // The unwrap path is taken only for an in-domain object whose exact runtime type is
            // the view-to-contract adapter. A proxy from another application domain, or a
            // subclass, is wrapped in a new contract-to-view adapter instead.
            if (System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) == false && contract.GetType().Equals(typeof(ITerminalViewToContractAddInAdapter)))
            {
                return ((ITerminalViewToContractAddInAdapter)contract).GetSourceView();
            }
            return new ITerminalContractToViewAddInAdapter(contract);
        }

        internal static ITerminalContract ViewToContractAdapter(Agilent.Vee.Extensibility.ITerminal view)
        {
            // The view's runtime type is read first, so view must not be null. Only an exact
            // ITerminalContractToViewAddInAdapter gives back its original contract; anything else
            // gets a new wrapper.
            if (view.GetType().Equals(typeof(ITerminalContractToViewAddInAdapter)))
            {
                return ((ITerminalContractToViewAddInAdapter)view).GetSourceContract();
            }
            return new ITerminalViewToContractAddInAdapter(view);
        }
    }
    /// <summary>
    /// Class to adapt a Contract to a View.
    /// </summary>
    public class ITerminalContractToViewAddInAdapter : Agilent.Vee.Extensibility.ITerminal
    {
        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.ITerminal"/>
        /// </summary>
        public ITerminalContractToViewAddInAdapter(ITerminalContract contract)
        {
            m_contract = contract;
            // The handle acquires a lifetime token on the contract and keeps it while this adapter
            // lives, so the terminal on the other side stays usable while the view is in use.
            m_handle = new ContractHandle(m_contract);
        }

        #region ITerminal Property Members

        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.ITerminal"/>
        /// </summary>
        public Agilent.Vee.Extensibility.TerminalType TerminalType
        {
            get
            {
                // The terminal type is converted by TerminalTypeAddInAdapter rather than cast,
                // which keeps the view and contract types separate.
                return TerminalTypeAddInAdapter.ContractToViewAdapter(m_contract.TerminalType);
            }
        }

        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.ITerminal"/>
        /// </summary>
        public Agilent.Vee.Extensibility.DataType RequiredType
        {
            get
            {
                return DataTypeAddInAdapter.ContractToViewAdapter(m_contract.RequiredType);
            }
        }

        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.ITerminal"/>
        /// </summary>
        public bool Optional
        {
            get
            {
                return m_contract.Optional;
            }
        }

        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.ITerminal"/>
        /// </summary>
        public Agilent.Vee.Extensibility.IVeeObject HostVeeObject
        {
            get
            {
                // Each read goes back to the contract and converts the result again; no wrapper is
                // cached here.
                return IVeeObjectAddInAdapter.ContractToViewAdapter(m_contract.HostVeeObject);
            }
        }

        #endregion

        internal ITerminalContract GetSourceContract()
        {
            return m_contract;
        }

        private ITerminalContract m_contract;
        private ContractHandle m_handle;

    }//ITerminalContractToViewAddInAdapter

    /// <summary>
    /// Class to adapt a View to a Contract.
    /// </summary>
    public class ITerminalViewToContractAddInAdapter : ContractBase, ITerminalContract
    {
        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.ITerminal"/>
        /// </summary>
        public ITerminalViewToContractAddInAdapter(Agilent.Vee.Extensibility.ITerminal view)
        {
            // No ContractHandle is needed on this side, because this object is itself the contract
            // and ContractBase handles its lifetime.
            m_view = view;
        }

        #region ITerminalContract Property Members

        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.ITerminal"/>
        /// </summary>
        public TerminalTypeContract TerminalType
        {
            get
            {
                return TerminalTypeAddInAdapter.ViewToContractAdapter(m_view.TerminalType);
            }
        }

        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.ITerminal"/>
        /// </summary>
        public DataTypeContract RequiredType
        {
            get
            {
                return DataTypeAddInAdapter.ViewToContractAdapter(m_view.RequiredType);
            }
        }

        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.ITerminal"/>
        /// </summary>
        public bool Optional
        {
            get
            {
                return m_view.Optional;
            }
        }

        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.ITerminal"/>
        /// </summary>
        public IVeeObjectContract HostVeeObject
        {
            get
            {
                return IVeeObjectAddInAdapter.ViewToContractAdapter(m_view.HostVeeObject);
            }
        }
        #endregion

        /// <summary>
        /// The static helper uses this to return the original view when this adapter comes back
        /// from the contract side in the same application domain.
        /// </summary>
        internal Agilent.Vee.Extensibility.ITerminal GetSourceView()
        {
            return m_view;
        }
        private Agilent.Vee.Extensibility.ITerminal m_view;

    }//ITerminalViewToContractAddInAdapter

}
