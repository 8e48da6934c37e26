/*
 * Lets a contract-side user-function event handler be attached to a view event as an
 * EventHandler<UserFunctionEventArgs>. Handler converts the arguments to contract form and
 * forwards them, and the sender is not passed on.
 */
using System;
using System.AddIn.Pipeline;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
	public class IUserFunctionEventHandlerContractToViewAddInAdapter
	{
		private IUserFunctionEventHandlerContract m_contract;
		private ContractHandle m_handle;

		public IUserFunctionEventHandlerContractToViewAddInAdapter(IUserFunctionEventHandlerContract contract)
		{
			m_contract = contract;
			// The handle holds a lifetime token, so the handler contract stays alive while this
			// adapter is referenced.
			m_handle = new ContractHandle(contract);
		}

		internal IUserFunctionEventHandlerContract GetSourceContract()
		{
			return m_contract;
		}

		public void Handler(object sender, UserFunctionEventArgs args)
		{
			m_contract.EventHandler(UserFunctionEventArgsAddInAdapter.ViewToContractAdapter(args));
		}
	}
}
