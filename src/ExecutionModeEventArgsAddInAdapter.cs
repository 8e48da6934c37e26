/*
 * Converts execution-mode event arguments between contract and view form, returning the original
 * object when the input is already the opposite adapter and wrapping it otherwise.
 */
using Agilent.Vee.Extensibility;
using Agilent.Vee.Contract;
using System.Runtime.Remoting;

namespace Agilent.Vee.AddInSideAdapter
{
    public class ExecutionModeEventArgsAddInAdapter
    {
        internal static ExecutionModeEventArgs ContractToViewAdapter(IExecutionModeEventArgsContract contract)
        {
            // A proxy from another app domain is never unwrapped, since only a local object can be
            // the concrete adapter; the type match is exact, so subclasses are wrapped.
            if (!RemotingServices.IsObjectOutOfAppDomain(contract) &&
                    contract.GetType().Equals(typeof(ExecutionModeEventArgsViewToContractAddInAdapter)))
            {
                return ((ExecutionModeEventArgsViewToContractAddInAdapter)contract).GetSourceView();
            }
            return new ExecutionModeEventArgsContractToViewAddInAdapter(contract);        

        }

        internal static IExecutionModeEventArgsContract ViewToContractAdapter(ExecutionModeEventArgs view)
        {
            // A null view throws NullReferenceException here, at GetType.
            if (view.GetType().Equals(typeof(ExecutionModeEventArgsContractToViewAddInAdapter)))
            {
                return ((ExecutionModeEventArgsContractToViewAddInAdapter)view).GetSourceContract();
            }
            return new ExecutionModeEventArgsViewToContractAddInAdapter(view);
        }
    }
}
