/*
 * Lets the host call back into add-in code. It exposes a contract whose EventHandler invokes a
 * stored method on a stored object through reflection, wrapping the incoming contract args in a
 * view adapter.
 */
using System.AddIn.Pipeline;
using System.Reflection;

namespace Agilent.Vee.AddInSideAdapter
{
	public class IVariableEventHandlerViewToContractAddInAdapter : System.AddIn.Pipeline.ContractBase, Agilent.Vee.Contract.IVariableEventHandlerContract
	{
		#region Private and Protected members
		private object m_view;
		/// <summary>
		/// This method is invoked on m_view with exactly one argument, so its single parameter must
		/// accept the view args wrapper built below.
		/// </summary>
		private MethodInfo m_event;
		#endregion Private and Protected members

		public IVariableEventHandlerViewToContractAddInAdapter(object view, MethodInfo eventInfo)
		{
			m_view = view;
			m_event = eventInfo;
		}

		public void EventHandler(Agilent.Vee.Contract.IVariableEventArgsContract eventArgs)
		{
			// MethodInfo.Invoke passes any exception from the target back wrapped in a
			// TargetInvocationException.
			m_event.Invoke(m_view, new object[] { new VariableEventArgsContractToViewAddInAdapter(eventArgs) });
		}

		// used when converting back to the source view
		internal object GetSourceView()
		{
			return m_view;
		}
	}
}
