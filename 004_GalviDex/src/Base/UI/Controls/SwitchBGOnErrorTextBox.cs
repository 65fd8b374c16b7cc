using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GalviDex.Shared.Entities.Validation;
using GalviDex.Shared.Entities.Validation.TimeSpanVariants;

namespace GalviDex.Base.UI.Controls
{
    [ComVisible(false)]
    public class SwitchBGOnErrorTextBox : ValidatableTextBox
    {
		// set true on the first BindingComplete, when Validate is subscribed to CurrentChanged of the binding's BindingManagerBase (see BindingCompleted)
		private bool isCurrentChangedSubscribed = false;

		private readonly IErrorProvider errorProvider;

        protected SwitchBGOnErrorTextBox() : base()
        {
            TextAlign = HorizontalAlignment.Right;
			errorProvider = new BGColorErrorProvider(this);

		    // Runs in addition to the WTTextBox handler for the same event.
		    DataBindings.CollectionChanged += DataBindingsOnCollectionChanged;
			
        }

	    private void DataBindingsOnCollectionChanged(object sender, CollectionChangeEventArgs collectionChangeEventArgs)
	    {
		    if (DataBindings.Count > 0)
		    {
			    // May subscribe again on every collection change; after the first success
			    // isCurrentChangedSubscribed turns the extra calls into no-ops.
			    DataBindings[0].BindingComplete += BindingCompleted;
		    }
		    else
		    {
			    // Reset so the next binding added subscribes to CurrentChanged again.
			    isCurrentChangedSubscribed = false;
		    }
	    }

	    /// <summary>
	    /// shall only be executed once, after the first BindingChange happened
	    /// </summary>
	    private void BindingCompleted(object sender, BindingCompleteEventArgs bindingCompleteEventArgs)
        {
	        // BindingManagerBase can still be null right after a binding is added, so this waits
	        // for a later BindingComplete.
	        if (!isCurrentChangedSubscribed && DataBindings.Count > 0 && DataBindings[0].BindingManagerBase != null)
	        {
				isCurrentChangedSubscribed = true;

		        // Validates the value loaded now; later record switches are covered by
		        // CurrentChanged.
		        Validate();

				DataBindings[0].BindingManagerBase.CurrentChanged += (o, args) => { Validate(); };
	        }
        }

		// returns the validator so that derived classes can keep a typed reference to it
        protected IValidator RegisterValidator(IValidator validator, VALIDATE_ON validateOn = VALIDATE_ON.TEXT_CHANGED)
        {
            // Subscribed before AddValidator, so no result is raised without updating the
            // background.
            validator.Validated += (sender, arg) => { errorProvider.SetResult(arg.Value); };

			return AddValidator(validator, validateOn);
		}
    }
}
