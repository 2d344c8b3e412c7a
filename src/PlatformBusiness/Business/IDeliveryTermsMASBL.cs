/*
 * Declares internal CRUD for DeliveryTermsMASDTO. Create returns an int, while Update and Delete
 * report success as a bool.
 */
using System.Collections.Generic;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IDeliveryTermsMASBL
    {
        int Create(DeliveryTermsMASDTO objDeliveryTermsMAS);
        bool Update(DeliveryTermsMASDTO objDeliveryTermsMAS);
        DeliveryTermsMASDTO GetById(int Id);
        List<DeliveryTermsMASDTO> List();
        bool Delete(int id);

    }
}
