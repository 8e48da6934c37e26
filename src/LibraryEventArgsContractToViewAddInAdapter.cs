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
  /// Presents host library event args to add-ins as a LibraryEventArgs.
  /// </summary>
  public class LibraryEventArgsContractToViewAddInAdapter : Extensibility.LibraryEventArgs
  {
    private Contract.ILibraryEventArgsContract m_contract;
    private ContractHandle m_handle;

  
    public LibraryEventArgsContractToViewAddInAdapter(Contract.ILibraryEventArgsContract contract)
    {
      m_contract = contract;
      
      // Keeps a lifetime token on the contract for as long as this adapter lives.
      m_handle = new ContractHandle(m_contract);
    }

    public override Extensibility.ILibrary  Library
    { 
      get
      {
        // Library is converted each time it is read.
        return ILibraryAddInAdapter.ContractToViewAdapter(m_contract.Library);
      }
    }

    // Internal method to get the wrapped contract object, this allows internal code
    // to avoid going through added wrappings when they are unnecessary
    internal Contract.ILibraryEventArgsContract GetSourceContract()
    {
      return m_contract;
    }
  }
}
