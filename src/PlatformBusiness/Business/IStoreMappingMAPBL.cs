/*
 * Internal contract for store mappings offering lookup by id, a full list and delete.
 */
using System.Collections.Generic;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface IStoreMappingMAPBL
    {
        StoreMappingMAPDTO GetById(int Id);
        List<StoreMappingMAPDTO> List();
        bool Delete(int id);
    }
}
