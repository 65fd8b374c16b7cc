/*
 * Percent box validated through the Validating event, so an entry the validator rejects with an
 * exception keeps focus in the box.
 */
using System.Runtime.InteropServices;
using GalviDex.Shared.Entities.Validation;

namespace GalviDex.Base.UI.Controls
{
    [ComVisible(false)]
    public class BGPercentTextBox : SwitchBGOnErrorTextBox
    {
	    private readonly WTPercentValueValidator valueValidator;
		public BGPercentTextBox()
        {
			valueValidator = RegisterValidator(new WTPercentValueValidator(), VALIDATE_ON.VALIDATING) as WTPercentValueValidator;
        }
    }
}
