/*
 * Presents a host-supplied IMainUserObjectContract to add-in code as an IMainUserObject view.
 * Property reads and MakeVisible forward straight to the contract, and contract-typed results are
 * converted into views through the matching static adapter on every read. Each of the five events
 * owns one handler adapter, built in the constructor from this instance and a Fire method that the
 * static constructor finds by reflection. That adapter is registered with the contract only while
 * the event has at least one local subscriber. The ContractHandle kept for the instance's lifetime
 * holds a lifetime token on the contract.
 */
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;
using System;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.Reflection;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IMainUserObjectContractToViewAddInAdapter : IMainUserObject
    {
        /// <summary>
        /// The wrapped contract: every member reads or calls through it, and GetSourceContract
        /// hands it back out.
        /// </summary>
        private IMainUserObjectContract m_contract;
        /// <summary>
        /// Holds the lifetime token acquired on the contract in the constructor, so the contract is
        /// not released while this adapter is reachable.
        /// </summary>
        private ContractHandle m_handle;
        /// <summary>
        /// One handler adapter per event, created once so that the same object goes to both the
        /// contract's add call and its remove call; the contract side looks registrations up by
        /// that object.
        /// </summary>
        private IVeeObjectEventHandlerViewToContractAddInAdapter m_veeObjectAddedHandler;
        private IVeeObjectEventHandlerViewToContractAddInAdapter m_veeObjectDeletedHandler;
        private IVariableEventHandlerViewToContractAddInAdapter m_contextVariableAddedHandler;
        private IVariableEventHandlerViewToContractAddInAdapter m_contextVariableDeletedHandler;
        private IVeeObjectEventHandlerViewToContractAddInAdapter m_veeObjectTitleChangedHandler;
        /// <summary>
        /// Fire methods found once per type by the static constructor and shared by all instances;
        /// each is passed, together with the owning instance, to the matching handler adapter.
        /// </summary>
        private static MethodInfo s_veeObjectAddedEventAddFire;
        private static MethodInfo s_veeObjectDeletedEventAddFire;
        private static MethodInfo s_contextVariableAddedEventAddFire;
        private static MethodInfo s_contextVariableDeletedEventAddFire;
        private static MethodInfo s_veeObjectTitleChangedEventAddFire;

        /// <summary>
        /// Local subscriber lists. A null field means no add-in code is listening, and that is what
        /// decides whether the contract registration exists.
        /// </summary>
        private event EventHandler<VeeObjectEventArgs> m_veeObjectAdded;
        private event EventHandler<VeeObjectEventArgs> m_veeObjectDeleted;
        private event EventHandler<VariableEventArgs> m_contextVariableAdded;
        private event EventHandler<VariableEventArgs> m_contextVariableDeleted;
        private event EventHandler<VeeObjectEventArgs> m_veeObjectTitleChanged;

        public event EventHandler<VeeObjectEventArgs> VeeObjectAdded
        {
            // The contract is called only when the list goes from empty to one subscriber; a
            // second subscriber finds the field non-null and is only appended locally. Registering
            // before the += means a failing contract call leaves the local list unchanged.
            add
            {
                if (this.m_veeObjectAdded == null)
                    this.m_contract.VeeObjectAddedEventAdd(this.m_veeObjectAddedHandler);
                this.m_veeObjectAdded += value;
            }
            remove
            {
                // Removal comes before the check, so the contract registration is dropped once the
                // local list becomes empty. For example, with two subscribers the first removal
                // leaves one, and the contract is not called.
                this.m_veeObjectAdded -= value;
                if (this.m_veeObjectAdded == null)
                    this.m_contract.VeeObjectAddedEventRemove(this.m_veeObjectAddedHandler);
            }
        }

        /// <summary>
        /// Same scheme as VeeObjectAdded: register with the contract on the first local subscriber
        /// and unregister after the last one leaves.
        /// </summary>
        public event EventHandler<VeeObjectEventArgs> VeeObjectDeleted
        {
            add
            {
                if (this.m_veeObjectDeleted == null)
                    this.m_contract.VeeObjectDeletedEventAdd(this.m_veeObjectDeletedHandler);
                this.m_veeObjectDeleted += value;
            }
            remove
            {
                this.m_veeObjectDeleted -= value;
                if (this.m_veeObjectDeleted == null)
                    this.m_contract.VeeObjectDeletedEventRemove(this.m_veeObjectDeletedHandler);
            }
        }

        /// <summary>
        /// Same scheme, using the variable-event handler adapter built for additions.
        /// </summary>
        public event EventHandler<VariableEventArgs> ContextVariableAdded
        {
            add
            {
                if (this.m_contextVariableAdded == null)
                    this.m_contract.ContextVariableAddedEventAdd(this.m_contextVariableAddedHandler);
                this.m_contextVariableAdded += value;
            }
            remove
            {
                this.m_contextVariableAdded -= value;
                if (this.m_contextVariableAdded == null)
                    this.m_contract.ContextVariableAddedEventRemove(this.m_contextVariableAddedHandler);
            }
        }

        /// <summary>
        /// Same scheme, using the variable-event handler adapter built for deletions.
        /// </summary>
        public event EventHandler<VariableEventArgs> ContextVariableDeleted
        {
            add
            {
                if (this.m_contextVariableDeleted == null)
                    this.m_contract.ContextVariableDeletedEventAdd(this.m_contextVariableDeletedHandler);
                this.m_contextVariableDeleted += value;
            }
            remove
            {
                this.m_contextVariableDeleted -= value;
                if (this.m_contextVariableDeleted == null)
                    this.m_contract.ContextVariableDeletedEventRemove(this.m_contextVariableDeletedHandler);
            }
        }

        /// <summary>
        /// Same scheme, for title changes.
        /// </summary>
        public event EventHandler<VeeObjectEventArgs> VeeObjectTitleChanged
        {
            add
            {
                if (this.m_veeObjectTitleChanged == null)
                    this.m_contract.VeeObjectTitleChangedEventAdd(this.m_veeObjectTitleChangedHandler);
                this.m_veeObjectTitleChanged += value;
            }
            remove
            {
                this.m_veeObjectTitleChanged -= value;
                if (this.m_veeObjectTitleChanged == null)
                    this.m_contract.VeeObjectTitleChangedEventRemove(this.m_veeObjectTitleChangedHandler);
            }
        }

        /// <summary>
        /// GetMethod matches only non-public instance methods with these exact names. Renaming a
        /// Fire method or making it public would make GetMethod return null, and the handler
        /// adapters would receive a null MethodInfo.
        /// </summary>
        static IMainUserObjectContractToViewAddInAdapter()
        {
            IMainUserObjectContractToViewAddInAdapter.s_veeObjectAddedEventAddFire = typeof(IMainUserObjectContractToViewAddInAdapter).GetMethod("FireVeeObjectAdded", BindingFlags.Instance | BindingFlags.NonPublic);
            IMainUserObjectContractToViewAddInAdapter.s_veeObjectDeletedEventAddFire = typeof(IMainUserObjectContractToViewAddInAdapter).GetMethod("FireVeeObjectDeleted", BindingFlags.Instance | BindingFlags.NonPublic);
            IMainUserObjectContractToViewAddInAdapter.s_contextVariableAddedEventAddFire = typeof(IMainUserObjectContractToViewAddInAdapter).GetMethod("FireContextVariableAdded", BindingFlags.Instance | BindingFlags.NonPublic);
            IMainUserObjectContractToViewAddInAdapter.s_contextVariableDeletedEventAddFire = typeof(IMainUserObjectContractToViewAddInAdapter).GetMethod("FireContextVariableDeleted", BindingFlags.Instance | BindingFlags.NonPublic);
            IMainUserObjectContractToViewAddInAdapter.s_veeObjectTitleChangedEventAddFire = typeof(IMainUserObjectContractToViewAddInAdapter).GetMethod("FireVeeObjectTitleChanged", BindingFlags.Instance | BindingFlags.NonPublic);
        }

        /// <summary>
        /// Stores the contract, acquires its lifetime handle and pre-builds the five handler
        /// adapters. No event is registered with the contract here; that waits for the first
        /// subscriber in each add accessor.
        /// </summary>
        public IMainUserObjectContractToViewAddInAdapter(IMainUserObjectContract contract)
        {
            this.m_contract = contract;
            this.m_handle = new ContractHandle(this.m_contract);
            this.m_veeObjectAddedHandler = new IVeeObjectEventHandlerViewToContractAddInAdapter(this, IMainUserObjectContractToViewAddInAdapter.s_veeObjectAddedEventAddFire);
            this.m_veeObjectDeletedHandler = new IVeeObjectEventHandlerViewToContractAddInAdapter(this, IMainUserObjectContractToViewAddInAdapter.s_veeObjectDeletedEventAddFire);
            this.m_contextVariableAddedHandler = new IVariableEventHandlerViewToContractAddInAdapter(this, IMainUserObjectContractToViewAddInAdapter.s_contextVariableAddedEventAddFire);
            this.m_contextVariableDeletedHandler = new IVariableEventHandlerViewToContractAddInAdapter(this, IMainUserObjectContractToViewAddInAdapter.s_contextVariableDeletedEventAddFire);
            this.m_veeObjectTitleChangedHandler = new IVeeObjectEventHandlerViewToContractAddInAdapter(this, IMainUserObjectContractToViewAddInAdapter.s_veeObjectTitleChangedEventAddFire);
        }

        public IContextWindow ContextWindow
        {
            get
            {
                // The contract's value is converted by the context window adapter on every read
                // rather than cached.
                return IContextWindowAddInAdapter.ContractToViewAdapter(this.m_contract.ContextWindow);
            }
        }

        public bool IsSecured
        {
            get
            {
                return this.m_contract.IsSecured;
            }
        }

        public IList<IVeeObject> VeeObjects
        {
            get
            {
                // Returns a list view over the contract's list. The first converter turns items
                // into views as they are read, and the second turns views back into contracts when
                // the add-in writes into the list.
                return CollectionAdapters.ToIList<IVeeObjectContract, IVeeObject>(this.m_contract.VeeObjects, new Converter<IVeeObjectContract, IVeeObject>(IVeeObjectAddInAdapter.ContractToViewAdapter), new Converter<IVeeObject, IVeeObjectContract>(IVeeObjectAddInAdapter.ViewToContractAdapter));
            }
        }

        public IList<IContextVariable> ContextVariables
        {
            get
            {
                // Same two-way conversion as VeeObjects, applied to context variables.
                return CollectionAdapters.ToIList<IContextVariableContract, IContextVariable>(this.m_contract.ContextVariables, new Converter<IContextVariableContract, IContextVariable>(IContextVariableAddInAdapter.ContractToViewAdapter), new Converter<IContextVariable, IContextVariableContract>(IContextVariableAddInAdapter.ViewToContractAdapter));
            }
        }

        public IConnections Connections
        {
            get
            {
                return IConnectionsAddInAdapter.ContractToViewAdapter(this.m_contract.Connections);
            }
        }

        public string Id
        {
            get
            {
                return this.m_contract.Id;
            }
        }

        public ICodeModel CodeModel
        {
            get
            {
                return ICodeModelAddInAdapter.ContractToViewAdapter(this.m_contract.CodeModel);
            }
        }

        public string Title
        {
            get
            {
                return this.m_contract.Title;
            }
        }

        public string FullName
        {
            get
            {
                return this.m_contract.FullName;
            }
        }

        public string DeviceName
        {
            get
            {
                return this.m_contract.DeviceName;
            }
        }

        public IContext Context
        {
            get
            {
                return IContextAddInAdapter.ContractToViewAdapter(this.m_contract.Context);
            }
        }

        public string Description
        {
            get
            {
                return this.m_contract.Description;
            }
        }

        public void MakeVisible()
        {
            this.m_contract.MakeVisible();
        }

        /// <summary>
        /// Found by name in the static constructor and passed to the handler adapter. Raises the
        /// local event with this adapter as sender, and does nothing when no subscriber remains.
        /// </summary>
        protected void FireVeeObjectAdded(VeeObjectEventArgs args)
        {
            if (this.m_veeObjectAdded != null)
                this.m_veeObjectAdded(this, args);
        }

        /// <summary>
        /// Same as FireVeeObjectAdded, for deletions; its name must match the string in the static
        /// constructor.
        /// </summary>
        protected void FireVeeObjectDeleted(VeeObjectEventArgs args)
        {
            if (this.m_veeObjectDeleted != null)
                this.m_veeObjectDeleted(this, args);
        }

        /// <summary>
        /// Raises ContextVariableAdded locally; its name must match the string used in the static
        /// constructor.
        /// </summary>
        protected void FireContextVariableAdded(VariableEventArgs args)
        {
            if (this.m_contextVariableAdded != null)
                this.m_contextVariableAdded(this, args);
        }

        protected void FireContextVariableDeleted(VariableEventArgs args)
        {
            if (this.m_contextVariableDeleted != null)
                this.m_contextVariableDeleted(this, args);
        }

        protected void FireVeeObjectTitleChanged(VeeObjectEventArgs args)
        {
            if (this.m_veeObjectTitleChanged != null)
                this.m_veeObjectTitleChanged(this, args);
        }

        /// <summary>
        /// Returns the wrapped contract, so adapter code can hand back the original instead of
        /// wrapping this view in another contract adapter.
        /// </summary>
        internal IMainUserObjectContract GetSourceContract()
        {
            return this.m_contract;
        }
    }
}
