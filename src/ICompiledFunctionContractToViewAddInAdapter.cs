using Agilent.Vee.Contract;
using System.AddIn.Pipeline;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    /// <summary>
    /// Function object provided by a library.  A Function can be a user defined function saved
    /// with the experiment file, a compiled function provided in a compiled shared object, or
    /// a remote function provided through a remoting interface.
    /// </summary>
    public class ICompiledFunctionContractToViewAddInAdapter : ICompiledFunction
    {
        /// <summary>
        /// Every member reads through this contract, so no value is cached in the adapter.
        /// </summary>
        private ICompiledFunctionContract m_contract;
        private ContractHandle m_handle; // Will create a handle to our Contract that lives as long as the Adapter exists.
        /// <summary>
        /// Function object provided by a library.  A Function can be a user defined function saved
        /// with the experiment file, a compiled function provided in a compiled shared object, or
        /// a remote function provided through a remoting interface.
        /// </summary>
        public ICompiledFunctionContractToViewAddInAdapter(ICompiledFunctionContract contract)
        {
            m_contract = contract;
            m_handle = new ContractHandle(m_contract); // Default .ctor for ContractHandle makes it value based, to allow the Contract act like a value object.
        }

        /// <summary>
        /// Function object provided by a library.  A Function can be a user defined function saved
        /// with the experiment file, a compiled function provided in a compiled shared object, or
        /// a remote function provided through a remoting interface.
        /// </summary>
        public ILibrary Library
        {
            // The library is converted through ILibraryAddInAdapter on each read.
            get { return Agilent.Vee.AddInSideAdapter.ILibraryAddInAdapter.ContractToViewAdapter(m_contract.Library); }
        }

        /// <summary>
        /// Returns True if the Library is a User Function Library.
        /// </summary>
        public bool IsUserFunction
        {
            // The three Is flags come straight from the contract. Nothing here makes them mutually
            // exclusive.
            get { return m_contract.IsUserFunction; }
        }
        /// <summary>
        /// Returns True if the Library is a Compiled Shared object Function Library.
        /// </summary>
        public bool IsCompiledFunction
        {
            get { return m_contract.IsCompiledFunction; }
        }
        /// <summary>
        /// Returns True if the Library is a Remote Function Library.
        /// </summary>
        public bool IsRemoteFunction
        {
            get { return m_contract.IsRemoteFunction; }
        }
        /// <summary>
        /// Returns the name of the Function.
        /// </summary>
		public string Name 
		{
			// The names are passed through unchanged. Any null or empty value comes from the
			// contract side.
			get { return m_contract.Name; }
		}
        /// <summary>
        /// Returns the calling name of the Function.
        /// </summary>
		public string CallingName 
		{
			get { return m_contract.CallingName; }
		}
        /// <summary>
        /// Returns the calling name of the Function with inputs.
        /// </summary>
		public string CallingNameWithInputParameters 
		{
			get { return m_contract.CallingNameWithInputParameters; }
		}

        /// <summary>
        /// Internal method to get the Contract that was the source of this adapter.
        /// </summary>
        internal ICompiledFunctionContract GetSourceContract()
        {
            // Lets ICompiledFunctionAddInAdapter.ViewToContractAdapter return this contract
            // instead of wrapping the adapter in a second layer.
            return m_contract;
        }
    }
}
