/*
 * Declares internal create, update, get-by-id, list and delete operations for OtherTermsMASDTO
 * records.
 */
using System.Collections.Generic;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IOtherTermsMASBL
    {
        int Create(OtherTermsMASDTO objOtherTermsMAS);
        bool Update(OtherTermsMASDTO objOtherTermsMAS);
        OtherTermsMASDTO GetById(int Id);
        List<OtherTermsMASDTO> List();
        bool Delete(int id);

    }
}
