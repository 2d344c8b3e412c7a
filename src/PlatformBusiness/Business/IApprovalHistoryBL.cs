/*
 * Marker interface with no members, internal to its assembly.
 */
namespace PlatformBusiness.Business
{
    interface IApprovalHistoryBL
    {
    }
}
