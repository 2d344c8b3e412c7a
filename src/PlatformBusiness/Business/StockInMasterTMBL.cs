/*
 * Business layer for stock-in master records. Reads go through StockInMasterTMDBMgr and, for the
 * two joined views, combine master rows with their detail rows and with supplier, item, unit, HSN,
 * product-type and store lists. Those lists are read from the shared Redis-backed CacheService,
 * and AppCache's static lists are used when a key returns null. Writes are checked by
 * StockInMasterTMRules before reaching the database, and most calls run inside an Audit.NET scope.
 * Every method catches any exception and rethrows a new Exception with the same message, keeping
 * the original as the inner exception.
 */
using CoreRules;
using GarvenorOnePlatform;
using Newtonsoft.Json;
using PlatformCoreServices;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PlatformBusiness.Business
{
    // Stock In Master
    public class StockInMasterTMBL : IStockInMasterTMBL
    {
        /// <summary>
        /// Static, so one CacheService is shared by every instance and thread; each constructor
        /// call and each GetByStockInId call replaces it with a new one.
        /// </summary>
        public static CacheService cache;
        /// <summary>
        /// Static AppCache instance, reassigned before the AppCache static lists are read as
        /// fallbacks.
        /// </summary>
        public static AppCache obj;
        /// <summary>
        /// Field initializers run before the constructor body, so this connection string is already
        /// set when the constructor builds the cache.
        /// </summary>
        private string redisCacheURL = PlatformBaseLibrary.DataFactory.GetCacheConnectionstring();
        /// <summary>
        /// Resets the shared static cache, so GetListByDocType uses whichever CacheService was
        /// created most recently by any instance.
        /// </summary>
        public StockInMasterTMBL() { cache = new CacheService(redisCacheURL); }

        #region Get

        /// <summary>
        /// Builds one flat row per detail line of stock-in master id, joining the master, its
        /// details, items and product types, and filling supplier, HSN and unit names by lookup.
        /// The query is returned unevaluated, so it runs when the caller enumerates it, and errors
        /// raised then are not wrapped by this method's catch.
        /// </summary>
        public IEnumerable<Object> GetByStockInId(int id)
        {
            PlatformDataAccess.DataAccessMgr.StockInMasterTMDBMgr objPI = new PlatformDataAccess.DataAccessMgr.StockInMasterTMDBMgr();
            List<CoreDomain.StockInMasterTMDTO> objStockIn = null;
            List<CoreDomain.StockInDetailsTDDTO> objStockInDetails = null;
            PlatformDataAccess.DataAccessMgr.StockInDetailsTDDBMgr objStockInDetailsDBMgr = new PlatformDataAccess.DataAccessMgr.StockInDetailsTDDBMgr();
            List<CoreDomain.SupplierMASDTO> SupplierMASList = null;
            List<CoreDomain.ItemMASDTO> ItemMasterList = new List<CoreDomain.ItemMASDTO>();
            List<CoreDomain.UnitMASDTO> UnitMasterList = new List<CoreDomain.UnitMASDTO>();
            List<CoreDomain.HSNMASDTO> HSNList = new List<CoreDomain.HSNMASDTO>();
            List<CoreDomain.ProductTypeMASDTO> productTypeList = null;
            IEnumerable<Object> result = null;
            try
            {
                // The single master is wrapped in a list so it can be the first source of the LINQ
                // join.
                var order = objPI.GetByID(id);
                objStockIn = new List<CoreDomain.StockInMasterTMDTO>();
                objStockIn.Add(order);
                // Detail rows are fetched by master id; each one's RefId points back to the
                // master.
                objStockInDetails = objStockInDetailsDBMgr.ListStockInDetailsTDByStockInMasterTMID(id);
                // A fresh CacheService is created here rather than relying on the shared one from
                // the constructor.
                cache = new CacheService(redisCacheURL);
                // Each key returns null when absent from the cache, which triggers the AppCache
                // fallback below.
                SupplierMASList = cache.GetData<List<CoreDomain.SupplierMASDTO>>("SupplierMAS");
                HSNList = cache.GetData<List<CoreDomain.HSNMASDTO>>("HSNMAS");
                UnitMasterList = cache.GetData<List<CoreDomain.UnitMASDTO>>("UnitMaster");
                ItemMasterList = cache.GetData<List<CoreDomain.ItemMASDTO>>("ItemMAS");
                productTypeList = cache.GetData<List<CoreDomain.ProductTypeMASDTO>>("ProductTypeMAS");
                obj = new AppCache(redisCacheURL);
                // A cache miss falls back to the AppCache static list of the same kind; a cache
                // hit is used as is.
                SupplierMASList = SupplierMASList == null ? AppCache.SupplierMASList : SupplierMASList;
                ItemMasterList = ItemMasterList == null ? AppCache.ItemMASList : ItemMasterList;
                HSNList = HSNList == null ? AppCache.HSNMASList : HSNList;
                UnitMasterList = UnitMasterList == null ? AppCache.UnitMasterList : UnitMasterList;
                productTypeList = productTypeList == null ? AppCache.ProductTypeMASList : productTypeList;

                // The item and product-type joins are inner joins, so a detail line whose ItemId
                // has no item, or whose item's ItemTypeId has no product type, drops out of the
                // result. Supplier, HSN and unit are lookups instead: with no match they become an
                // empty string, and with two matches the names are comma-joined, for example
                // "A,B".
                result = from sm in objStockIn
                         join sl in objStockInDetails
                             on sm.Id equals sl.RefId
                         join il in ItemMasterList on sl.ItemId equals il.Id
                         join pl in productTypeList on il.ItemTypeId equals pl.Id
                         where sm.Id == id
                         select new
                         {
                             // Id is the detail's RefId, which the join makes equal to the master
                             // Id. InvoiceDate is formatted as yyyy-MM-dd, and requestedQty
                             // repeats the detail Qty.
                             Id = sl.RefId,
                             RefNo = sm.RefNo,
                             itemId = sl.ItemId,
                             itemName = il.Name,
                             itemCode = il.Code,
                             supplierId = sm.SupplierId,
                             RefId = sm.RefId,
                             Supplier = string.Join(",", SupplierMASList.Where(sn => sn.Id == sm.SupplierId).Select(sn => sn.Name)),
                             hsnId = sl.HSNId,
                             HSN = string.Join(",", HSNList.Where(hsn => hsn.Id == sl.HSNId).Select(hsn => hsn.HSNCode)),
                             docNo = sm.DocNo,
                             unit = string.Join(",", UnitMasterList.Where(um => um.Id == il.UnitId).Select(um => um.Name)),
                             rate = sl.Rate,
                             unitRate = sl.UnitRate,
                             totalValue = sl.TotalValue,
                             purchaseTax = sl.PurchaseTax,
                             purchaseTaxAmount = sl.PurchaseTaxAmount,
                             qty = sl.Qty,
                             saleTax = sl.SaleTax,
                             saleTaxAmount = sl.SaleTaxAmount,
                             unitMRP = sl.UnitMRP,
                             detailsId = sl.Id,
                             discountPer = sl.DiscountPer,
                             discountAmount = sl.DiscountAmount,
                             packsizeid = sl.PackSizeId,
                             docType = sm.DocType,
                             InvoiceNo = sm.InvoiceNo,
                             InvoiceDate = sm.InvoiceDate.ToString("yyyy-MM-dd"),
                             batchNo = sl.BatchNo,
                             SP = il.SalesPrice,
                             itemTypeId = il.ItemTypeId,
                             ItemType = pl.Name,
                             transportCharges = sl.TransportCharges,
                             serviceCharges = sl.ServiceCharges,
                             otherCharges = sl.OtherCharges,
                             tTransportCharges = sm.TotalTransportCharges,
                             tServiceCharges = sm.TotalServiceCharges,
                             tOtherCharges = sm.TotalOtherCharges,
                             amount = sm.Amount,
                             netAmount = sm.NetAmount,
                             headerDiscountAmount = sm.DiscountAmount,
                             taxAmount = sm.TaxAmount,
                             unitId = il.UnitId,
                             orderUnitId = il.OrderUnitId,
                             OrderUnit = string.Join(",", UnitMasterList.Where(um => um.Id == il.OrderUnitId).Select(um => um.Name)),
                             fromStore = sm.FromStore,
                             toStore = sm.ToStore,
                             requestedQty = sl.Qty

                         };
            }
            catch (Exception ex)
            {
                // Rewraps with the same message so callers see one exception type, keeping the
                // original as InnerException.
                throw new Exception(ex.Message, ex);
            }
            return result;
        }

        /// <summary>
        /// Returns the custom projection from the database manager without an audit scope or cache
        /// lookups.
        /// </summary>
        public List<CoreDomain.StockInMasterTMDTOCustom> GetByStockInIdCustom(int id)
        {
            List<CoreDomain.StockInMasterTMDTOCustom> ListobjStockInMasterTM = null;
            PlatformDataAccess.DataAccessMgr.StockInMasterTMDBMgr objStockInMasterTMDBMgr = null;

            string eventType = null;
            try
            {
                objStockInMasterTMDBMgr = new PlatformDataAccess.DataAccessMgr.StockInMasterTMDBMgr();
                ListobjStockInMasterTM = new List<CoreDomain.StockInMasterTMDTOCustom>();
                // The returned list replaces the empty list created just above.
                ListobjStockInMasterTM = objStockInMasterTMDBMgr.GetByStockInIdCustom(id);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return ListobjStockInMasterTM;
        }

        /// <summary>
        /// Lists masters matching a code, document type and store, filtered entirely by the
        /// database manager.
        /// </summary>
        public List<CoreDomain.StockInMasterTMDTO> ListByStockInCode(string Code, string DocType, int StoreId)
        {
            List<CoreDomain.StockInMasterTMDTO> StockInMasterTMList = null;
            PlatformDataAccess.DataAccessMgr.StockInMasterTMDBMgr objStockInMasterTMDBMgr = null;

            string eventType = null;
            try
            {
                // Audit.NET reads the target lambda when the scope opens and again when it is
                // disposed, so the audit records the list as null at the start and as filled at
                // the end.
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("StockInMasterTM: List", () => StockInMasterTMList, null))
                {
                    eventType = auditScope.EventType;


                    objStockInMasterTMDBMgr = new PlatformDataAccess.DataAccessMgr.StockInMasterTMDBMgr();
                    StockInMasterTMList = new List<CoreDomain.StockInMasterTMDTO>();
                    StockInMasterTMList = objStockInMasterTMDBMgr.ListByStockInCode(Code, DocType, StoreId);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockInMasterTMList;
        }

        /// <summary>
        /// Returns one summary row per active master of the given document types in the given
        /// store, with supplier and store names and its detail count. As in GetByStockInId, the
        /// query is deferred until the caller enumerates it.
        /// </summary>
        public IEnumerable<Object> GetListByDocType(string Doctype, int StoreId)
        {
            List<CoreDomain.StockInMasterTMDTO> StockInMasterTMList = null;
            PlatformDataAccess.DataAccessMgr.StockInMasterTMDBMgr objStockInMasterTMDBMgr = null;
            List<CoreDomain.SupplierMASDTO> SupplierMASList = null;
            IEnumerable<Object> result = null;
            PlatformDataAccess.DataAccessMgr.StockInDetailsTDDBMgr objStockInDetailsTDDBMgr = null;
            List<CoreDomain.StockInDetailsTDDTO> StockInDetailsTDList = null;
            List<CoreDomain.ItemMASDTO> ItemMasterList = null;
            List<CoreDomain.StoreMASDTO> StoreMASList = null;
            List<CoreDomain.HSNMASDTO> HSNList = null;

            string eventType = null;
            try
            {
                // The audit target is the Doctype filter string, not the result.
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("StockWOTransTM: List", () => Doctype, null))
                {
                    eventType = auditScope.EventType;
                    objStockInMasterTMDBMgr = new PlatformDataAccess.DataAccessMgr.StockInMasterTMDBMgr();
                    StockInMasterTMList = new List<CoreDomain.StockInMasterTMDTO>();
                    // All masters and all details are loaded, and every filter below is applied in
                    // memory.
                    StockInMasterTMList = objStockInMasterTMDBMgr.ListCustom();

                    objStockInDetailsTDDBMgr = new PlatformDataAccess.DataAccessMgr.StockInDetailsTDDBMgr();
                    StockInDetailsTDList = objStockInDetailsTDDBMgr.ListCustom();

                    // Uses the static cache set by the latest constructor or GetByStockInId call,
                    // not a new one.
                    StoreMASList = cache.GetData<List<CoreDomain.StoreMASDTO>>("Store");
                    SupplierMASList = cache.GetData<List<CoreDomain.SupplierMASDTO>>("SupplierMAS");
                    ItemMasterList = cache.GetData<List<CoreDomain.ItemMASDTO>>("ItemMAS");
                    HSNList = cache.GetData<List<CoreDomain.HSNMASDTO>>("HSNMAS");
                    obj = new AppCache(redisCacheURL);
                    StoreMASList = StoreMASList == null ? AppCache.StoreList : StoreMASList;
                    SupplierMASList = SupplierMASList == null ? AppCache.SupplierMASList : SupplierMASList;
                    ItemMasterList = ItemMasterList == null ? AppCache.ItemMASList : ItemMasterList;
                    HSNList = HSNList == null ? AppCache.HSNMASList : HSNList;


                    // Doctype.Contains is a substring test on the filter string, so Doctype "A,B"
                    // admits masters with DocType "A" or "B" (and any other substring, such as
                    // ","). The inner join to details leaves out masters with no detail lines.
                    result = (from stm in StockInMasterTMList
                              join std in StockInDetailsTDList on stm.Id equals std.RefId
                              where stm.IsActive == true && Doctype.Contains(stm.DocType) && stm.StoreId == StoreId
                              orderby stm.Id
                              select new
                              {
                                  // Each master yields one joined row per detail, and every
                                  // projected field is master-level, so Distinct's value equality
                                  // on the anonymous type collapses them. For example, a master
                                  // with 3 details gives 3 identical rows, which become 1 row with
                                  // SetsCount 3. fromStoreId and toStoreId are ids joined into
                                  // strings.
                                  Id = stm.Id,
                                  DocType = stm.DocType,
                                  DocNo = stm.DocNo,
                                  RefNo = stm.RefNo,
                                  RecivedDate = stm.DocDate,
                                  SupplierId = stm.SupplierId,
                                  Supplier = String.Join(",", SupplierMASList.Where(sm1 => sm1.Id == stm.SupplierId).Select(sm1 => String.Join(",", new string[] { sm1.Name })).ToArray()),
                                  SetsCount = (from d in StockInDetailsTDList
                                               where d.RefId == stm.Id
                                               select d.Id).Count(),
                                  Amount = stm.Amount,
                                  fromStore = String.Join(",", StoreMASList.Where(sto => sto.Id == stm.FromStore).Select(sto => sto.Name).ToArray()),
                                  toStore = String.Join(",", StoreMASList.Where(sto => sto.Id == stm.ToStore).Select(sto => sto.Name).ToArray()),
                                  fromStoreId = String.Join(",", StoreMASList.Where(sto => sto.Id == stm.FromStore).Select(sto => sto.Id)),
                                  toStoreId = String.Join(",", StoreMASList.Where(sto => sto.Id == stm.ToStore).Select(sto => sto.Id))
                              }).Distinct();

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }

        #endregion

        #region Create

        /// <summary>
        /// Validates, inserts the master, then records an approval entry for the new id, and
        /// returns that id.
        /// </summary>
        public int Create(CoreDomain.StockInMasterTMDTO objStockInMasterTM)
        {
            string eventType = null;
            PlatformDataAccess.DataAccessMgr.StockInMasterTMDBMgr objStockInMasterTMDBMgr = null;

            try
            {
                using (Audit.Core.AuditScope auditScope
                    = Audit.Core.AuditScope.Create("StockInMasterTM: Create", () => objStockInMasterTM, null))
                {
                    string errors = string.Empty;
                    // On failure, errors holds the rule messages and no database call is made.
                    if (CoreRules.StockInMasterTMRules.IsValid(objStockInMasterTM, out errors))
                    {
                        objStockInMasterTMDBMgr = new PlatformDataAccess.DataAccessMgr.StockInMasterTMDBMgr();
                        // The generated id is written back onto the DTO before ApprovalInsert
                        // needs it; the DTO returns to the caller carrying it.
                        objStockInMasterTM.Id = objStockInMasterTMDBMgr.Create(objStockInMasterTM);
                        // Runs after the insert, so if it throws, the master row is already
                        // created and the caller still gets an exception.
                        Utility.ApprovalInsert(objStockInMasterTM.Id, objStockInMasterTM.Amount, objStockInMasterTM.EntityOperationId, objStockInMasterTM.CreatedBy);
                    }
                    else
                        throw new Exception(errors);
                }
            }
            catch (Exception ex)
            {
                // Validation failures thrown above are caught here too and rewrapped with the same
                // message.
                throw new Exception(ex.Message, ex);
            }
            return objStockInMasterTM.Id;
        }

        #endregion

        #region Update

        /// <summary>
        /// Validates as Create does; invalid input throws instead of returning false, and the
        /// result otherwise comes from the database manager.
        /// </summary>
        public bool Update(CoreDomain.StockInMasterTMDTO objStockInMasterTM)
        {
            string eventType = null;
            bool IsUpdated = false;
            PlatformDataAccess.DataAccessMgr.StockInMasterTMDBMgr objStockInMasterTMDBMgr = null;

            try
            {
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("StockInMasterTM: Update", () => objStockInMasterTM, null))
                {
                    string errors = string.Empty;
                    if (CoreRules.StockInMasterTMRules.IsValid(objStockInMasterTM, out errors))
                    {
                        objStockInMasterTMDBMgr = new PlatformDataAccess.DataAccessMgr.StockInMasterTMDBMgr();
                        IsUpdated = objStockInMasterTMDBMgr.Update(objStockInMasterTM);
                    }
                    else
                        throw new Exception(errors);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return IsUpdated;
        }

        #endregion

        #region List

        /// <summary>
        /// Fetches one master by id inside an audit scope whose target is the id.
        /// </summary>
        public CoreDomain.StockInMasterTMDTO GetById(int id)
        {
            CoreDomain.StockInMasterTMDTO StockInMasterTM = null;
            PlatformDataAccess.DataAccessMgr.StockInMasterTMDBMgr objStockInMasterTMDBMgr = new PlatformDataAccess.DataAccessMgr.StockInMasterTMDBMgr();

            try
            {
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("StockInMasterTM: GetById", () => id, null))
                {
                    StockInMasterTM = objStockInMasterTMDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockInMasterTM;
        }

        /// <summary>
        /// Passes date range, doc type, paging, up to four column-name and value filter pairs, Flag
        /// and SearchOption straight to the database manager, which applies them.
        /// </summary>
        public List<CoreDomain.StockInMasterTMDTO> List(string startDate, string endDate, string DocType, int pageNum, int pageSize, string columnName, string columnValue, string columnName1, string columnValue1, string columnName2, string columnValue2, string columnName3, string columnValue3, int Flag, string SearchOption)
        {
            List<CoreDomain.StockInMasterTMDTO> StockInMasterTMList = null;
            PlatformDataAccess.DataAccessMgr.StockInMasterTMDBMgr objStockInMasterTMDBMgr = null;

            string eventType = null;
            try
            {
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("StockInMasterTM: List", () => StockInMasterTMList, null))
                {
                    eventType = auditScope.EventType;

                    objStockInMasterTMDBMgr = new PlatformDataAccess.DataAccessMgr.StockInMasterTMDBMgr();
                    StockInMasterTMList = new List<CoreDomain.StockInMasterTMDTO>();
                    StockInMasterTMList = objStockInMasterTMDBMgr.List(startDate, endDate, DocType, pageNum, pageSize, columnName, columnValue, columnName1, columnValue1, columnName2, columnValue2, columnName3, columnValue3, Flag, SearchOption);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockInMasterTMList;
        }

        /// <summary>
        /// Lists masters linked to the given id through the database manager.
        /// </summary>
        public List<CoreDomain.StockInMasterTMDTO> GetListByPIId(int Id)
        {
            List<CoreDomain.StockInMasterTMDTO> StockInMasterTMList = null;
            PlatformDataAccess.DataAccessMgr.StockInMasterTMDBMgr objStockInMasterTMDBMgr = null;

            string eventType = null;
            try
            {
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("StockInMasterTM: List", () => StockInMasterTMList, null))
                {
                    eventType = auditScope.EventType;

                    objStockInMasterTMDBMgr = new PlatformDataAccess.DataAccessMgr.StockInMasterTMDBMgr();
                    StockInMasterTMList = new List<CoreDomain.StockInMasterTMDTO>();
                    StockInMasterTMList = objStockInMasterTMDBMgr.GetListByPIId(Id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockInMasterTMList;
        }

        #endregion

        #region Delete

        /// <summary>
        /// Returns the database manager's result for deleting the master with this id.
        /// </summary>
        public bool Delete(int id)
        {
            PlatformDataAccess.DataAccessMgr.StockInMasterTMDBMgr objStockInMasterTMDBMgr = null;
            bool IsDeleted = false;
            try
            {

                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("StockInMasterTM: Delete", () => id, null))
                {
                    objStockInMasterTMDBMgr = new PlatformDataAccess.DataAccessMgr.StockInMasterTMDBMgr();
                    IsDeleted = objStockInMasterTMDBMgr.Delete(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return IsDeleted;
        }

        /// <summary>
        /// Sets the master's status to Status through the database manager and returns its success
        /// flag.
        /// </summary>
        public bool StockInStatusChanged(int Id, string Status)
        {
            PlatformDataAccess.DataAccessMgr.StockInMasterTMDBMgr objStockInMasterTMDBMgr = null;
            bool IsUpdated = false;
            try
            {

                // Audited under the same "Update" event label as Update, with the id as target.
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("StockInMasterTM: Update", () => Id, null))
                {
                    objStockInMasterTMDBMgr = new PlatformDataAccess.DataAccessMgr.StockInMasterTMDBMgr();
                    IsUpdated = objStockInMasterTMDBMgr.StockInStatusChanged(Id, Status);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return IsUpdated;
        }

        #endregion

        #region Approval
        /// <summary>
        /// Passes the approval decision for a master to the database manager, without an audit
        /// scope, and returns its result as a string.
        /// </summary>
        public string UpdateApprovalStatus(int EntityTransactionId, int IsApproved)
        {
            string result = null;
            PlatformDataAccess.DataAccessMgr.StockInMasterTMDBMgr objStockInMasterTMDBMgr = null;
            try
            {
                objStockInMasterTMDBMgr = new PlatformDataAccess.DataAccessMgr.StockInMasterTMDBMgr();
                // Convert.ToString turns the database manager's return value into the string this
                // method returns.
                result = Convert.ToString(objStockInMasterTMDBMgr.UpdateApprovalStatus(EntityTransactionId, IsApproved));
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }

        /// <summary>
        /// Same flow as UpdateApprovalStatus, but applies the approval decision to stock-in detail
        /// rows.
        /// </summary>
        public string UpdateStockInDetailApprovalStatus(int EntityTransactionId, int IsApproved)
        {
            string result = null;
            PlatformDataAccess.DataAccessMgr.StockInMasterTMDBMgr objStockInMasterTMDBMgr = null;
            try
            {
                objStockInMasterTMDBMgr = new PlatformDataAccess.DataAccessMgr.StockInMasterTMDBMgr();
                result = Convert.ToString(objStockInMasterTMDBMgr.UpdateStockInDetailApprovalStatus(EntityTransactionId, IsApproved));
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }
        #endregion
    }
}
