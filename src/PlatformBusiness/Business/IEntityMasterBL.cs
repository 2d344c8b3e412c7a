/*
 * Declares internal CRUD for EntityMasterDTO, plus a lookup of entities by module id.
 */
using CoreDomain;
using PlatformBaseLibrary;
using System.Collections.Generic;

namespace PlatformBusiness.Business
{
    interface IEntityMasterBL
    {

        int Create(EntityMasterDTO objEntityMaster);
        bool Update(EntityMasterDTO objEntityMaster);
        EntityMasterDTO GetById(int Id);
        List<EntityMasterDTO> List();
        bool Delete(int id);
        /// <summary>
        /// This lookup is also scoped by an organization id, unlike the plain List.
        /// </summary>
        List<EntityMasterDTO> GetEntityByModuleId(int ModuleId, int OrganizationId);
    }
}
