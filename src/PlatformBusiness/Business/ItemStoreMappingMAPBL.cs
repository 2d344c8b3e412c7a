/*
 * Handles item-to-store mappings at the business layer: it validates and writes them through
 * ItemStoreMappingMAPDBMgr, and answers read queries by joining master lists held in memory. Each
 * read takes its lists from the shared CacheService by string key and falls back to the matching
 * static AppCache property when the cached value is null. After a successful write, the code sets
 * AppCache.ItemStoreMappingList to null and reads it back. Each operation runs inside an Audit.NET
 * AuditScope and rethrows any failure as a plain Exception that keeps the original as
 * InnerException. Stock quantities are not stored; they are recomputed per call from stock-in and
 * stock-out lists loaded from their DB managers.
 */
using PlatformDataAccess.DataAccessMgr;
using System;
using System.Collections.Generic;
using CoreRules;
using CoreDomain;
using System.Linq;
using Audit.Core;
using GarvenorOnePlatform;

namespace PlatformBusiness.Business
{
    /// <summary>
    /// All instances share the static cache and obj fields, so state set by one instance is visible
    /// to every other instance in the process.
    /// </summary>
    public class ItemStoreMappingMAPBL : IItemStoreMappingMAPBL
    {
        /// <summary>
        /// Static CacheService used by every read below. Any instance's constructor replaces it, so
        /// concurrent instances end up using whichever instance was constructed last.
        /// </summary>
        public static CacheService cache;
        /// <summary>
        /// Holds the AppCache built most recently. Each method creates a new one just before it
        /// reads any static AppCache property, and that order is kept throughout the class.
        /// </summary>
        public static AppCache obj;
        string redisCacheURL = PlatformBaseLibrary.DataFactory.GetCacheConnectionstring();


        public ItemStoreMappingMAPBL()
        {
            
            // This assigns a static field, so every new ItemStoreMappingMAPBL replaces the
            // CacheService that all instances read through.
            cache = new CacheService(redisCacheURL);
        }

        /// <summary>
        /// Returns "Already" when an active mapping for the same item and store exists. Otherwise
        /// it returns the DB manager's create result converted to a string. A validation failure
        /// throws.
        /// </summary>
        public string Create(ItemStoreMappingMAPDTO objItemStoreMappingMAP)
        {
            string result = null;
            ItemStoreMappingMAPDBMgr objItemStoreMappingMAPDBMgr = null;
            string eventType = null;
            List<ItemStoreMappingMAPDTO> ItemStoreMappingMAPList = null;

            try
            {
                // Audit.NET reads the target getter when the scope starts and again when it is
                // disposed, so the audit event carries the DTO passed in.
                using (AuditScope auditScope = AuditScope.Create("ItemStoreMappingMAP: Create", () => objItemStoreMappingMAP))
                {
                    string message = string.Empty;
                    if (ItemStoreMappingMAPRules.IsValid(objItemStoreMappingMAP, out message))
                    {
                        // The duplicate check runs against the list stored under the
                        // "ItemStoreMapping" cache key, not against the database.
                        ItemStoreMappingMAPList = cache.GetData<List<ItemStoreMappingMAPDTO>>("ItemStoreMapping");
                        obj = new AppCache(redisCacheURL);
                        ItemStoreMappingMAPList = ItemStoreMappingMAPList == null ? AppCache.ItemStoreMappingList : ItemStoreMappingMAPList;
                        // Duplicate rule: only mappings that are active and match both ItemId and
                        // StoreId count. For example, an existing inactive mapping for item 5 in
                        // store 2 does not block creating another mapping for item 5 in store 2.
                        // An active one does, and gives a count of 1.
                        var count = ItemStoreMappingMAPList.Where(bl => bl.ItemId == objItemStoreMappingMAP.ItemId && bl.IsActive && bl.StoreId == objItemStoreMappingMAP.StoreId).Select(bl => bl.Id).Count();
                        if (count > 0)
                        {
                            // Fixed sentinel string. In this branch nothing is written, and
                            // AppCache is left untouched.
                            result = "Already";
                        }
                        else
                        {
                            objItemStoreMappingMAPDBMgr = new ItemStoreMappingMAPDBMgr();
                            // Convert.ToString formats whatever the DB manager returns. For
                            // example, a returned number 42 becomes "42", and a null object
                            // becomes an empty string.
                            result = Convert.ToString(objItemStoreMappingMAPDBMgr.Create(objItemStoreMappingMAP));
                            obj = new AppCache(redisCacheURL);
                            // Clearing the static mapping list happens only after the database
                            // write succeeds. If the write throws, control jumps to the catch and
                            // the list is left as it was.
                            AppCache.ItemStoreMappingList = null;
                            // The value read here is discarded. The read only matters for what the
                            // property getter itself does, so removing it changes behaviour that
                            // this class cannot see.
                            var val = AppCache.ItemStoreMappingList;
                        }
                    }

                    else
                    {
                        throw new Exception(message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Rewrapping keeps the message and the original exception as InnerException.
                // Callers lose the original exception type unless they inspect InnerException.
                throw new Exception(ex.Message, ex);
            }

            return result;
        }

        /// <summary>
        /// Validates, updates through the DB manager, then clears and re-reads
        /// AppCache.ItemStoreMappingList. Unlike Create, it does no duplicate check against the
        /// mapping list.
        /// </summary>
        public bool Update(ItemStoreMappingMAPDTO objItemStoreMappingMAP)
        {
            string result = null;
            bool retValue = false;
            ItemStoreMappingMAPDBMgr objItemStoreMappingMAPDBMgr = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("ItemStoreMappingMAP: Update", () => objItemStoreMappingMAP))
                {
                    string message = String.Empty;
                    if (ItemStoreMappingMAPRules.IsValid(objItemStoreMappingMAP, out message))
                    {
                        objItemStoreMappingMAPDBMgr = new ItemStoreMappingMAPDBMgr();
                        // The returned bool is passed straight back to the caller. The AppCache
                        // reset below runs whether the manager reported true or false.
                        retValue = objItemStoreMappingMAPDBMgr.Update(objItemStoreMappingMAP);
                        obj = new AppCache(redisCacheURL);
                        // The reset and the discarded read follow the same pattern as Create, but
                        // here they run after every validated update.
                        AppCache.ItemStoreMappingList = null;
                        var val = AppCache.ItemStoreMappingList;
                    }
                    else
                    {
                        throw new Exception(message);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return retValue;
        }

        /// <summary>
        /// Reads one mapping directly from the database by id, bypassing both CacheService and
        /// AppCache.
        /// </summary>
        public ItemStoreMappingMAPDTO GetById(int id)
        {
            ItemStoreMappingMAPDTO objItemStoreMappingMAP = null;
            ItemStoreMappingMAPDBMgr objItemStoreMappingMAPDBMgr = new ItemStoreMappingMAPDBMgr();
            try
            {
                // The audit target is only the id. The mapping that comes back is not part of the
                // audit event.
                using (AuditScope auditScope = AuditScope.Create("ItemStoreMappingMAP: GetById", () => id))
                {
                    // Whatever GetByID returns for an unknown id, null or otherwise, is returned
                    // unchanged.
                    objItemStoreMappingMAP = objItemStoreMappingMAPDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return objItemStoreMappingMAP;

        }

        /// <summary>
        /// Returns the full mapping list straight from the database. No cache is involved, so the
        /// result reflects writes that have not yet reached the cached copies.
        /// </summary>
        public List<ItemStoreMappingMAPDTO> List()
        {
            List<ItemStoreMappingMAPDTO> ItemStoreMappingMAPList = null;
            ItemStoreMappingMAPDBMgr objItemStoreMappingMAPDBMgr = null;
            string eventType = null;

            try
            {
                // The target lambda captures the local variable, so it reads null when the scope
                // starts. By the time the scope is disposed, the lambda sees the list loaded
                // inside it.
                using (AuditScope auditScope = AuditScope.Create("ItemStoreMappingMAP: List", () => ItemStoreMappingMAPList))
                {
                    eventType = auditScope.EventType;
                    objItemStoreMappingMAPDBMgr = new ItemStoreMappingMAPDBMgr();
                    ItemStoreMappingMAPList = new List<ItemStoreMappingMAPDTO>();
                    // This replaces the empty list created on the line above, so the result is
                    // exactly what the DB manager returns.
                    ItemStoreMappingMAPList = objItemStoreMappingMAPDBMgr.List();

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return ItemStoreMappingMAPList;
        }

        /// <summary>
        /// Returns the cached mapping list, falling back to AppCache.ItemStoreMappingList when the
        /// cache yields null. It does not touch the database.
        /// </summary>
        public List<ItemStoreMappingMAPDTO> ListCustom()
        {
            List<ItemStoreMappingMAPDTO> ItemStoreMappingMAPList = null;
            ItemStoreMappingMAPDBMgr objItemStoreMappingMAPDBMgr = null;
            string eventType = null;

            try
            {
                // Uses the same audit event name, "ItemStoreMappingMAP: List", as List, so audit
                // records do not tell the two apart.
                using (AuditScope auditScope = AuditScope.Create("ItemStoreMappingMAP: List", () => ItemStoreMappingMAPList))
                {
                    eventType = auditScope.EventType;
                    objItemStoreMappingMAPDBMgr = new ItemStoreMappingMAPDBMgr();

                    // The cached list is returned as the object held by the cache service. No
                    // filtering for IsActive is applied here.
                    ItemStoreMappingMAPList = cache.GetData<List<ItemStoreMappingMAPDTO>>("ItemStoreMapping");
                    obj = new AppCache(redisCacheURL);
                    ItemStoreMappingMAPList = ItemStoreMappingMAPList == null ? AppCache.ItemStoreMappingList : ItemStoreMappingMAPList;


                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return ItemStoreMappingMAPList;
        }

        /// <summary>
        /// Lists the distinct product-type categories that have active item mappings in a store,
        /// each paired with its category name.
        /// </summary>
        public IEnumerable<object> GetByStoreId(int StoreId)
        {
            List<ItemStoreMappingMAPDTO> ItemStoreMappingMAPList = null;
            List<ProductTypeMASDTO> ProductTypeMASList = null;
            ItemStoreMappingMAPDBMgr objItemStoreMappingMAPDBMgr = null;
            IEnumerable<object> data = null;
            string eventType = null;

            try
            {
                using (AuditScope auditScope = AuditScope.Create("ItemStoreMappingMAP: GetByStoreId", () => StoreId))
                {
                    eventType = auditScope.EventType;
                    objItemStoreMappingMAPDBMgr = new ItemStoreMappingMAPDBMgr();

                    // Both lists come from CacheService keys, with AppCache properties as
                    // fallbacks.
                    ItemStoreMappingMAPList = cache.GetData<List<ItemStoreMappingMAPDTO>>("ItemStoreMapping");
                    ProductTypeMASList = cache.GetData<List<ProductTypeMASDTO>>("ProductTypeMAS");
                    obj = new AppCache(redisCacheURL);
                    // Unlike the other reads, the mapping list also falls back when the cache
                    // returns an empty list (Count == 0). The product-type list below still falls
                    // back only on null.
                    ItemStoreMappingMAPList = ItemStoreMappingMAPList == null || ItemStoreMappingMAPList.Count == 0 ? AppCache.ItemStoreMappingList : ItemStoreMappingMAPList;

                    ProductTypeMASList = ProductTypeMASList == null ? AppCache.ProductTypeMASList : ProductTypeMASList;

                    // Inner join on ItemCategoryId = ProductTypeMAS.Id, so mappings whose category
                    // has no product type are dropped. Distinct compares the anonymous rows by all
                    // three properties. For example, ten active mappings in store 4 under category
                    // 7 give one row (4, 7, name).
                    data = ItemStoreMappingMAPList.Join(ProductTypeMASList,
                                item => item.ItemCategoryId,
                                pdt => pdt.Id,
                                (item, pdt) => new { item, pdt })
                                .Where(c => c.item.StoreId == StoreId && c.item.IsActive).Select(c => new
                                {
                                    c.item.StoreId,
                                    c.item.ItemCategoryId,
                                    c.pdt.Name
                                }).Distinct();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            // The query is deferred. It runs when the caller enumerates the result, after the
            // audit scope has ended and outside this method's catch, so errors raised during
            // enumeration reach the caller unwrapped.
            return data;
        }

        /// <summary>
        /// Lists the active mapped items for one store and category with their name and MRP.
        /// Results are computed from the cached mapping and item master lists.
        /// </summary>
        public IEnumerable<object> GetItem(int StoreId, int Category)
        {
            List<ItemStoreMappingMAPDTO> ItemStoreMappingMAPList = null;
            List<ItemMASDTO> ItemMASList = null;
            ItemStoreMappingMAPDBMgr objItemStoreMappingMAPDBMgr = null;
            IEnumerable<object> data = null;
            string eventType = null;

            try
            {
                // Only StoreId is given as the audit target, so the Category argument does not
                // appear in the audit event.
                using (AuditScope auditScope = AuditScope.Create("ItemStoreMappingMAP: GetItem", () => StoreId))
                {
                    eventType = auditScope.EventType;
                    objItemStoreMappingMAPDBMgr = new ItemStoreMappingMAPDBMgr();

                    ItemStoreMappingMAPList = cache.GetData<List<ItemStoreMappingMAPDTO>>("ItemStoreMapping");
                    ItemMASList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                    obj = new AppCache(redisCacheURL);
                    ItemStoreMappingMAPList = ItemStoreMappingMAPList == null ? AppCache.ItemStoreMappingList : ItemStoreMappingMAPList;
                    ItemMASList = ItemMASList == null ? AppCache.ItemMASList : ItemMASList;
                    // Inner join on ItemId = ItemMAS.Id. There is no Distinct, so two active
                    // mappings of the same item in the same store and category give two identical
                    // rows. Like GetByStoreId, the query is deferred until the caller enumerates
                    // it.
                    data = ItemStoreMappingMAPList.Join(ItemMASList,
                                item => item.ItemId,
                                pdt => pdt.Id,
                                (item, pdt) => new { item, pdt })
                                .Where(c => c.item.StoreId == StoreId && c.item.ItemCategoryId == Category && c.item.IsActive).Select(c => new
                                {
                                    c.item.ItemId,
                                    c.pdt.Name,
                                    c.pdt.MRP
                                });
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return data;
        }

        /// <summary>
        /// Builds the detail view of one item for one store: codes, prices, unit names, HSN tax
        /// percentages, reorder level and current stock. The result is a sequence that normally has
        /// zero or one row.
        /// </summary>
        public IEnumerable<object> GetByIdItems(int Id, int StoreId)
        {
            List<ItemStoreMappingMAPDTO> ItemStoreMappingMAPList = null;
            List<ItemMASDTO> ItemMASList = null;
            List<HSNMASDTO> HSNMASList = null;
            ItemStoreMappingMAPDBMgr objItemStoreMappingMAPDBMgr = null;
            IEnumerable<object> data = null;
            List<HSNTaxLinkMASDTO> HSNTaxLinkMASList = null;
            List<UnitMASDTO> UnitMasterList = null;
            List<ProductTypeMASDTO> ProductTypeMASList = null;
            List<TaxMASDTO> TaxList = null;
            string eventType = null;
            List<StockInMasterTMDTO> StockInMasterTMList = null;
            StockInMasterTMDBMgr objstockInMasterMgr = null;
            StockInDetailsTDDBMgr objStockInDetailsMgr = null;
            List<StockInDetailsTDDTO> StockInDetailsTDList = null;
            List<StockOutMasterTMDTO> StockOutMasterTMList = null;
            StockOutMasterTMDBMgr objstockOutMasterMgr = null;
            StockOutDetailsTDDBMgr objStockOutDetailsMgr = null;
            List<StockOutDetailsTDDTO> StockOutDetailsTDList = null;

            try
            {
                // Shares the "ItemStoreMappingMAP: GetItem" event name with GetItem and
                // GetReOrderLevelItem, and records only StoreId.
                using (AuditScope auditScope = AuditScope.Create("ItemStoreMappingMAP: GetItem", () => StoreId))
                {
                    eventType = auditScope.EventType;
                    // The four stock lists are loaded from the database on every call. The
                    // projection combines them as inward Qty plus inward FreeQty minus outward
                    // Qty, counting only active detail rows whose active master has this StoreId.
                    // For example, receipts of 10 and 5 with 2 free, minus 4 issued, give
                    // CurrentStock 13. Empty matches sum to 0.
                    objstockInMasterMgr = new StockInMasterTMDBMgr();
                    StockInMasterTMList = new List<StockInMasterTMDTO>();
                    StockInMasterTMList = objstockInMasterMgr.ListCustom();
                    objStockInDetailsMgr = new StockInDetailsTDDBMgr();
                    StockInDetailsTDList = objStockInDetailsMgr.ListCustom();
                    objstockOutMasterMgr = new StockOutMasterTMDBMgr();
                    StockOutMasterTMList = new List<StockOutMasterTMDTO>();
                    StockOutMasterTMList = objstockOutMasterMgr.ListCustom();
                    objStockOutDetailsMgr = new StockOutDetailsTDDBMgr();
                    StockOutDetailsTDList = objStockOutDetailsMgr.ListCustom();


                    objItemStoreMappingMAPDBMgr = new ItemStoreMappingMAPDBMgr();

                    // The mapping list is not joined. It is used only inside the projection, where
                    // ReOrderLevel becomes the comma-joined reorder levels of active mappings for
                    // this item and store: for example "5", or "5,8" when two such mappings exist,
                    // or "" when there are none.
                    ItemStoreMappingMAPList = cache.GetData<List<ItemStoreMappingMAPDTO>>("ItemStoreMapping");
                    ItemMASList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                    HSNMASList = cache.GetData<List<HSNMASDTO>>("HSNMAS");
                    // HSNTaxLinkMAS and TaxMAS are joined inside the projection on TaxId = Tax.Id.
                    // CGSTValue and IGSTValue are the comma-joined TaxPercentage values of the
                    // item's HSN for the CGST and IGST tax types. An HSN with no linked tax of a
                    // type yields "".
                    HSNTaxLinkMASList = cache.GetData<List<HSNTaxLinkMASDTO>>("HSNTaxLinkMAS");
                    UnitMasterList = cache.GetData<List<UnitMASDTO>>("UnitMaster");
                    TaxList = cache.GetData<List<TaxMASDTO>>("TaxMAS");
                    ProductTypeMASList = cache.GetData<List<ProductTypeMASDTO>>("ProductTypeMAS");
                    obj = new AppCache(redisCacheURL);
                    // Each of the seven lists falls back to its own AppCache property
                    // independently, so one call can mix cached lists with AppCache lists.
                    ItemStoreMappingMAPList = ItemStoreMappingMAPList == null ? AppCache.ItemStoreMappingList : ItemStoreMappingMAPList;
                    ItemMASList = ItemMASList == null ? AppCache.ItemMASList : ItemMASList;
                    HSNMASList = HSNMASList == null ? AppCache.HSNMASList : HSNMASList;
                    HSNTaxLinkMASList = HSNTaxLinkMASList == null ? AppCache.HSNTaxLinkMASList : HSNTaxLinkMASList;
                    UnitMasterList = UnitMasterList == null ? AppCache.UnitMasterList : UnitMasterList;
                    TaxList = TaxList == null ? AppCache.TaxMASList : TaxList;
                    ProductTypeMASList = ProductTypeMASList == null ? AppCache.ProductTypeMASList : ProductTypeMASList;

                    // Each Join wraps the previous row in a new { c, x } pair, which is why the
                    // item is reached through c.c.c.c. All joins are inner. If the item lacks a
                    // matching HSN, product type, unit or order unit, no row is produced.
                    // UnitMasterList is joined twice, once for UnitId and once for OrderUnitId,
                    // giving UnitName and OrderUnitName. The Where on Id is applied only after all
                    // joins, and the whole query, including the stock sums, is deferred until
                    // enumeration.
                    data = ItemMASList.Join(HSNMASList
                                                      , item => item.HSNId
                                                      , hsn => hsn.Id
                                                      , (item, hsn) => new { item, hsn })
                                                      .Join(ProductTypeMASList
                                                      , c => c.item.ItemTypeId
                                                      , ptm => ptm.Id
                                                      , (c, ptm) => new { c, ptm })
                                                      .Join(UnitMasterList
                                                        , c => c.c.item.UnitId
                                                        , un => un.Id
                                                        , (c, un) => new { c, un })
                                                      .Join(UnitMasterList
                                                        , c => c.c.c.item.OrderUnitId
                                                        , unp => unp.Id
                                                        , (c, unp) => new { c, unp })
                                                      .Where(c => c.c.c.c.item.Id == Id)
                                                      .Select(c => new
                                                      {
                                                          c.c.c.c.item.Code,
                                                          c.c.c.c.hsn.HSNCode,
                                                          ReOrderLevel = String.Join(",", ItemStoreMappingMAPList.Where(ism => ism.ItemId == Id && ism.StoreId == StoreId && ism.IsActive).Select(ism => ism.ReOrderLevel)),
                                                          c.c.c.c.item.MRP,
                                                          c.c.c.c.item.PackSizeId,
                                                          c.c.c.c.item.HSNId,
                                                          c.c.c.c.item.UnitId,
                                                          UnitName = c.c.un.Name,
                                                          c.c.c.c.item.OrderUnitId,
                                                          OrderUnitName = c.unp.Name,
                                                          c.c.c.c.item.SalesPrice,
                                                          c.c.c.c.item.PurchasePrice,
                                                          CGSTValue = string.Join(",", HSNTaxLinkMASList.Join(TaxList,
                                                                        htl => htl.TaxId,
                                                                        tl => tl.Id,
                                                                        (htl, tl) => new { htl, tl })
                                                                        .Where(e => e.htl.HSNId == c.c.c.c.hsn.Id && e.tl.TaxType == (int)TaxType.CGST).Select(e => e.tl.TaxPercentage)),
                                                          IGSTValue = string.Join(",", HSNTaxLinkMASList.Join(TaxList,
                                                                        htl => htl.TaxId,
                                                                        tl => tl.Id,
                                                                        (htl, tl) => new { htl, tl })
                                                                      .Where(g => g.htl.HSNId == c.c.c.c.hsn.Id && g.tl.TaxType == (int)TaxType.IGST).Select(g => g.tl.TaxPercentage)),
                                                          CurrentStock = StockInDetailsTDList.Join(StockInMasterTMList,
                                                                                                sin => sin.RefId,
                                                                                                sid => sid.Id,
                                                                                                (sin, sid) => new { sin, sid })
                                                                                                .Where(i => i.sid.StoreId == StoreId && i.sin.ItemId == Id && i.sin.IsActive && i.sid.IsActive)
                                                                                                .Sum(m => m.sin.Qty)
                                                                           + StockInDetailsTDList.Join(StockInMasterTMList,
                                                                                                sin => sin.RefId,
                                                                                                sid => sid.Id,
                                                                                                (sin, sid) => new { sin, sid })
                                                                                                .Where(s => s.sid.StoreId == StoreId && s.sin.ItemId == Id && s.sin.IsActive && s.sid.IsActive)
                                                                                                .Sum(x => x.sin.FreeQty)
                                                                           - StockOutDetailsTDList.Join(StockOutMasterTMList,
                                                                                            sin => sin.RefId,
                                                                                            sid => sid.Id,
                                                                                            (sin, sid) => new { sin, sid })
                                                                                            .Where(@as => @as.sid.StoreId == StoreId && @as.sin.ItemId == Id && @as.sin.IsActive && @as.sid.IsActive)
                                                                                            .Sum(bl => bl.sin.Qty),
                                                          ProductType = c.c.c.ptm.Name,
                                                          ProductTypeId = c.c.c.c.item.ItemTypeId
                                                      });
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return data;
        }

        /// <summary>
        /// Summarises active mappings per store and category, giving each pair a running ID and the
        /// number of mappings it contains.
        /// </summary>
        public IEnumerable<object> StoreCategoryMappingList()
        {
            List<ItemStoreMappingMAPDTO> ItemStoreMappingMAPList = null;
            ItemStoreMappingMAPDBMgr objItemStoreMappingMAPDBMgr = null;
            string eventType = null;
            List<ItemMASDTO> itemMasterList = null;
            List<ProductTypeMASDTO> productTypeMasterList = null;
            List<StoreMASDTO> StoreMASList = null;
            IEnumerable<object> list = null;

            try
            {
                using (AuditScope auditScope = AuditScope.Create("ItemStoreMappingMAP: List", () => ItemStoreMappingMAPList))
                {
                    eventType = auditScope.EventType;
                    objItemStoreMappingMAPDBMgr = new ItemStoreMappingMAPDBMgr();
                    // Here the AppCache instance is created before the first cache read, whereas
                    // other methods create it after. Either way it precedes every read of a static
                    // AppCache property.
                    obj = new AppCache(redisCacheURL);
                    ItemStoreMappingMAPList = cache.GetData<List<ItemStoreMappingMAPDTO>>("ItemStoreMapping");
                    ItemStoreMappingMAPList = ItemStoreMappingMAPList == null ? AppCache.ItemStoreMappingList : ItemStoreMappingMAPList;
                    StoreMASList = cache.GetData<List<StoreMASDTO>>("Store");
                    StoreMASList = StoreMASList == null ? AppCache.StoreList : StoreMASList;
                    // The item master list is loaded, but the query below uses only stores,
                    // mappings and product types.
                    itemMasterList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                    itemMasterList = itemMasterList == null ? AppCache.ItemMASList : itemMasterList;
                    productTypeMasterList = cache.GetData<List<ProductTypeMASDTO>>("ProductTypeMAS");
                    productTypeMasterList = productTypeMasterList == null ? AppCache.ProductTypeMASList : productTypeMasterList;
                    // The counter is captured by the Select lambda. Each projected group
                    // increments it, so IDs are 1, 2, 3 in output order.
                    int count = 1;


                    // Stores are inner-joined to mappings on StoreId and then to product types on
                    // ItemCategoryId, keeping only active mappings. Rows are grouped by store and
                    // category, and Count is the number of rows in each group. For example, store
                    // 3 with four active mappings in category 7 and one in category 9 yields two
                    // rows with Count 4 and 1. GroupBy keeps groups in first-seen order, and
                    // ToList runs the numbering exactly once.
                    list = StoreMASList.Join(ItemStoreMappingMAPList,
                                                        sm => sm.Id,
                                                        imap => imap.StoreId,
                                                        (sm, imap) => new { sm, imap })
                                                       .Join(productTypeMasterList,
                                                        c => c.imap.ItemCategoryId,
                                                        pm => pm.Id,
                                                        (c, pm) => new { c, pm })
                                                       .Where(c => c.c.imap.IsActive)
                                                       .Select(c => new { c.c.sm.Id, c.c.sm.Name,CategoryId = c.pm.Id, CategoryName = c.pm.Name, c.c.sm.HospitalId, c.c.sm.BranchId, c.c.imap })
                                                       .GroupBy(grp => new { grp.Id, grp.Name, grp.CategoryId, grp.CategoryName, grp.HospitalId, grp.BranchId })
                                                       .Select(grp => new
                                                       {
                                                           ID = count++,
                                                           StoreId = grp.Key.Id,
                                                           StoreName = grp.Key.Name,
                                                           CategoryId = grp.Key.CategoryId,
                                                           CategoryName = grp.Key.CategoryName,
                                                           Count = grp.Count(),
                                                           grp.Key.HospitalId,
                                                           grp.Key.BranchId
                                                       })
                                                       .ToList();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return list;
        }
        /// <summary>
        /// Lists each mapping of one store with its store, category and item names, plus optional
        /// room, rack, row and box placement and its reorder level.
        /// </summary>
        public IEnumerable<object> StoreCategoryMappingListByStoreId(int StoreId)
        {
            List<ItemStoreMappingMAPDTO> ItemStoreMappingMAPList = null;
            ItemStoreMappingMAPDBMgr objItemStoreMappingMAPDBMgr = null;
            string eventType = null;

            List<ItemMASDTO> itemMasterList = null;
            List<ProductTypeMASDTO> productTypeMasterList = null;
            List<StoreMASDTO> StoreMASList = null;
            List<RoomMASDTO> RoomList = null;
            List<RackMASDTO> RackList = null;
            List<RowMASDTO> RowList = null;
            List<BoxMASDTO> BoxList = null;


            IEnumerable<object> list = null;

            try
            {
                using (AuditScope auditScope = AuditScope.Create("ItemStoreMappingMAP: List", () => ItemStoreMappingMAPList))
                {
                    eventType = auditScope.EventType;
                    objItemStoreMappingMAPDBMgr = new ItemStoreMappingMAPDBMgr();
                    obj = new AppCache(redisCacheURL);
                    ItemStoreMappingMAPList = cache.GetData<List<ItemStoreMappingMAPDTO>>("ItemStoreMapping");
                    ItemStoreMappingMAPList = ItemStoreMappingMAPList == null ? AppCache.ItemStoreMappingList : ItemStoreMappingMAPList;
                    StoreMASList = cache.GetData<List<StoreMASDTO>>("Store");
                    StoreMASList = StoreMASList == null ? AppCache.StoreList : StoreMASList;
                    itemMasterList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                    itemMasterList = itemMasterList == null ? AppCache.ItemMASList : itemMasterList;
                    productTypeMasterList = cache.GetData<List<ProductTypeMASDTO>>("ProductTypeMAS");
                    productTypeMasterList = productTypeMasterList == null ? AppCache.ProductTypeMASList : productTypeMasterList;
                    // The room, rack, row and box lists are used only as the right side of left
                    // joins. A mapping whose location id matches nothing still appears, with null
                    // location fields.
                    RoomList = cache.GetData<List<RoomMASDTO>>("Room");
                    RoomList = RoomList == null ? AppCache.RoomList : RoomList;
                    RackList = cache.GetData<List<RackMASDTO>>("Rack");
                    RackList = RackList == null ? AppCache.RackList : RackList;
                    RowList = cache.GetData<List<RowMASDTO>>("Row");
                    RowList = RowList == null ? AppCache.RowList : RowList;
                    BoxList = cache.GetData<List<BoxMASDTO>>("Box");
                    BoxList = BoxList == null ? AppCache.BoxList : BoxList;
                    // Numbering happens in the final Select after filtering, so IDs run 1 to n
                    // over this store's active mappings only, in join order.
                    int  count = 1;


                    // The store, product type and item joins are inner, so mappings missing any of
                    // these are dropped. Each later GroupJoin with SelectMany and DefaultIfEmpty
                    // is a left join that adds two levels of { c, x } nesting. That is why the
                    // mapping sits eleven levels deep in the Where and Select. room?.Id and
                    // similar give null when there is no match. For example, a mapping with RackId
                    // 12 and no rack 12 shows RackId null but keeps its RoomId. ToList evaluates
                    // the query, including the counter, once.
                    list = ItemStoreMappingMAPList.Join(StoreMASList,
                                                        imap => imap.StoreId,
                                                        sm => sm.Id,
                                                        (imap, sm) => new { imap, sm })
                                                       .Join(productTypeMasterList,
                                                        c => c.imap.ItemCategoryId,
                                                        pm => pm.Id,
                                                        (c, pm) => new { c, pm })
                                                       .Join(itemMasterList,
                                                        c => c.c.imap.ItemId,
                                                        im => im.Id,
                                                        (c, im) => new { c, im })
                                                       .GroupJoin(RoomList,
                                                        c => c.c.c.imap.RoomId,
                                                        rom => rom.Id,
                                                        (c, roomJoin) => new { c, roomJoin })
                                                       .SelectMany(c => c.roomJoin.DefaultIfEmpty(),
                                                        (c, room) => new { c, room })
                                                       .GroupJoin(RackList,
                                                        c => c.c.c.c.c.imap.RackId,
                                                        rac => rac.Id,
                                                        (c, rackJoin) => new { c, rackJoin })
                                                       .SelectMany(c => c.rackJoin.DefaultIfEmpty(),
                                                        (c, rack) => new { c, rack })
                                                       .GroupJoin(RowList,
                                                        c => c.c.c.c.c.c.c.imap.RowId,
                                                        rm => rm.Id,
                                                        (c, rowJoin) => new { c, rowJoin })
                                                       .SelectMany(c => c.rowJoin.DefaultIfEmpty(),
                                                        (c, row) => new { c, row })
                                                       .GroupJoin(BoxList,
                                                        c => c.c.c.c.c.c.c.c.c.imap.BoxId,
                                                        bx => bx.Id,
                                                        (c, boxJoin) => new { c, boxJoin })
                                                       .SelectMany(c => c.boxJoin.DefaultIfEmpty(),
                                                        (c, box) => new { c, box })
                                                       .Where(c => c.c.c.c.c.c.c.c.c.c.c.imap.IsActive && c.c.c.c.c.c.c.c.c.c.c.imap.StoreId == StoreId)
                                                       .Select(c => new { ID = count++, c.c.c.c.c.c.c.c.c.c.c.imap.Id, c.c.c.c.c.c.c.c.c.c.c.imap.StoreId, c.c.c.c.c.c.c.c.c.c.c.sm.Name, CategoryId = c.c.c.c.c.c.c.c.c.c.pm.Id, CategoryName = c.c.c.c.c.c.c.c.c.c.pm.Name, ItemId = c.c.c.c.c.c.c.c.c.im.Id, ItemName = c.c.c.c.c.c.c.c.c.im.Name, RoomId = c.c.c.c.c.c.c.room?.Id, RoomName = c.c.c.c.c.c.c.room?.Name, RackId = c.c.c.c.c.rack?.Id, RackName = c.c.c.c.c.rack?.Name, RowId = c.c.c.row?.Id, RowName = c.c.c.row?.Name, BoxId = c.box?.Id, BoxName = c.box?.BoxName, c.c.c.c.c.c.c.c.c.c.c.imap.ReOrderLevel })
                                                       .ToList();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return list;
        }

        /// <summary>
        /// Deletes one mapping by id through the DB manager, then clears and re-reads
        /// AppCache.ItemStoreMappingList. The manager's bool is returned as is.
        /// </summary>
        public bool Delete(int id)
        {
            ItemStoreMappingMAPDBMgr objItemStoreMappingMAPDBMgr = null;
            bool retValue = false;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("ItemStoreMappingMAPDBMgr: Delete", () => id))
                {
                    objItemStoreMappingMAPDBMgr = new ItemStoreMappingMAPDBMgr();
                    retValue = objItemStoreMappingMAPDBMgr.Delete(id);
                    // The AppCache reset runs only if Delete did not throw, whatever bool it
                    // returned.
                    obj = new AppCache(redisCacheURL);
                    AppCache.ItemStoreMappingList = null;
                    var val = AppCache.ItemStoreMappingList;
                }


            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return retValue;
        }


        /// <summary>
        /// Deletes the mappings for a store and category through the DB manager, then applies the
        /// same AppCache reset as the other writes.
        /// </summary>
        public bool ItemDeleteByStoreIdCategoryId(int StoreId, int categoryId)
        {
            ItemStoreMappingMAPDBMgr objItemStoreMappingMAPDBMgr = null;
            bool retValue = false;
            try
            {
                // The audit target is StoreId alone, so the categoryId used for the delete is not
                // recorded in the audit event.
                using (AuditScope auditScope = AuditScope.Create("ItemStoreMappingMAPDBMgr: Delete", () => StoreId))
                {
                    objItemStoreMappingMAPDBMgr = new ItemStoreMappingMAPDBMgr();
                    retValue = objItemStoreMappingMAPDBMgr.ItemDeleteByStoreIdCategoryId(StoreId, categoryId);
                    obj = new AppCache(redisCacheURL);
                    AppCache.ItemStoreMappingList = null;
                    var val = AppCache.ItemStoreMappingList;
                }


            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return retValue;
        }

        /// <summary>
        /// Lists the items mapped to a store whose current stock has fallen below their reorder
        /// level, with prices, units, tax percentages, pack size, product type name, the shortfall
        /// and the current stock.
        /// </summary>
        public IEnumerable<object> GetReOrderLevelItem(int StoreId)
        {
            List<ItemStoreMappingMAPDTO> ItemStoreMappingMAPList = null;
            List<ItemMASDTO> ItemMASList = null;
            List<HSNMASDTO> HSNMASList = null;
            ItemStoreMappingMAPDBMgr objItemStoreMappingMAPDBMgr = null;
            IEnumerable<object> data = null;
            List<HSNTaxLinkMASDTO> HSNTaxLinkMASList = null;
            List<UnitMASDTO> UnitMasterList = null;
            List<ProductTypeMASDTO> ProductTypeMASList = null;
            List<TaxMASDTO> TaxList = null;
            string eventType = null;
            List<StockInMasterTMDTO> StockInMasterTMList = null;
            StockInMasterTMDBMgr objstockInMasterMgr = null;
            StockInDetailsTDDBMgr objStockInDetailsMgr = null;
            List<StockInDetailsTDDTO> StockInDetailsTDList = null;
            List<PackSizeMASDTO> PackSizeList = null;
            List<StockOutMasterTMDTO> StockOutMasterTMList = null;
            StockOutMasterTMDBMgr objstockOutMasterMgr = null;
            StockOutDetailsTDDBMgr objStockOutDetailsMgr = null;
            List<StockOutDetailsTDDTO> StockOutDetailsTDList = null;

            try
            {
                using (AuditScope auditScope = AuditScope.Create("ItemStoreMappingMAP: GetItem", () => StoreId))
                {
                    eventType = auditScope.EventType;
                    // Stock lists are loaded fresh from the database on each call. They are
                    // evaluated once per candidate row inside the Where and twice more in the
                    // projection, so the cost grows with mappings times stock rows.
                    objstockInMasterMgr = new StockInMasterTMDBMgr();
                    StockInMasterTMList = new List<StockInMasterTMDTO>();
                    StockInMasterTMList = objstockInMasterMgr.ListCustom();
                    objStockInDetailsMgr = new StockInDetailsTDDBMgr();
                    StockInDetailsTDList = objStockInDetailsMgr.ListCustom();
                    objstockOutMasterMgr = new StockOutMasterTMDBMgr();
                    StockOutMasterTMList = new List<StockOutMasterTMDTO>();
                    StockOutMasterTMList = objstockOutMasterMgr.ListCustom();
                    objStockOutDetailsMgr = new StockOutDetailsTDDBMgr();
                    StockOutDetailsTDList = objStockOutDetailsMgr.ListCustom();


                    objItemStoreMappingMAPDBMgr = new ItemStoreMappingMAPDBMgr();

                    // Eight master lists are read from CacheService keys, and each falls back to
                    // its own AppCache property when null.
                    ItemStoreMappingMAPList = cache.GetData<List<ItemStoreMappingMAPDTO>>("ItemStoreMapping");
                    ItemMASList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                    HSNMASList = cache.GetData<List<HSNMASDTO>>("HSNMAS");
                    // HSNTaxLinkMAS joined to TaxMAS produces CGSTValue and IGSTValue as
                    // comma-joined TaxPercentage values for the item's HSN and tax type. For
                    // example, one CGST link at 9 gives "9", and none gives "".
                    HSNTaxLinkMASList = cache.GetData<List<HSNTaxLinkMASDTO>>("HSNTaxLinkMAS");
                    UnitMasterList = cache.GetData<List<UnitMASDTO>>("UnitMaster");
                    TaxList = cache.GetData<List<TaxMASDTO>>("TaxMAS");
                    ProductTypeMASList = cache.GetData<List<ProductTypeMASDTO>>("ProductTypeMAS");
                    // PackSizeName is the comma-joined Name of pack sizes whose Id equals the
                    // item's PackSizeId. It is "" when none match, so an unknown pack size does
                    // not drop the row the way an inner join would.
                    PackSizeList = cache.GetData<List<PackSizeMASDTO>>("PackSizeMAS");
                    obj = new AppCache(redisCacheURL);
                    ItemStoreMappingMAPList = AppCache.ItemStoreMappingList;
                    ItemStoreMappingMAPList = ItemStoreMappingMAPList == null ? AppCache.ItemStoreMappingList : ItemStoreMappingMAPList;
                    ItemMASList = ItemMASList == null ? AppCache.ItemMASList : ItemMASList;
                    HSNMASList = HSNMASList == null ? AppCache.HSNMASList : HSNMASList;
                    HSNTaxLinkMASList = HSNTaxLinkMASList == null ? AppCache.HSNTaxLinkMASList : HSNTaxLinkMASList;
                    UnitMasterList = UnitMasterList == null ? AppCache.UnitMasterList : UnitMasterList;
                    TaxList = TaxList == null ? AppCache.TaxMASList : TaxList;
                    // The product type joined on ItemTypeId supplies the Name projected as
                    // Supplier.
                    ProductTypeMASList = ProductTypeMASList == null ? AppCache.ProductTypeMASList : ProductTypeMASList;
                    PackSizeList = PackSizeList == null ? AppCache.PackSizeList : PackSizeList;
                    // The inner joins run item, product type, HSN, unit and order unit, nesting
                    // the mapping as c.c.c.c.c.ism. A row is kept only when its mapping's StoreId
                    // equals StoreId and ReOrderLevel exceeds inward Qty plus FreeQty minus
                    // outward Qty for that item in the store. The projection repeats that stock
                    // sum: MinimumStock is ReOrderLevel minus stock, and CurrentStock is the stock
                    // itself. For example, reorder level 20 with stock 13 gives MinimumStock 7 and
                    // CurrentStock 13, while stock 20 excludes the row. SNo is always 0, and
                    // Distinct removes rows that are equal in every property. The query stays
                    // deferred until enumeration.
                    data = ItemStoreMappingMAPList.Join(ItemMASList,
                                                        ism => ism.ItemId,
                                                        item => item.Id,
                                                        (ism, item) => new { ism, item })
                                                      .Join(ProductTypeMASList
                                                      , c => c.item.ItemTypeId
                                                      , pl => pl.Id
                                                      , (c, pl) => new { c, pl })
                                                      .Join(HSNMASList
                                                      , c => c.c.item.HSNId
                                                      , hsn => hsn.Id
                                                      , (c, hsn) => new { c, hsn })
                                                      .Join(UnitMasterList
                                                        , c => c.c.c.item.UnitId
                                                        , un => un.Id
                                                        , (c, un) => new { c, un })
                                                      .Join(UnitMasterList
                                                        , c => c.c.c.c.item.OrderUnitId
                                                        , unp => unp.Id
                                                        , (c, unp) => new { c, unp })
                                                      .Where(c => c.c.c.c.c.ism.ReOrderLevel > StockInDetailsTDList.Join(StockInMasterTMList,
                                                                                                stl => stl.RefId,
                                                                                                stm => stm.Id,
                                                                                                (stl, stm) => new { stl, stm })
                                                                                                .Where(stl => stl.stm.StoreId == StoreId
                                                                                                    && c.c.c.c.c.ism.ItemId == stl.stl.ItemId
                                                                                                 && stl.stl.IsActive && stl.stm.IsActive)
                                                                                                .Sum(e => e.stl.Qty)
                                                                           + StockInDetailsTDList.Join(StockInMasterTMList,
                                                                                                stl => stl.RefId,
                                                                                                stm => stm.Id,
                                                                                                (stl, stm) => new { stl, stm })
                                                                                                .Where(st => st.stm.StoreId == StoreId
                                                                                                    && c.c.c.c.c.ism.ItemId == st.stl.ItemId
                                                                                                 && st.stl.IsActive && st.stm.IsActive)
                                                                                                .Sum(g => g.stl.FreeQty)
                                                                           - StockOutDetailsTDList.Join(StockOutMasterTMList,
                                                                                            sin => sin.RefId,
                                                                                            sid => sid.Id,
                                                                                            (sin, sid) => new { sin, sid })
                                                                                            .Where(i => i.sid.StoreId == c.c.c.c.c.ism.StoreId && i.sin.ItemId == c.c.c.c.c.ism.ItemId && i.sin.IsActive && i.sid.IsActive)
                                                                                            .Sum(i => i.sin.Qty)
                                                      && c.c.c.c.c.ism.StoreId == StoreId)
                                                      .Select(c => new
                                                      {
                                                          c.c.c.c.c.item.Code,
                                                          c.c.c.hsn.HSNCode,
                                                          c.c.c.c.c.ism.ReOrderLevel,
                                                          c.c.c.c.c.item.MRP,
                                                          c.c.c.c.c.item.PackSizeId,
                                                          PackSizeName = String.Join(",", PackSizeList.Where(pac => pac.Id == c.c.c.c.c.item.PackSizeId).Select(pac => pac.Name)),
                                                          c.c.c.c.c.item.HSNId,
                                                          c.c.c.c.c.item.UnitId,
                                                          UnitName = c.c.un.Name,
                                                          c.c.c.c.c.item.OrderUnitId,
                                                          OrderUnitName = c.unp.Name,
                                                          c.c.c.c.c.item.SalesPrice,
                                                          c.c.c.c.c.item.PurchasePrice,
                                                          CGSTValue = string.Join(",", HSNTaxLinkMASList.Join(TaxList,
                                                                        htl => htl.TaxId,
                                                                        tl => tl.Id,
                                                                        (htl, tl) => new { htl, tl })
                                                                        .Where(e => e.htl.HSNId == c.c.c.hsn.Id && e.tl.TaxType == (int)TaxType.CGST).Select(e => e.tl.TaxPercentage)),
                                                          IGSTValue = string.Join(",", HSNTaxLinkMASList.Join(TaxList,
                                                                        htl => htl.TaxId,
                                                                        tl => tl.Id,
                                                                        (htl, tl) => new { htl, tl })
                                                                      .Where(g => g.htl.HSNId == c.c.c.hsn.Id && g.tl.TaxType == (int)TaxType.IGST).Select(g => g.tl.TaxPercentage)),
                                                          MinimumStock = c.c.c.c.c.ism.ReOrderLevel - (StockInDetailsTDList.Join(StockInMasterTMList,
                                                                                                stl => stl.RefId,
                                                                                                stm => stm.Id,
                                                                                                (stl, stm) => new { stl, stm })
                                                                                                .Where(i => i.stm.StoreId == StoreId
                                                                                                && c.c.c.c.c.ism.ItemId == i.stl.ItemId
                                                                                                 && i.stl.IsActive && i.stm.IsActive)
                                                                                                .Sum(i => i.stl.Qty)
                                                                           + StockInDetailsTDList.Join(StockInMasterTMList,
                                                                                                stl => stl.RefId,
                                                                                                stm => stm.Id,
                                                                                                (stl, stm) => new { stl, stm })
                                                                                                .Where(m => m.stm.StoreId == StoreId
                                                                                                && c.c.c.c.c.ism.ItemId == m.stl.ItemId
                                                                                                 && m.stl.IsActive && m.stm.IsActive)
                                                                                                .Sum(m => m.stl.FreeQty)
                                                                           - StockOutDetailsTDList.Join(StockOutMasterTMList,
                                                                                            sin => sin.RefId,
                                                                                            sid => sid.Id,
                                                                                            (sin, sid) => new { sin, sid })
                                                                                            .Where(s => s.sid.StoreId == StoreId && c.c.c.c.c.ism.ItemId == s.sin.ItemId && s.sin.IsActive && s.sid.IsActive)
                                                                                            .Sum(s => s.sin.Qty)),
                                                          CurrentStock = StockInDetailsTDList.Join(StockInMasterTMList,
                                                                                                sin => sin.RefId,
                                                                                                sid => sid.Id,
                                                                                                (sin, sid) => new { sin, sid })
                                                                                                .Where(x => x.sid.StoreId == StoreId && c.c.c.c.c.ism.ItemId == x.sin.ItemId && x.sin.IsActive && x.sid.IsActive)
                                                                                                .Sum(x => x.sin.Qty)
                                                                           + StockInDetailsTDList.Join(StockInMasterTMList,
                                                                                                sin => sin.RefId,
                                                                                                sid => sid.Id,
                                                                                                (sin, sid) => new { sin, sid })
                                                                                                .Where(@as => @as.sid.StoreId == StoreId && c.c.c.c.c.ism.ItemId == @as.sin.ItemId && @as.sin.IsActive && @as.sid.IsActive)
                                                                                                .Sum(@as => @as.sin.FreeQty)
                                                                           - StockOutDetailsTDList.Join(StockOutMasterTMList,
                                                                                            sin => sin.RefId,
                                                                                            sid => sid.Id,
                                                                                            (sin, sid) => new { sin, sid })
                                                                                            .Where(bl => bl.sid.StoreId == StoreId && c.c.c.c.c.ism.ItemId == bl.sin.ItemId && bl.sin.IsActive && bl.sid.IsActive)
                                                                                            .Sum(bl => bl.sin.Qty),
                                                          c.c.c.c.c.item.Id,
                                                          c.c.c.c.c.item.Name,
                                                          c.c.c.c.c.item.ItemTypeId,
                                                          Supplier = c.c.c.c.pl.Name,
                                                          SNo=0
                                                      }).Distinct();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return data;
        }

        /// <summary>
        /// Delegates the reorder query for a store to the DB manager's GetReOrderLevelItemCustom
        /// and returns its typed list unchanged, without using the cache.
        /// </summary>
        public List<ItemStoreMappingMAPDTOCustom> GetReOrderLevelItemCustom(int StoreId)
        {
            List<ItemStoreMappingMAPDTOCustom> ItemStoreMappingMAPList = null;
            ItemStoreMappingMAPDBMgr objItemStoreMappingMAPDBMgr = null;
            string eventType = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("ItemStoreMappingMAP: List", () => ItemStoreMappingMAPList))
                {
                    eventType = auditScope.EventType;
                    objItemStoreMappingMAPDBMgr = new ItemStoreMappingMAPDBMgr();
                    ItemStoreMappingMAPList = new List<ItemStoreMappingMAPDTOCustom>();

                    // The empty list allocated above is replaced by the manager's result, so the
                    // caller gets exactly what the database layer returns.
                    ItemStoreMappingMAPList = objItemStoreMappingMAPDBMgr.GetReOrderLevelItemCustom(StoreId);

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return ItemStoreMappingMAPList;
        }
    }
}
