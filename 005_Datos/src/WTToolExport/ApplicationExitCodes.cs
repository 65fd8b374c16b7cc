/*
 * Process exit codes: success, user cancel, general error, CAM-interface error.
 */
using System.Security.Permissions;

namespace Datos.WTToolExport
{
	public enum ApplicationExitCodes : int
	{
		OK = 0,
		UserCancel = 1,
		AppError = 2,
		CAMInterfaceAppError = 100
	}
}
