/*
 * Internal contract for supplier taxes: int create, bool update and delete, lookup by id and a
 * full list.
 */
using System.Collections.Generic;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface ISupplierTaxMASBL
    {
        int Create(SupplierTaxMASDTO objSupplierTaxMAS);
        bool Update(SupplierTaxMASDTO objSupplierTaxMAS);
        SupplierTaxMASDTO GetById(int id);
        List<SupplierTaxMASDTO> List();
        bool Delete(int id);
    }
}
