/*
 * Float input box: the validator checks the text on each user edit, its results go to the base
 * class's error provider, and GetValue returns the validator's value.
 */
using System.Runtime.InteropServices;
using GalviDex.Shared.Entities.Validation;

namespace GalviDex.Base.UI.Controls
{
    [ComVisible(false)]
    public class BGFloatTextBox : SwitchBGOnErrorTextBox
    {
	    private readonly FloatValueDefinedValidator valueValidator;
		public BGFloatTextBox()
        {
	        valueValidator  = RegisterValidator(new FloatValueDefinedValidator()) as FloatValueDefinedValidator;
        }

	    public float GetValue()
	    {
		    return valueValidator.GetValue();
	    }
	}
}
