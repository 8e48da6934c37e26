/*
 * Carries tool-window cancel notifications across the add-in boundary. The contract-to-view
 * adapter has a Handler that matches the view event signature and forwards converted arguments to
 * the contract. The view-to-contract adapter takes contract calls and invokes a reflected method
 * on a view object, passing a view-side wrapper of the arguments.
 */
using System;
using System.AddIn.Pipeline;
using Agilent.Vee.Contract;
using System.Reflection;
using System.AddIn.Contract;

namespace Agilent.Vee.AddInSideAdapter
{
    /// <summary>
    /// Class to adapt a Contract to a View.
    /// </summary>
    public class IToolWindowCancelEventHandlerContractToViewAddInAdapter
    {

        public IToolWindowCancelEventHandlerContractToViewAddInAdapter(IToolWindowCancelEventHandlerContract contract)
        {
            m_contract = contract;
            // The handle keeps the contract's lifetime token held while this adapter can still
            // forward events.
            m_handle = new ContractHandle(m_contract);
        }
        public void Handler(object sender, Agilent.Vee.Extensibility.ToolWindowCancelEventArgs args)
        {
            // The sender is not forwarded; only the arguments, converted to their contract form,
            // cross the boundary.
            m_contract.EventHandler(ToolWindowCancelEventArgsAddInAdapter.ViewToContractAdapter(args));
        }
        internal IToolWindowCancelEventHandlerContract GetSourceContract()
        {
            return m_contract;
        }
#pragma warning disable 0169
        private IToolWindowCancelEventHandlerContract m_contract;
        private ContractHandle m_handle;
#pragma warning restore 0169
    }//IToolWindowCancelEventHandlerContractToViewAddInAdapter

    /// <summary>
    /// Class to adapt a View to a Contract.
    /// </summary>
    public class IToolWindowCancelEventHandlerViewToContractAddInAdapter : ContractBase, IToolWindowCancelEventHandlerContract
    {
        public IToolWindowCancelEventHandlerViewToContractAddInAdapter(object view, MethodInfo eventInfo)
        {
            m_view = view;
            m_event = eventInfo;
        }
        internal object GetSourceView()
        {
            return m_view;
        }
        public void EventHandler(Agilent.Vee.Contract.IToolWindowCancelEventArgsContract args)
        {
            // The reflected method gets one argument, a new wrapper made on each call, so it must
            // accept that type. Exceptions thrown by the method come back wrapped in
            // TargetInvocationException.
            m_event.Invoke(m_view, new object[] { new ToolWindowCancelEventArgsContractToViewAddInAdapter(args) });

        }
#pragma warning disable 0169
        private object m_view;
        private MethodInfo m_event;
#pragma warning restore 0169
    }

}
