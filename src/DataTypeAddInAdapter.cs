/*
 * Maps the data-type value between its view and contract forms in both directions by a plain
 * explicit cast, with no lookup or range check.
 */
using Agilent.Vee.Extensibility;
using Agilent.Vee.Contract;

namespace Agilent.Vee.AddInSideAdapter
{
    public class DataTypeAddInAdapter
    {
        internal static DataType ContractToViewAdapter(DataTypeContract contract)
        {
            return (DataType)contract;

        }

        internal static DataTypeContract ViewToContractAdapter(DataType view)
        {
            return (DataTypeContract)view;
        }
    }
}
