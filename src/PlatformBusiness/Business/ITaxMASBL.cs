/*
 * Internal interface with no members; implementers need provide nothing.
 */
namespace PlatformBusiness.Business
{
    interface ITaxMASBL
    {
    }
}
