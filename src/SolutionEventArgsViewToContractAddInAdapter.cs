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
  /// Exposes add-in SolutionEventArgs as a contract the host can call. ContractBase supplies the
  /// lifetime handling.
  /// </summary>
  public class SolutionEventArgsViewToContractAddInAdapter : ContractBase, Contract.ISolutionEventArgsContract
  {
    private Extensibility.SolutionEventArgs m_view;

  
    public SolutionEventArgsViewToContractAddInAdapter(Extensibility.SolutionEventArgs view)
    {
      this.m_view = view;
    }

    public Agilent.Vee.Contract.ISolutionContract  Solution
    { 
      get
      {
        // The view's Solution is converted to a contract on each read.
        return ISolutionAddInAdapter.ViewToContractAdapter(this.m_view.Solution);
      }
    }

    // Internal method to get the wrapped view object, this allows internal code
    // to avoid going through added wrappings when they are unnecessary
    internal Extensibility.SolutionEventArgs GetSourceView()
    {
      return this.m_view;
    }
  }
}
