/*
 * Declares internal operations for ItemStoreMappingMAPDTO. They cover typed create, update, get
 * and list, plus store-scoped lookups that return untyped dynamic rows.
 */
using System.Collections.Generic;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IItemStoreMappingMAPBL
    {
        
        /// <summary>
        /// Create returns a string here, not an int id as in most sibling interfaces.
        /// </summary>
        string Create(ItemStoreMappingMAPDTO objItemStoreMappingMAP);
        bool Update(ItemStoreMappingMAPDTO objItemStoreMappingMAP);
        ItemStoreMappingMAPDTO GetById(int Id);
        List<ItemStoreMappingMAPDTO> List();
        List<ItemStoreMappingMAPDTO> ListCustom();
        /// <summary>
        /// These three lookups return IEnumerable of dynamic, so callers get no compile-time check
        /// of the row shape.
        /// </summary>
        IEnumerable<dynamic> GetByStoreId(int StoreId);
        IEnumerable<dynamic> GetItem(int StoreId, int Category);
        IEnumerable<dynamic> GetByIdItems(int Id, int StoreId);



    }
}
