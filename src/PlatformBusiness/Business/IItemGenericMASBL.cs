/*
 * Declares internal create, update, get-by-id, list and delete operations for ItemGenericMASDTO
 * records, keyed by int id.
 */
using System.Collections.Generic;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IItemGenericMASBL
    {
        int Create(ItemGenericMASDTO objItemGenericMAS);
        bool Update(ItemGenericMASDTO objItemGenericMAS);
        ItemGenericMASDTO GetById(int Id);
        List<ItemGenericMASDTO> List();
        bool Delete(int id);

    }
}
