/*
 * Declares internal operations for ItemMASDTO records: CRUD, a per-store lookup, and eight
 * filtered listings. Each listing matches one related id: product type, unit, group, subgroup,
 * pack size, generic, manufacturer or HSN. All eight share the same date-range and paging
 * parameters.
 */
using System;
using System.Collections.Generic;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IItemMASBL
    {
        int Create(ItemMASDTO objItemMAS);
        bool Update(ItemMASDTO objItemMAS);
        ItemMASDTO GetById(int Id);
        /// <summary>
        /// Takes both an item id and a store id, and returns a list rather than a single DTO.
        /// </summary>
        List<ItemMASDTO> GetItemInStoreById(int ItemId, int StoreId);
        List<ItemMASDTO> List();
        /// <summary>
        /// In each filtered listing, pageNum and pageSize pass the paging through, and startDate
        /// and endDate bound the results.
        /// </summary>
        List<ItemMASDTO> ListItemMASByProductTypeMASId(int id, DateTime startDate, DateTime endDate, int pageNum, int pageSize);
        List<ItemMASDTO> ListItemMASByUnitMASId(int id, DateTime startDate, DateTime endDate, int pageNum, int pageSize);
        List<ItemMASDTO> ListItemMASByGroupMASId(int id, DateTime startDate, DateTime endDate, int pageNum, int pageSize);
        List<ItemMASDTO> ListItemMASBySubGroupMASId(int id, DateTime startDate, DateTime endDate, int pageNum, int pageSize);
        List<ItemMASDTO> ListItemMASByPackSizeMASId(int id, DateTime startDate, DateTime endDate, int pageNum, int pageSize);
        List<ItemMASDTO> ListItemMASByItemGenericMASId(int id, DateTime startDate, DateTime endDate, int pageNum, int pageSize);
        List<ItemMASDTO> ListItemMASByManufactureMASId(int id, DateTime startDate, DateTime endDate, int pageNum, int pageSize);
        List<ItemMASDTO> ListItemMASByHSNMASId(int id, DateTime startDate, DateTime endDate, int pageNum, int pageSize);
        bool Delete(int id);

    }
}
