/*
 * Acts as the business layer for stock work-order transaction headers and their detail lines,
 * sitting between callers and StockWOTransTMDBMgr and the related data managers. Most methods
 * create a fresh data manager, forward their arguments and return its result unchanged. Every
 * method wraps any exception in a new Exception that keeps the original message and inner
 * exception. GetPIItems, GetByStockWOTransId and GetListByDocType do more: they load whole header,
 * detail and stock tables through ListCustom, read master lists from the shared CacheService with
 * a fallback to AppCache's static lists, and join everything in memory with LINQ. Create and
 * Update run StockWOTransTMRules validation before writing, and Create then registers the new
 * record for approval.
 */
using Audit.Core;
using CoreDomain;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GarvenorOnePlatform;
using PlatformDataAccess.DataAccessMgr;
using CoreRules;
using PlatformCoreServices;
using PlatformBaseLibrary;
using Microsoft.SqlServer.Server;
using Microsoft.AspNetCore.Http;
using System.IO;

namespace PlatformBusiness.Business
{
    /// <summary>
    /// Holds no per-call state; the only shared data is in the static cache fields below, so every
    /// instance reads master data through the same CacheService and AppCache references.
    /// </summary>
    public class StockWOTransTMBL : IStockWOTransTMBL
    {
        /// <summary>
        /// Cache connection string, read once per instance. It builds CacheService in the
        /// constructor and AppCache when a cache read returns null.
        /// </summary>
        private string redisCacheURL = PlatformBaseLibrary.DataFactory.GetCacheConnectionstring();
        /// <summary>
        /// Static, so every instance shares it and each constructor call replaces it. GetPIItems,
        /// GetByStockWOTransId and GetListByDocType read their master lists through it.
        /// </summary>
        public static CacheService cache = null;
        /// <summary>
        /// Holds the AppCache most recently built on a cache miss; the methods then read AppCache's
        /// static lists rather than this reference.
        /// </summary>
        public static AppCache obj = null;
        /// <summary>
        /// Each new instance replaces the shared cache with one built from this instance's
        /// connection string.
        /// </summary>
        public StockWOTransTMBL()
        {
            cache = new CacheService(redisCacheURL);
        }
        #region StockWOTransTM

        /// <summary>
        /// Passes the store id, flag, status and document type straight to the data manager, where
        /// all filtering happens; a null result is returned as is.
        /// </summary>
        public List<StockWOTransTMDTO> ListStockWOTransTMByToStoreId(int id, string flag, string status, string DocType)
        {
            List<StockWOTransTMDTO> StockWOTransTMList = null;

            StockWOTransTMDBMgr StockWOTransTMDBMgr = new PlatformDataAccess.DataAccessMgr.StockWOTransTMDBMgr();
            try
            {
                StockWOTransTMList = StockWOTransTMDBMgr.ListStockWOTransTMByToStoreId(id, flag, status, DocType);

            }
            catch (Exception ex)
            {
                // Rewraps the failure, so callers see a plain Exception whose Message matches the
                // original and whose InnerException holds it; every method in this class repeats
                // this pattern.
                throw new Exception(ex.Message, ex);
            }
            return StockWOTransTMList;
        }
        /// <summary>
        /// Returns requested-item rows for the given request id string, as read by
        /// ListSRequestedItemsById, with no further shaping.
        /// </summary>
        public List<StockRequestedItemsDTO> GetRequestItemsCustom(string id)
        {
            List<StockRequestedItemsDTO> heads = null;

            StockWOTransTMDBMgr dbMgr = new PlatformDataAccess.DataAccessMgr.StockWOTransTMDBMgr();
            try
            {
                heads = dbMgr.ListSRequestedItemsById(id);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return heads;
        }
        /// <summary>
        /// Same shape as GetRequestItemsCustom but reads through GetItemsByRequstId; the id stays a
        /// string and is not parsed here.
        /// </summary>
        public List<StockRequestedItemsDTO> CustomGetItemsByRequstId(string id)
        {
            List<StockRequestedItemsDTO> heads = null;

            StockWOTransTMDBMgr dbMgr = new PlatformDataAccess.DataAccessMgr.StockWOTransTMDBMgr();
            try
            {
                heads = dbMgr.GetItemsByRequstId(id);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return heads;
        }
        /// <summary>
        /// Variant of CustomGetItemsByRequstId that reads through GetItemsByRequstIdPIPR; this
        /// layer does no filtering or merging.
        /// </summary>
        public List<StockRequestedItemsDTO> CustomGetItemsByRequstIdForPIPR(string id)
        {
            List<StockRequestedItemsDTO> heads = null;

            StockWOTransTMDBMgr dbMgr = new PlatformDataAccess.DataAccessMgr.StockWOTransTMDBMgr();
            try
            {
                heads = dbMgr.GetItemsByRequstIdPIPR(id);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return heads;
        }
        /// <summary>
        /// Builds the item lines of one header in memory. Every header and every detail row is
        /// loaded, then the join keeps only the header whose Id equals PIId, whose DocType is "2"
        /// and which is active. A matching header with three detail lines yields three rows, one
        /// per line. An unknown or inactive id, or a header of another type, yields an empty
        /// sequence.
        /// </summary>
        public IEnumerable<object> GetPIItems(int PIId)
        {
            List<StockWOTransTMDTO> _StockWO = null;
            StockWOTransTMDBMgr _StockWOBMgr = null;
            List<StockWODetailsTDDTO> _StockWODetails = null;
            StockWODetailsTDDBMgr _StockWODetailsBMgr = null;
            List<ItemMASDTO> _ItemMas = null;
            try
            {

                _StockWOBMgr = new PlatformDataAccess.DataAccessMgr.StockWOTransTMDBMgr();
                _StockWO = new List<StockWOTransTMDTO>();
                _StockWO = _StockWOBMgr.ListCustom();
                _StockWODetailsBMgr = new StockWODetailsTDDBMgr();
                _StockWODetails = _StockWODetailsBMgr.ListCustom();

                // Item master comes from the "ItemMAS" cache key; when GetData returns null,
                // AppCache.ItemMASList is used instead two lines down.
                _ItemMas = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                // The AppCache is constructed before AppCache.ItemMASList is read, and the other
                // join methods keep the same order.
                obj = new AppCache(redisCacheURL);
                _ItemMas = _ItemMas == null ? AppCache.ItemMASList : _ItemMas;

                // These are inner joins, so a detail line whose ItemId has no item-master entry is
                // dropped rather than returned with a blank code and name. The query is deferred:
                // filtering and joining happen only when the caller enumerates the result.
                var data = (from stm in _StockWO
                            join std in _StockWODetails on stm.Id equals std.RefId
                            join im in _ItemMas on std.ItemId equals im.Id
                            where stm.DocType == "2" && stm.Id == PIId && stm.IsActive == true
                            orderby stm.Id
                            select new
                            {
                                // Header number and date are repeated on every line; Qty and Rate
                                // come from the detail row.
                                PIId = stm.Id,
                                PINo = stm.DocNo,
                                PIDate = stm.DocDate,
                                ItemCode = im.Code,
                                ItemName = im.Name,
                                Qty = std.Qty,
                                Rate = std.Rate
                            });
                return data;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }
        /// <summary>
        /// Returns every header row that the data manager's ListCustom yields, with no date, store
        /// or status filter here. The empty list assigned first is replaced by the call's result.
        /// </summary>
        public List<StockWOTransTMDTO> ListStockWOTransTMCustom()
        {
            List<StockWOTransTMDTO> StockWOTransTMList = null;
            StockWOTransTMDBMgr StockWOTransTMDBMgr = null;
            string eventType = null;
            try
            {

                StockWOTransTMDBMgr = new PlatformDataAccess.DataAccessMgr.StockWOTransTMDBMgr();
                StockWOTransTMList = new List<StockWOTransTMDTO>();
                StockWOTransTMList = StockWOTransTMDBMgr.ListCustom();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockWOTransTMList;

        }
        /// <summary>
        /// Forwards the id to the data manager's GetByStockWOTransIdCustom and returns its list;
        /// unlike GetByStockWOTransId, it adds no cache lookups or joins.
        /// </summary>
        public List<StockWOTransTMDTO> GetByStockWOTransIdCustom(int Id)
        {
            List<StockWOTransTMDTO> df = null;
            StockWOTransTMDBMgr StockDispatchMasTMDBMgr = null;
            string eventType = null;
            try
            {

                StockDispatchMasTMDBMgr = new PlatformDataAccess.DataAccessMgr.StockWOTransTMDBMgr();
                df = new List<StockWOTransTMDTO>();
                df = StockDispatchMasTMDBMgr.GetByStockWOTransIdCustom(Id);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return df;
        }
        /// <summary>
        /// Builds a detailed line view of one header. It loads the header by id and its detail
        /// lines, then all stock-in and stock-out headers and details. It also reads the item, HSN,
        /// product type, pack size, store and item-store mapping masters, then joins everything in
        /// memory. Each detail line whose item and item type are found produces one row with header
        /// fields, item data, store codes and names, and a computed closing stock.
        /// </summary>
        public IEnumerable<object> GetByStockWOTransId(int id)
        {
            StockWOTransTMDTO StockWOTransTM = null;
            StockWODetailsTDDBMgr objStockWODetailsTDDBMgr = new StockWODetailsTDDBMgr();
            StockWOTransTMDBMgr objStockWOTransTMDBMgr = new StockWOTransTMDBMgr();
            List<StockWODetailsTDDTO> StockWODetails = null;
            List<StockWOTransTMDTO> objstocktmdto = null;
            List<ItemMASDTO> ItemMASList = null;
            List<HSNMASDTO> HSNList = new List<HSNMASDTO>();
            List<PaymentTermsMASDTO> PaymentTermList = null;
            List<ProductTypeMASDTO> ProductTypeMASList = null;
            List<PackSizeMASDTO> PackSizeList = null;
            List<StoreMASDTO> StoreMASList = null;
            List<ItemStoreMappingMAPDTO> ItemStoreMappingMAPList = null;
            IEnumerable<object> data = null;
            List<StockInMasterTMDTO> StockInMasterTMList = null;
            StockInMasterTMDBMgr _StockInMasterBMgr = null;
            StockInDetailsTDDBMgr _StockInDetailsBMgr = null;
            List<StockInDetailsTDDTO> StockInDetailsTDList = null;
            List<StockOutMasterTMDTO> StockOutMasterTMList = null;
            StockOutMasterTMDBMgr _StockOutMasterBMgr = null;
            StockOutDetailsTDDBMgr _StockOutDetailsBMgr = null;
            List<StockOutDetailsTDDTO> StockOutDetailsTDList = null;
            try
            {
                // The audit scope wraps every load below, and its target is the requested id.
                using (AuditScope auditScope = AuditScope.Create("StockWOTransTM: GetById", () => id))
                {
                    StockWOTransTM = objStockWOTransTMDBMgr.GetByID(id);
                    // The single header goes into a one-element list because the query-syntax
                    // joins below need a sequence to start from.
                    objstocktmdto = new List<StockWOTransTMDTO>() { StockWOTransTM };
                    objStockWODetailsTDDBMgr = new StockWODetailsTDDBMgr();
                    // Detail lines are read by header id, so only this header's lines reach the
                    // join.
                    StockWODetails = objStockWODetailsTDDBMgr.ListStockWODetailsTDByStockWOTransTMID(id);


                    // Stock-in and stock-out tables are loaded whole; the closing-stock sums in
                    // the projection filter them per store and per item.
                    _StockInMasterBMgr = new PlatformDataAccess.DataAccessMgr.StockInMasterTMDBMgr();
                    StockInMasterTMList = new List<StockInMasterTMDTO>();
                    StockInMasterTMList = _StockInMasterBMgr.ListCustom();
                    _StockInDetailsBMgr = new PlatformDataAccess.DataAccessMgr.StockInDetailsTDDBMgr();
                    StockInDetailsTDList = _StockInDetailsBMgr.ListCustom();

                    _StockOutMasterBMgr = new PlatformDataAccess.DataAccessMgr.StockOutMasterTMDBMgr();
                    StockOutMasterTMList = new List<StockOutMasterTMDTO>();
                    StockOutMasterTMList = _StockOutMasterBMgr.ListCustom();
                    _StockOutDetailsBMgr = new PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr();
                    StockOutDetailsTDList = _StockOutDetailsBMgr.ListCustom();

                    // Each master list is read from its own cache key. Any list that comes back
                    // null is replaced by the matching AppCache static list once the AppCache has
                    // been built.
                    ItemMASList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                    HSNList = cache.GetData<List<HSNMASDTO>>("HSNMAS");
                    ProductTypeMASList = cache.GetData<List<ProductTypeMASDTO>>("ProductTypeMAS");
                    PackSizeList = cache.GetData<List<PackSizeMASDTO>>("PackSizeMAS");
                    StoreMASList = cache.GetData<List<StoreMASDTO>>("Store");
                    ItemStoreMappingMAPList = cache.GetData<List<ItemStoreMappingMAPDTO>>("ItemStoreMapping");
                    // Building AppCache here comes before every fallback read below.
                    obj = new AppCache(redisCacheURL);//pass cache url
                    StoreMASList = StoreMASList == null ? AppCache.StoreList : StoreMASList;
                    ItemMASList = ItemMASList == null ? AppCache.ItemMASList : ItemMASList;
                    HSNList = HSNList == null ? AppCache.HSNMASList : HSNList;
                    ProductTypeMASList = ProductTypeMASList == null ? AppCache.ProductTypeMASList : ProductTypeMASList;
                    PackSizeList = PackSizeList == null ? AppCache.PackSizeList : PackSizeList;

                    ItemStoreMappingMAPList = ItemStoreMappingMAPList == null ? AppCache.ItemStoreMappingList : ItemStoreMappingMAPList;

                    // Item master and product type use inner joins, so a line whose item or item
                    // type is missing from the masters is dropped. The two store joins are left
                    // joins through DefaultIfEmpty, so a missing store keeps the row, with null
                    // code and type. The where on sm.Id only repeats the header already chosen by
                    // GetByID. The query runs when the caller enumerates it.
                    data = from sm in objstocktmdto

                           join sl in StockWODetails on sm.Id equals sl.RefId
                           join il in ItemMASList on sl.ItemId equals il.Id
                           join pl in ProductTypeMASList on il.ItemTypeId equals pl.Id

                           join storeFrom in StoreMASList on sm.FromStore equals storeFrom.Id into a
                           from sf in a.DefaultIfEmpty()

                           join storeTo in StoreMASList on sm.ToStore equals storeTo.Id into b
                           from st in b.DefaultIfEmpty()
                           where sm.Id == id
                           select new
                           {
                               // HSNCode, PackSize, the store names and ReOrderLevel are built
                               // with string.Join over every matching master row, so no match
                               // gives an empty string and two matches give both values separated
                               // by a comma. The pack size name follows the item master's
                               // PackSizeId, while the PackSizeId field comes from the detail
                               // line. ClosingStock, for the header's StoreId and the line's
                               // ItemId, is stock-in Qty plus stock-in FreeQty minus stock-out
                               // Qty; for example, 100 received, 10 free and 30 issued give 80.
                               // DocDate is formatted as yyyy-MM-dd.
                               Id = sm.Id,
                               DocNo = sm.DocNo,
                               DocType = sm.DocType,
                               SLId = sl.Id,
                               ItemId = sl.ItemId,
                               RefId = sm.RefId,
                               RefNo = sm.RefNo,
                               ItemTypeId = il.ItemTypeId,
                               ItemName = il.Name,
                               ItemTypeName = pl.Name,
                               HSNCode = string.Join(",", HSNList.Where(hsn => hsn.Id == sl.HSNId).Select(hsn => hsn.HSNCode)),
                               HSNId = sl.HSNId,
                               PackSizeId = sl.PackSizeId,
                               Qty = sl.Qty,
                               Rate = sl.Rate,
                               UnitRate = sl.UnitRate,
                               MRP = sl.MRP,
                               ItemCode = il.Code,
                               SupplierId = sm.SupplierId,
                               DocDate = sm.DocDate.ToString("yyyy-MM-dd"),
                               Remarks = sm.Remarks,
                               PackSize = string.Join(",", PackSizeList.Where(pac => pac.Id == il.PackSizeId).Select(pac => pac.Name)),
                               FromStore = sm.FromStore,
                               FromStoreCode = sf == null ? null : sf.Code,
                               FromStoreType = sf == null ? null : sf.StoreTypeId,
                               ToStore = sm.ToStore,
                               ToStoreCode = st == null ? null : st.Code,
                               ToStoreType = st == null ? null : st.StoreTypeId,
                               FromStoreName = string.Join(",", StoreMASList.Where(sto => sto.Id == sm.FromStore).Select(sto => sto.Name)),
                               ToStoreName = string.Join(",", StoreMASList.Where(sto => sto.Id == sm.ToStore).Select(sto => sto.Name)),
                               ReOrderLevel = string.Join(",", ItemStoreMappingMAPList.Where(sto => sto.StoreId == sm.FromStore && sto.ItemId == sl.ItemId).Select(sto => sto.ReOrderLevel)),
                               ClosingStock = (StockInDetailsTDList.Join(StockInMasterTMList,
                                                        sin => sin.RefId, sid => sid.Id, (sin, sid) => new { sin, sid })
                                                    .Where(g => g.sid.StoreId == sm.StoreId && g.sin.ItemId == sl.ItemId && g.sin.IsActive == true && g.sid.IsActive == true)
                                                    .Select(g => g.sin.Qty).Sum()) +


                                                    (StockInDetailsTDList.Join(StockInMasterTMList,
                                                        sin => sin.RefId, sid => sid.Id, (sin, sid) => new { sin, sid })
                                                    .Where(i => i.sid.StoreId == sm.StoreId && i.sin.ItemId == sl.ItemId && i.sin.IsActive == true)
                                                    .Select(i => i.sin.FreeQty).Sum()) -

                                                    (StockOutDetailsTDList.Join(StockOutMasterTMList,
                                                        sin => sin.RefId, sid => sid.Id, (sin, sid) => new { sin, sid })
                                                    .Where(m => m.sid.StoreId == sm.StoreId && m.sin.ItemId == sl.ItemId && m.sin.IsActive == true)
                                                    .Select(m => m.sin.Qty).Sum()),

                               Amount = sm.Amount,
                               IssueQty = sl.IssueQty,
                               RateContract = sm.RateContract
                           };
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return data;
        }
        /// <summary>
        /// Lists a store's headers as one summary row per header. The type argument decides which
        /// store column must equal StoreId: 1 matches ToStore, 2 matches FromStore, and any other
        /// value matches StoreId. Doctype is tested with string Contains against each header's
        /// DocType, so a Doctype of "1,3" admits headers whose DocType is "1" or "3".
        /// </summary>
        public IEnumerable<object> GetListByDocType(string Doctype, int StoreId, int type)
        {
            List<StockWOTransTMDTO> StockWOTransTMList = null;
            StockWOTransTMDBMgr _StockWOBMgr = null;
            List<SupplierMASDTO> SupplierMASList = null;
            IEnumerable<object> data = null;
            StockWODetailsTDDBMgr _StockWODetailsBMgr = null;
            List<StockWODetailsTDDTO> StockWODetailsTDList = null;
            List<ItemMASDTO> ItemMASList = null;
            List<StoreMASDTO> StoreMASList = null;
            List<HSNMASDTO> HSNList = null;
            string eventType = null;
            try
            {
                // The lambda captures the variable, not its value, so any later read by the scope
                // sees the list once it has been loaded below.
                using (AuditScope auditScope = AuditScope.Create("StockWOTransTM: List", () => StockWOTransTMList))
                {
                    eventType = auditScope.EventType;
                    _StockWOBMgr = new PlatformDataAccess.DataAccessMgr.StockWOTransTMDBMgr();
                    StockWOTransTMList = new List<StockWOTransTMDTO>();
                    StockWOTransTMList = _StockWOBMgr.ListCustom();
                    _StockWODetailsBMgr = new StockWODetailsTDDBMgr();
                    StockWODetailsTDList = _StockWODetailsBMgr.ListCustom();
                    // Store, supplier, item and HSN masters come from the cache with an AppCache
                    // fallback; the three queries below use only the store and supplier lists.
                    StoreMASList = cache.GetData<List<StoreMASDTO>>("Store");
                    SupplierMASList = cache.GetData<List<SupplierMASDTO>>("SupplierMAS");
                    ItemMASList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                    HSNList = cache.GetData<List<HSNMASDTO>>("HSNMAS");
                    obj = new AppCache(redisCacheURL);
                    HSNList = HSNList == null ? AppCache.HSNMASList : HSNList;
                    ItemMASList = ItemMASList == null ? AppCache.ItemMASList : ItemMASList;
                    StoreMASList = StoreMASList == null ? AppCache.StoreList : StoreMASList;
                    SupplierMASList = SupplierMASList == null ? AppCache.SupplierMASList : SupplierMASList;
                    // The three branches are the same except for the store column in their where
                    // clause, so a change to the selected fields must be made in all three.
                    if (type == 1)
                    {
                        // Joining headers to details gives one row per detail line, yet every
                        // selected field comes from the header or from a per-header aggregate.
                        // Distinct compares the anonymous rows by value and collapses them to one
                        // per header. A header with four lines therefore gives a single row with
                        // ItemsCount 4, and a header with no detail lines is left out.
                        data = (from stm in StockWOTransTMList
                                join std in StockWODetailsTDList on stm.Id equals std.RefId
                                where stm.IsActive == true && Doctype.Contains(stm.DocType) && stm.ToStore == StoreId
                                orderby stm.Id
                                select new
                                {
                                    // StatusName maps "1" to Issued, "2" to Partial and any other
                                    // value, including null, to Pending. Batch shows its
                                    // conversion text only for "1". OutQty sums IssueQty over all
                                    // of the header's detail lines.
                                    Id = stm.Id,
                                    DocType = stm.DocType,
                                    DocNo = stm.DocNo,
                                    RefNo = stm.RefNo,
                                    DocDate = stm.DocDate,
                                    SupplierId = stm.SupplierId,
                                    SupplierIdName = string.Join(",", SupplierMASList.Where(sm1 => sm1.Id == stm.SupplierId).Select(sm1 => string.Join(",", sm1.Name))),
                                    ItemsCount = StockWODetailsTDList.Where(d => d.RefId == stm.Id).Select(d => d.Id).Count(),
                                    Amount = stm.Amount,
                                    FromStoreName = string.Join(",", StoreMASList.Where(sto => sto.Id == stm.FromStore).Select(sto => sto.Name)),
                                    FromStore = stm.FromStore,
                                    ToStore = stm.ToStore,
                                    ToStoreName = string.Join(",", StoreMASList.Where(sto => sto.Id == stm.ToStore).Select(sto => sto.Name)),
                                    Status = stm.Status,
                                    StatusName = (stm.Status == "1") ? "Issued" : (stm.Status == "2") ? "Partial" : "Pending",
                                    Batch = (stm.Status == "1") ? "Convert To PO Ammendment" : "Pending",
                                    OutQty = StockWODetailsTDList.Where(stl => stl.RefId == stm.Id).Select(stl => stl.IssueQty).Sum(),
                                }).Distinct();
                    }
                    else if (type == 2)
                    {
                        // Same projection as the type 1 branch, but filtered on FromStore instead
                        // of ToStore.
                        data = (from stm in StockWOTransTMList
                                join std in StockWODetailsTDList on stm.Id equals std.RefId
                                where stm.IsActive == true && Doctype.Contains(stm.DocType) && stm.FromStore == StoreId
                                orderby stm.Id
                                select new
                                {
                                    Id = stm.Id,
                                    DocType = stm.DocType,
                                    DocNo = stm.DocNo,
                                    RefNo = stm.RefNo,
                                    DocDate = stm.DocDate,
                                    SupplierId = stm.SupplierId,
                                    SupplierIdName = string.Join(",", SupplierMASList.Where(sm1 => sm1.Id == stm.SupplierId).Select(sm1 => string.Join(",", sm1.Name))),
                                    ItemsCount = StockWODetailsTDList.Where(d => d.RefId == stm.Id).Select(d => d.Id).Count(),
                                    Amount = stm.Amount,
                                    FromStoreName = string.Join(",", StoreMASList.Where(sto => sto.Id == stm.FromStore).Select(sto => sto.Name)),
                                    FromStore = stm.FromStore,
                                    ToStore = stm.ToStore,
                                    ToStoreName = string.Join(",", StoreMASList.Where(sto => sto.Id == stm.ToStore).Select(sto => sto.Name)),
                                    Status = stm.Status,
                                    StatusName = (stm.Status == "1") ? "Issued" : (stm.Status == "2") ? "Partial" : "Pending",
                                    Batch = (stm.Status == "1") ? "Convert To PO Ammendment" : "Pending",
                                    OutQty = StockWODetailsTDList.Where(stl => stl.RefId == stm.Id).Select(stl => stl.IssueQty).Sum(),
                                }).Distinct();
                    }
                    else
                    {
                        // Used for any type other than 1 or 2, filtered on the header's own
                        // StoreId.
                        data = (from stm in StockWOTransTMList
                                join std in StockWODetailsTDList on stm.Id equals std.RefId
                                where stm.IsActive == true && Doctype.Contains(stm.DocType) && stm.StoreId == StoreId
                                orderby stm.Id
                                select new
                                {
                                    Id = stm.Id,
                                    DocType = stm.DocType,
                                    DocNo = stm.DocNo,
                                    RefNo = stm.RefNo,
                                    DocDate = stm.DocDate,
                                    SupplierId = stm.SupplierId,
                                    SupplierIdName = string.Join(",", SupplierMASList.Where(sm1 => sm1.Id == stm.SupplierId).Select(sm1 => string.Join(",", sm1.Name))),
                                    ItemsCount = StockWODetailsTDList.Where(d => d.RefId == stm.Id).Select(d => d.Id).Count(),
                                    Amount = stm.Amount,
                                    FromStoreName = string.Join(",", StoreMASList.Where(sto => sto.Id == stm.FromStore).Select(sto => sto.Name)),
                                    FromStore = stm.FromStore,
                                    ToStore = stm.ToStore,
                                    ToStoreName = string.Join(",", StoreMASList.Where(sto => sto.Id == stm.ToStore).Select(sto => sto.Name)),
                                    Status = stm.Status,
                                    StatusName = (stm.Status == "1") ? "Issued" : (stm.Status == "2") ? "Partial" : "Pending",
                                    Batch = (stm.Status == "1") ? "Convert To PO Ammendment" : "Pending",
                                    OutQty = StockWODetailsTDList.Where(stl => stl.RefId == stm.Id).Select(stl => stl.IssueQty).Sum(),
                                }).Distinct();
                    }
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            // Each of the three branches assigns data, so after a normal run this is the deferred
            // query and never null.
            return data;
        }
        /// <summary>
        /// Forwards the document number, store and type to the data manager's GetListByDocNo,
        /// inside an audit scope whose target is DocNo; the matching rules live in the data layer.
        /// </summary>
        public List<StockWOTransTMDTO> GetListByDocNo(string DocNo, int StoreId, string DocType)
        {
            List<StockWOTransTMDTO> objStockWOTransTMDTO = null;

            StockWOTransTMDBMgr objStockWOTransTMDBMgr = new StockWOTransTMDBMgr();

            try
            {

                using (AuditScope auditScope = AuditScope.Create("StockWOTransTM: GetByDocNo", () => DocNo))
                {
                    objStockWOTransTMDTO = objStockWOTransTMDBMgr.GetListByDocNo(DocNo, StoreId, DocType);

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objStockWOTransTMDTO;
        }
        /// <summary>
        /// Passes the date range, paging values, document type and RefId to ListPOByPIId in the
        /// order it receives them, without opening an audit scope.
        /// </summary>
        public List<StockWOTransTMDTO> ListPOByPIId(DateTime startDate, DateTime endDate, int pageSize, int pageNum, string DocType, int RefId)
        {
            List<StockWOTransTMDTO> StockWOTransTMList = null;
            StockWOTransTMDBMgr StockWOTransTMDBMgr = null;
            string eventType = null;
            try
            {

                StockWOTransTMDBMgr = new PlatformDataAccess.DataAccessMgr.StockWOTransTMDBMgr();
                StockWOTransTMList = new List<StockWOTransTMDTO>();
                StockWOTransTMList = StockWOTransTMDBMgr.ListPOByPIId(startDate, endDate, pageSize, pageNum, DocType, RefId);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockWOTransTMList;
        }
        /// <summary>
        /// Returns the data manager's GetAutoRequestIds result for the store and Type unchanged;
        /// the manager used is a StockWOTransTMDBMgr.
        /// </summary>
        public List<StockWOTransTMDTO> GetAutoRequestIds(int StoreId, int Type)
        {
            List<StockWOTransTMDTO> StockWOTransTMList = null;
            StockWOTransTMDBMgr objStockAdjustmentOutTMDBMgr = new StockWOTransTMDBMgr();

            try
            {
                StockWOTransTMList = objStockAdjustmentOutTMDBMgr.GetAutoRequestIds(StoreId, Type);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return StockWOTransTMList;
        }
        /// <summary>
        /// Reads the requested items for an auto request id through GetAutoRequestItemByRequestId;
        /// the id stays a string.
        /// </summary>
        public List<StockRequestedItemsDTO> GetAutoRequestItemByRequestId(string Id)
        {
            List<StockRequestedItemsDTO> StockWOTransItemList = null;
            StockWOTransTMDBMgr objStockAdjustmentOutTMDBMgr = new StockWOTransTMDBMgr();

            try
            {
                StockWOTransItemList = objStockAdjustmentOutTMDBMgr.GetAutoRequestItemByRequestId(Id);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return StockWOTransItemList;
        }
        /// <summary>
        /// Counterpart of GetAutoRequestItemByRequestId that reads through
        /// GetFreqRequestItemByRequestId instead.
        /// </summary>
        public List<StockRequestedItemsDTO> GetFreqRequestItemByRequestId(string Id)
        {
            List<StockRequestedItemsDTO> StockWOTransItemList = null;
            StockWOTransTMDBMgr objStockAdjustmentOutTMDBMgr = new StockWOTransTMDBMgr();

            try
            {
                StockWOTransItemList = objStockAdjustmentOutTMDBMgr.GetFreqRequestItemByRequestId(Id);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return StockWOTransItemList;
        }

        /// <summary>
        /// Validates, saves and registers a header for approval, then returns the new Id.
        /// </summary>
        public int Create(StockWOTransTMDTO objStockWOTransTM)
        {
            string eventType = null;
            StockWOTransTMDBMgr objStockWOTransTMDBMgr = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("StockWOTransTM: Create", () => objStockWOTransTM))
                {
                    string validateMessage = string.Empty;


                    // Validation runs first. When it fails, nothing is written and the rules'
                    // message is thrown; the catch below rewraps it, so the caller still sees that
                    // message.
                    if (StockWOTransTMRules.IsValid(objStockWOTransTM, out validateMessage))
                    {
                        objStockWOTransTMDBMgr = new StockWOTransTMDBMgr();
                        // The Id assigned by the database is stored back on the DTO, which is
                        // returned and is also needed by the approval call next.
                        objStockWOTransTM.Id = objStockWOTransTMDBMgr.Create(objStockWOTransTM);
                        // Must come after the insert, because it passes the new Id along with the
                        // header's Amount, EntityOperationId and CreatedBy.
                        Utility.ApprovalInsert(objStockWOTransTM.Id, objStockWOTransTM.Amount, objStockWOTransTM.EntityOperationId, objStockWOTransTM.CreatedBy);
                    }
                    else
                    {
                        throw new Exception(validateMessage);
                    }

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            // After a successful create this is the Id set above; any failure throws instead of
            // returning.
            return objStockWOTransTM.Id;
        }

        /// <summary>
        /// Follows the same validate-then-write order as Create, but returns the data manager's
        /// Update result and adds no approval entry.
        /// </summary>
        public bool Update(StockWOTransTMDTO objStockWOTransTM)
        {
            string eventType = null;
            bool status = false;
            StockWOTransTMDBMgr objStockWOTransTMDBMgr = null;

            try
            {
                using (AuditScope auditScope = AuditScope.Create("StockWOTransTM: Update", () => objStockWOTransTM))
                {
                    string validateMessage = string.Empty;

                    // Invalid input throws with the validation message, so false is returned only
                    // when the write itself reports false.
                    if (StockWOTransTMRules.IsValid(objStockWOTransTM, out validateMessage))
                    {
                        objStockWOTransTMDBMgr = new StockWOTransTMDBMgr();
                        status = objStockWOTransTMDBMgr.Update(objStockWOTransTM);
                    }
                    else
                    {
                        throw new Exception(validateMessage);
                    }

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return status;
        }
        /// <summary>
        /// Reads one header by id inside an audit scope; unlike GetByStockWOTransId, it attaches no
        /// detail lines or master data.
        /// </summary>
        public StockWOTransTMDTO GetById(int id)
        {
            StockWOTransTMDTO objStockWOTransTMDTO = null;

            StockWOTransTMDBMgr objStockWOTransTMDBMgr = new StockWOTransTMDBMgr();

            try
            {

                using (AuditScope auditScope = AuditScope.Create("StockWOTransTM: GetById", () => id))
                {
                    objStockWOTransTMDTO = objStockWOTransTMDBMgr.GetByID(id);

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objStockWOTransTMDTO;
        }



        /// <summary>
        /// Forwards the date range, document type, paging, four column name and value search pairs,
        /// Flag and SearchOption to the data manager's List.
        /// </summary>
        public List<StockWOTransTMDTO> List(string startDate, string endDate, string DocType, int pageNum, int pageSize, string columnName, string columnValue, string columnName1, string columnValue1, string columnName2, string columnValue2, int Flag, string SearchOption, string columnName3, string columnValue3)
        {
            List<StockWOTransTMDTO> StockWOTransTMList = null;
            StockWOTransTMDBMgr StockWOTransTMDBMgr = null;
            string eventType = null;
            try
            {

                // As in GetListByDocType, the lambda captures the list variable, so any read by
                // the scope sees it after the call below assigns it.
                using (AuditScope auditScope = AuditScope.Create("test: List", () => StockWOTransTMList))
                {
                    eventType = auditScope.EventType;

                    StockWOTransTMDBMgr = new PlatformDataAccess.DataAccessMgr.StockWOTransTMDBMgr();
                    StockWOTransTMList = new List<StockWOTransTMDTO>();
                    // The argument order differs from this method's own signature: pageSize comes
                    // before pageNum, and DocType follows them. Keep this order when adding
                    // parameters.
                    StockWOTransTMList = StockWOTransTMDBMgr.List(startDate, endDate, pageSize,pageNum, DocType, columnName, columnValue, columnName1, columnValue1, columnName2, columnValue2 , Flag, SearchOption, columnName3, columnValue3);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockWOTransTMList;

        }

        /// <summary>
        /// Returns the data manager's ListByEntityId rows, which use StockWOTransTMByEntityIdDTO
        /// rather than the header DTO of the other list methods.
        /// </summary>
        public List<StockWOTransTMByEntityIdDTO> ListByEntityId(int EntityId)
        {
            List<StockWOTransTMByEntityIdDTO> StockWOTransTMList = null;
            StockWOTransTMDBMgr StockWOTransTMDBMgr = null;
            string eventType = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("StockWOTransTM: List", () => StockWOTransTMList))
                {
                    eventType = auditScope.EventType;

                    StockWOTransTMDBMgr = new PlatformDataAccess.DataAccessMgr.StockWOTransTMDBMgr();
                    StockWOTransTMList = new List<StockWOTransTMByEntityIdDTO>();
                    StockWOTransTMList = StockWOTransTMDBMgr.ListByEntityId(EntityId);

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockWOTransTMList;

        }

        /// <summary>
        /// Pages the headers of one store within a date range, passing pageNum before pageSize just
        /// as this method receives them.
        /// </summary>
        public List<StockWOTransTMDTO> ListStockWOTransTMByStoreMASId(
        int Id, DateTime startDate, DateTime endDate, int 
            pageNum, int pageSize)
        {
            List<StockWOTransTMDTO> StockWOTransTMList = null;
            StockWOTransTMDBMgr StockWOTransTMDBMgr = null;
            string eventType = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("StockWOTransTM: List", () => StockWOTransTMList))
                {
                    eventType = auditScope.EventType;

                    StockWOTransTMDBMgr = new PlatformDataAccess.DataAccessMgr.StockWOTransTMDBMgr();
                    StockWOTransTMList = new List<StockWOTransTMDTO>();
                    StockWOTransTMList = StockWOTransTMDBMgr.ListStockWOTransTMByStoreMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockWOTransTMList;
        }
        /// <summary>
        /// Same as ListStockWOTransTMByStoreMASId, but keyed on a supplier id through
        /// ListStockWOTransTMBySupplierMASID.
        /// </summary>
        public List<StockWOTransTMDTO> ListStockWOTransTMBySupplierMASId(
        int Id, DateTime startDate, DateTime endDate, int
            pageNum, int pageSize)
        {
            List<StockWOTransTMDTO> StockWOTransTMList = null;
            StockWOTransTMDBMgr StockWOTransTMDBMgr = null;
            string eventType = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("StockWOTransTM: List", () => StockWOTransTMList))
                {
                    eventType = auditScope.EventType;

                    StockWOTransTMDBMgr = new PlatformDataAccess.DataAccessMgr.StockWOTransTMDBMgr();
                    StockWOTransTMList = new List<StockWOTransTMDTO>();
                    StockWOTransTMList = StockWOTransTMDBMgr.ListStockWOTransTMBySupplierMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockWOTransTMList;
        }
        /// <summary>
        /// Passes the id to the data manager's Delete inside an audit scope and returns its result;
        /// this layer touches no detail rows.
        /// </summary>
        public bool Delete(int id)
        {
            StockWOTransTMDBMgr StockWOTransTMDBMgr = null;
            var status = false;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("StockWOTransTM: Delete", () => id))
                {
                    StockWOTransTMDBMgr = new PlatformDataAccess.DataAccessMgr.StockWOTransTMDBMgr();
                    status = StockWOTransTMDBMgr.Delete(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return status;
        }
        /// <summary>
        /// Sets a header's status string through the data manager's StockWOOutStatusChanged, in an
        /// audit scope labelled as an update. The values "1" and "2" are the ones GetListByDocType
        /// shows as Issued and Partial.
        /// </summary>
        public bool StockWOOutStatusChanged(int Id, string Status)
        {
            StockWOTransTMDBMgr StockWOTransTMDBMgr = null;
            var status = false;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("StockWOTransTM: Update", () => Id))
                {
                    StockWOTransTMDBMgr = new PlatformDataAccess.DataAccessMgr.StockWOTransTMDBMgr();
                    status = StockWOTransTMDBMgr.StockWOOutStatusChanged(Id, Status);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return status;
        }

        /// <summary>
        /// Sends the approval decision for a transaction to the data manager and returns its result
        /// as a string through Convert.ToString, without opening an audit scope.
        /// </summary>
        public string UpdateApprovalStatus(int EntityTransactionId, int IsApproved)
        {
            string status = null;
            StockWOTransTMDBMgr StockWOTransTMDBMgr = null;

            try
            {
                StockWOTransTMDBMgr = new PlatformDataAccess.DataAccessMgr.StockWOTransTMDBMgr();
                status = Convert.ToString(StockWOTransTMDBMgr.UpdateApprovalStatus(EntityTransactionId, IsApproved));
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return status;
        }

        #endregion
    }
}
