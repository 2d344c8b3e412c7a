/*
 * Declares internal create, update, get-by-id, list and delete operations for RoleDTO records.
 */
using System.Collections.Generic;
using PlatformBaseLibrary;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface IRoleBL
    {
        int Create( RoleDTO objRole);
        bool Update(RoleDTO objRole);
        RoleDTO GetById(int Id);
        List<RoleDTO> List();
        bool Delete(int id);

    }
}
