/*
 * Exposes a local IUserFunctionLibrary view as an IUserFunctionLibraryContract so it can be handed
 * across the add-in boundary. Property reads go straight to the view, and list properties return
 * contract-list wrappers that convert elements on access. Event registration runs the other way
 * from the contract-to-view adapter: each contract handler passed in is wrapped in a view-side
 * adapter whose Handler delegate is attached to the view's event. A per-event dictionary remembers
 * that delegate so the matching remove call can detach exactly it.
 */
using System;
using System.AddIn.Contract;                                    // IListContract
using System.Collections.Generic;                               // IList
using System.Diagnostics;                                       // Debug
using System.AddIn.Pipeline;                                    // CollectionAdapters
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    /// <summary>
    /// Deriving from ContractBase supplies the standard contract plumbing, such as lifetime tokens
    /// and QueryContract.
    /// </summary>
    public class IUserFunctionLibraryViewToContractAddInAdapter : ContractBase, IUserFunctionLibraryContract
    {
        /// <summary>
        /// The wrapped view; GetSourceView returns it so it can be unwrapped rather than wrapped
        /// again.
        /// </summary>
        private IUserFunctionLibrary        m_view;

        /// <summary>
        /// Maps each contract handler to the view delegate created for it; unsubscribing from the
        /// view needs that same delegate, because a delegate from a fresh adapter has a different
        /// target and would not match.
        /// </summary>
        private Dictionary<IUserFunctionEventHandlerContract, EventHandler<UserFunctionEventArgs>> m_userFunctionAddedHandlers;
        private Dictionary<IUserFunctionEventHandlerContract, EventHandler<UserFunctionEventArgs>> m_userFunctionDeletedHandlers;
        private Dictionary<IVariableEventHandlerContract, EventHandler<VariableEventArgs>> m_libraryVariableAddedHandlers;
        private Dictionary<IVariableEventHandlerContract, EventHandler<VariableEventArgs>> m_libraryVariableDeletedHandlers;

        public IUserFunctionLibraryViewToContractAddInAdapter(IUserFunctionLibrary view)
        {
            m_view = view;

            m_userFunctionAddedHandlers = new Dictionary<IUserFunctionEventHandlerContract,EventHandler<UserFunctionEventArgs>>();
            m_userFunctionDeletedHandlers = new Dictionary<IUserFunctionEventHandlerContract,EventHandler<UserFunctionEventArgs>>();
            m_libraryVariableAddedHandlers = new Dictionary<IVariableEventHandlerContract,EventHandler<VariableEventArgs>>();
            m_libraryVariableDeletedHandlers = new Dictionary<IVariableEventHandlerContract,EventHandler<VariableEventArgs>>();
        }

        public Boolean                                      IsImported
        {
            get
            {
                return m_view.IsImported;
            }
        }
        public Boolean                                      IsSecured
        {
            get
            {
                return m_view.IsSecured;
            }
        }

        public IListContract<ILibraryVariableContract>    LibraryVariables
        {
            get
            {
                // A new contract-list wrapper on every read; view elements are converted to
                // contracts when read out and contracts back to views when written.
                return CollectionAdapters.ToIListContract(m_view.LibraryVariables,
                    vv => ILibraryVariableAddInAdapter.ViewToContractAdapter(vv),
                    vc => ILibraryVariableAddInAdapter.ContractToViewAdapter(vc));
            }
        }
        public ICodeModelContract     CodeModel
        {
            get
            {
                // Adapted on every read, not cached.
                return ICodeModelAddInAdapter.ViewToContractAdapter(m_view.CodeModel);
            }
        }
        public String                                       Name
        {
            get
            {
                return m_view.Name;
            }
        }
        public String                                       FileName
        {
            get
            {
                return m_view.FileName;
            }
        }
        public Boolean                                      IsUserFunctionLibrary
        {
            get
            {
                return m_view.IsUserFunctionLibrary;
            }
        }
        public Boolean                                      IsCompiledFunctionLibrary
        {
            get
            {
                return m_view.IsCompiledFunctionLibrary;
            }
        }
        public Boolean                                      IsRemoteFunctionLibrary
        {
            get
            {
                return m_view.IsRemoteFunctionLibrary;
            }
        }

        public IListContract<IFunctionContract>             Functions
        {
            get
            {
                return CollectionAdapters.ToIListContract(m_view.Functions,
                    vv =>IFunctionAddInAdapter.ViewToContractAdapter(vv),
                    vc => IFunctionAddInAdapter.ContractToViewAdapter(vc));
            }
        }

        public void UserFunctionAddedEventAdd(IUserFunctionEventHandlerContract handler)
        {
            // Dropping any earlier registration for the same handler first keeps at most one view
            // delegate per handler. Example: adding h twice detaches the first adapter, attaches a
            // new one and overwrites the entry, so one event raise calls h once.
            UserFunctionAddedEventRemove(handler);
            EventHandler<UserFunctionEventArgs> adapter = new IUserFunctionEventHandlerContractToViewAddInAdapter(handler).Handler;
            m_view.UserFunctionAdded += adapter;
            // The entry is recorded only after the view subscription succeeds, so a failure while
            // subscribing leaves no stale entry.
            m_userFunctionAddedHandlers[handler] = adapter;
        }
        public void UserFunctionAddedEventRemove(IUserFunctionEventHandlerContract handler)
        {
            EventHandler<UserFunctionEventArgs> adapter;
            // Unknown handlers are ignored, so removing twice, or removing a handler that was
            // never added, does nothing.
            if (m_userFunctionAddedHandlers.TryGetValue(handler, out adapter))
            {
                // The entry and the view subscription are removed together, keeping the map equal
                // to the set of attached delegates.
                m_userFunctionAddedHandlers.Remove(handler);
                m_view.UserFunctionAdded -= adapter;
            }
        }

        public void UserFunctionDeletedEventAdd(IUserFunctionEventHandlerContract handler)
        {
            UserFunctionDeletedEventRemove(handler);
            EventHandler<UserFunctionEventArgs> adapter = new IUserFunctionEventHandlerContractToViewAddInAdapter(handler).Handler;
            m_view.UserFunctionDeleted += adapter;
            m_userFunctionDeletedHandlers[handler] = adapter;
        }
        public void UserFunctionDeletedEventRemove(IUserFunctionEventHandlerContract handler)
        {
            EventHandler<UserFunctionEventArgs> adapter;
            if (m_userFunctionDeletedHandlers.TryGetValue(handler, out adapter))
            {
                m_userFunctionDeletedHandlers.Remove(handler);
                m_view.UserFunctionDeleted -= adapter;
            }
        }

        public void LibraryVariableAddedEventAdd(IVariableEventHandlerContract handler)
        {
            // Variable events use the same replace-then-attach sequence, with their own handler
            // adapter type and dictionary.
            LibraryVariableAddedEventRemove(handler);
            EventHandler<VariableEventArgs> adapter = new IVariableEventHandlerContractToViewAddInAdapter(handler).Handler;
            m_view.LibraryVariableAdded += adapter;
            m_libraryVariableAddedHandlers[handler] = adapter;
        }
        public void LibraryVariableAddedEventRemove(IVariableEventHandlerContract handler)
        {
            EventHandler<VariableEventArgs> adapter;
            if (m_libraryVariableAddedHandlers.TryGetValue(handler, out adapter))
            {
                m_libraryVariableAddedHandlers.Remove(handler);
                m_view.LibraryVariableAdded -= adapter;
            }
        }

        public void LibraryVariableDeletedEventAdd(IVariableEventHandlerContract handler)
        {
            LibraryVariableDeletedEventRemove(handler);
            EventHandler<VariableEventArgs> adapter = new IVariableEventHandlerContractToViewAddInAdapter(handler).Handler;
            m_view.LibraryVariableDeleted += adapter;
            m_libraryVariableDeletedHandlers[handler] = adapter;
        }
        public void LibraryVariableDeletedEventRemove(IVariableEventHandlerContract handler)
        {
            EventHandler<VariableEventArgs> adapter;
            if (m_libraryVariableDeletedHandlers.TryGetValue(handler, out adapter))
            {
                m_libraryVariableDeletedHandlers.Remove(handler);
                m_view.LibraryVariableDeleted -= adapter;
            }
        }

        /// <summary>
        /// Lets another adapter recover the original view instead of wrapping this contract in a
        /// second adapter.
        /// </summary>
        internal IUserFunctionLibrary GetSourceView()
        {
            return m_view;
        }
    }
}
