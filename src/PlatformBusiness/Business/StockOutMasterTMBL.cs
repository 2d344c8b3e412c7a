/*
 * Business-layer service for stock-out documents. It builds read-only summary and line-level views
 * by joining stock-out master and detail rows with master-data lists in memory, and it forwards
 * create, update, delete and status calls to StockOutMasterTMDBMgr. Master data (stores,
 * suppliers, items, HSN codes, product types, pack sizes) is read from a CacheService by string
 * key, and static AppCache lists are used whenever a key returns null. Writes are checked with
 * StockOutMasterTMRules.IsValid before the manager is called. Every public method rethrows any
 * failure as a new Exception that carries the same message and keeps the original as
 * InnerException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.IdentityModel.Tokens;
using PlatformBaseLibrary;
using CoreRules;
using CoreDomain;
using PlatformDataAccess.DataAccessMgr;
using GarvenorOnePlatform;

namespace PlatformBusiness.Business
{
    public class StockOutMasterTMBL : IStockOutMasterTMBL
    {
        /// <summary>
        /// Static, so all instances share one CacheService; each constructor call replaces it with
        /// a new one built from that instance's connection string. Both list-building methods read
        /// it.
        /// </summary>
        public static CacheService cache;
        /// <summary>
        /// Replaced with a new AppCache in both list-building methods, each time just before the
        /// static AppCache lists are read as fallbacks.
        /// </summary>
        public static AppCache obj;
        /// <summary>
        /// Field initialisers run before the constructor body, so the connection string is already
        /// set when the constructor builds the CacheService from it.
        /// </summary>
        string redisCacheURL = PlatformBaseLibrary.DataFactory.GetCacheConnectionstring();
        public StockOutMasterTMBL()
        {
            cache = new CacheService(redisCacheURL);
        }
        /// <summary>
        /// Returns distinct summary rows for active stock-out masters whose DocType is contained in
        /// Doctype. The type argument picks the store column matched against StoreId: 1 uses
        /// ToStore, 2 uses FromStore, and any other value uses StoreId. Doctype.Contains is a
        /// substring test on one string, so Doctype "SO,ST" matches the DocTypes "SO" and "ST" and
        /// also "O". A null or empty Doctype skips the query and returns null, not an empty
        /// sequence.
        /// </summary>
        public IEnumerable<Object> GetListByDocType(string Doctype, int StoreId, int type)
        {
            List<StockOutMasterTMDTO> StockOutMasterTMDTOList = null;
            StockOutMasterTMDBMgr objStockOutMasterTMDBMgr = null;
            List<SupplierMASDTO> SupplierMASDTOList = null;
            IEnumerable<Object> list = null;
            StockOutDetailsTDDBMgr objStockOutDetailsTDDBMgr = null;
            List<StockOutDetailsTDDTO> objStockOutDetailsTDList = null;
            List<ItemMASDTO> objItemMASDTOList = null;
            List<StoreMASDTO> StoreMASDTOList = null;
            List<HSNMASDTO> objHSNMASDTOList = null;
            string eventType = null;
            try
            {
                using (var _ = Audit.Core.AuditScope.Create("StockOutMasterTMList: List", () => StockOutMasterTMDTOList))
                {
                    eventType = _.EventType;
                    objStockOutMasterTMDBMgr = new StockOutMasterTMDBMgr();
                    StockOutMasterTMDTOList = new List<StockOutMasterTMDTO>();
                    // All filtering below runs in memory over whatever ListCustom returns for
                    // masters and details.
                    StockOutMasterTMDTOList = objStockOutMasterTMDBMgr.ListCustom();
                    objStockOutDetailsTDDBMgr = new StockOutDetailsTDDBMgr();
                    objStockOutDetailsTDList = objStockOutDetailsTDDBMgr.ListCustom();
                    // Each lookup is keyed by a fixed name. A missing entry comes back as null and
                    // is then replaced by the matching static AppCache list in the block below.
                    StoreMASDTOList = cache.GetData<List<StoreMASDTO>>("Store");
                    SupplierMASDTOList = cache.GetData<List<SupplierMASDTO>>("SupplierMAS");
                    objItemMASDTOList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                    objHSNMASDTOList = cache.GetData<List<HSNMASDTO>>("HSNMAS");
                    obj = new AppCache(redisCacheURL);
                    StoreMASDTOList = StoreMASDTOList == null ? AppCache.StoreList : StoreMASDTOList;
                    SupplierMASDTOList = SupplierMASDTOList == null ? AppCache.SupplierMASList : SupplierMASDTOList;
                    objItemMASDTOList = objItemMASDTOList == null ? AppCache.ItemMASList : objItemMASDTOList;
                    objHSNMASDTOList = objHSNMASDTOList == null ? AppCache.HSNMASList : objHSNMASDTOList;
                    // IsNullOrEmpty here is the Microsoft.IdentityModel.Tokens extension, which
                    // treats a null string as empty, so a null Doctype does not throw.
                    if (!Doctype.IsNullOrEmpty())
                    {
                        if (type == 1)
                        {
                            // The inner join with details drops masters that have no detail rows,
                            // and it yields one row per detail. Anonymous types compare by value,
                            // so Distinct collapses those copies. For example, master 5 with three
                            // details gives three identical rows, which become one row with
                            // itemcount 3.
                            list = (from stm in StockOutMasterTMDTOList
                                    join std in objStockOutDetailsTDList on stm.Id equals std.RefId
                                    where stm.IsActive && Doctype.Contains(stm.DocType) && stm.ToStore == StoreId
                                    orderby stm.Id
                                    select new
                                    {
                                        stm.Id,
                                        stm.DocType,
                                        stm.DocNo,
                                        stm.RefNo,
                                        stm.DocDate,
                                        stm.SupplierId,
                                        supplier = string.Join(",", (from sm1 in SupplierMASDTOList where sm1.Id == stm.SupplierId select sm1).Select(sm1 => string.Join(",", sm1.Name))),
                                        itemcount = (from d in objStockOutDetailsTDList where d.RefId == stm.Id select d.Id).Count(),
                                        stm.Amount,
                                        fromstore = string.Join(",", (from sto in StoreMASDTOList where sto.Id == stm.FromStore select sto).Select(sto => sto.Name)),
                                        stm.FromStore,
                                        stm.ToStore,
                                        tostore = string.Join(",", (from sto in StoreMASDTOList where sto.Id == stm.ToStore select sto).Select(sto => sto.Name)),
                                        stm.UserId
                                    }).Distinct();
                        }
                        else if (type == 2)
                        {
                            // Same projection as the type 1 branch, but a document qualifies when
                            // it was sent from StoreId rather than to it.
                            list = (from stm in StockOutMasterTMDTOList
                                    join std in objStockOutDetailsTDList on stm.Id equals std.RefId
                                    where stm.IsActive && Doctype.Contains(stm.DocType) && stm.FromStore == StoreId
                                    orderby stm.Id
                                    select new
                                    {
                                        stm.Id,
                                        stm.DocType,
                                        stm.DocNo,
                                        stm.RefNo,
                                        stm.DocDate,
                                        stm.SupplierId,
                                        supplier = string.Join(",", (from sm1 in SupplierMASDTOList where sm1.Id == stm.SupplierId select sm1).Select(sm1 => string.Join(",", sm1.Name))),
                                        itemcount = (from d in objStockOutDetailsTDList where d.RefId == stm.Id select d.Id).Count(),
                                        stm.Amount,
                                        fromstore = string.Join(",", (from sto in StoreMASDTOList where sto.Id == stm.FromStore select sto).Select(sto => sto.Name)),
                                        stm.FromStore,
                                        stm.ToStore,
                                        tostore = string.Join(",", (from sto in StoreMASDTOList where sto.Id == stm.ToStore select sto).Select(sto => sto.Name)),
                                        stm.UserId
                                    }).Distinct();
                        }
                        else
                        {
                            // Fallback for any type other than 1 or 2; it matches the master's own
                            // StoreId column instead of either transfer side.
                            list = (from stm in StockOutMasterTMDTOList
                                    join std in objStockOutDetailsTDList on stm.Id equals std.RefId
                                    where stm.IsActive && Doctype.Contains(stm.DocType) && stm.StoreId == StoreId
                                    orderby stm.Id
                                    select new
                                    {
                                        stm.Id,
                                        stm.DocType,
                                        stm.DocNo,
                                        stm.RefNo,
                                        stm.DocDate,
                                        stm.SupplierId,
                                        supplier = string.Join(",", (from sm1 in SupplierMASDTOList where sm1.Id == stm.SupplierId select sm1).Select(sm1 => string.Join(",", sm1.Name))),
                                        itemcount = (from d in objStockOutDetailsTDList where d.RefId == stm.Id select d.Id).Count(),
                                        stm.Amount,
                                        fromstore = string.Join(",", (from sto in StoreMASDTOList where sto.Id == stm.FromStore select sto).Select(sto => sto.Name)),
                                        stm.FromStore,
                                        stm.ToStore,
                                        tostore = string.Join(",", (from sto in StoreMASDTOList where sto.Id == stm.ToStore select sto).Select(sto => sto.Name)),
                                        stm.UserId
                                    }).Distinct();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Wrapping keeps the original exception as InnerException. The outer exception's
                // stack trace starts here, so the original trace has to be read from the inner
                // one.
                throw new Exception(ex.Message, ex);
            }
            // Null when Doctype was null or empty; otherwise a deferred sequence that runs the
            // query each time it is enumerated.
            return list;
        }
        /// <summary>
        /// Builds line-level rows for the single active stock-out master with the given id. It
        /// loads stock-in masters and details as well, to report linked batches and available
        /// quantity. The inner joins to item, product type, HSN and pack size drop any detail line
        /// whose item, or any of those lookups, is missing from its list. An unknown or inactive id
        /// yields an empty sequence.
        /// </summary>
        public IEnumerable<Object> GetItemsByIssueId(int id)
        {
            List<StockOutMasterTMDTO> StockOutMasterTMDTOList = null;
            StockOutMasterTMDBMgr objStockOutMasterTMDBMgr = null;
            List<SupplierMASDTO> SupplierMASDTOList = null;
            IEnumerable<Object> list = null;
            StockOutDetailsTDDBMgr objStockOutDetailsTDDBMgr = null;
            List<StockOutDetailsTDDTO> objStockOutDetailsTDList = null;
            List<ItemMASDTO> objItemMASDTOList = null;
            List<StoreMASDTO> StoreMASDTOList = null;
            List<HSNMASDTO> objHSNMASDTOList = null;
            List<ProductTypeMASDTO> objProductTypeDTOList = null;
            List<PackSizeMASDTO> objPackSizeMASDTOList = null;
            List<StockInMasterTMDTO> objStockInMasterTMDTOList = null;
            StockInMasterTMDBMgr objStockInMasterTMDBMgr = null;
            StockInDetailsTDDBMgr objStockInDetailsTDDBMgr = null;
            List<StockInDetailsTDDTO> objStockInDetailsTDList = null;
            string eventType = null;
            try
            {
                // This method has no audit scope, unlike the summary list; it only loads data and
                // projects it.
                objStockOutMasterTMDBMgr = new StockOutMasterTMDBMgr();
                StockOutMasterTMDTOList = new List<StockOutMasterTMDTO>();
                StockOutMasterTMDTOList = objStockOutMasterTMDBMgr.ListCustom();
                objStockOutDetailsTDDBMgr = new StockOutDetailsTDDBMgr();
                objStockOutDetailsTDList = objStockOutDetailsTDDBMgr.ListCustom();
                objStockInMasterTMDBMgr = new StockInMasterTMDBMgr();
                objStockInMasterTMDTOList = new List<StockInMasterTMDTO>();
                objStockInMasterTMDTOList = objStockInMasterTMDBMgr.ListCustom();
                objStockInDetailsTDDBMgr = new StockInDetailsTDDBMgr();
                objStockInDetailsTDList = objStockInDetailsTDDBMgr.ListCustom();
                StoreMASDTOList = cache.GetData<List<StoreMASDTO>>("Store");
                SupplierMASDTOList = cache.GetData<List<SupplierMASDTO>>("SupplierMAS");
                objItemMASDTOList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                objHSNMASDTOList = cache.GetData<List<HSNMASDTO>>("HSNMAS");
                // Product types and pack sizes are only needed here, and they use the same
                // null-to-AppCache fallback as the other lists.
                objProductTypeDTOList = cache.GetData<List<ProductTypeMASDTO>>("ProductTypeMAS");
                objPackSizeMASDTOList = cache.GetData<List<PackSizeMASDTO>>("PackSizeMAS");
                obj = new AppCache(redisCacheURL);
                StoreMASDTOList = StoreMASDTOList == null ? AppCache.StoreList : StoreMASDTOList;
                SupplierMASDTOList = SupplierMASDTOList == null ? AppCache.SupplierMASList : SupplierMASDTOList;
                objItemMASDTOList = objItemMASDTOList == null ? AppCache.ItemMASList : objItemMASDTOList;
                objHSNMASDTOList = objHSNMASDTOList == null ? AppCache.HSNMASList : objHSNMASDTOList;
                objProductTypeDTOList = objProductTypeDTOList == null ? AppCache.ProductTypeMASList : objProductTypeDTOList;
                objPackSizeMASDTOList = objPackSizeMASDTOList == null ? AppCache.PackSizeList : objPackSizeMASDTOList;
                // Joins go detail to master by RefId, item by ItemId, then product type, HSN and
                // pack size through the item's ItemTypeId, HSNId and PackSizeId.
                list = (from swtt in StockOutMasterTMDTOList
                        join swdt in objStockOutDetailsTDList on swtt.Id equals swdt.RefId
                        join im in objItemMASDTOList on swdt.ItemId equals im.Id
                        join pm in objProductTypeDTOList on im.ItemTypeId equals pm.Id
                        join hm in objHSNMASDTOList on im.HSNId equals hm.Id
                        join pks in objPackSizeMASDTOList on im.PackSizeId equals pks.Id
                        where swtt.IsActive && swtt.Id == id
                        select new
                        {
                            swtt.Id,
                            swtt.DocNo,
                            swtt.DocType,
                            swtt.ToStore,
                            swtt.Remarks,
                            producttypeid = pm.Id,
                            producttypename = pm.Name,
                            itemid = im.Id,
                            im.Code,
                            detailid = swdt.Id,
                            itemdtlid = swdt.Id,
                            batchno = string.Join(",", (from sin in objStockInDetailsTDList
                                                        join sid in objStockInMasterTMDTOList on sin.RefId equals sid.Id
                                                        where sid.RefId == swtt.Id && sin.ItemId == swdt.ItemId && sin.IsActive && sid.IsActive
                                                        select sin.Id)),
                            stocktypename = string.Join(",", (from sid in objStockInMasterTMDTOList
                                                              where sid.RefId == swtt.Id && sid.IsActive
                                                              select sid.Id)),
                            itemname = im.Name,
                            swdt.Qty,
                            HSNId = hm.Id,
                            hm.HSNCode,
                            hm.HSNName,
                            packsizeid = pks.Id,
                            packsizename = pks.Name,
                            swtt.UserId,
                            AvailQty =
                                              (from sin in objStockInDetailsTDList
                                            join sid in objStockInMasterTMDTOList on sin.RefId equals sid.Id
                                            where sid.StoreId == swtt.StoreId && sin.ItemId == swdt.ItemId
                                             && sin.IsActive && sid.IsActive
                                            select sin.Qty).Sum() +
                                              (from sin in objStockInDetailsTDList
                                               join sid in objStockInMasterTMDTOList on sin.RefId equals sid.Id
                                               where sid.StoreId == swtt.StoreId && sin.ItemId == swdt.ItemId
                                                && sin.IsActive && sid.IsActive
                                               select sin.FreeQty).Sum() -
                                              (from sin in objStockOutDetailsTDList
                                               join sid in StockOutMasterTMDTOList on sin.RefId equals sid.Id
                                               where sid.StoreId == swtt.StoreId && sin.ItemId == swdt.ItemId
                                                && sin.IsActive && sid.IsActive
                                               select sin.Qty).Sum(),
                            swtt.FromStore
                        }).Distinct();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return list;
        }
        /// <summary>
        /// Direct pass-through to the manager's GetByStockOutId, with no validation or audit scope.
        /// </summary>
        public List<StockOutMasterTMDTO> GetByStockOutId(int id)
        {
            List<StockOutMasterTMDTO> objStockOutMasterTM = null;
            StockOutMasterTMDBMgr objStockOutMasterTM1 = new StockOutMasterTMDBMgr();
            try
            {
                objStockOutMasterTM = objStockOutMasterTM1.GetByStockOutId(id);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objStockOutMasterTM;
        }
        /// <summary>
        /// Validates first. If the rules fail, the Exception raised with the rule message is caught
        /// below and wrapped again, so callers get that message as Message and the same message on
        /// InnerException. The int returned is whatever the manager's UpdateCustom reports.
        /// </summary>
        public int UpdateCustom(StockOutMasterTMDTO objStockOutMasterTM)
        {
            string eventType = null;
            int result = 0;
            StockOutMasterTMDBMgr objStockOutMasterTMDBMgr = null;
            try
            {
                using (var _ = Audit.Core.AuditScope.Create("StockOutMasterTM: Update", () => objStockOutMasterTM))
                {
                    string messagr = string.Empty;
                    // messagr is only meaningful when IsValid returns false; it becomes the
                    // exception text.
                    if (StockOutMasterTMRules.IsValid(objStockOutMasterTM, out messagr))
                    {
                        objStockOutMasterTMDBMgr = new StockOutMasterTMDBMgr();
                        result = objStockOutMasterTMDBMgr.UpdateCustom(objStockOutMasterTM);
                    }
                    else
                    {
                        throw new Exception(messagr);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }
        /// <summary>
        /// Forwards the Id to the manager's DeleteByBillNo inside an audit scope whose target is
        /// that Id, and returns the manager's bool.
        /// </summary>
        public bool DeleteByBillNo(int Id)
        {
            StockOutMasterTMDBMgr objStockOutMasterTMDBMgr = null;
            bool result = false;
            try
            {
                using (var _ = Audit.Core.AuditScope.Create("StockOutMasterTM: DeleteByBillNo", () => Id))
                {
                    objStockOutMasterTMDBMgr = new StockOutMasterTMDBMgr();
                    result = objStockOutMasterTMDBMgr.DeleteByBillNo(Id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }
        /// <summary>
        /// Validates and creates the entries in list order, writing each returned Id back into its
        /// element. The first invalid entry throws and stops the loop. Entries before it have
        /// already been passed to CreateHMSConsumable, and this method does not undo them. The
        /// method returns 1 whenever it completes, including for an empty list. A null list fails
        /// on Count and is wrapped like any other error.
        /// </summary>
        public int CreateHMSConsumable(List<StockOutMasterTMDTO> objStockOutMasterTM)
        {
            string eventType = null;
            StockOutMasterTMDBMgr objStockOutMasterTMDBMgr = null;
            try
            {
                for (int i = 0; i < objStockOutMasterTM.Count; i++)
                {
                    string messagr = string.Empty;

                    if (StockOutMasterTMRules.IsValid(objStockOutMasterTM[i], out messagr))
                    {
                        // A new manager is created for each entry rather than one shared across
                        // the loop.
                        objStockOutMasterTMDBMgr = new StockOutMasterTMDBMgr();
                        objStockOutMasterTM[i].Id = objStockOutMasterTMDBMgr.CreateHMSConsumable(objStockOutMasterTM[i]);
                    }
                    else
                    {
                        throw new Exception(messagr);
                    }

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return 1;
        }
        /// <summary>
        /// Validates, then stores the manager's returned Id on the DTO and returns it. It shares
        /// the audit event name "StockOutMasterTM: Create" with Create, so audit records of the two
        /// cannot be told apart by event name.
        /// </summary>
        public int CreateHMSStockOutMasterTM(StockOutMasterTMDTO objStockOutMasterTM)
        {
            string eventType = null;
            StockOutMasterTMDBMgr objStockOutMasterTMDBMgr = null;
            try
            {
                using (var _ = Audit.Core.AuditScope.Create("StockOutMasterTM: Create", () => objStockOutMasterTM))
                {
                    string messagr = string.Empty;
                    if (StockOutMasterTMRules.IsValid(objStockOutMasterTM, out messagr))
                    {
                        objStockOutMasterTMDBMgr = new StockOutMasterTMDBMgr();
                        objStockOutMasterTM.Id = objStockOutMasterTMDBMgr.CreateHMSStockOutMasterTM(objStockOutMasterTM);
                    }
                    else
                    {
                        throw new Exception(messagr);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objStockOutMasterTM.Id;
        }
        /// <summary>
        /// Same validate-then-create sequence as CreateHMSStockOutMasterTM, but it calls the
        /// manager's general Create. The DTO is updated in place with the new Id.
        /// </summary>
        public int Create(StockOutMasterTMDTO objStockOutMasterTM)
        {
            string eventType = null;
            StockOutMasterTMDBMgr objStockOutMasterTMDBMgr = null;
            try
            {
                using (var _ = Audit.Core.AuditScope.Create("StockOutMasterTM: Create", () => objStockOutMasterTM))
                {
                    string messagr = string.Empty;
                    if (StockOutMasterTMRules.IsValid(objStockOutMasterTM, out messagr))
                    {
                        objStockOutMasterTMDBMgr = new StockOutMasterTMDBMgr();
                        objStockOutMasterTM.Id = objStockOutMasterTMDBMgr.Create(objStockOutMasterTM);
                    }
                    else
                    {
                        throw new Exception(messagr);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objStockOutMasterTM.Id;
        }
        /// <summary>
        /// Validates with the same rules as the create paths before calling the manager's Update,
        /// and returns its bool.
        /// </summary>
        public bool Update(StockOutMasterTMDTO objStockOutMasterTM)
        {
            string eventType = null;
            bool result = false;
            StockOutMasterTMDBMgr objStockOutMasterTMDBMgr = null;
            try
            {
                using (var _ = Audit.Core.AuditScope.Create("StockOutMasterTM: Update", () => objStockOutMasterTM))
                {
                    string messagr = string.Empty;
                    if (StockOutMasterTMRules.IsValid(objStockOutMasterTM, out messagr))
                    {
                        objStockOutMasterTMDBMgr = new StockOutMasterTMDBMgr();
                        result = objStockOutMasterTMDBMgr.Update(objStockOutMasterTM);
                    }
                    else
                    {
                        throw new Exception(messagr);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }
        /// <summary>
        /// Reads one master by id through the manager's GetByID inside an audit scope. The result
        /// is whatever the manager returns for an unknown id.
        /// </summary>
        public StockOutMasterTMDTO GetById(int id)
        {
            StockOutMasterTMDTO StockOutMasterTM = null;
            StockOutMasterTMDBMgr objStockOutMasterTM = new StockOutMasterTMDBMgr();
            try
            {
                using (var _ = Audit.Core.AuditScope.Create("StockOutMasterTM: GetById", () => id))
                {
                    StockOutMasterTM = objStockOutMasterTM.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockOutMasterTM;
        }
        /// <summary>
        /// Forwards the date range, DocType, paging, four column name/value filter pairs, Flag and
        /// SearchOption to the manager unchanged. Dates stay strings, and any parsing or
        /// interpretation of the filters happens in the manager.
        /// </summary>
        public List<StockOutMasterTMDTO> List(string startDate, string endDate, string DocType, int pageNum, int pageSize, string columnName, string columnValue, string columnName1, string columnValue1, string columnName2, string columnValue2, string columnName3, string columnValue3, int Flag, string SearchOption)
        {
            List<StockOutMasterTMDTO> StockOutMasterTMDTOList = null;
            StockOutMasterTMDBMgr objStockOutMasterTMDBMgr = null;
            string eventType = null;
            try
            {
                using (var _ = Audit.Core.AuditScope.Create("StockOutMasterTMList: List", () => StockOutMasterTMDTOList))
                {
                    eventType = _.EventType;
                    objStockOutMasterTMDBMgr = new StockOutMasterTMDBMgr();
                    StockOutMasterTMDTOList = new List<StockOutMasterTMDTO>();
                    StockOutMasterTMDTOList = objStockOutMasterTMDBMgr.List(startDate,endDate, DocType, pageNum, pageSize, columnName, columnValue, columnName1, columnValue1, columnName2, columnValue2, columnName3, columnValue3, Flag, SearchOption);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockOutMasterTMDTOList;
        }
        /// <summary>
        /// Fetches the masters linked to the given Id through the manager's GetListByPIId, inside
        /// the same audit event name as the summary lists.
        /// </summary>
        public List<StockOutMasterTMDTO> GetListByPIId( int Id)
        {
            List<StockOutMasterTMDTO> StockOutMasterTMDTOList = null;
            StockOutMasterTMDBMgr objStockOutMasterTMDBMgr = null;
            string eventType = null;
            try
            {
                using (var _ = Audit.Core.AuditScope.Create("StockOutMasterTMList: List", () => StockOutMasterTMDTOList))
                {
                    eventType = _.EventType;
                    objStockOutMasterTMDBMgr = new StockOutMasterTMDBMgr();
                    StockOutMasterTMDTOList = new List<StockOutMasterTMDTO>();
                    StockOutMasterTMDTOList = objStockOutMasterTMDBMgr.GetListByPIId(Id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockOutMasterTMDTOList;
        }
        /// <summary>
        /// Deletes by primary id, while DeleteByBillNo goes through a separate manager call. Both
        /// return the manager's bool.
        /// </summary>
        public bool Delete(int id)
        {
            StockOutMasterTMDBMgr objStockOutMasterTMDBMgr = null;
            bool result = false;
            try
            {
                using (var _ = Audit.Core.AuditScope.Create("StockOutMasterTM: Delete", () => id))
                {
                    objStockOutMasterTMDBMgr = new StockOutMasterTMDBMgr();
                    result = objStockOutMasterTMDBMgr.Delete(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }
        /// <summary>
        /// Passes Status through without checking it, and returns the manager's bool. The audit
        /// event is recorded as "StockOutMasterTM: Update", with only the Id as target.
        /// </summary>
        public bool StockOutStatusChanged(int Id,string Status)
        {
            StockOutMasterTMDBMgr objStockOutMasterTMDBMgr = null;
            bool result = false;
            try
            {
                using (var _ = Audit.Core.AuditScope.Create("StockOutMasterTM: Update", () => Id))
                {
                    objStockOutMasterTMDBMgr = new StockOutMasterTMDBMgr();
                    result = objStockOutMasterTMDBMgr.StockOutStatusChanged(Id, Status);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }
    }
}
