/*
 * Internal contract for supplier contacts; GetById returns a list, so one id can yield several
 * rows.
 */
using System.Collections.Generic;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface ISupplierContactDetailsBL
    {
        List<SupplierContactDetailsDTO> GetById(int id);
        List<SupplierContactDetailsDTO> List();
        bool Delete(int id);
    }
}
