using System;
using Agilent.Vee.Contract;
using System.AddIn.Pipeline;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    /// <summary>
    /// Global Variable object
    /// </summary>
    [AddInAdapter]
    public class IGlobalVariableViewToContractAddInAdapter : ContractBase, IGlobalVariableContract
    {
        /// <summary>
        /// The wrapped add-in view. Lifetime across the boundary is handled by ContractBase, so
        /// this side holds no ContractHandle.
        /// </summary>
        private IGlobalVariable m_view;
        /// <summary>
        /// Global Variable object
        /// </summary>
        public IGlobalVariableViewToContractAddInAdapter(IGlobalVariable view)
        {
            m_view = view;
        }

        /// <summary>
        /// The Code Model that this Global Variable belongs to.
        /// </summary>
        public ICodeModelContract CodeModel
        {
            // The code model is converted to its contract form on every read.
            get { return Agilent.Vee.AddInSideAdapter.ICodeModelAddInAdapter.ViewToContractAdapter(m_view.CodeModel); }
        }
        /// <summary>
        /// Returns true if the variable has been declared, false otherwise.
        /// </summary>
        public bool IsDeclared
        {
            get { return m_view.IsDeclared; }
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
        internal IGlobalVariable GetSourceView()
        {
            // Lets a contract-to-view conversion return the original view rather than layering a
            // new adapter over this one.
            return (m_view);
        }
    }
}
