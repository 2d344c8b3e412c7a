/*
 * Declares internal CRUD for DeliveryModeMASDTO. Create returns an int, while Update and Delete
 * report success as a bool.
 */
using System.Collections.Generic;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IDeliveryModeMASBL
    {
        int Create(DeliveryModeMASDTO objDeliveryModeMAS);
        bool Update(DeliveryModeMASDTO objDeliveryModeMAS);
        DeliveryModeMASDTO GetById(int Id);
        List<DeliveryModeMASDTO> List();
        bool Delete(int id);

    }
}
