/*
 * Declares internal create, update, get-by-id, list and delete operations for
 * DeptRoleMenuMappingDTO records, keyed by an int id.
 */
using System.Collections.Generic;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IDeptRoleMenuMappingBL
    {
        int Create(DeptRoleMenuMappingDTO objDeptRoleMenuMapping);
        bool Update(DeptRoleMenuMappingDTO objDeptRoleMenuMapping);
        DeptRoleMenuMappingDTO GetById(int Id);
        List<DeptRoleMenuMappingDTO> List();
        bool Delete(int id);

    }
}
