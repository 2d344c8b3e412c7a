/*
 * Internal contract for units that declares only a lookup by id.
 */
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface IUnitMASBL
    {
        UnitMASDTO GetById(int id);
    }
}
