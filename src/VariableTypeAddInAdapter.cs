/*
 * Converts variable type values between the view and contract types with one explicit cast in each
 * direction, using no lookup or state.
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

  
  public class VariableTypeAddInAdapter
  { 
    /// <summary>
    /// If both types are enums, the cast copies the underlying number. A value missing from the
    /// target type passes through as a bare number.
    /// </summary>
    internal static Extensibility.VariableType ContractToViewAdapter(Contract.VariableTypeContract contract)
    {
      return (Extensibility.VariableType)contract;
    }
    
    
    internal static Contract.VariableTypeContract ViewToContractAdapter(Extensibility.VariableType view)
    {
      return (Contract.VariableTypeContract)view;
    }
  }
}
