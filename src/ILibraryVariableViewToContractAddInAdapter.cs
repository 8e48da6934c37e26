using System;
using Agilent.Vee.Contract;
using System.AddIn.Pipeline;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    /// <summary>
    /// Library Variable object
    /// </summary>
    [AddInAdapter]
    public class ILibraryVariableViewToContractAddInAdapter : ContractBase, ILibraryVariableContract
    {
        /// <summary>
        /// The wrapped add-in view; ContractBase covers this object's cross-boundary lifetime.
        /// </summary>
        private ILibraryVariable m_view;
        /// <summary>
        /// Library Variable object
        /// </summary>
        public ILibraryVariableViewToContractAddInAdapter(ILibraryVariable view)
        {
            m_view = view;
        }

        /// <summary>
        /// Library that contains this variable.
        /// </summary>
        public IUserFunctionLibraryContract Library
        {
            // The owning library is converted to a user function library contract on every read.
            get { return Agilent.Vee.AddInSideAdapter.IUserFunctionLibraryAddInAdapter.ViewToContractAdapter(m_view.Library); }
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
        internal ILibraryVariable GetSourceView()
        {
            // Lets a contract-to-view conversion return the original view instead of nesting
            // adapters.
            return (m_view);
        }
    }
}
