/*
 * Time span box in Validating mode: an entry the validator rejects with an exception keeps focus
 * in the box, and text set by code or binding is checked as it changes.
 */
using System.Runtime.InteropServices;
using GalviDex.Shared.Entities.Validation;
using GalviDex.Shared.Entities.Validation.TimeSpanVariants;

namespace GalviDex.Base.UI.Controls
{
    [ComVisible(false)]
    public class BGTimeSpanTextBox : SwitchBGOnErrorTextBox
    {
	    private readonly WTTimeSpanValidator valueValidator;
		public BGTimeSpanTextBox()
        {
			valueValidator = RegisterValidator(new WTTimeSpanValidator(), VALIDATE_ON.VALIDATING) as WTTimeSpanValidator;
        }
    }
}
