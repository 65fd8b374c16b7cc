/*
 * Defines four exception types for data provider, registry, COM interop and ADO(X) failures. Each
 * type offers a parameterless constructor with a fixed default message, a message constructor and
 * a message-plus-inner-exception constructor. Three of them derive from WTException, and the COM
 * interop type derives from Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Datos.WTNT.Util
{
	/// <summary>
	/// Custom exception for WTDataProvider operations
	/// </summary>
	public class WTDataProviderException : WTException
	{
		/// <summary>
		/// Supplies a fixed default message when the caller gives none.
		/// </summary>
		public WTDataProviderException()
			: base("WTDataProvider operation falied")
		{ }
		public WTDataProviderException(string message)
			: base(message)
		{ }
		public WTDataProviderException(string message, Exception innerException)
			: base(message, innerException)
		{ }
		/// <summary>
		/// Rebuilds the exception from serialized data by handing it to the base constructor; of
		/// the four types, only this one declares such a constructor.
		/// </summary>
		public WTDataProviderException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
	}

	/// <summary>
	/// Custom exception for registry operations
	/// </summary>
	public class WTRegistryException : WTException
	{
		public WTRegistryException()
			: base("Registry operation failed")
		{ }
		public WTRegistryException(string message)
			: base(message)
		{ }
		public WTRegistryException(string message, Exception innerException)
			: base(message, innerException)
		{ }
	}

	/// <summary>
	/// Custom exception for COMInterop operations
	/// </summary>
	public class WTCOMInteropException : Exception
	{
		/// <summary>
		/// This type does not derive from WTException, so a handler that catches WTException will
		/// not catch it.
		/// </summary>
		public WTCOMInteropException()
			: base("COMInterop operation failed")
		{ }
		public WTCOMInteropException(string message)
			: base(message)
		{ }
		public WTCOMInteropException(string message, Exception innerException)
			: base(message, innerException)
		{ }
	}

	/// <summary>
	/// Custom exception for ADO(X) operations
	/// </summary>
	public class WTADOException : WTException
	{
		public WTADOException()
			: base("OBRETIX ADO(X) operation failed")
		{ }
		public WTADOException(string message)
			: base(message)
		{ }
		public WTADOException(string message, Exception innerException)
			: base(message, innerException)
		{ }
	}

}
