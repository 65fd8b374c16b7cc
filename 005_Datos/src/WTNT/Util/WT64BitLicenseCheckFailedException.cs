/*
 * Signals a failed 64-bit license check, with a default or caller-supplied message.
 */
using Datos.WTNT.Util;

namespace Datos.WTNT.Util {
	public class WT64BitLicenseCheckFailedException : WTException {
		public WT64BitLicenseCheckFailedException() : base("64 bit license check failed") {
		}
		
		public WT64BitLicenseCheckFailedException(string message) : base(message) {
		}
	}
}
