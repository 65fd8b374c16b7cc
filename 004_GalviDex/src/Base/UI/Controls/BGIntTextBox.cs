/*
 * Integer counterpart of the float box: one validator checks the text on user edits, and GetValue
 * reads the value held by that validator.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GalviDex.Shared.Entities.Validation;

namespace GalviDex.Base.UI.Controls
{
    [ComVisible(false)]
    public class BGIntTextBox : SwitchBGOnErrorTextBox
    {
		// typed reference to the registered validator, used by GetValue
	    private readonly IntValueDefinedValidator valueValidator;

        public BGIntTextBox() : base()
        {
			// RegisterValidator hands back the validator it was given, so the cast keeps the same
			// instance that receives the text.
			valueValidator = RegisterValidator(new IntValueDefinedValidator()) as IntValueDefinedValidator;
		}

		public int GetValue()
		{
			return valueValidator.GetValue();
		}
	}
}
