/*
 * Declares internal create, update, get-by-id, list and delete operations for RackMASDTO records.
 */
using System.Collections.Generic;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IRackMASBL
    {
        int Create(RackMASDTO objRackMAS);
        bool Update(RackMASDTO objRackMAS);
        RackMASDTO GetById(int Id);
        List<RackMASDTO> List();

        bool Delete(int id);

    }
}
