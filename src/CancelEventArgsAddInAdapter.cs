/*
 * Converts cancel event arguments between the host-facing contract and the add-in's
 * CancelEventArgs view. Each direction first checks whether the input is already the opposite
 * adapter and, if so, returns the object that adapter holds, so a value that crosses and comes
 * back is the original instance rather than a stack of wrappers.
 */
using System;
using System.AddIn.Pipeline;
using System.ComponentModel;
using System.Runtime.Remoting;


namespace Agilent.Vee.AddInSideAdapter
{
    public class CancelEventArgsAddInAdapter
    {
        internal static CancelEventArgs ContractToViewAdapter(Agilent.Vee.Contract.ICancelEventArgsContract contract)
        {
            // The unwrap needs a local object: a transparent proxy from another app domain can
            // never be the concrete adapter, and the exact type match leaves subclasses to be
            // wrapped.
            if (!RemotingServices.IsObjectOutOfAppDomain(contract) &&
                    contract.GetType().Equals(typeof(CancelEventArgsViewToContractAddInAdapter)))
            {
                return ((CancelEventArgsViewToContractAddInAdapter)contract).GetSourceView();
            }
            return new CancelEventArgsContractToViewAddInAdapter(contract);        

        }

        internal static Agilent.Vee.Contract.ICancelEventArgsContract ViewToContractAdapter(CancelEventArgs view)
        {
            // A null view throws NullReferenceException at GetType, and only the adapter class
            // itself, not a subclass, is unwrapped.
            if (view.GetType().Equals(typeof(CancelEventArgsContractToViewAddInAdapter)))
            {
                return ((CancelEventArgsContractToViewAddInAdapter)view).GetSourceContract();
            }
            return new CancelEventArgsViewToContractAddInAdapter(view);
        }

    }
}
