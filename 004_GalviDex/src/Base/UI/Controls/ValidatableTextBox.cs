/*
 * Text box that keeps a collection of validators and attaches each one to a chosen trigger: user
 * text edits, leaving the control, or the Validating event. Entering the control and the public
 * Validate method run the whole collection on the current text. While the DataBindings collection
 * changes, a flag is set so that text pushed in by the binding is not treated as user input.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GalviDex.Shared.Entities.Validation;

namespace GalviDex.Base.UI.Controls
{
    [ComVisible(false)]
    public class ValidatableTextBox : WTTextBox
    {
        public readonly ValidatorContainer Validators;
        private bool IsBindingChangeInProgress;

        public ValidatableTextBox() : base()
        {
            Validators = new ValidatorContainer();
            Enter += (a, b) => { Validate(); };
            DataBindings.CollectionChanging += (sender, args) => { IsBindingChangeInProgress = true; };
            DataBindings.CollectionChanged += (sender, args) => { IsBindingChangeInProgress = false; };
        }

        /// <summary>
        /// Fügt einen Validator hinzu, der den Text beim gewählten Ereignis prüft.
        /// </summary>
        /// <param name="validator">Achtung: hier wird <see cref="Validator.Validated"/> nicht vordefiniert</param>
        /// <param name="validateOn">das Ereignis, bei dem validiert wird</param>
        /// <returns>der übergebene Validator</returns>
        public IValidator AddValidator(IValidator validator, VALIDATE_ON validateOn = VALIDATE_ON.TEXT_CHANGED)
        {
            Validators.Add(validator);
			// Flags are tested in order and only the first match is wired, so a value combining
			// TEXT_CHANGED with LEAVE hooks only text changes.
			if (validateOn.HasFlag(VALIDATE_ON.TEXT_CHANGED))
			{
				TextChanged += (a, b) =>
				{
					if (IsUserInput)
						validator.Validate(this.Text);
				};
			}
			else if (validateOn.HasFlag(VALIDATE_ON.LEAVE))
			{
				Leave += (sender, args) => { validator.Validate(this.Text); };
			}
			else if (validateOn.HasFlag(VALIDATE_ON.VALIDATING))
			{
				CausesValidation = true;
				// An Exception result cancels validation, which in Windows Forms keeps focus in
				// the box; the TextChanged handler below checks text that changes while the box is
				// unfocused or while a binding changes.
				Validating += (sender, args) => { args.Cancel = (validator.Validate(this.Text) is Exception); };
				TextChanged += (a, b) => { if (!IsUserInput) validator.Validate(this.Text); };
			}

			return validator;
        }

        /// <summary>
        /// A text change counts as user input only while the box has focus and no DataBindings add
        /// or remove is running.
        /// </summary>
        private bool IsUserInput => Focused && !IsBindingChangeInProgress;

        public object Validate()
        {
            return Validators.Validate(Text);
        }
    }
}
