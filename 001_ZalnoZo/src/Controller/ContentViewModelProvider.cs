/*
 * Turns a string key into a newly built workspace view model, so every call for a known key gives
 * a fresh instance rather than a shared one. An unknown key shows a warning that includes the key
 * and returns null. If a view model constructor throws, the exception is shown in an error box,
 * followed by the same warning, and the method also returns null. Callers must therefore treat
 * null as "no view model" and not assume a result.
 */
using System;
using ZalnoZo.Helpers;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Resources;
using ZalnoZo.ViewModel;
using ZalnoZo.ViewModel.Allgemein;
using ZalnoZo.ViewModel.Projekt;
using ZalnoZo.ViewModel.Ruffunktionen;
using ZalnoZo.ViewModel.Ruffunktionen.RCCOM;
using ZalnoZo.ViewModel.Ruffunktionen.RCDIM;
using ZalnoZo.ViewModel.Ruffunktionen.RCDRM;
using ZalnoZo.ViewModel.Ruffunktionen.RufController;
using ZalnoZo.ViewModel.Ruffunktionen.DRM;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using ZalnoZo.ViewModel.Zutrittskontrolle.COM;
using ZalnoZo.ViewModel.Zutrittskontrolle.EC;
using ZalnoZo.ViewModel.Zutrittskontrolle.ELM;
using ZalnoZo.ViewModel.Zutrittskontrolle.FPM;

namespace ZalnoZo.Controller
{
    /// <summary>
    /// Diese Controller-Class ist für die Bereitstellung der einzelnen ViewModel verantwortlich abhängig welcher Steuerbutton aus dem LSN - View angeklickt wurde, auf Basis von Strings
    /// </summary>
    static class ContentViewModelProvider
    {
        /// <summary>
        /// Diese Methode liefert das jeweilige ViewModel abhängig vom übergebenen Key (== Button Key zum jeweilige Steuerbutton aus dem LSN - View
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static WorkspaceViewModel getSuitedViewModel(string key)
        {
            // Only the constructors in the cases can throw here; the default branch warns and
            // returns without raising anything.
            try
            {
                // Keys match exactly and case-sensitively, so "mprojekt" falls to default; a null
                // key matches no case and also reaches default instead of throwing.
                switch (key)
                {
                    case "MProjekt": return new ProjektDatenViewModel();
                    case "MSystem": return new AllgemeinViewModel();
                    case "MRuffunktion": return new RufcontrollerViewModel();
                    case "MRC": return new RCViewModel();
                    case "MDRM": return new DRMViewModel();
                    case "MRCCOM": return new RCCOMViewModel();
                    case "MRCDRM": return new RCDRMViewModel();
                    case "MRCDIM": return new RCDIMViewModel();
                    case "MZutrittskontrolle": return new Zutrittskontrolle();
                    case "MEC": return new ECViewModel();
                    case "MECCOM": return new ECCOMViewModel();
                    case "MECELM": return new ELMViewModel();
                    case "MECFPM": return new FPMViewModel();
                    default:
                        {
                            // The key is appended after " :" so the warning shows which
                            // unrecognised value was passed, for example "MFoo".
                            MessageController.WarnBox(Informessages.E6 + " :" + key);
                            return null;
                        }
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message is carried into the wrapped exception; the original exception
                // object itself is not passed on.
                MessageController.ErrorBox(new CumstomEmptyException(ex.Message), "", true);
                // The warning is shown after the error box, so a failed construction produces two
                // messages for one call.
                MessageController.WarnBox(Informessages.E6 + " :" + key);
                return null;
            }
        }
    }
}
