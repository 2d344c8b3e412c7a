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

    }
}
