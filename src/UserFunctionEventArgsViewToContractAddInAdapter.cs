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
  /// Exposes add-in UserFunctionEventArgs as a contract the host can call. ContractBase supplies
  /// the lifetime handling.
  /// </summary>
  public class UserFunctionEventArgsViewToContractAddInAdapter : ContractBase, Contract.IUserFunctionEventArgsContract
  {
    private Extensibility.UserFunctionEventArgs m_view;

  
    public UserFunctionEventArgsViewToContractAddInAdapter(Extensibility.UserFunctionEventArgs view)
    {
      this.m_view = view;
    }

    public Agilent.Vee.Contract.IUserFunctionContract  UserFunction
    { 
      get
      {
        // The view's UserFunction is converted to a contract on each read.
        return IUserFunctionAddInAdapter.ViewToContractAdapter(this.m_view.UserFunction);
      }
    }

    // Internal method to get the wrapped view object, this allows internal code
    // to avoid going through added wrappings when they are unnecessary
    internal Extensibility.UserFunctionEventArgs GetSourceView()
    {
      return this.m_view;
    }
  }
}
