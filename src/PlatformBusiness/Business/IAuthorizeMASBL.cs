/*
 * Declares internal create, update, get-by-id, list and delete operations for AuthorizeMASDTO
 * records, keyed by an int id.
 */
using System.Collections.Generic;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IAuthorizeMASBL
    {
        int Create(AuthorizeMASDTO objAuthorizeMAS);
        bool Update(AuthorizeMASDTO objAuthorizeMAS);
        AuthorizeMASDTO GetById(int Id);
        List<AuthorizeMASDTO> List();
        bool Delete(int id);

    }
}
