/*
 * Wraps an ICommandButtonContract from across the add-in boundary as an ICommandButton view,
 * forwarding properties, Execute and UpdateState to the contract. Events need two-way plumbing.
 * For each of the five events, the constructor builds one handler adapter. The add and remove
 * accessors register that adapter with the contract only when the first local subscriber arrives,
 * and unregister it when the last one leaves. Each handler adapter is built with this object and
 * the MethodInfo of a protected Fire method, found by name in the static constructor. The Fire
 * methods raise the private events to local subscribers, with this view as sender.
 */
using System.AddIn.Pipeline;
using System.AddIn.Contract;
using System.ComponentModel;
using System;
using System.Reflection;
using Agilent.Vee.Extensibility;
using Agilent.Vee.Contract;

namespace Agilent.Vee.AddInSideAdapter
{
    /// <summary>
    /// Allows a client to adapt a ICommandButtonContract contract to a ICommandButton view.
    /// </summary>
    public class ICommandButtonContractToViewAddInAdapter : ICommandButton
    {
        /// <summary>
        /// Constructs a ICommandButtonContractToViewAddInAdapter.
        /// </summary>
        /// <param name="contract">The ICommandButton contract to adapt into a view.</param>
        public ICommandButtonContractToViewAddInAdapter(ICommandButtonContract contract) 
        {
            m_contract = contract; 
            // Keeping the handle alive holds a lifetime token on the contract for as long as this
            // view exists.
            m_handle = new ContractHandle(m_contract);

            // The handler adapters are built once per instance and reused, so each contract remove
            // call receives the same object that its matching add call registered.
            m_executingHandler = new ICancelEventHandlerViewToContractAddInAdapter(this, s_executingEventAddFire); 
            m_executedHandler = new IEventHandlerViewToContractAddInAdapter(this, s_executedEventAddFire);
            m_updatingStateHandler = new ICancelEventHandlerViewToContractAddInAdapter(this, s_updatingStateEventAddFire); 
            m_updatedStateHandler = new IEventHandlerViewToContractAddInAdapter(this, s_updatedStateEventAddFire);
            m_propertyChangedHandler = new IPropertyChangedEventHandlerViewToContractAddInAdapter(this, s_propertyChangedEventAddFire);
        }

        /// <summary>
        /// Fire methods are resolved by name with non-public instance binding. Renaming one, or
        /// making it public or static, makes GetMethod return null for that field.
        /// </summary>
        static ICommandButtonContractToViewAddInAdapter()
        {
            s_executingEventAddFire = typeof(ICommandButtonContractToViewAddInAdapter).
	                GetMethod("FireExecuting",BindingFlags.NonPublic | BindingFlags.Instance);
            s_executedEventAddFire = typeof(ICommandButtonContractToViewAddInAdapter).
	                GetMethod("FireExecuted",BindingFlags.NonPublic | BindingFlags.Instance);   
            s_updatingStateEventAddFire = typeof(ICommandButtonContractToViewAddInAdapter).
	                GetMethod("FireUpdatingState",BindingFlags.NonPublic | BindingFlags.Instance);
            s_updatedStateEventAddFire = typeof(ICommandButtonContractToViewAddInAdapter).
	                GetMethod("FireUpdatedState",BindingFlags.NonPublic | BindingFlags.Instance);
            s_propertyChangedEventAddFire = typeof(ICommandButtonContractToViewAddInAdapter).
	                GetMethod("FirePropertyChanged",BindingFlags.NonPublic | BindingFlags.Instance);
         }

        #region ICommandButton Members

        /// <inheritdoc />
        public bool Checkable
        {
            get
            {
                return m_contract.Checkable; 
            }
            set
            {
                m_contract.Checkable = value; 
            }
        }

        /// <inheritdoc />
        public bool Checked
        {
            get
            {
                return m_contract.Checked; 
            }
            set
            {
                m_contract.Checked = value; 
            }
        } 
        #endregion

        #region ICommand Members

        public string Category { get { return m_contract.Category; } }

        public string Name { get { return m_contract.Name; } }

        public string FullName { get { return m_contract.FullName; } }

        public string Caption { get { return m_contract.Caption; } set { m_contract.Caption = value; } }

        public string ToolTipText { get { return m_contract.ToolTipText; } set { m_contract.ToolTipText = value; } }

        public bool ToolTipEnabled { get { return m_contract.ToolTipEnabled; } set { m_contract.ToolTipEnabled = value; } }

        public bool Enabled { get { return m_contract.Enabled; } set { m_contract.Enabled = value; } }

        public System.Drawing.Image Image { get { return m_contract.Image; } set { m_contract.Image = value; } }

        public System.Windows.Forms.Keys KeyBinding { get { return m_contract.KeyBinding; } set { m_contract.KeyBinding = value; } }

        public event CancelEventHandler Executing
        { 
            add 
            { 
                // The contract is subscribed only when the local list goes from empty to
                // non-empty, so it holds a single registration however many local handlers attach.
                // For example, adding two handlers calls ExecutingEventAdd once, and removing both
                // calls ExecutingEventRemove once, after the second removal.
                if (m_executing == null) {
		            m_contract.ExecutingEventAdd(m_executingHandler); 
                }
		        // The contract registration happens before the local handler is stored, so if
		        // ExecutingEventAdd throws, the handler is not added.
		        m_executing += value;
	        } remove 
	        {
		        m_executing -= value;
                // A null list after removal means the last local handler is gone. Removing a
                // handler while the list is already empty also reaches this branch and calls
                // ExecutingEventRemove.
                if (m_executing == null) {
                    m_contract.ExecutingEventRemove(m_executingHandler); 
                }
	        }
        }
        public event EventHandler Executed
        { 
            add 
            { 
                // Same first-subscriber and last-unsubscriber pattern as Executing, using the
                // shared executed handler adapter.
                if (m_executed == null) {
		            m_contract.ExecutedEventAdd(m_executedHandler); 
                }
		        m_executed += value;
	        } remove 
	        {
		        m_executed -= value;
                if (m_executed == null) {
                    m_contract.ExecutedEventRemove(m_executedHandler); 
                }
	        }
        }
        public event CancelEventHandler UpdatingState
        { 
            add 
            { 
                // Same pattern as Executing; this event carries CancelEventArgs, so local handlers
                // can set Cancel.
                if (m_updatingState == null) {
		            m_contract.UpdatingStateEventAdd(m_updatingStateHandler); 
                }
		        m_updatingState += value;
	        } remove 
	        {
		        m_updatingState -= value;
                if (m_updatingState == null) {
                    m_contract.UpdatingStateEventRemove(m_updatingStateHandler); 
                }
	        }
        }

        public event EventHandler UpdatedState
        { 
            add 
            { 
                // Same pattern as Executed, registering m_updatedStateHandler with the contract
                // once.
                if (m_updatedState == null) {
		            m_contract.UpdatedStateEventAdd(m_updatedStateHandler); 
                }
		        m_updatedState += value;
	        } remove 
	        {
		        m_updatedState -= value;
                if (m_updatedState == null) {
                    m_contract.UpdatedStateEventRemove(m_updatedStateHandler); 
                }
	        }
        }

        public event PropertyChangedEventHandler PropertyChanged 
        { 
            add 
            { 
                // Same pattern, registering the property-changed handler adapter once for all
                // local subscribers.
                if (m_propertyChanged == null) {
		            m_contract.PropertyChangedEventAdd(m_propertyChangedHandler); 
                }
		        m_propertyChanged += value;
	        } remove 
	        {
		        m_propertyChanged -= value;
                if (m_propertyChanged == null) {
                    m_contract.PropertyChangedEventRemove(m_propertyChangedHandler); 
                }
	        }
        }

        public void Execute() 
        {
            m_contract.Execute();
        }        

        public void UpdateState() 
        {
            m_contract.UpdateState(); 
        }
        #endregion

        #region Internal Members

        /// <summary>
        /// ICommandButtonAddInAdapter.ViewToContractAdapter uses this to hand back the wrapped
        /// contract instead of wrapping the adapter.
        /// </summary>
        internal ICommandButtonContract GetSourceContract()
        {
            return m_contract; 
        }

        #endregion

        #region Private Member        

        private ICommandButtonContract m_contract;
        private ContractHandle m_handle;
        /// <summary>
        /// One adapter per event, created in the constructor and passed to the contract as its
        /// callback target.
        /// </summary>
        private ICancelEventHandlerViewToContractAddInAdapter m_executingHandler;
        private IEventHandlerViewToContractAddInAdapter m_executedHandler; 
        private ICancelEventHandlerViewToContractAddInAdapter m_updatingStateHandler;
        private IEventHandlerViewToContractAddInAdapter m_updatedStateHandler;
        private IPropertyChangedEventHandlerViewToContractAddInAdapter m_propertyChangedHandler; 

        /// <summary>
        /// Shared by every instance and set once by the static constructor.
        /// </summary>
        private static MethodInfo s_executingEventAddFire;
        private static MethodInfo s_executedEventAddFire;
        private static MethodInfo s_updatingStateEventAddFire;
        private static MethodInfo s_updatedStateEventAddFire;
        private static MethodInfo s_propertyChangedEventAddFire;

        /// <summary>
        /// Private backing events hold the local subscribers. Whether they are null decides when
        /// the contract registration is added or removed.
        /// </summary>
        private event CancelEventHandler m_executing;
        private event EventHandler m_executed;
        private event CancelEventHandler m_updatingState;
        private event EventHandler m_updatedState;
        private event PropertyChangedEventHandler m_propertyChanged;

        /// <summary>
        /// The Fire methods are not called anywhere in this class; they are reached through the
        /// stored MethodInfo. Each raises its event only when it has subscribers. If a handler sets
        /// Cancel, it changes the args object that was passed in, so the caller can see the
        /// cancellation.
        /// </summary>
        protected void FireExecuting(System.ComponentModel.CancelEventArgs args)
        {
	        if (m_executing != null) 
	        {
		        m_executing(this, args);
	        }
        }

        /// <summary>
        /// Raises Executed to local subscribers with this view as sender, so handlers see the view
        /// rather than the contract.
        /// </summary>
        protected void FireExecuted(System.EventArgs args)
        {
	        if (m_executed != null) 
	        {
		        m_executed(this, args);		
	        }
        }

        /// <summary>
        /// As with FireExecuting, a handler that sets Cancel does so on the caller's args object.
        /// </summary>
        protected void FireUpdatingState(System.ComponentModel.CancelEventArgs args)
        {
	        if (m_updatingState != null) 
	        {
		        m_updatingState(this, args);
	        }
        }

        protected void FireUpdatedState(System.EventArgs args)
        {
	        if (m_updatedState != null) 
	        {
		        m_updatedState(this, args);	
	        }
        }

        /// <summary>
        /// The property-changed args are passed on unchanged, so subscribers get the property name
        /// that was supplied by the caller.
        /// </summary>
        protected void FirePropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
	        if (m_propertyChanged != null) 
	        {
		        m_propertyChanged(this, args);
	        }
        }

        #endregion
    }
}
