/*
 * Internal contract for supplier to category mappings: int create, bool update and delete, lookup
 * by id and a full list.
 */
using System.Collections.Generic;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface ISupplierCategoryMappingBL
    {
        int Create(SupplierCategoryMappingDTO objSupplierCategoryMapping);
        bool Update(SupplierCategoryMappingDTO objSupplierCategoryMapping);
        SupplierCategoryMappingDTO GetById(int id);
        List<SupplierCategoryMappingDTO> List();
        bool Delete(int id);
    }
}
