/*
 * Declares internal payment-terms operations in two parallel sets over PaymentTermsMASDTO: plain
 * CRUD, and a Custom set with an Active toggle.
 */
using System.Collections.Generic;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IPaymentTermsMASBL
    {
        int Create(PaymentTermsMASDTO objPaymentTermsMAS);
        bool Update(PaymentTermsMASDTO objPaymentTermsMAS);
        PaymentTermsMASDTO GetById(int Id);
        List<PaymentTermsMASDTO> List();
        bool Delete(int id);
        /// <summary>
        /// The Custom set differs from the plain set in return types: DeleteCustom and Active
        /// report a string, not a bool.
        /// </summary>
        int CreateCustom(PaymentTermsMASDTO objPaymentTermsMAS);
        bool UpdateCustom(PaymentTermsMASDTO objPaymentTermsMAS);
        List<PaymentTermsMASDTO> ListCustom();
        PaymentTermsMASDTO GetByIdCustom(int id);
        string DeleteCustom(int id);
        string Active(int id, bool Status);

    }
}
