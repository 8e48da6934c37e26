using Agilent.Vee.Contract;
using System.AddIn.Pipeline;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    /// <summary>
    /// Library object
    /// </summary>
    [AddInAdapter]
    public class ILibraryViewToContractAddInAdapter : ContractBase, ILibraryContract
    {
        /// <summary>
        /// Each property reads through to this view on every call. Nothing is copied at
        /// construction.
        /// </summary>
        private ILibrary m_view;
        /// <summary>
        /// Library object
        /// </summary>
        public ILibraryViewToContractAddInAdapter(ILibrary view)
        {
            m_view = view;
        }

        /// <summary>
        /// The Code Model that this Library Set belongs to.
        /// </summary>
        public ICodeModelContract CodeModel
        {
            // Converted per read and not cached, so the contract side always sees the view's
            // current code model.
            get { return Agilent.Vee.AddInSideAdapter.ICodeModelAddInAdapter.ViewToContractAdapter(m_view.CodeModel); }
        }
        /// <summary>
        /// Returns the name of the library.
        /// </summary>
		public string Name 
		{
			get { return m_view.Name; }
		}
        /// <summary>
        /// Returns the filename of the library.
        /// </summary>
		public string FileName 
		{
			get { return m_view.FileName; }
		}
        /// <summary>
        /// Returns True if the Library is a User Function Library.
        /// </summary>
		public bool IsUserFunctionLibrary 
		{
			get { return m_view.IsUserFunctionLibrary; }
		}
        /// <summary>
        /// Returns True if the Library is a Compiled Shared object Function Library.
        /// </summary>
		public bool IsCompiledFunctionLibrary 
		{
			get { return m_view.IsCompiledFunctionLibrary; }
		}
        /// <summary>
        /// Returns True if the Library is a Remote Function Library.
        /// </summary>
		public bool IsRemoteFunctionLibrary 
		{
			get { return m_view.IsRemoteFunctionLibrary; }
		}
        /// <summary>
        /// A list of functions in the library.
        /// </summary>
		public System.AddIn.Contract.IListContract<IFunctionContract> Functions 
		{
			// The list contract stays tied to m_view.Functions and converts items per access. The
			// reverse converter lets additions from the contract side become views.
			get { return CollectionAdapters.ToIListContract<IFunction, IFunctionContract>(m_view.Functions, Agilent.Vee.AddInSideAdapter.IFunctionAddInAdapter.ViewToContractAdapter,
				 Agilent.Vee.AddInSideAdapter.IFunctionAddInAdapter.ContractToViewAdapter); }
		}

        /// <summary>
        /// Internal method to get the View that was the source of this adapter.
        /// </summary>
        internal ILibrary GetSourceView()
        {
            // Lets a converter return this original view when the contract comes back, so the view
            // keeps its identity.
            return (m_view);
        }
    }
}
