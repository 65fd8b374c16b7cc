/*
 * Signals wrong arguments, with a default or caller-supplied message.
 */
using Datos.WTNT.Util;

namespace Datos.WTNT.Util {
	public class WTWrongArgumentsException : WTException {

		public WTWrongArgumentsException() : base("Wrong arguments provided") {
		}

		public WTWrongArgumentsException(string message) : base(message) {
		}
	}
}
