/*
 * Declares internal create, update, get-by-id, list and delete operations for PackSizeMASDTO
 * records.
 */
using System.Collections.Generic;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IPackSizeMASBL
    {
        int Create(PackSizeMASDTO objPackSizeMAS);
        bool Update(PackSizeMASDTO objPackSizeMAS);
        PackSizeMASDTO GetById(int Id);
        List<PackSizeMASDTO> List();
        bool Delete(int id);

    }
}
