/*
 * Declares internal create, update, get-by-id, list and delete operations for ManufactureMASDTO
 * records, keyed by int id.
 */
using System.Collections.Generic;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IManufactureMASBL
    {
        int Create(ManufactureMASDTO objManufactureMAS);
        bool Update(ManufactureMASDTO objManufactureMAS);
        ManufactureMASDTO GetById(int Id);
        List<ManufactureMASDTO> List();
        bool Delete(int id);

    }
}
