/*
 * Presents a user-function-library contract received across the add-in boundary as the local
 * IUserFunctionLibrary view. Plain properties read straight through to the contract, and list
 * properties wrap the contract lists so that each element is converted between contract and view
 * on access. For each of the four events, one handler adapter is built at construction from this
 * object and a Fire method found by reflection. That handler is registered with the contract only
 * while at least one local subscriber exists, and the Fire methods raise the local event with this
 * adapter as sender.
 */
using System;
using System.AddIn.Contract;                                    // IListContract
using System.Collections.Generic;                               // IList
using System.Diagnostics;                                       // Debug
using System.AddIn.Pipeline;                                    // CollectionAdapters, ContractHandle
using System.Reflection;                                        // MethodInfo
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;
using System.Runtime.Remoting;                                  // RemotingServices
using System.AddIn;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IUserFunctionLibraryContractToViewAddInAdapter: IUserFunctionLibrary
    {
        /// <summary>
        /// The wrapped contract; every member reads or subscribes through it, and GetSourceContract
        /// hands it back.
        /// </summary>
        private IUserFunctionLibraryContract    m_contract;

        /// <summary>
        /// Holds a lifetime token on the contract for as long as this adapter keeps it, so the
        /// contract side is not released while it is still in use.
        /// </summary>
        private ContractHandle                                              m_handle;
        /// <summary>
        /// Created once in the constructor and reused, so the add and remove calls to the contract
        /// always pass the same handler object; the contract side looks registrations up by
        /// handler.
        /// </summary>
        private IUserFunctionEventHandlerViewToContractAddInAdapter         m_userFunctionAddedHandler;
        private IUserFunctionEventHandlerViewToContractAddInAdapter         m_userFunctionDeletedHandler;
        private IVariableEventHandlerViewToContractAddInAdapter             m_libraryVariableAddedHandler;
        private IVariableEventHandlerViewToContractAddInAdapter             m_libraryVariableDeletedHandler;

        /// <summary>
        /// Looked up once per type in the static constructor and shared by every instance; each is
        /// paired with a specific instance when that instance's handler adapter is built.
        /// </summary>
        private static System.Reflection.MethodInfo s_userFunctionAddedEventAddFire;
        private static System.Reflection.MethodInfo s_userFunctionDeletedEventAddFire;
        private static System.Reflection.MethodInfo s_libraryVariableAddedEventAddFire;
        private static System.Reflection.MethodInfo s_libraryVariableDeletedEventAddFire;

        public event EventHandler<UserFunctionEventArgs> UserFunctionAdded
        {
            add
            {
                // Subscribe to the contract only on the change from no local subscribers to one;
                // later subscribers just join the local delegate list. Example: adding A and then
                // B makes one contract call, during A's add.
                if(m_userFunctionAdded == null)
                {
                    m_contract.UserFunctionAddedEventAdd(m_userFunctionAddedHandler);
                }
                m_userFunctionAdded += value;
            }
            remove
            {
                m_userFunctionAdded -= value;
                // After the removal, a null list means the last subscriber left, so the contract
                // registration is dropped. Removing any delegate while the list is already empty
                // also reaches this call, because the list stays null.
                if(m_userFunctionAdded == null)
                {
                    m_contract.UserFunctionAddedEventRemove(m_userFunctionAddedHandler);
                }
            }
        }
        /// <summary>
        /// Backing delegate list for UserFunctionAdded; whether it is null tracks whether the
        /// contract registration is active.
        /// </summary>
        private event EventHandler<UserFunctionEventArgs> m_userFunctionAdded;

        public event EventHandler<UserFunctionEventArgs> UserFunctionDeleted
        {
            // Same first-in, last-out registration pattern as UserFunctionAdded, against the
            // contract's deleted-function registration.
            add
            {
                if(m_userFunctionDeleted == null)
                {
                    m_contract.UserFunctionDeletedEventAdd(m_userFunctionDeletedHandler);
                }
                m_userFunctionDeleted += value;
            }
            remove
            {
                m_userFunctionDeleted -= value;
                if(m_userFunctionDeleted == null)
                {
                    m_contract.UserFunctionDeletedEventRemove(m_userFunctionDeletedHandler);
                }
            }
        }
        private event EventHandler<UserFunctionEventArgs> m_userFunctionDeleted;

        public event EventHandler<VariableEventArgs> LibraryVariableAdded
        {
            // Variable events follow the same pattern, using the variable handler adapters built
            // in the constructor.
            add
            {
                if(m_libraryVariableAdded == null)
                {
                    m_contract.LibraryVariableAddedEventAdd(m_libraryVariableAddedHandler);
                }
                m_libraryVariableAdded += value;
            }
            remove
            {
                m_libraryVariableAdded -= value;
                if(m_libraryVariableAdded == null)
                {
                    m_contract.LibraryVariableAddedEventRemove(m_libraryVariableAddedHandler);
                }
            }
        }
        private event EventHandler<VariableEventArgs> m_libraryVariableAdded;

        public event EventHandler<VariableEventArgs> LibraryVariableDeleted
        {
            add
            {
                if(m_libraryVariableDeleted == null)
                {
                    m_contract.LibraryVariableDeletedEventAdd(m_libraryVariableDeletedHandler);
                }
                m_libraryVariableDeleted += value;
            }
            remove
            {
                m_libraryVariableDeleted -= value;
                if(m_libraryVariableDeleted == null)
                {
                    m_contract.LibraryVariableDeletedEventRemove(m_libraryVariableDeletedHandler);
                }
            }
        }
        private event EventHandler<VariableEventArgs> m_libraryVariableDeleted;

        static IUserFunctionLibraryContractToViewAddInAdapter()
        {
            // Finds the protected Fire methods by name with non-public instance binding. GetMethod
            // returns null when nothing matches, so renaming one of those methods leaves its field
            // null without any compile error.
            s_userFunctionAddedEventAddFire = typeof(IUserFunctionLibraryContractToViewAddInAdapter).GetMethod("FireUserFunctionAdded",
                BindingFlags.NonPublic | BindingFlags.Instance);
            s_userFunctionDeletedEventAddFire = typeof(IUserFunctionLibraryContractToViewAddInAdapter).GetMethod("FireUserFunctionDeleted",
                BindingFlags.NonPublic | BindingFlags.Instance);
            s_libraryVariableAddedEventAddFire = typeof(IUserFunctionLibraryContractToViewAddInAdapter).GetMethod("FireLibraryVariableAdded",
                BindingFlags.NonPublic | BindingFlags.Instance);
            s_libraryVariableDeletedEventAddFire = typeof(IUserFunctionLibraryContractToViewAddInAdapter).GetMethod("FireLibraryVariableDeleted",
                BindingFlags.NonPublic | BindingFlags.Instance);
        }

        public IUserFunctionLibraryContractToViewAddInAdapter(IUserFunctionLibraryContract contract)
        {
            m_contract = contract;
            m_handle = new ContractHandle(m_contract);

            // Each handler adapter gets this instance plus the matching Fire method; nothing is
            // sent to the contract yet, since registration waits for the first local subscriber.
            m_userFunctionAddedHandler = new IUserFunctionEventHandlerViewToContractAddInAdapter(this, s_userFunctionAddedEventAddFire);
            m_userFunctionDeletedHandler = new IUserFunctionEventHandlerViewToContractAddInAdapter(this, s_userFunctionDeletedEventAddFire);
            m_libraryVariableAddedHandler = new IVariableEventHandlerViewToContractAddInAdapter(this, s_libraryVariableAddedEventAddFire);
            m_libraryVariableDeletedHandler = new IVariableEventHandlerViewToContractAddInAdapter(this, s_libraryVariableDeletedEventAddFire);
        }

        public Boolean                      IsImported
        {
            get
            {
                return m_contract.IsImported;
            }
        }
        public Boolean                      IsSecured
        {
            get
            {
                return m_contract.IsSecured;
            }
        }

        public IList<ILibraryVariable>    LibraryVariables
        {
            get
            {
                // Builds a new list wrapper on every read; elements are converted from contract to
                // view when read and from view to contract when written, so no copy of the list is
                // kept here.
                return CollectionAdapters.ToIList(m_contract.LibraryVariables,
                  vc => ILibraryVariableAddInAdapter.ContractToViewAdapter(vc), vv => ILibraryVariableAddInAdapter.ViewToContractAdapter(vv));
            }
        }
        public ICodeModel     CodeModel
        {
            get
            {
                // The code model is adapted afresh on every read rather than cached.
                return ICodeModelAddInAdapter.ContractToViewAdapter(m_contract.CodeModel);
            }
        }
        public String                       Name
        {
            get
            {
                return m_contract.Name;
            }
        }
        public String                       FileName
        {
            get
            {
                return m_contract.FileName;
            }
        }
        public Boolean                      IsUserFunctionLibrary
        {
            get
            {
                return m_contract.IsUserFunctionLibrary;
            }
        }
        public Boolean                      IsCompiledFunctionLibrary
        {
            get
            {
                return m_contract.IsCompiledFunctionLibrary;
            }
        }
        public Boolean                      IsRemoteFunctionLibrary
        {
            get
            {
                return m_contract.IsRemoteFunctionLibrary;
            }
        }

        public IList<IFunction>             Functions
        {
            get
            {
                // Same wrapping as LibraryVariables, using the function adapters for each element.
                return CollectionAdapters.ToIList(m_contract.Functions,
                  vc => IFunctionAddInAdapter.ContractToViewAdapter(vc), vv => IFunctionAddInAdapter.ViewToContractAdapter(vv));
            }
        }

        protected void FireUserFunctionAdded(UserFunctionEventArgs args)
        {
            // Copying the delegate to a local first means a subscriber removed between the null
            // check and the call cannot make the call fail on null. Handlers receive this adapter
            // as sender, not the contract.
            var handler = m_userFunctionAdded;
            if(handler != null)
            {
                handler(this, args);
            }
        }
        protected void FireUserFunctionDeleted(UserFunctionEventArgs args)
        {
            var handler = m_userFunctionDeleted;
            if(handler != null)
            {
                handler(this, args);
            }
        }
        protected void FireLibraryVariableAdded(VariableEventArgs args)
        {
            var handler = m_libraryVariableAdded;
            if(handler != null)
            {
                handler(this, args);
            }
        }
        protected void FireLibraryVariableDeleted(VariableEventArgs args)
        {
            var handler = m_libraryVariableDeleted;
            if(handler != null)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// Lets other adapters unwrap this object back to the contract it was built from instead of
        /// wrapping the wrapper again.
        /// </summary>
        internal IUserFunctionLibraryContract GetSourceContract()
        {
            return m_contract;
        }
    }
}
