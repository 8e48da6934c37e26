/*
 * Converts event-argument objects between the add-in's view type and the contract type, unwrapping
 * an existing adapter instead of wrapping it again so that a round trip hands back the original
 * object.
 */
using System;
using System.AddIn.Pipeline;
using Agilent.Vee.Extensibility;
using Agilent.Vee.Contract;
using System.Runtime.Remoting;

namespace Agilent.Vee.AddInSideAdapter
{
    public class VeeObjectEventArgsAddInAdapter
    {
        internal static VeeObjectEventArgs ContractToViewAdapter(IVeeObjectEventArgsContract contract)
        {
            // Unwrapping needs both a contract in this AppDomain and an exact type match, so a
            // remoted proxy or a subclass always gets a new wrapper.
            if (!RemotingServices.IsObjectOutOfAppDomain(contract)
                && contract.GetType().Equals(typeof(VeeObjectEventArgsViewToContractAddInAdapter)))
            {
                return ((VeeObjectEventArgsViewToContractAddInAdapter)contract).GetSourceView();
            }

            return new VeeObjectEventArgsContractToViewAddInAdapter(contract);
        }

        internal static IVeeObjectEventArgsContract ViewToContractAdapter(VeeObjectEventArgs view)
        {
            // Only an exact type match is unwrapped; this direction has no AppDomain check.
            if (view.GetType().Equals(typeof(VeeObjectEventArgsContractToViewAddInAdapter)))
            {
                return ((VeeObjectEventArgsContractToViewAddInAdapter)view).GetSourceContract();
            }

            return new VeeObjectEventArgsViewToContractAddInAdapter(view);
        }
    }
}
