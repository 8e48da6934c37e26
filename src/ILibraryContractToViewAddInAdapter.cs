using Agilent.Vee.Contract;
using System.AddIn.Pipeline;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    /// <summary>
    /// Library object
    /// </summary>
    public class ILibraryContractToViewAddInAdapter : ILibrary
    {
        private ILibraryContract m_contract;
        /// <summary>
        /// Holds a lifetime token on the contract. It is only assigned, but removing it lets the
        /// contract's lifetime end while this library view is still used.
        /// </summary>
        private ContractHandle m_handle; // Will create a handle to our Contract that lives as long as the Adapter exists.
        /// <summary>
        /// Library object
        /// </summary>
        public ILibraryContractToViewAddInAdapter(ILibraryContract contract)
        {
            m_contract = contract;
            m_handle = new ContractHandle(m_contract); // Default .ctor for ContractHandle makes it value based, to allow the Contract act like a value object.
        }

        /// <summary>
        /// The Code Model that this Library Set belongs to.
        /// </summary>
        public ICodeModel CodeModel
        {
            // Converted on every read. No code model is cached here.
            get { return Agilent.Vee.AddInSideAdapter.ICodeModelAddInAdapter.ContractToViewAdapter(m_contract.CodeModel); }
        }
        /// <summary>
        /// Returns the name of the library.
        /// </summary>
		public string Name 
		{
			get { return m_contract.Name; }
		}
        /// <summary>
        /// Returns the filename of the library.
        /// </summary>
		public string FileName 
		{
			get { return m_contract.FileName; }
		}
        /// <summary>
        /// Returns True if the Library is a User Function Library.
        /// </summary>
		public bool IsUserFunctionLibrary 
		{
			get { return m_contract.IsUserFunctionLibrary; }
		}
        /// <summary>
        /// Returns True if the Library is a Compiled Shared object Function Library.
        /// </summary>
		public bool IsCompiledFunctionLibrary 
		{
			get { return m_contract.IsCompiledFunctionLibrary; }
		}
        /// <summary>
        /// Returns True if the Library is a Remote Function Library.
        /// </summary>
		public bool IsRemoteFunctionLibrary 
		{
			get { return m_contract.IsRemoteFunctionLibrary; }
		}
        /// <summary>
        /// A list of functions in the library.
        /// </summary>
		public System.Collections.Generic.IList<IFunction> Functions 
		{
			// Both converters go to the list adapter: reads turn contracts into views, and writes
			// turn views back into contracts. Entries are converted when accessed, not copied up
			// front.
			get { return CollectionAdapters.ToIList<IFunctionContract, IFunction>(m_contract.Functions, Agilent.Vee.AddInSideAdapter.IFunctionAddInAdapter.ContractToViewAdapter,
				 Agilent.Vee.AddInSideAdapter.IFunctionAddInAdapter.ViewToContractAdapter); }
		}

        /// <summary>
        /// Internal method to get the Contract that was the source of this adapter.
        /// </summary>
        internal ILibraryContract GetSourceContract()
        {
            // Lets a converter hand back this contract instead of wrapping the view a second time.
            return m_contract;
        }
    }
}
