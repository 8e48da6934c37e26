using System;
using Agilent.Vee.Contract;
using System.AddIn.Pipeline;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    /// <summary>
    /// Context Variable object
    /// </summary>
    [AddInAdapter]
    public class IContextVariableViewToContractAddInAdapter : ContractBase, IContextVariableContract
    {
        /// <summary>
        /// No ContractHandle is needed because this object is the contract, and ContractBase
        /// supplies its lifetime handling.
        /// </summary>
        private IContextVariable m_view;
        /// <summary>
        /// Context Variable object
        /// </summary>
        public IContextVariableViewToContractAddInAdapter(IContextVariable view)
        {
            m_view = view;
        }

        /// <summary>
        /// Returns the name of the variable.
        /// </summary>
		public string Name 
		{
			get { return m_view.Name; }
		}
        /// <summary>
        /// Returns the variable scope.
        /// </summary>
        public VariableScopeContract Scope
        {
			// Scope is converted on every read, so the contract reflects the view's current scope.
			get { return Agilent.Vee.AddInSideAdapter.VariableScopeAddInAdapter.ViewToContractAdapter(m_view.Scope); }
        }
        /// <summary>
        /// Returns the variable type.
        /// </summary>
		public VariableTypeContract Type
        {
			get { return Agilent.Vee.AddInSideAdapter.VariableTypeAddInAdapter.ViewToContractAdapter(m_view.Type); }
        }
        /// <summary>
        /// Returns the variable's number of dimensions.
        /// </summary>
		public int Dimension 
		{
			// The value is passed through as-is; no range check is made here.
			get { return m_view.Dimension; }
		}
        /// <summary>
        /// Displays the variable in the Variable Viewer if the host supports it.
        /// </summary>
		public void ViewVariable() 
		{
			m_view.ViewVariable();
		}

        /// <summary>
        /// Internal method to get the View that was the source of this adapter.
        /// </summary>
        internal IContextVariable GetSourceView()
        {
            // Called only after the caller has checked that the object was not remoted and has
            // this exact type.
            return (m_view);
        }
    }
}
