using System.AddIn.Contract;
using System.AddIn.Pipeline;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Security.Permissions;

namespace Agilent.Vee.AddInSideAdapter
{
  using Extensibility = Agilent.Vee.Extensibility;
  using Contract = Agilent.Vee.Contract;

  
  /// <summary>
  /// Presents host user function event args to add-ins as a UserFunctionEventArgs.
  /// </summary>
  public class UserFunctionEventArgsContractToViewAddInAdapter : Extensibility.UserFunctionEventArgs
  {
    private Contract.IUserFunctionEventArgsContract m_contract;
    private ContractHandle m_handle;

  
    public UserFunctionEventArgsContractToViewAddInAdapter(Contract.IUserFunctionEventArgsContract contract)
    {
      m_contract = contract;
      
      // Keeps a lifetime token on the contract for as long as this adapter lives.
      m_handle = new ContractHandle(m_contract);
    }

    public override Extensibility.IUserFunction  UserFunction
    { 
      get
      {
        // UserFunction is converted each time it is read.
        return IUserFunctionAddInAdapter.ContractToViewAdapter(m_contract.UserFunction);
      }
    }

    // Internal method to get the wrapped contract object, this allows internal code
    // to avoid going through added wrappings when they are unnecessary
    internal Contract.IUserFunctionEventArgsContract GetSourceContract()
    {
      return m_contract;
    }
  }
}
