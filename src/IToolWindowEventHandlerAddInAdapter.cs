/*
 * Carries tool-window event notifications across the add-in boundary in both directions. The
 * contract-to-view side has a Handler to attach to a view event, and it forwards converted
 * arguments to the contract. The view-to-contract side turns each contract call into a reflected
 * call of a method on a view object.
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
    public class IToolWindowEventHandlerContractToViewAddInAdapter
    {

        public IToolWindowEventHandlerContractToViewAddInAdapter(IToolWindowEventHandlerContract contract)
        {
            m_contract = contract;
            // The handle keeps the contract's lifetime token held while this adapter may still
            // forward events.
            m_handle = new ContractHandle(m_contract);
        }
        public void Handler(object sender, Agilent.Vee.Extensibility.ToolWindowEventArgs args)
        {
            m_contract.EventHandler(ToolWindowEventArgsAddInAdapter.ViewToContractAdapter(args));
        }
        internal IToolWindowEventHandlerContract GetSourceContract()
        {
            return m_contract;
        }
#pragma warning disable 0169
        private IToolWindowEventHandlerContract m_contract;
        private ContractHandle m_handle;
#pragma warning restore 0169
    }//IToolWindowEventHandlerContractToViewAddInAdapter

    /// <summary>
    /// Class to adapt a View to a Contract.
    /// </summary>
    public class IToolWindowEventHandlerViewToContractAddInAdapter : ContractBase, IToolWindowEventHandlerContract
    {
        public IToolWindowEventHandlerViewToContractAddInAdapter(object view, MethodInfo eventInfo)
        {
            m_view = view;
            m_event = eventInfo;
        }
        internal object GetSourceView()
        {
            return m_view;
        }
        public void EventHandler(Agilent.Vee.Contract.IToolWindowEventArgsContract args)
        {
            // Each call builds a new argument wrapper and invokes the stored method with it as the
            // only parameter. Failures inside the method come back as TargetInvocationException.
            m_event.Invoke(m_view, new object[] { new ToolWindowEventArgsContractToViewAddInAdapter(args) });

        }
#pragma warning disable 0169
        private object m_view;
        private MethodInfo m_event;
#pragma warning restore 0169
    }

}
