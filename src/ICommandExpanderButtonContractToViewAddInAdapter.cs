/*
 * Presents a command expander button contract received through the add-in pipeline as the
 * ICommandExpanderButton view that add-in code works with. Property reads and writes and
 * UpdateState go straight to the contract, and CommandLinks is converted through the collection
 * adapter on every read. Events are bridged lazily: the first local subscriber to an event
 * registers a handler adapter with the contract, and the removal that empties the local list
 * unregisters it. Each handler adapter is built with this instance and the matching Fire method,
 * which raises the private local event.
 */
namespace Agilent.Vee.AddInSideAdapter
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.AddIn.Pipeline;
    using System.Windows.Forms;
    using System.Reflection;

    using Agilent.Vee.Extensibility;
    using Agilent.Vee.Contract;

    public class ICommandExpanderButtonContractToViewAddInAdapter : ICommandExpanderButton
    {
        /// <summary>
        /// The contract being adapted. Every member forwards to it, and GetSourceContract hands it
        /// back so a converter can return it instead of adding another wrapper layer.
        /// </summary>
        private ICommandExpanderButtonContract m_contract;
        /// <summary>
        /// ContractHandle takes a lifetime token on the contract, so it is not released while this
        /// adapter is reachable. The field is never read again, but it must stay referenced.
        /// </summary>
        private ContractHandle m_handle;

        #region Event Handling Support

        /// <summary>
        /// There is one contract-side handler per event. Each is created in the constructor and
        /// reused for every register and unregister call, so the contract receives the same object
        /// both times.
        /// </summary>
        private ICancelEventHandlerViewToContractAddInAdapter m_updatingStateHandler;
        private IEventHandlerViewToContractAddInAdapter m_updatedStateHandler;
        private IPropertyChangedEventHandlerViewToContractAddInAdapter m_propertyChangedHandler;

        /// <summary>
        /// The Fire methods are looked up once per type. GetMethod returns null if a name below
        /// changes or the method becomes public, because the flags ask only for non-public instance
        /// methods.
        /// </summary>
        private static MethodInfo s_updatingStateEventAddFire;
        private static MethodInfo s_updatedStateEventAddFire;
        private static MethodInfo s_propertyChangedEventAddFire;

        static ICommandExpanderButtonContractToViewAddInAdapter()
        {
            s_updatingStateEventAddFire = typeof(ICommandExpanderButtonContractToViewAddInAdapter).GetMethod("FireUpdatingState", BindingFlags.NonPublic | BindingFlags.Instance);
            s_updatedStateEventAddFire = typeof(ICommandExpanderButtonContractToViewAddInAdapter).GetMethod("FireUpdatedState", BindingFlags.NonPublic | BindingFlags.Instance);
            s_propertyChangedEventAddFire = typeof(ICommandExpanderButtonContractToViewAddInAdapter).GetMethod("FirePropertyChanged", BindingFlags.NonPublic | BindingFlags.Instance);
        }

        public event CancelEventHandler UpdatingState
        {
            add
            {
                // Only the first subscriber registers with the contract. The null test runs before
                // the handler is combined, so an empty local list means no registration has been
                // made yet.
                if (m_updatingState == null)
                {
                    m_contract.UpdatingStateEventAdd(m_updatingStateHandler);
                }
                m_updatingState += value;
            }
            remove
            {
                // The subscriber is detached locally first, and the contract is unregistered only
                // once no local subscribers remain. For example, if two subscribers leave one at a
                // time, only the second removal calls the contract.
                m_updatingState -= value;
                if (m_updatingState == null)
                {
                    m_contract.UpdatingStateEventRemove(m_updatingStateHandler);
                }
            }
        }

        public event EventHandler UpdatedState
        {
            add
            {
                if (m_updatedState == null)
                {
                    m_contract.UpdatedStateEventAdd(m_updatedStateHandler);
                }
                m_updatedState += value;
            }
            remove
            {
                m_updatedState -= value;
                if (m_updatedState == null)
                {
                    m_contract.UpdatedStateEventRemove(m_updatedStateHandler);
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                if (m_propertyChanged == null)
                {
                    m_contract.PropertyChangedEventAdd(m_propertyChangedHandler);
                }
                m_propertyChanged += value;
            }
            remove
            {
                m_propertyChanged -= value;
                if (m_propertyChanged == null)
                {
                    m_contract.PropertyChangedEventRemove(m_propertyChangedHandler);
                }
            }
        }

        #endregion

        /// <summary>
        /// The handler adapters are created here rather than on first subscription, so the event
        /// accessors can pass them without checking. Building them needs the MethodInfo values set
        /// by the static constructor.
        /// </summary>
        public ICommandExpanderButtonContractToViewAddInAdapter(ICommandExpanderButtonContract contract)
        {
            m_contract = contract;
            m_handle = new ContractHandle(m_contract);

            m_updatingStateHandler = new ICancelEventHandlerViewToContractAddInAdapter(this, s_updatingStateEventAddFire);
            m_updatedStateHandler = new IEventHandlerViewToContractAddInAdapter(this, s_updatedStateEventAddFire);
            m_propertyChangedHandler = new IPropertyChangedEventHandlerViewToContractAddInAdapter(this, s_propertyChangedEventAddFire);
        }

        /// <summary>
        /// This converts the contract's collection to view form each time it is read; the result is
        /// not cached.
        /// </summary>
        public ICommandLinkCollection CommandLinks
        {
            get
            {
                return ICommandLinkCollectionAddInAdapter.ContractToViewAdapter(m_contract.CommandLinks);
            }
        }

        public string Category
        {
            get
            {
                return m_contract.Category;
            }
        }

        public string Name
        {
            get
            {
                return m_contract.Name;
            }
        }

        public string FullName
        {
            get
            {
                return m_contract.FullName;
            }
        }

        public string Caption
        {
            get
            {
                return m_contract.Caption;
            }
            set
            {
                m_contract.Caption = value;
            }
        }

        public string ToolTipText
        {
            get
            {
                return m_contract.ToolTipText;
            }
            set
            {
                m_contract.ToolTipText = value;
            }
        }

        public bool ToolTipEnabled
        {
            get
            {
                return m_contract.ToolTipEnabled;
            }
            set
            {
                m_contract.ToolTipEnabled = value;
            }
        }

        public bool Enabled
        {
            get
            {
                return m_contract.Enabled;
            }
            set
            {
                m_contract.Enabled = value;
            }
        }

        public System.Drawing.Image Image
        {
            get
            {
                return m_contract.Image;
            }
            set
            {
                m_contract.Image = value;
            }
        }

        public Keys KeyBinding
        {
            get
            {
                return m_contract.KeyBinding;
            }
            set
            {
                m_contract.KeyBinding = value;
            }
        }

        public void UpdateState()
        {
            m_contract.UpdateState();
        }

        #region Event Handling Support

        /// <summary>
        /// This is the backing event for UpdatingState. The public accessors combine into it, and
        /// whether it is null decides if the contract registration exists.
        /// </summary>
        private event CancelEventHandler m_updatingState;
        /// <summary>
        /// Raises the event with this adapter as sender and does nothing when there are no
        /// subscribers. Every handler receives the same args instance, so a handler that sets
        /// Cancel changes the object the caller holds.
        /// </summary>
        protected void FireUpdatingState(CancelEventArgs args)
        {
            if (m_updatingState != null)
            {
                m_updatingState(this, args);
            }
        }

        /// <summary>
        /// This is the backing event for UpdatedState. Its null state drives registration in the
        /// same way as for UpdatingState.
        /// </summary>
        private event EventHandler m_updatedState;
        protected void FireUpdatedState(EventArgs args)
        {
            if (m_updatedState != null)
            {
                m_updatedState(this, args);
            }
        }

        /// <summary>
        /// This is the backing event for PropertyChanged. FirePropertyChanged passes the caller's
        /// args on unchanged, with this adapter as sender.
        /// </summary>
        private event PropertyChangedEventHandler m_propertyChanged;
        protected void FirePropertyChanged(PropertyChangedEventArgs args)
        {
            if (m_propertyChanged != null)
            {
                m_propertyChanged(this, args);
            }
        }

        #endregion

        /// <summary>
        /// Returns the wrapped contract, so this adapter can be unwrapped when the view is passed
        /// back across the boundary.
        /// </summary>
        internal ICommandExpanderButtonContract GetSourceContract()
        {
            return m_contract;
        }
    }
}
