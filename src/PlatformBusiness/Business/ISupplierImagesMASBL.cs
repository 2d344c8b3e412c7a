/*
 * Internal contract for supplier images with int create, bool update and delete, lookup by id and
 * a full list.
 */
using System.Collections.Generic;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface ISupplierImagesMASBL
    {
        int Create(SupplierImagesMASDTO objSupplierImagesMAS);
        bool Update(SupplierImagesMASDTO objSupplierImagesMAS);
        SupplierImagesMASDTO GetById(int id);
        List<SupplierImagesMASDTO> List();
        bool Delete(int id);
    }
}
