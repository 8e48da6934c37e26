/*
 * Converts between variable contracts and variable views in both directions. It picks the most
 * specific adapter available and, where the object is already an adapter from the other direction,
 * unwraps it instead of adding another layer. The order of checks decides which adapter wins when
 * an object fits more than one type.
 */
using System.AddIn.Pipeline;

namespace Agilent.Vee.AddInSideAdapter
{
	public class IVariableAddInAdapter
	{
		internal static Agilent.Vee.Extensibility.IVariable ContractToViewAdapter(Agilent.Vee.Contract.IVariableContract contract)
		{
			// QueryContract probes by assembly-qualified type name; library is tried first, then
			// global, then context, and the first non-null answer decides the adapter.
			System.AddIn.Contract.IContract icontract = contract.QueryContract("Agilent.Vee.Contract.ILibraryVariableContract, Agilent.Vee.Contract, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
			if (icontract != null)
			{
				return ILibraryVariableAddInAdapter.ContractToViewAdapter((Agilent.Vee.Contract.ILibraryVariableContract)icontract);
			}

			icontract = contract.QueryContract("Agilent.Vee.Contract.IGlobalVariableContract, Agilent.Vee.Contract, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
			if (icontract != null)
			{
				return IGlobalVariableAddInAdapter.ContractToViewAdapter((Agilent.Vee.Contract.IGlobalVariableContract)icontract);
			}

			icontract = contract.QueryContract("Agilent.Vee.Contract.IContextVariableContract, Agilent.Vee.Contract, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
			if (icontract != null)
			{
				return IContextVariableAddInAdapter.ContractToViewAdapter((Agilent.Vee.Contract.IContextVariableContract)icontract);
			}

			// Unwrapping applies only to a local object whose exact type is the view-to-contract
			// adapter; a remote proxy or a subclass falls through and gets a new wrapper.
			if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(IVariableViewToContractAddInAdapter)))
			{
				return ((IVariableViewToContractAddInAdapter)contract).GetSourceView();
			}
			return new IVariableContractToViewAddInAdapter(contract);
		}

		internal static Agilent.Vee.Contract.IVariableContract ViewToContractAdapter(Agilent.Vee.Extensibility.IVariable view)
		{
			// Exact-type comparison: only this adapter class is unwrapped back to its original
			// contract, so derived types are treated as ordinary views.
			if (view.GetType().Equals(typeof(IVariableContractToViewAddInAdapter)))
			{
				return ((IVariableContractToViewAddInAdapter)view).GetSourceContract();
			}

			// Casts are tried in the same library, global, context order, so a view implementing
			// both ILibraryVariable and IGlobalVariable gets the library adapter.
			Agilent.Vee.Extensibility.ILibraryVariable libVariable = view as Agilent.Vee.Extensibility.ILibraryVariable;
			if (libVariable != null)
			{
				return ILibraryVariableAddInAdapter.ViewToContractAdapter(libVariable);
			}

			Agilent.Vee.Extensibility.IGlobalVariable globalVariable = view as Agilent.Vee.Extensibility.IGlobalVariable;
			if (globalVariable != null)
			{
				return IGlobalVariableAddInAdapter.ViewToContractAdapter(globalVariable);
			}

			Agilent.Vee.Extensibility.IContextVariable contextVariable = view as Agilent.Vee.Extensibility.IContextVariable;
			if (contextVariable != null)
			{
				return IContextVariableAddInAdapter.ViewToContractAdapter(contextVariable);
			}

			// The generic wrapper is the fallback used when no more specific variable interface
			// matches.
			return new IVariableViewToContractAddInAdapter(view);
		}
	}
}
