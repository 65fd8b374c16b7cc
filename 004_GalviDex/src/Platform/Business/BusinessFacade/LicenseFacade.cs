/*
 * Backs the license screens: one model lists registered and available modules, and the other
 * accepts a typed or pasted license code. GetModel and Refresh dispatch on the model type to typed
 * overloads and throw NotImplementedException for any other type. Added codes go to
 * Licenses.AddLicense together with the codes they cancel. The add model counts wrong entries, and
 * once IllegalLicenseCount exceeds MaxILic, typed additions are refused.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using GalviDex.Base;
using GalviDex.Business.Interfaces;
using GalviDex.Models;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Business.BusinessFacade
{
    [ComVisible(false)]
    public class LicenseFacade : BaseBusinessFacade, ILicenseService
    {
        public T GetModel<T>(params object[] list) where T : BaseModel
        {
            if (typeof(T) == typeof (LicenseControlModel ))
                return ( T)(object) GetLicenseControlModel();
            if (typeof(T) == typeof(LicenseAddModel))
                return (T) (object) GetLicenseAddModel();
            throw new NotImplementedException();
        }

        /// <summary>
        /// Casting through object lets the generic T reach the typed overloads, whose BaseModel
        /// result is cast back to T.
        /// </summary>
        public T Refresh<T>(T model) where T : BaseModel
        {
            if (typeof(T) == typeof(LicenseControlModel))
                return (T) (object) Refresh((LicenseControlModel) (object) model);
            if (typeof(T) == typeof(LicenseAddModel))
                return (T)(object) Refresh((LicenseAddModel )(object) model);
            throw new NotImplementedException();
        }

        private BaseModel GetLicenseControlModel()
        {
            var model = new LicenseControlModel();
            return Refresh(model);
        }

        /// <summary>
        /// The code field starts empty, so LicenseAdd does nothing until text is entered.
        /// </summary>
        private BaseModel GetLicenseAddModel()
        {
            var model = new LicenseAddModel();
            model.TxtCode = string.Empty;
            return Refresh(model);
        }

        /// <summary>
        /// Re-reads module licences and pushes the OBRETIX/NC module flags to the
        /// hardware-protection licence before listing registered and available modules.
        /// </summary>
        public BaseModel Refresh(LicenseControlModel model)
        {
            // The hardware-protection flags are pushed only when at least one of the two module
            // flags is set; with both off, SetHWProtSWLic is not called.
            ModuleLicense.Refresh();

            if (LanriNorApp.ModuleLicenseWT || LanriNorApp.ModuleLicenseNC)
            {
                WTLicense.SetHWProtSWLic(LanriNorApp.ModuleLicenseWT, LanriNorApp.ModuleLicenseNC);
            }
            model.Licenses = ModuleLicense.GetYetRegisteredList();
            model.AvLicenses = ModuleLicense.GetNonRegisteredList();
            return model;
        }

        public BaseModel Refresh(LicenseAddModel model)
        {
            // This only warns; it does not reset the count, so LicenseAdd keeps refusing while the
            // count stays above MaxILic.
            if (model.IllegalLicenseCount > model.MaxILic)
            {
                WTForms.ShowErrorMessageBox(
                        WTApplication.WTLang.GetMsgSafe((int) Messages.IllegalInputTooOften,
                            "You tried to enter too many wrong license codes. LanriNor must be restarted."));
            }
            return model;
        }

        public LicenseControlModel LicenseControl(LicenseControlModel model)
        {
            return model;
        }

        public LicenseAddModel LicenseAdd(LicenseAddModel model)
        {
            // With the count above the limit the code is not looked at, and an empty code returns
            // with IsSuccessful unchanged. A code with no module name counts as illegal. Starting
            // from 0 with MaxILic 3, the fourth wrong code raises the count to 4, and every later
            // call is refused.
            if (model.IllegalLicenseCount > model.MaxILic)
            {
                model.IsSuccessful = false;
                return model;
            }

            if (!string.IsNullOrEmpty(model.TxtCode))
            {
                var options = ModuleLicense.GetModuleName(model.TxtCode);
                if (!String.IsNullOrEmpty(options))
                {
                    // The code is stored with the codes it cancels, and the field is then cleared
                    // for the next entry.
                    Licenses.AddLicense(model.TxtCode, ModuleLicense.GetCancelledCodes(model.TxtCode));
                    ShowLicensesAddedBox(options);
                    model.TxtCode = string.Empty;
                    model.IsSuccessful = true;
                }
                else
                {
                    ShowIllegalLicMessage();
                    model.IllegalLicenseCount++;
                    model.IsSuccessful = false;
                }
            }
            return model;
        }

        /// <summary>
        /// Every clipboard license is added, and one message lists their module names line by line.
        /// A WTIllegalLicenseException raised in this block shows an info box and marks failure
        /// without touching IllegalLicenseCount.
        /// </summary>
        public LicenseAddModel LicensePaste(LicenseAddModel model)
        {
            try
            {
                var dict = ModuleLicense.GetClipboardLicenses(false);
                foreach (var license in dict)
                {
                    Licenses.AddLicense(license.Key, ModuleLicense.GetCancelledCodes(license.Key));
                }
                ShowLicensesAddedBox(string.Join(Environment.NewLine, dict.Values.ToArray()));
                model.IsSuccessful = true;
                return model;
            }
            catch (WTIllegalLicenseException)
            {
                WTForms.ShowInfoMessageBox(
                    string.Format(WTApplication.WTLang.GetMsgSafe((int) Messages.NoLicenseInClipboard,
                        "No valid license information could be found in the clipboard.")));
                model.IsSuccessful = false;
                return model;
            }
        }

        private void ShowIllegalLicMessage()
        {
            WTForms.ShowErrorMessageBox(string.Format(WTApplication.WTLang.GetMsgSafe((int) Messages.NotRegistWrongKey,
                "The License you entered could not be added!")));
        }

        /// <summary>
        /// The localized text carries a {0} slot that receives the module name or names.
        /// </summary>
        private void ShowLicensesAddedBox(string moduleName)
        {
            WTForms.ShowInfoMessageBox(string.Format(WTApplication.WTLang.GetMsgSafe((int) Messages.LicenseAdded,
                "Added / updated License for\n{0}"), moduleName));
        }
    }
}
