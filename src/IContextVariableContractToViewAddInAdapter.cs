using System;
using Agilent.Vee.Contract;
using System.AddIn.Pipeline;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    /// <summary>
    /// Context Variable object
    /// </summary>
    public class IContextVariableContractToViewAddInAdapter : IContextVariable
    {
        /// <summary>
        /// Every member reads through to the contract and nothing is cached, so values can differ
        /// between reads.
        /// </summary>
        private IContextVariableContract m_contract;
        private ContractHandle m_handle; // Will create a handle to our Contract that lives as long as the Adapter exists.
        /// <summary>
        /// Context Variable object
        /// </summary>
        public IContextVariableContractToViewAddInAdapter(IContextVariableContract contract)
        {
            m_contract = contract;
            m_handle = new ContractHandle(m_contract); // Default .ctor for ContractHandle makes it value based, to allow the Contract act like a value object.
        }

        /// <summary>
        /// Returns the name of the variable.
        /// </summary>
		public string Name 
		{
			get { return m_contract.Name; }
		}
        /// <summary>
        /// Returns the variable scope.
        /// </summary>
        public VariableScope Scope
        {
			// Scope and type are converted by their own adapters on every read.
			get { return Agilent.Vee.AddInSideAdapter.VariableScopeAddInAdapter.ContractToViewAdapter(m_contract.Scope); }
        }
        /// <summary>
        /// Returns the variable type.
        /// </summary>
        public VariableType Type
        {
			get { return Agilent.Vee.AddInSideAdapter.VariableTypeAddInAdapter.ContractToViewAdapter(m_contract.Type); }
        }
        /// <summary>
        /// Returns the variable's number of dimensions.
        /// </summary>
		public int Dimension 
		{
			// The value is forwarded unchanged, with no range check on this side.
			get { return m_contract.Dimension; }
		}
        /// <summary>
        /// Displays the variable in the Variable Viewer if the host supports it.
        /// </summary>
		public void ViewVariable() 
		{
			// This may do nothing if the host has no variable viewer.
			m_contract.ViewVariable();
		}

        /// <summary>
        /// Internal method to get the Contract that was the source of this adapter.
        /// </summary>
        internal IContextVariableContract GetSourceContract()
        {
            return m_contract;
        }
    }
}
