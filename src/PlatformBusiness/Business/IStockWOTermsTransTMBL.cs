/*
 * Internal interface declaring no members, so implementing it requires nothing.
 */
namespace PlatformBusiness.Business
{
    interface IStockWOTermsTransTMBL
    {
    }
}
