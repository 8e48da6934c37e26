/*
 * Converts command collections in both directions across the add-in pipeline. The two static
 * helpers either unwrap an existing adapter or create a new one, so a collection passed out and
 * back comes home as the object it started as. ICommandCollectionContractToViewAddInAdapter
 * presents a contract as an ICommandCollection, and ICommandCollectionViewToContractAddInAdapter
 * presents a view as an ICommandCollectionContract. Both forward each member to the wrapped
 * object. Command arguments and results go through the matching per-type adapter helpers, so
 * single commands are converted by the same unwrap-or-wrap approach.
 */
using System.Collections;
using System.Collections.Generic;
using System.AddIn.Pipeline;
using System.Runtime.Remoting;
using Agilent.Vee.Extensibility;
using Agilent.Vee.Contract;
using System;

namespace Agilent.Vee.AddInSideAdapter
{

    /// <summary>
    /// Holds only static conversion helpers that both adapter classes below rely on.
    /// </summary>
    public class ICommandCollectionAddInAdapter
    {
        /// <summary>
        /// Unwraps only when the contract is a local object whose exact type is the
        /// view-to-contract adapter. A proxy for an object in another AppDomain, or any other
        /// contract type, gets a new contract-to-view wrapper. Example: a view passed through
        /// ViewToContractAdapter and then back here within the same AppDomain returns the original
        /// view, not a view over an adapter over that view.
        /// </summary>
        internal static ICommandCollection ContractToViewAdapter(ICommandCollectionContract contract)
        {
            // The AppDomain test comes first, and && stops evaluation when it fails, so the type
            // comparison and the cast run only on a local object.
            if (!RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(ICommandCollectionViewToContractAddInAdapter)))
            {
                return ((ICommandCollectionViewToContractAddInAdapter)contract).GetSourceView();
            }
            else
            {
                return new ICommandCollectionContractToViewAddInAdapter(contract);
            }
        }
        /// <summary>
        /// Mirror of the helper above. A view that is itself a contract-to-view wrapper yields its
        /// underlying contract; any other view gets a new view-to-contract wrapper, including
        /// subclasses, because the type comparison is exact. There is no AppDomain test on this
        /// path.
        /// </summary>
        internal static ICommandCollectionContract ViewToContractAdapter(ICommandCollection view)
        {
            if (view.GetType().Equals(typeof(ICommandCollectionContractToViewAddInAdapter)))
            {
                return ((ICommandCollectionContractToViewAddInAdapter)view).GetSourceContract();
            }
            else
            {
                return new ICommandCollectionViewToContractAddInAdapter(view);
            }
        }
    }

    /// <summary>
    /// Wraps a contract received across the pipeline so add-in code can use it as an
    /// ICommandCollection.
    /// </summary>
    public class ICommandCollectionContractToViewAddInAdapter : ICommandCollection
    {
        private ICommandCollectionContract m_contract;
        /// <summary>
        /// ContractHandle acquires a lifetime token on the contract and holds it while this adapter
        /// keeps the handle, so the contract stays alive for as long as the adapter does.
        /// </summary>
        private ContractHandle m_handle;


        public ICommandCollectionContractToViewAddInAdapter(ICommandCollectionContract contract)
        {
            m_contract = contract;
            m_handle = new ContractHandle(m_contract);
        }

        public int Count
        {
            get { return m_contract.Count; }
        }

        /// <summary>
        /// The command contract is converted through ICommandAddInAdapter on every access; nothing
        /// is cached in this class.
        /// </summary>
        public ICommand this[int index]
        {
            get { return ICommandAddInAdapter.ContractToViewAdapter(m_contract[index]); }
        }

        public ICommand this[string fullName]
        {
            get { return ICommandAddInAdapter.ContractToViewAdapter(m_contract[fullName]); }
        }

        public bool Contains(string commandFullName)
        {
            return m_contract.Contains(commandFullName);
        }

        public int IndexOf(string commandFullName)
        {
            return m_contract.IndexOf(commandFullName);
        }

        /// <summary>
        /// The view argument is converted back to a contract with ICommandAddInAdapter before it is
        /// passed on, because the contract side only accepts contracts.
        /// </summary>
        public void Remove(ICommand command)
        {
            m_contract.Remove(ICommandAddInAdapter.ViewToContractAdapter(command));
        }

        public void Remove(string commandFullName)
        {
            m_contract.Remove(commandFullName);
        }

        public void RemoveAt(int index)
        {
            m_contract.RemoveAt(index);
        }

        public ICommandPopupButton AddPopupButtonCommand(string category, string name, string caption)
        {
            return ICommandPopupButtonAddInAdapter.ContractToViewAdapter(m_contract.AddPopupButtonCommand(category, name, caption));
        }

        /// <summary>
        /// The handler is attached on this side, to the view that is returned, rather than being
        /// sent through the contract. A null handler only skips the subscription; the command is
        /// still created.
        /// </summary>
        public ICommandPopupButton AddPopupButtonCommand(string category, string name, string caption, EventHandler updatedHandler)
        {
            ICommandPopupButton popupButtonCommand = AddPopupButtonCommand(category, name, caption);

            if (updatedHandler != null) popupButtonCommand.UpdatedState += updatedHandler;

            return popupButtonCommand;
        }

        public ICommandExpanderButton AddExpanderButtonCommand(string category, string name, string caption)
        {
            return ICommandExpanderButtonAddInAdapter.ContractToViewAdapter(m_contract.AddExpanderButtonCommand(category, name, caption));
        }

        /// <summary>
        /// Same pattern as the popup overload: create through the three-argument call, then
        /// subscribe UpdatedState locally if a handler was given.
        /// </summary>
        public ICommandExpanderButton AddExpanderButtonCommand(string category, string name, string caption, EventHandler updatedHandler)
        {
            ICommandExpanderButton expanderButtonCommand = AddExpanderButtonCommand(category, name, caption);

            if (updatedHandler != null) expanderButtonCommand.UpdatedState += updatedHandler;

            return expanderButtonCommand;
        }

        /// <summary>
        /// The button view is converted with ICommandButtonAddInAdapter, the single-button
        /// counterpart of the helpers above.
        /// </summary>
        public void AddButtonCommand(ICommandButton buttonCommand)
        {
            m_contract.AddButtonCommand(ICommandButtonAddInAdapter.ViewToContractAdapter(buttonCommand));
        }

        public ICommandButton AddButtonCommand(string category, string name, string caption)
        {
            return ICommandButtonAddInAdapter.ContractToViewAdapter(m_contract.AddButtonCommand(category, name, caption));
        }

        /// <summary>
        /// Executed is subscribed on the returned view, after the command exists, and only when a
        /// handler is supplied.
        /// </summary>
        public ICommandButton AddButtonCommand(string category, string name, string caption, EventHandler executedHandler)
        {
            ICommandButton buttonCommand = AddButtonCommand(category, name, caption);

            if (executedHandler != null) buttonCommand.Executed += executedHandler;

            return buttonCommand;
        }

        public ICommandButton AddButtonCommand(string category, string name, string caption, bool checkable)
        {
            return ICommandButtonAddInAdapter.ContractToViewAdapter(m_contract.AddButtonCommand(category, name, caption, checkable));
        }

        public ICommandButton AddButtonCommand(string category, string name, string caption, bool checkable, EventHandler executedHandler)
        {
            ICommandButton buttonCommand = AddButtonCommand(category, name, caption, checkable);

            if (executedHandler != null) buttonCommand.Executed += executedHandler;

            return buttonCommand;
        }

        /// <summary>
        /// Both handlers are optional and attached independently, so passing only one leaves the
        /// other event with no subscription from this call.
        /// </summary>
        public ICommandButton AddButtonCommand(string category, string name, string caption, bool checkable, EventHandler executedHandler, EventHandler updatedHandler)
        {
            ICommandButton buttonCommand = AddButtonCommand(category, name, caption, checkable);

            if (executedHandler != null) buttonCommand.Executed += executedHandler;
            if (updatedHandler != null) buttonCommand.UpdatedState += updatedHandler;

            return buttonCommand;
        }

        public void RaiseCommand(string fullName)
        {
            m_contract.RaiseCommand(fullName);
        }

        /// <summary>
        /// The command is converted to a contract first; the overload that takes a full name passes
        /// the string through unchanged.
        /// </summary>
        public void RaiseCommand(ICommand command)
        {
            m_contract.RaiseCommand(ICommandAddInAdapter.ViewToContractAdapter(command));
        }

        /// <summary>
        /// Runs lazily as an iterator: the contract's enumeration starts on the first MoveNext, and
        /// each contract is converted only when the caller reaches it.
        /// </summary>
        public IEnumerator<ICommand> GetEnumerator()
        {
            foreach (ICommandContract contract in m_contract)
            {
                yield return ICommandAddInAdapter.ContractToViewAdapter(contract);
            }
        }

        /// <summary>
        /// Non-generic enumeration reuses the generic iterator, so both paths yield the same
        /// converted commands.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Used by ViewToContractAdapter above to return this contract instead of wrapping the
        /// adapter again.
        /// </summary>
        internal ICommandCollectionContract GetSourceContract()
        {
            return m_contract;
        }
    }

    /// <summary>
    /// Wraps a local ICommandCollection so it can be handed across the pipeline as a contract.
    /// ContractBase supplies the contract lifetime handling.
    /// </summary>
    public class ICommandCollectionViewToContractAddInAdapter : ContractBase, ICommandCollectionContract
    {
        private ICommandCollection m_view;
        
        public ICommandCollectionViewToContractAddInAdapter(ICommandCollection view)
        {
            m_view = view;
        }

        public int Count
        {
            get { return m_view.Count; }
        }

        /// <summary>
        /// Each access converts the view's command to a contract with ICommandAddInAdapter; no
        /// result is stored.
        /// </summary>
        public ICommandContract this[int index]
        {
            get { return ICommandAddInAdapter.ViewToContractAdapter(m_view[index]); }
        }

        public ICommandContract this[string fullName]
        {
            get { return ICommandAddInAdapter.ViewToContractAdapter(m_view[fullName]); }
        }

        public bool Contains(string commandFullName)
        {
            return m_view.Contains(commandFullName);
        }

        public int IndexOf(string commandFullName)
        {
            return m_view.IndexOf(commandFullName);
        }

        /// <summary>
        /// The incoming contract is converted to a view before removal, because the wrapped
        /// collection works with views.
        /// </summary>
        public void Remove(ICommandContract command)
        {
            m_view.Remove(ICommandAddInAdapter.ContractToViewAdapter(command));
        }

        public void Remove(string commandFullName)
        {
            m_view.Remove(commandFullName);
        }

        public void RemoveAt(int index)
        {
            m_view.RemoveAt(index);
        }

        public ICommandPopupButtonContract AddPopupButtonCommand(string category, string name, string caption)
        {
            return ICommandPopupButtonAddInAdapter.ViewToContractAdapter(m_view.AddPopupButtonCommand(category, name, caption));
        }

        public ICommandPopupButtonContract AddPopupButtonCommand(string category, string name, string caption, IEventHandlerContract updatedHandler)
        {
            return AddPopupButtonCommand(category, name, caption);
        }

        public ICommandExpanderButtonContract AddExpanderButtonCommand(string category, string name, string caption)
        {
            return ICommandExpanderButtonAddInAdapter.ViewToContractAdapter(m_view.AddExpanderButtonCommand(category, name, caption));
        }

        public ICommandExpanderButtonContract AddExpanderButtonCommand(string category, string name, string caption, IEventHandlerContract updatedHandler)
        {
            return AddExpanderButtonCommand(category, name, caption);
        }

        /// <summary>
        /// The button contract is converted to a view with ICommandButtonAddInAdapter before it is
        /// added to the wrapped collection.
        /// </summary>
        public void AddButtonCommand(ICommandButtonContract buttonCommand)
        {
            m_view.AddButtonCommand(ICommandButtonAddInAdapter.ContractToViewAdapter(buttonCommand));
        }
        
        public ICommandButtonContract AddButtonCommand(string category, string name, string caption)
        {
            return ICommandButtonAddInAdapter.ViewToContractAdapter(m_view.AddButtonCommand(category, name, caption));
        }

        public ICommandButtonContract AddButtonCommand(string category, string name, string caption, IEventHandlerContract executedHandler)
        {
            return AddButtonCommand(category, name, caption);
        }

        public ICommandButtonContract AddButtonCommand(string category, string name, string caption, bool checkable)
        {
            return ICommandButtonAddInAdapter.ViewToContractAdapter(m_view.AddButtonCommand(category, name, caption, checkable));
        }

        public ICommandButtonContract AddButtonCommand(string category, string name, string caption, bool checkable, IEventHandlerContract executedHandler)
        {
            return AddButtonCommand(category, name, caption, checkable);
        }

        public ICommandButtonContract AddButtonCommand(string category, string name, string caption, bool checkable, IEventHandlerContract executedHandler, IEventHandlerContract updatedHandler)
        {
            return AddButtonCommand(category, name, caption, checkable);
        }

        public void RaiseCommand(string fullName)
        {
            m_view.RaiseCommand(fullName);
        }

        /// <summary>
        /// The command contract is converted to a view before the command is raised; the full-name
        /// overload passes the string straight through.
        /// </summary>
        public void RaiseCommand(ICommandContract command)
        {
            m_view.RaiseCommand(ICommandAddInAdapter.ContractToViewAdapter(command));
        }

        /// <summary>
        /// Pairs the view's enumerator with ICommandAddInAdapter.ViewToContractAdapter as the
        /// conversion from ICommand to ICommandContract, so callers on the contract side enumerate
        /// contracts instead of views.
        /// </summary>
        public IEnumerator<ICommandContract> GetEnumerator()
        {
            return new RemotableEnumerator<ICommandContract, ICommand>(m_view.GetEnumerator(), ICommandAddInAdapter.ViewToContractAdapter);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Used by ContractToViewAdapter above to return the original view for a local adapter.
        /// </summary>
        internal ICommandCollection GetSourceView()
        {
            return m_view;
        }
    }

}
