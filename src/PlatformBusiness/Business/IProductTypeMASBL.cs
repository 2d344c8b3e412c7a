/*
 * Declares internal product-type operations: plain CRUD, a Custom set that reports strings, a
 * starting-value lookup and an Active toggle.
 */
using System.Collections.Generic;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IProductTypeMASBL
    {
        int Create(ProductTypeMASDTO objProductTypeMAS);
        bool Update(ProductTypeMASDTO objProductTypeMAS);
        ProductTypeMASDTO GetById(int Id);
        List<ProductTypeMASDTO> List();
        bool Delete(int id);
        string CreateCustom(ProductTypeMASDTO objProductTypeMAS);
        string UpdateCustom(ProductTypeMASDTO objProductTypeMAS);
        ProductTypeMASDTO GetByIdCustom(int id);
        ProductTypeMASDTO GetProductStartValue();
        /// <summary>
        /// ListCustom returns IEnumerable of object rather than typed DTOs.
        /// </summary>
        IEnumerable<object> ListCustom();
        string DeleteCustom(int id);
        string Active(int id, bool Status);
        /// <summary>
        /// The hospital id is taken as a string here, unlike the int ids used elsewhere.
        /// </summary>
        IEnumerable<object> HMSProductTypeList(string hospital_id);

    }
}
