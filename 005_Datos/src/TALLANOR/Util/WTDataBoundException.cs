/*
 * Exception type for data-binding processing failures, built with a default message, a caller
 * message, or a wrapped cause.
 */
using System;
using System.Windows.Forms;

namespace Datos.TALLANOR.Util {
	/// <summary>
	/// WTDataBound processing exception class
	/// </summary>
	public class WTDataBoundException : Exception {
		/// <summary>
		/// Falls back to a fixed generic message when no detail is given.
		/// </summary>
		public WTDataBoundException() : base("WTDataBound processing error.") { }
		public WTDataBoundException(string msg) : base(msg) { }
		/// <summary>
		/// Keeps the underlying failure available through InnerException.
		/// </summary>
		public WTDataBoundException(string msg, Exception innerException) : base(msg, innerException) { }
	}
}
