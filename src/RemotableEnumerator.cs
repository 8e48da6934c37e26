using System;
using System.Collections;
using System.Collections.Generic;

namespace Agilent.Vee.AddInSideAdapter
{
    /// <summary>
    /// Enumerates a view's items as contracts across the AppDomain boundary: it is handed over by
    /// reference, and converts each item of the view's enumerator with the converter given.
    /// </summary>
    public class RemotableEnumerator<TContract, TView> : MarshalByRefObject, IEnumerator<TContract>
    {
        /// <summary>
        /// Constructs a RemotableEnumerator over a view's enumerator.
        /// </summary>
        public RemotableEnumerator(IEnumerator<TView> enumerator, Converter<TView, TContract> viewToContractAdapter)
        {
            // Neither argument is checked for null; a null one fails only when it is first used.
            m_enumerator = enumerator;
            m_viewToContractAdapter = viewToContractAdapter;
        }

        #region IEnumerator<TContract> Members

        /// <inheritdoc />
        public TContract Current
        {
            // The converter runs on each read, so reading Current twice converts the same item
            // twice.
            get { return m_viewToContractAdapter(m_enumerator.Current); }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        /// <inheritdoc />
        public bool MoveNext()
        {
            return m_enumerator.MoveNext();
        }

        /// <inheritdoc />
        public void Reset()
        {
            // An iterator-block enumerator throws NotSupportedException here; this call only
            // passes it on.
            m_enumerator.Reset();
        }

        /// <inheritdoc />
        public void Dispose()
        {
            m_enumerator.Dispose();
        }

        #endregion

        #region Private Members

        private IEnumerator<TView> m_enumerator;
        private Converter<TView, TContract> m_viewToContractAdapter;

        #endregion
    }
}
