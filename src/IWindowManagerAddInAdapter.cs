/*
 * Converts window manager objects between view and contract forms, unwrapping an adapter of the
 * opposite kind instead of wrapping it again.
 */
using System;
using System.AddIn.Pipeline;
using Agilent.Vee.Contract;
using System.AddIn.Contract;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IWindowManagerAddInAdapter
    {
        internal static Agilent.Vee.Extensibility.IWindowManager ContractToViewAdapter(Agilent.Vee.Contract.IWindowManagerContract contract)
        {
            // Only an in-domain object whose exact type is the view-to-contract adapter is
            // unwrapped; proxies and other types are wrapped anew.
            if (System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) == false && contract.GetType().Equals(typeof(IWindowManagerViewToContractAddInAdapter)))
            {
                return ((IWindowManagerViewToContractAddInAdapter)contract).GetSourceView();
            }
            return new IWindowManagerContractToViewAddInAdapter(contract);
        }

        internal static IWindowManagerContract ViewToContractAdapter(Agilent.Vee.Extensibility.IWindowManager view)
        {
            // The view's runtime type is read first, so view must not be null.
            if (view.GetType().Equals(typeof(IWindowManagerContractToViewAddInAdapter)))
            {
                return ((IWindowManagerContractToViewAddInAdapter)view).GetSourceContract();
            }
            return new IWindowManagerViewToContractAddInAdapter(view);
        }
    }
}
