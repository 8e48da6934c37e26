/*
 * Converts product edition values between the view and contract types with one explicit cast in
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

  
  public class ProductEditionAddInAdapter
  { 
    /// <summary>
    /// If both types are enums, the cast carries the underlying number across unchanged. A number
    /// with no matching member passes through rather than failing.
    /// </summary>
    internal static Extensibility.ProductEdition ContractToViewAdapter(Contract.ProductEditionContract contract)
    {
      return (Extensibility.ProductEdition)contract;
    }
    
    
    internal static Contract.ProductEditionContract ViewToContractAdapter(Extensibility.ProductEdition view)
    {
      return (Contract.ProductEditionContract)view;
    }
  }
}
