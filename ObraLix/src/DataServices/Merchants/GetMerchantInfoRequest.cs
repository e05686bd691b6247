using ObraLix.DataServices.Base;

namespace ObraLix.DataServices.Merchants
{
    public class GetMerchantInfoRequest : BaseRequest
    {
        public GetMerchantInfoRequest(string codApp, string merchantId)
        {
            pTipAction = "appGetMerchantInfo"; pCodApp = codApp;
            // Doubles each single quote so the id stays one quoted literal. A null id gives the
            // empty literal ''.
            pJSonFilters = $"DACODEXT= '{merchantId?.Replace("'", "''")}'";
        }
    }
}
