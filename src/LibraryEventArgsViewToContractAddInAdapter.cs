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
  /// Exposes add-in LibraryEventArgs as a contract the host can call. ContractBase supplies the
  /// lifetime handling.
  /// </summary>
  public class LibraryEventArgsViewToContractAddInAdapter : ContractBase, Contract.ILibraryEventArgsContract
  {
    private Extensibility.LibraryEventArgs m_view;

  
    public LibraryEventArgsViewToContractAddInAdapter(Extensibility.LibraryEventArgs view)
    {
      this.m_view = view;
    }

    public Agilent.Vee.Contract.ILibraryContract  Library
    { 
      get
      {
        // The view's Library is converted to a contract on each read.
        return ILibraryAddInAdapter.ViewToContractAdapter(this.m_view.Library);
      }
    }

    // Internal method to get the wrapped view object, this allows internal code
    // to avoid going through added wrappings when they are unnecessary
    internal Extensibility.LibraryEventArgs GetSourceView()
    {
      return this.m_view;
    }
  }
}
