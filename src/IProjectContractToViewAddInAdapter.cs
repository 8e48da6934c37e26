/*
 * Presents an IProjectContract to add-in code as an IProject view. Members forward to the
 * contract, and code model, execution mode and solution values are converted through their static
 * adapters. The ExecutionModeChanged event is bridged lazily. A handler adapter, built in the
 * constructor from this instance and the reflectively found FireExecutionModeChanged, is
 * registered with the contract when the first local subscriber arrives and unregistered when the
 * last one leaves.
 */
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;
using System;
using System.AddIn.Pipeline;
using System.Reflection;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IProjectContractToViewAddInAdapter : IProject
    {
        private IProjectContract m_contract;
        /// <summary>
        /// Holds the contract's lifetime token, so the contract stays alive while this view is
        /// reachable.
        /// </summary>
        private ContractHandle m_handle;
        /// <summary>
        /// Created once, so the contract receives the same object on add and on remove.
        /// </summary>
        private IExecutionModeEventHandlerViewToContractAddInAdapter m_executionModeChangedHandler;
        private static MethodInfo s_executionModeChangedEventAddFire;

        private event EventHandler<ExecutionModeEventArgs> m_executionModeChanged;

        public event EventHandler<ExecutionModeEventArgs> ExecutionModeChanged
        {
            // The contract is registered only when the local list goes from empty to one
            // subscriber; later subscribers are only appended.
            add
            {
                if (this.m_executionModeChanged == null)
                    this.m_contract.ExecutionModeChangedEventAdd(this.m_executionModeChangedHandler);
                this.m_executionModeChanged += value;
            }
            remove
            {
                // Removal comes before the null check, so the contract registration ends once the
                // last subscriber is gone.
                this.m_executionModeChanged -= value;
                if (this.m_executionModeChanged == null)
                    this.m_contract.ExecutionModeChangedEventRemove(this.m_executionModeChangedHandler);
            }
        }

        static IProjectContractToViewAddInAdapter()
        {
            // GetMethod matches only a non-public instance method with this exact name; renaming
            // FireExecutionModeChanged would leave a null MethodInfo.
            IProjectContractToViewAddInAdapter.s_executionModeChangedEventAddFire = typeof(IProjectContractToViewAddInAdapter).GetMethod("FireExecutionModeChanged", BindingFlags.Instance | BindingFlags.NonPublic);
        }

        public IProjectContractToViewAddInAdapter(IProjectContract contract)
        {
            this.m_contract = contract;
            this.m_handle = new ContractHandle(this.m_contract);
            this.m_executionModeChangedHandler = new IExecutionModeEventHandlerViewToContractAddInAdapter(this, IProjectContractToViewAddInAdapter.s_executionModeChangedEventAddFire);
        }

        public ICodeModel CodeModel
        {
            get
            {
                return ICodeModelAddInAdapter.ContractToViewAdapter(this.m_contract.CodeModel);
            }
        }

        public ExecutionMode ExecutionMode
        {
            get
            {
                return ExecutionModeAddInAdapter.ContractToViewAdapter(this.m_contract.ExecutionMode);
            }
            set
            {
                // The view value is mapped to its contract counterpart before assignment, and the
                // getter maps it back.
                this.m_contract.ExecutionMode = ExecutionModeAddInAdapter.ViewToContractAdapter(value);
            }
        }

        public ISolution Solution
        {
            get
            {
                return ISolutionAddInAdapter.ContractToViewAdapter(this.m_contract.Solution);
            }
        }

        public string GetExecutionModeName()
        {
            return this.m_contract.GetExecutionModeName();
        }

        public void Merge(string fileName)
        {
            this.m_contract.Merge(fileName);
        }

        public void MergeLibrary(string fileName)
        {
            this.m_contract.MergeLibrary(fileName);
        }

        /// <summary>
        /// Raises the local event with this adapter as sender; with no subscribers it does nothing.
        /// </summary>
        protected void FireExecutionModeChanged(ExecutionModeEventArgs args)
        {
            if (this.m_executionModeChanged != null)
                this.m_executionModeChanged(this, args);
        }

        internal IProjectContract GetSourceContract()
        {
            return this.m_contract;
        }
    }
}
