/*
 * Declares internal rights lookups. One returns typed rights for a role, module and organization;
 * the other returns untyped menu-rights rows for an entity and role.
 */
using CoreDomain;
using System.Collections.Generic;

namespace PlatformBusiness.Business
{
    interface IEntityOperationsDeptRoleMapBL
    {
        List<EntityOperationsDeptRoleMapDTOCustom> GetRightsByRoleIdModuleId(int RoleId, int ModuleId,int OrganizationId);
        IEnumerable<dynamic> CheckMenuRights(int EntityId, int RoleId);
    }
}
