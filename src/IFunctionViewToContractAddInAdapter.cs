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
    [AddInAdapter]
    public class IFunctionViewToContractAddInAdapter : ContractBase, IFunctionContract
    {
        /// <summary>
        /// Every property reads through to this view on each call, so the contract never holds a
        /// snapshot.
        /// </summary>
        private IFunction m_view;
        /// <summary>
        /// Function object provided by a library.  A Function can be a user defined function saved
        /// with the experiment file, a compiled function provided in a compiled shared object, or
        /// a remote function provided through a remoting interface.
        /// </summary>
        public IFunctionViewToContractAddInAdapter(IFunction view)
        {
            // A null view is accepted here but makes every later property read throw
            // NullReferenceException.
            m_view = view;
        }

        /// <summary>
        /// Function object provided by a library.  A Function can be a user defined function saved
        /// with the experiment file, a compiled function provided in a compiled shared object, or
        /// a remote function provided through a remoting interface.
        /// </summary>
        public ILibraryContract Library
        {
            // The library is converted on each read, not cached, so the other side sees the view's
            // current library.
            get { return Agilent.Vee.AddInSideAdapter.ILibraryAddInAdapter.ViewToContractAdapter(m_view.Library); }
        }

        /// <summary>
        /// Returns True if the Library is a User Function Library.
        /// </summary>
        public bool IsUserFunction
        {
            get { return m_view.IsUserFunction; }
        }
        /// <summary>
        /// Returns True if the Library is a Compiled Shared object Function Library.
        /// </summary>
        public bool IsCompiledFunction
        {
            get { return m_view.IsCompiledFunction; }
        }
        /// <summary>
        /// Returns True if the Library is a Remote Function Library.
        /// </summary>
        public bool IsRemoteFunction
        {
            get { return m_view.IsRemoteFunction; }
        }
        /// <summary>
        /// Returns the name of the Function.
        /// </summary>
		public string Name 
		{
			get { return m_view.Name; }
		}
        /// <summary>
        /// Returns the calling name of the Function.
        /// </summary>
		public string CallingName 
		{
			get { return m_view.CallingName; }
		}
        /// <summary>
        /// Returns the calling name of the Function with inputs.
        /// </summary>
		public string CallingNameWithInputParameters 
		{
			get { return m_view.CallingNameWithInputParameters; }
		}

        /// <summary>
        /// Internal method to get the View that was the source of this adapter.
        /// </summary>
        internal IFunction GetSourceView()
        {
            // Used to unwrap this adapter back to the original view when the contract returns to
            // this side, so no second layer of wrapping is added.
            return (m_view);
        }
    }
}
