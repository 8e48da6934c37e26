/*
 * Converts the host application object between its IApplication view and IApplicationContract. It
 * uses the same round-trip unwrapping as the event-args adapter, so a wrapper is never wrapped
 * again.
 */
using System;
using System.AddIn.Pipeline;
using System.AddIn.Contract;
using Agilent.Vee.Contract;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IApplicationAddInAdapter
    {
        internal static Agilent.Vee.Extensibility.IApplication ContractToViewAdapter(IApplicationContract contract)
        {
            // A proxy from another app domain is always wrapped anew, even if its type matches.
            return (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) &&
                    contract.GetType().Equals(typeof(IApplicationViewToContractAddInAdapter)))
                ? ((IApplicationViewToContractAddInAdapter)contract).GetSourceView()
                : new IApplicationContractToViewAddInAdapter(contract);
        }

        internal static IApplicationContract ViewToContractAdapter(Agilent.Vee.Extensibility.IApplication view)
        {
            // A null view throws NullReferenceException here.
            return (view.GetType().Equals(typeof(IApplicationContractToViewAddInAdapter)))
                ? ((IApplicationContractToViewAddInAdapter)view).GetSourceContract()
                : new IApplicationViewToContractAddInAdapter(view);
        }
    }
}
