/*
 * Converts variable scope values between the view and contract types with one explicit cast in
 * each direction, using no lookup or state.
 */
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Security.Permissions;

namespace Agilent.Vee.AddInSideAdapter
{
  using Extensibility = Agilent.Vee.Extensibility;
  using Contract = Agilent.Vee.Contract;

  
  public class VariableScopeAddInAdapter
  { 
    /// <summary>
    /// If both types are enums, the cast keeps the underlying number. A value cast to the contract
    /// and back returns the value it started with.
    /// </summary>
    internal static Extensibility.VariableScope ContractToViewAdapter(Contract.VariableScopeContract contract)
    {
      return (Extensibility.VariableScope)contract;
    }
    
    
    internal static Contract.VariableScopeContract ViewToContractAdapter(Extensibility.VariableScope view)
    {
      return (Contract.VariableScopeContract)view;
    }
  }
}
