/*
 * Maps the execution-mode value between its view and contract forms by a plain explicit cast in
 * each direction, with no lookup, range check or wrapper object.
 */
using Agilent.Vee.Extensibility;
using Agilent.Vee.Contract;

namespace Agilent.Vee.AddInSideAdapter
{
    public class ExecutionModeAddInAdapter
    {
        internal static ExecutionMode ContractToViewAdapter(ExecutionModeContract contract)
        {
            return (ExecutionMode)contract;

        }

        internal static ExecutionModeContract ViewToContractAdapter(ExecutionMode view)
        {
            return (ExecutionModeContract)view;
        }
    }
}
