/*
 * Converts popup buttons between their contract and view forms on the add-in side. When the object
 * is already an adapter of the matching kind, it is unwrapped rather than wrapped again, so
 * converting there and back returns the original object and adapters never stack.
 */
using System;
using System.AddIn.Pipeline;
using System.Runtime.Remoting;
using Agilent.Vee.Extensibility;
using Agilent.Vee.Contract;

namespace Agilent.Vee.AddInSideAdapter
{
    public class ICommandPopupButtonAddInAdapter
    {
        internal static ICommandPopupButton ContractToViewAdapter(ICommandPopupButtonContract contract)
        {
            // Unwrapping needs both tests. A proxy to an object in another AppDomain gets a fresh
            // wrapper. The type test is exact equality, so a subclass of the adapter is wrapped,
            // not unwrapped.
            if (!RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(ICommandPopupButtonViewToContractAddInAdapter)))
            {
                return ((ICommandPopupButtonViewToContractAddInAdapter)contract).GetSourceView();
            }
            else
            {
                return new ICommandPopupButtonContractToViewAddInAdapter(contract);
            }
        }

        internal static ICommandPopupButtonContract ViewToContractAdapter(ICommandPopupButton view)
        {
            if (view.GetType().Equals(typeof(ICommandPopupButtonContractToViewAddInAdapter)))
            {
                return ((ICommandPopupButtonContractToViewAddInAdapter)view).GetSourceContract();
            }
            else
            {
                return new ICommandPopupButtonViewToContractAddInAdapter(view);
            }
        }
    }
}
