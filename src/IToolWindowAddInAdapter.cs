/*
 * Adapts tool windows between the add-in's view interface and the contract used across the
 * boundary. The static helper converts in either direction and unwraps an adapter of the opposite
 * kind rather than wrapping it again. Each adapter forwards properties and commands one to one,
 * and converts state and dock-position values through their own adapter classes. The child control
 * is the involved case. The contract carries it as a native handle contract for a WPF element, so
 * a Windows Forms control is put in a WindowsFormsHost before it crosses and comes back wrapped in
 * an ElementHost.
 */
using System;
using System.AddIn.Pipeline;
using Agilent.Vee.Contract;
using System.Drawing;
using System.AddIn.Contract;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IToolWindowAddInAdapter
    {
        internal static Agilent.Vee.Extensibility.IToolWindow ContractToViewAdapter(Agilent.Vee.Contract.IToolWindowContract contract)
        {
            // Only an in-domain object whose exact type is the view-to-contract adapter is
            // unwrapped to its original view. Proxies and any other type get a new
            // contract-to-view wrapper.
            if (System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) == false && contract.GetType().Equals(typeof(IToolWindowViewToContractAddInAdapter)))
            {
                return ((IToolWindowViewToContractAddInAdapter)contract).GetSourceView();
            }
            return new IToolWindowContractToViewAddInAdapter(contract);
        }

        internal static IToolWindowContract ViewToContractAdapter(Agilent.Vee.Extensibility.IToolWindow view)
        {
            if (view.GetType().Equals(typeof(IToolWindowContractToViewAddInAdapter)))
            {
                return ((IToolWindowContractToViewAddInAdapter)view).GetSourceContract();
            }
            return new IToolWindowViewToContractAddInAdapter(view);
        }
    }
    /// <summary>
    /// Class to adapt a Contract to a View.
    /// </summary>
    public class IToolWindowContractToViewAddInAdapter : Agilent.Vee.Extensibility.IToolWindow
    {
        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.IToolWindow"/>
        /// </summary>
        public IToolWindowContractToViewAddInAdapter(IToolWindowContract contract)
        {
            m_contract = contract;
            // The handle holds a lifetime token on the contract for as long as this view wrapper
            // lives.
            m_handle = new ContractHandle(m_contract);
        }

        #region IToolWindow Property Members

        /// <summary>
        /// Caption, floating location, floating size and image pass through unchanged in both
        /// directions, with no conversion or checks here.
        /// </summary>
        public string Caption
        {
            get { return m_contract.Caption; }
            set { m_contract.Caption = value; }
        }
        public System.Guid Id
        {
            get { return m_contract.Id; }
        }
        public System.Drawing.Point FloatingLocation
        {
            get { return m_contract.FloatingLocation; }
            set { m_contract.FloatingLocation = value; }
        }
        public System.Drawing.Size FloatingSize
        {
            get { return m_contract.FloatingSize; }
            set { m_contract.FloatingSize = value; }
        }
        public System.Drawing.Image Image
        {
            get { return m_contract.Image; }
            set { m_contract.Image = value; }
        }
        public Agilent.Vee.Extensibility.ToolWindowState State
        {
            // State is read-only and converted from the contract value; there is no setter to push
            // a state back.
            get { return ToolWindowStateAddInAdapter.ContractToViewAdapter(m_contract.State); }
        }
        public System.Windows.Forms.Control ChildControl
        {
            get
            {
                // The contract property is read twice, once for the null check and once for the
                // conversion, so each get makes two calls to the other side.
                if (m_contract.ChildControl != null)
                {
                    // A new ElementHost is built on every read, so two reads return different
                    // controls around the same WPF element; comparing results by reference will
                    // not match.
                    ElementHost host = new ElementHost();
                    host.Child = System.AddIn.Pipeline.FrameworkElementAdapters.ContractToViewAdapter(m_contract.ChildControl);
                    return host;
                }
                return null;
            }
            set
            {
                // Writing null clears the child. Otherwise the control goes into a new
                // WindowsFormsHost with the system control background, and that WPF element is
                // converted to a native handle contract for the host side.
                m_contract.ChildControl = value != null ? System.AddIn.Pipeline.FrameworkElementAdapters.ViewToContractAdapter(new WindowsFormsHost()
                  {
                      Child = value,
                      Background = System.Windows.SystemColors.ControlBrush
                  }) : null;
            }
        }
        public bool Active
        {
            get { return m_contract.Active; }
        }

        #endregion
        #region IToolWindow Method Members

        public void Activate()
        {
            m_contract.Activate();
        }
        public void Activate(bool setFocus)
        {
            m_contract.Activate(setFocus);
        }
        public void AutoHide()
        {
            m_contract.AutoHide();
        }
        public void Close()
        {
            m_contract.Close();
        }
        public void DockTo(System.Guid dockTargetId, Agilent.Vee.Extensibility.ToolWindowDockPosition dockPosition)
        {
            // The view dock position is converted to its contract counterpart before the call; the
            // target id passes through as is.
            m_contract.DockTo(dockTargetId, ToolWindowDockPositionAddInAdapter.ViewToContractAdapter(dockPosition));
        }
        public void DockToMainWindow(Agilent.Vee.Extensibility.ToolWindowDockPosition dockPosition)
        {
            m_contract.DockToMainWindow(ToolWindowDockPositionAddInAdapter.ViewToContractAdapter(dockPosition));
        }
        public void Undock()
        {
            m_contract.Undock();
        }

        #endregion

        internal IToolWindowContract GetSourceContract()
        {
            return m_contract;
        }

        private IToolWindowContract m_contract;
        private ContractHandle m_handle;

    }//IToolWindowContractToViewAddInAdapter

    /// <summary>
    /// Class to adapt a View to a Contract.
    /// </summary>
    public class IToolWindowViewToContractAddInAdapter : ContractBase, IToolWindowContract
    {
        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.IToolWindow"/>
        /// </summary>
        public IToolWindowViewToContractAddInAdapter(Agilent.Vee.Extensibility.IToolWindow view)
        {
            // No ContractHandle is kept here, because this object is itself the contract and
            // ContractBase handles its lifetime.
            m_view = view;
        }

        #region IToolWindowContract Property Members

        public string Caption
        {
            get { return m_view.Caption; }
            set { m_view.Caption = value; }
        }
        public System.Guid Id
        {
            get { return m_view.Id; }
        }
        public System.Drawing.Point FloatingLocation
        {
            get { return m_view.FloatingLocation; }
            set { m_view.FloatingLocation = value; }
        }
        public System.Drawing.Size FloatingSize
        {
            get { return m_view.FloatingSize; }
            set { m_view.FloatingSize = value; }
        }
        public System.Drawing.Image Image
        {
            get { return m_view.Image; }
            set { m_view.Image = value; }
        }
        public Agilent.Vee.Contract.ToolWindowStateContract State
        {
            get { return ToolWindowStateAddInAdapter.ViewToContractAdapter(m_view.State); }
        }

        /// <summary>
        /// <see cref="Agilent.Vee.Extensibility.IToolWindow"/>
        /// </summary>
        public INativeHandleContract ChildControl
        {
            get
            {
                // This mirrors the child control on the contract-to-view side. The view's Windows
                // Forms child is put into a new WindowsFormsHost and converted each time the
                // contract side asks for it, and a null child gives null.
                if (m_view.ChildControl != null)
                {
                    return System.AddIn.Pipeline.FrameworkElementAdapters.ViewToContractAdapter(new WindowsFormsHost()
                    {
                        Child = m_view.ChildControl,
                        Background = System.Windows.SystemColors.ControlBrush
                    });
                }
                return null;
            }
            set
            {
                // A native handle contract from the other side is turned back into a WPF element
                // and placed in a new ElementHost, so the view receives a Windows Forms control;
                // null clears the child.
                m_view.ChildControl = value != null ? new ElementHost()
                      {
                          Child = System.AddIn.Pipeline.FrameworkElementAdapters.ContractToViewAdapter(value)
                      } : null;
            }
        }
        public bool Active
        {
            get { return m_view.Active; }
        }

        #endregion
        #region IToolWindowContract Method Members

        public void Activate()
        {
            m_view.Activate();
        }
        public void Activate(bool setFocus)
        {
            m_view.Activate(setFocus);
        }
        public void AutoHide()
        {
            m_view.AutoHide();
        }
        public void Close()
        {
            m_view.Close();
        }
        public void DockTo(System.Guid dockTargetId, Agilent.Vee.Contract.ToolWindowDockPositionContract dockPosition)
        {
            // Dock positions that arrive as contract values are converted to view values before
            // the view acts on them.
            m_view.DockTo(dockTargetId, ToolWindowDockPositionAddInAdapter.ContractToViewAdapter(dockPosition));
        }
        public void DockToMainWindow(Agilent.Vee.Contract.ToolWindowDockPositionContract dockPosition)
        {
            m_view.DockToMainWindow(ToolWindowDockPositionAddInAdapter.ContractToViewAdapter(dockPosition));
        }
        public void Undock()
        {
            m_view.Undock();
        }

        #endregion

        internal Agilent.Vee.Extensibility.IToolWindow GetSourceView()
        {
            return m_view;
        }
        private Agilent.Vee.Extensibility.IToolWindow m_view;

    }//IToolWindowViewToContractAddInAdapter

}
