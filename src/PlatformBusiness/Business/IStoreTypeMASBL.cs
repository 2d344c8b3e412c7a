/*
 * Internal contract for store types: int create, bool update and delete, lookup by id and an
 * unpaged list.
 */
using System.Collections.Generic;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface IStoreTypeMASBL
    {
        int Create(StoreTypeMASDTO objStoreTypeMAS);
        bool Update(StoreTypeMASDTO objStoreTypeMAS);
        StoreTypeMASDTO GetById(int Id);
        List<StoreTypeMASDTO> List();
        bool Delete(int id);
    }
}
