/*
 * Declares internal create, update, get-by-id and list for ItemConfigurationDTO; no Delete is
 * declared.
 */
using System.Collections.Generic;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface IItemConfigurationBL
    {
        int Create(ItemConfigurationDTO objUnitConversion);
        bool Update(ItemConfigurationDTO objUnitConversion);
        ItemConfigurationDTO GetById(int Id);
        List<ItemConfigurationDTO> List();
    }
}
