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
  /// Exposes an add-in IVeeView as a contract the host can call. ContractBase supplies the lifetime
  /// handling.
  /// </summary>
  public class IVeeViewViewToContractAddInAdapter : ContractBase, Contract.IVeeViewContract
  {
    private Extensibility.IVeeView m_view;

  
    public IVeeViewViewToContractAddInAdapter(Extensibility.IVeeView view)
    {
      this.m_view = view;
    }

    public Agilent.Vee.Contract.IVeeObjectContract  Model
    { 
      get
      {
        // The view's Model is converted to a contract on each read.
        return IVeeObjectAddInAdapter.ViewToContractAdapter(this.m_view.Model);
      }
    }


    public string  FullName
    { 
      get
      {
        return this.m_view.FullName;
      }
    }

    // Internal method to get the wrapped view object, this allows internal code
    // to avoid going through added wrappings when they are unnecessary
    internal Extensibility.IVeeView GetSourceView()
    {
      return this.m_view;
    }
  }
}
