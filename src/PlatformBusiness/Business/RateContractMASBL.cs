/*
 * Serves rate contracts at the business layer, putting each data-manager call inside an Audit.NET
 * scope and rewrapping any exception as a plain Exception that keeps the original message. Create
 * and Update check RateContractMASRules first and throw the rule's message when it fails. The two
 * item lookups load every contract header and every contract-to-item mapping row from the
 * database. They take supplier, item, HSN, pack size and item-store master lists from the
 * Redis-backed cache, falling back to static AppCache lists when a key returns null. They then
 * join all of this in memory into flat anonymous rows. The cache client is a static field that the
 * constructor replaces, so every instance shares whichever client was built last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Audit.Core;
using CoreDomain;
using CoreRules;
using PlatformDataAccess.DataAccessMgr;

namespace PlatformBusiness.Business
{
    public class RateContractMASBL : IRateContractMASBL
    {
        /// <summary>
        /// Instance initializers run before the constructor body, so the connection string is set
        /// by the time the constructor hands it to CacheService.
        /// </summary>
        private string redisCacheURL = PlatformBaseLibrary.DataFactory.GetCacheConnectionstring();
        /// <summary>
        /// Static, so creating any instance replaces the client seen by all instances; the item
        /// lookups read through it without a null check, so an instance must exist first.
        /// </summary>
        public static GarvenorOnePlatform.CacheService cache;
        /// <summary>
        /// Reassigned with a new AppCache on every item-lookup call, just before that call reads
        /// the static AppCache fallback lists.
        /// </summary>
        public static AppCache obj;

        public RateContractMASBL()
        {
            cache = new GarvenorOnePlatform.CacheService(redisCacheURL);
        }

        #region additioanl methods


        /// <summary>
        /// Passes StoreId straight to the data manager's ListCustom; the audit target lambda reads
        /// the local list, so the scope logs the list value in effect when it starts and when it is
        /// disposed.
        /// </summary>
        public List<RateContractDTOCustom> ListCustom(int StoreId)
        {
            List<RateContractDTOCustom> RateContractMASList = null;
            RateContractMASDBMgr RateContractMASMgr = null;
            string eventType = null;
            try
            {
                using (var audit = AuditScope.Create("RateContractMAS: List", () => RateContractMASList, null))
                {
                    eventType = audit.EventType;
                    {
                        RateContractMASMgr = new RateContractMASDBMgr();
                        RateContractMASList = new List<RateContractDTOCustom>();
                        RateContractMASList = RateContractMASMgr.ListCustom(StoreId);
                    }
                }
            }
            catch (Exception ex)
            {
                // Rewrapping keeps the message text and puts the original exception in
                // InnerException, so callers always catch System.Exception rather than the
                // original type.
                throw new Exception(ex.Message, ex);
            }

            return RateContractMASList;
        }

        /// <summary>
        /// Loads every contract and every mapping row, filters to the one contract Id in memory,
        /// and returns an unmaterialized LINQ query over those lists.
        /// </summary>
        public IEnumerable<object> GetItemsByRateContractId(int Id)
        {
            List<RateContractDTO> RateContractMASList = null;
            RateContractMASDBMgr RateContractMASMgr = null;

            List<RateContractMappingMAPDTO> RateContractMappingMAPList = null;
            RateContractMappingMAPDBMgr RateContractMappingMAPMgr = null;

            List<SupplierMASDTO> SupplierMASList = null;
            List<ItemMASDTO> ItemMASList = null;
            List<ItemStoreMappingMAPDTO> ItemStoreMappingMAPList = null;
            List<PackSizeMASDTO> PackSizeList = null;
            List<HSNMASDTO> HSNList = new List<HSNMASDTO>();

            IEnumerable<object> RateContractList = null;

            string eventType = null;
            try
            {

                using (var audit = AuditScope.Create("RateContractMAS: List", () => RateContractMASList, null))
                {
                    eventType = audit.EventType;
                    {
                        RateContractMASMgr = new RateContractMASDBMgr();
                        RateContractMASList = new List<RateContractDTO>();
                        RateContractMASList = RateContractMASMgr.List();

                        RateContractMappingMAPMgr = new RateContractMappingMAPDBMgr();
                        RateContractMappingMAPList = new List<RateContractMappingMAPDTO>();
                        RateContractMappingMAPList = RateContractMappingMAPMgr.List();

                        // Cache keys are fixed strings; a key missing from the cache yields null,
                        // which the fallbacks below replace.
                        SupplierMASList = cache.GetData<List<SupplierMASDTO>>("SupplierMAS");
                        ItemMASList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                        HSNList = cache.GetData<List<HSNMASDTO>>("HSNMAS");
                        PackSizeList = cache.GetData<List<PackSizeMASDTO>>("PackSizeMAS");
                        ItemStoreMappingMAPList = cache.GetData<List<ItemStoreMappingMAPDTO>>("ItemStoreMapping");

                        obj = new AppCache(redisCacheURL);

                        // Each list falls back on its own, so one request can mix cached lists
                        // with AppCache static lists.
                        SupplierMASList = SupplierMASList == null ? AppCache.SupplierMASList : SupplierMASList;
                        ItemMASList = ItemMASList == null ? AppCache.ItemMASList : ItemMASList;
                        HSNList = HSNList == null ? AppCache.HSNMASList : HSNList;
                        PackSizeList = PackSizeList == null ? AppCache.PackSizeList : PackSizeList;
                        ItemStoreMappingMAPList = ItemStoreMappingMAPList == null ? AppCache.ItemStoreMappingList : ItemStoreMappingMAPList;

                        // These are inner joins, so a mapping row drops out when its contract,
                        // supplier or item master is not found. The query is deferred: it runs
                        // only when the caller enumerates the result, after the audit scope is
                        // disposed and outside this try/catch, so errors raised then are not
                        // rewrapped.
                        RateContractList =
                           (from rc in RateContractMASList
                            join rcm in RateContractMappingMAPList on rc.Id equals rcm.RefId
                            join sp in SupplierMASList on rc.SupplierId equals sp.Id
                            join im in ItemMASList on rcm.ItemId equals im.Id
                            where rc.Id == Id
                            select new
                            {
                                // Each row is one mapping line of the contract. RowCount counts
                                // item-master entries sharing the mapped ItemId, which is 1 when
                                // Ids are unique. The three string.Join fields flatten every match
                                // with commas. For example, an item with store mappings whose
                                // reorder levels are 10 and 25 gives "10,25". No matching pack
                                // size or HSN gives "".
                                RateContractId = rc.Id,
                                SupplierId = rc.SupplierId,
                                SupplierName = sp.Name,
                                FromDate = rcm.FromDate,
                                ToDate = rcm.ToDate,

                                Id = rcm.Id,
                                RowCount = ItemMASList.Where(im => im.Id == rcm.ItemId).Select(im => im.Id).Count(),
                                ItemId = rcm.ItemId,
                                ItemName = im.Name,
                                ItemCode = im.Code,
                                HSNId = im.HSNId,
                                PackSizeId = im.PackSizeId,
                                UnitRate = rcm.UnitRate,
                                Qty = rcm.Qty,
                                MRP = rcm.MRP,
                                Discount = rcm.Discount,
                                TaxId = rcm.TaxId,
                                IsValid = rcm.IsValid,
                                ItemReorderLevel = string.Join(",", ItemStoreMappingMAPList.Where(sto => sto.ItemId == rcm.ItemId).Select(sto => sto.ReOrderLevel)),
                                PackSizeName = string.Join(",", PackSizeList.Where(pac => pac.Id == im.PackSizeId).Select(pac => pac.Name)),
                                HSNCode = string.Join(",", HSNList.Where(hsn => hsn.Id == im.HSNId).Select(hsn => hsn.HSNCode))
                            }
                            );


                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return RateContractList;
        }


        /// <summary>
        /// Finds contracts for one supplier at one store, then returns the same flattened item rows
        /// as the by-Id lookup, minus IsValid, for all of those contracts at once.
        /// </summary>
        public IEnumerable<object> GetItemsBySupplierAndStoreId(int SuplierId, int StoreId)
        {
            List<RateContractDTO> RateContractMASList = null;
            RateContractMASDBMgr RateContractMASMgr = null;

            List<RateContractMappingMAPDTO> RateContractMappingMAPList = null;
            RateContractMappingMAPDBMgr RateContractMappingMAPMgr = null;

            List<SupplierMASDTO> SupplierMASList = null;
            List<ItemMASDTO> ItemMASList = null;
            List<ItemStoreMappingMAPDTO> ItemStoreMappingMAPList = null;
            List<PackSizeMASDTO> PackSizeList = null;
            List<HSNMASDTO> HSNList = new List<HSNMASDTO>();

            IEnumerable<object> RateContractList = null;

            string eventType = null;
            try
            {

                using (var audit = AuditScope.Create("RateContractMAS: List", () => RateContractMASList, null))
                {
                    eventType = audit.EventType;
                    {
                        RateContractMASMgr = new RateContractMASDBMgr();
                        RateContractMASList = new List<RateContractDTO>();
                        RateContractMASList = RateContractMASMgr.List();

                        RateContractMappingMAPMgr = new RateContractMappingMAPDBMgr();
                        RateContractMappingMAPList = new List<RateContractMappingMAPDTO>();
                        RateContractMappingMAPList = RateContractMappingMAPMgr.List();

                        SupplierMASList = cache.GetData<List<SupplierMASDTO>>("SupplierMAS");
                        ItemMASList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                        HSNList = cache.GetData<List<HSNMASDTO>>("HSNMAS");
                        PackSizeList = cache.GetData<List<PackSizeMASDTO>>("PackSizeMAS");
                        ItemStoreMappingMAPList = cache.GetData<List<ItemStoreMappingMAPDTO>>("ItemStoreMapping");

                        obj = new AppCache(redisCacheURL);

                        SupplierMASList = SupplierMASList == null ? AppCache.SupplierMASList : SupplierMASList;
                        ItemMASList = ItemMASList == null ? AppCache.ItemMASList : ItemMASList;
                        HSNList = HSNList == null ? AppCache.HSNMASList : HSNList;
                        PackSizeList = PackSizeList == null ? AppCache.PackSizeList : PackSizeList;
                        ItemStoreMappingMAPList = ItemStoreMappingMAPList == null ? AppCache.ItemStoreMappingList : ItemStoreMappingMAPList;

                        // Selects only contracts whose IsDeleted flag is true, besides matching
                        // supplier and store. For example, if contract 1 has supplier 5, store 2
                        // and IsDeleted true, and contract 2 has supplier 5 and store 3, then
                        // SuplierId 5 with StoreId 2 yields [1]. This sequence is also deferred,
                        // so it is re-scanned for each row tested by Contains below.
                        IEnumerable<int> RateContractId = (from rc in RateContractMASList
                                                           where rc.SupplierId == SuplierId && rc.StoreId == StoreId && rc.IsDeleted == true
                                                           select rc.Id);

                        // Same inner joins as the by-Id lookup, so ids with no mapping rows,
                        // supplier or item master add nothing to the result.
                        RateContractList =
                           (from rc in RateContractMASList
                            join rcm in RateContractMappingMAPList on rc.Id equals rcm.RefId
                            join sp in SupplierMASList on rc.SupplierId equals sp.Id
                            join im in ItemMASList on rcm.ItemId equals im.Id
                            where RateContractId.Contains(rc.Id)
                            select new
                            {
                                // Projection matches the by-Id lookup field for field, except that
                                // IsValid is not included here.
                                RateContractId = rc.Id,
                                SupplierId = rc.SupplierId,
                                SupplierName = sp.Name,
                                FromDate = rcm.FromDate,
                                ToDate = rcm.ToDate,

                                Id = rcm.Id,
                                RowCount = ItemMASList.Where(im => im.Id == rcm.ItemId).Select(im => im.Id).Count(),
                                ItemId = rcm.ItemId,
                                ItemName = im.Name,
                                ItemCode = im.Code,
                                HSNId = im.HSNId,
                                PackSizeId = im.PackSizeId,
                                UnitRate = rcm.UnitRate,
                                Qty = rcm.Qty,
                                MRP = rcm.MRP,
                                Discount = rcm.Discount,
                                TaxId = rcm.TaxId,
                                ItemReorderLevel = string.Join(",", ItemStoreMappingMAPList.Where(sto => sto.ItemId == rcm.ItemId).Select(sto => sto.ReOrderLevel)),
                                PackSizeName = string.Join(",", PackSizeList.Where(pac => pac.Id == im.PackSizeId).Select(pac => pac.Name)),
                                HSNCode = string.Join(",", HSNList.Where(hsn => hsn.Id == im.HSNId).Select(hsn => hsn.HSNCode))
                            }
                            );


                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return RateContractList;
        }

        #endregion additional methods

        #region restful methods

        /// <summary>
        /// Validates before touching the database; on failure it throws the rule's errorMsg, which
        /// the catch rewraps with the same message.
        /// </summary>
        public int Create(RateContractDTO objRateContractDTO)
        {
            string eventType = null;
            RateContractMASDBMgr RateContractMASMgr = null;
            try
            {
                using (var audit = AuditScope.Create("RateContractMAS: Create", () => objRateContractDTO, null))
                {
                    string errorMsg = string.Empty;
                    if (RateContractMASRules.IsValid(objRateContractDTO, out errorMsg))
                    {
                        RateContractMASMgr = new RateContractMASDBMgr();
                        // The manager's return value is written back into the caller's DTO, so the
                        // caller's object carries the new Id after a successful call.
                        objRateContractDTO.Id = RateContractMASMgr.Create(objRateContractDTO);
                    }
                    else
                        throw (new Exception(errorMsg));
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            // Reached only when creation succeeded, since every failure path throws.
            return objRateContractDTO.Id;
        }

        /// <summary>
        /// Runs the same rule check as Create; the boolean comes only from the data manager, and a
        /// failed check throws instead of returning false.
        /// </summary>
        public bool Update(RateContractDTO objRateContractDTO)
        {
            string eventType = null;
            bool operationResult = false;
            RateContractMASDBMgr RateContractMASMgr = null;
            try
            {
                using (var audit = AuditScope.Create("RateContractMAS: Update", () => objRateContractDTO, null))
                {
                    string errorMsg = string.Empty;
                    if (RateContractMASRules.IsValid(objRateContractDTO, out errorMsg))
                    {
                        RateContractMASMgr = new RateContractMASDBMgr();
                        operationResult = RateContractMASMgr.Update(objRateContractDTO);
                    }
                    else
                        throw (new Exception(errorMsg));
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return operationResult;
        }

        /// <summary>
        /// Returns every contract with no filtering; the item lookups make the same manager call to
        /// get their contract headers.
        /// </summary>
        public List<RateContractDTO> List()
        {
            List<RateContractDTO> RateContractMASList = null;
            RateContractMASDBMgr RateContractMASMgr = null;
            string eventType = null;
            try
            {
                using (var audit = AuditScope.Create("RateContractMAS: List", () => RateContractMASList, null))
                {
                    eventType = audit.EventType;
                    {
                        RateContractMASMgr = new RateContractMASDBMgr();
                        RateContractMASList = new List<RateContractDTO>();
                        RateContractMASList = RateContractMASMgr.List();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return RateContractMASList;
        }

        /// <summary>
        /// The manager is built before the try, so an exception from its constructor escapes
        /// without being rewrapped; the audit scope logs only the requested id.
        /// </summary>
        public RateContractDTO GetById(int id)
        {
            RateContractDTO RateContractDTO = null;
            RateContractMASDBMgr RateContractMASMgr = new RateContractMASDBMgr();
            try
            {
                using (var audit = AuditScope.Create("RateContractMAS: GetById", () => id, null))
                {
                    // Whatever GetByID returns for an unknown id is passed through unchanged.
                    RateContractDTO = RateContractMASMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return RateContractDTO;
        }

        /// <summary>
        /// No rule check runs before deleting; the result is whatever the data manager's Delete
        /// reports.
        /// </summary>
        public bool Delete(int id)
        {
            RateContractMASDBMgr RateContractMASMgr = null;
            bool operationResult = false;
            try
            {
                using (var audit = AuditScope.Create("RateContractMAS: Delete", () => id, null))
                {
                    RateContractMASMgr = new RateContractMASDBMgr();
                    operationResult = RateContractMASMgr.Delete(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return operationResult;
        }

        #endregion restful methods

    }
}
