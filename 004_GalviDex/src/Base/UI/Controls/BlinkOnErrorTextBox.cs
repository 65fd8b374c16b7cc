using System.Runtime.InteropServices;
using System.Windows.Forms;
using GalviDex.Shared.Entities.Validation;

namespace GalviDex.Base.UI.Controls
{
    [ComVisible(false)]
    public class BlinkOnErrorTextBox : ValidatableTextBox
    {
        /// <summary>
        /// Protected, so only subclasses can be created; they register their own validators.
        /// </summary>
        protected BlinkOnErrorTextBox() : base()
        {
            TextAlign = HorizontalAlignment.Left;
        }

		/// <summary>
		/// Es werden der angegebene Validator verwendet und auf den <see cref="Validator.Validated"/>-Event zwei Handler abonniert:
		/// 1. <see cref="BlinkControlErrorProvider.SetResult(object)"/>
		/// 2. <see cref="UndoLastEnteredCharErrorProvider.SetResult(object)"/>
		/// </summary>
		/// <param name="validator"></param>
		/// <param name="validateOn">bestimmt bei welchem Event die ErrorProvider eine Fehlermeldung bekommen. Achtung: der Validierte Wert ist dabei immer aktuell und fehlerfrei</param>
		protected void RegisterValidator(IValidator validator, VALIDATE_ON validateOn = VALIDATE_ON.TEXT_CHANGED)
        {
            // Handlers run in subscription order, so the blink provider receives each result
            // before the undo provider.
            var ep = new BlinkControlErrorProvider(this);
            validator.Validated += (sender, arg) => { ep.SetResult(arg.Value); };

            // Compared with ==, so true only for plain TEXT_CHANGED, not for combined flags.
            var ep2 = new UndoLastEnteredCharErrorProvider(this, validateOn==VALIDATE_ON.TEXT_CHANGED);
            validator.Validated += (sender, arg) => { ep2.SetResult(arg.Value); };

            AddValidator(validator, validateOn);
        }
    }
}
