/*
 * Lets an add-in subscribe a handler contract to a CancelEventArgs-based event: Handler matches
 * the (sender, CancelEventArgs) shape and forwards each call to the contract.
 */
using System;
using System.AddIn.Pipeline;
using System.ComponentModel;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    public class ICancelEventHandlerContractToViewAddInAdapter
    {
        private ICancelEventHandlerContract m_contract;
        /// <summary>
        /// Keeps the handler contract alive for as long as this object is.
        /// </summary>
        private ContractHandle m_handle;


        public ICancelEventHandlerContractToViewAddInAdapter(ICancelEventHandlerContract contract)
        {
            m_contract = contract;
            m_handle = new ContractHandle(m_contract);
        }


        internal ICancelEventHandlerContract GetSourceContract()
        {
            return m_contract;
        }

        public void Handler(object sender, CancelEventArgs args)
        {
            // The sender is dropped. If args is itself a contract-to-view adapter its original
            // contract is passed on; otherwise a new view-to-contract wrapper is made, so the
            // handler's Cancel writes land on args.
            m_contract.EventHandler(CancelEventArgsAddInAdapter.ViewToContractAdapter(args));
        }

    }
}
