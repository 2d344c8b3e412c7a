/*
 * Internal contract for supplier categories; unlike the others here, Delete takes an int Status
 * alongside the id.
 */
using System.Collections.Generic;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface ISupplierCategoryMASBL
    {
        int Create(SupplierCategoryMASDTO objSupplierCategoryMAS);
        bool Update(SupplierCategoryMASDTO objSupplierCategoryMAS);
        SupplierCategoryMASDTO GetById(int id);
        List<SupplierCategoryMASDTO> List();
        bool Delete(int id, int Status);
    }
}
