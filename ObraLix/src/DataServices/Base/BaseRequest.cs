/*
 * Shared request parameters: subclass constructors set the app code, action and filters, and this
 * constructor replaces the "EN" default language with the device's two-letter culture code.
 */
using Plugin.Multilingual;

namespace ObraLix.DataServices.Base
{
    public class BaseRequest
    {
        #region Constructor

        public BaseRequest()
        {
            pLanguage = CrossMultilingual.Current.DeviceCultureInfo.TwoLetterISOLanguageName;
        }
        #endregion

        #region Properties


        public string pCodApp { get; set; }

        public string pTipAction { get; set; }

        public string pJSonFilters { get; set; } = "";

        public string pLanguage { get; set; } = "EN";
        #endregion
    }
}
