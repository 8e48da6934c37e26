/*
 * Converts context menus between contract and IContextMenu view, returning the original object
 * when the input is already the opposite adapter and wrapping it otherwise.
 */
using Agilent.Vee.Extensibility;
using System.Runtime.Remoting;
using Agilent.Vee.Contract;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IContextMenuAddInAdapter
    {
        internal static IContextMenu ContractToViewAdapter(IContextMenuContract contract)
        {
            // Only a local object of exactly the adapter type is unwrapped; a proxy from another
            // app domain always gets a new wrapper.
            if (!RemotingServices.IsObjectOutOfAppDomain(contract) &&
                contract.GetType().Equals(typeof(IContextMenuViewToContractAddInAdapter)))
            {
                return ((IContextMenuViewToContractAddInAdapter)contract).GetSourceView();
            }
            return new IContextMenuContractToViewAddInAdapter(contract);
        }

        internal static IContextMenuContract ViewToContractAdapter(IContextMenu view)
        {
            // A null view throws NullReferenceException at GetType.
            if (view.GetType().Equals(typeof(IContextMenuContractToViewAddInAdapter)))
            {
                return ((IContextMenuContractToViewAddInAdapter)view).GetSourceContract();
            }
            return new IContextMenuViewToContractAddInAdapter(view);
        }
    }
}
