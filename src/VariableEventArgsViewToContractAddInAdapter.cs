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
  /// Exposes add-in VariableEventArgs as a contract the host can call. ContractBase supplies the
  /// lifetime handling.
  /// </summary>
  public class VariableEventArgsViewToContractAddInAdapter : ContractBase, Contract.IVariableEventArgsContract
  {
    private Extensibility.VariableEventArgs m_view;

  
    public VariableEventArgsViewToContractAddInAdapter(Extensibility.VariableEventArgs view)
    {
      this.m_view = view;
    }

    public Agilent.Vee.Contract.IVariableContract  Variable
    { 
      get
      {
        // The view's Variable is converted to a contract on each read.
        return IVariableAddInAdapter.ViewToContractAdapter(this.m_view.Variable);
      }
    }

    // Internal method to get the wrapped view object, this allows internal code
    // to avoid going through added wrappings when they are unnecessary
    internal Extensibility.VariableEventArgs GetSourceView()
    {
      return this.m_view;
    }
  }
}
