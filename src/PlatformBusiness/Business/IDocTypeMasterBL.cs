/*
 * Declares internal create, update, get-by-id, list and delete operations for DocTypeMasterDTO
 * records.
 */
using System.Collections.Generic;
using PlatformBaseLibrary;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface IDocTypeMasterBL
    {
        int Create(DocTypeMasterDTO objDocTypeMaster);
        bool Update(DocTypeMasterDTO objDocTypeMaster);
        DocTypeMasterDTO GetById(int Id);
        List<DocTypeMasterDTO> List();
        bool Delete(int id);

    }
}
