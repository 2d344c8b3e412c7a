/*
 * Business logic for item master records. It checks incoming DTOs with ItemMASRules, sends storage
 * and queries to ItemMASDBMgr, and wraps most calls in an Audit.NET AuditScope. Reference lists
 * are read from Redis through the static CacheService under keys such as "ItemMAS" and "HSNMAS".
 * When a key returns null, the matching static list on AppCache is used instead. The *Custom write
 * paths add a case-insensitive name check against the cached item list before writing, then set
 * AppCache.ItemMASList (and usually ProductTypeMASList) to null and read it back. The HMS-facing
 * methods first map external hospital and branch values onto inventory organization and branch
 * ids. Each public method catches what its try block throws and rethrows a new Exception with the
 * same message and the original as inner exception.
 */
using CoreDomain;
using CoreRules;
using PlatformDataAccess.DataAccessMgr;
using System;
using System.Collections.Generic;
using Audit.Core;

using PlatformBaseLibrary;

using GarvenorOnePlatform;
using System.Linq;
using Newtonsoft.Json;
using System.Data;

namespace PlatformBusiness.Business
{
    /// <summary>
    /// Carries no per-call state besides the connection string field. The CacheService and AppCache
    /// handles are static, so every instance works with whichever objects were assigned last.
    /// </summary>
    public class ItemMASBL : IItemMASBL
    {
        //----------------------------RedisCache
        private string redisCacheURL = PlatformBaseLibrary.DataFactory.GetCacheConnectionstring();
        /// <summary>
        /// Shared Redis client for every GetData lookup in the class. Because it is static,
        /// constructing any ItemMASBL replaces it for all existing instances as well.
        /// </summary>
        public static CacheService cache;
        /// <summary>
        /// The field initializer for redisCacheURL runs before this body, so the new CacheService
        /// always receives the string returned by DataFactory.GetCacheConnectionstring.
        /// </summary>
        public ItemMASBL()
        {
            cache = new CacheService(redisCacheURL);
        }
        //----------------------------------

        public static AppCache obj;

        /// <summary>
        /// Returns one of two results. It gives the sentinel "Already" when a cached record with
        /// the same name, hospital and branch exists. Otherwise it gives the id returned by
        /// ItemMASDBMgr.Create, converted to a string; for example, a new row with id 42 yields
        /// "42". A validation failure throws instead of returning.
        /// </summary>
        public string CreateCustom(ItemMASDTO objItemMAS)
        {

            string generatedCodeValue = null;

            ItemMASDBMgr objItemMASDBMgr = null;
            List<ItemMASDTO> itemTypeMASList = null;
            List<ProductTypeMASDTO> productTypeMASList = null;

            string StrMaxID = null;

            try
            {

                // One audit scope spans validation, the duplicate check and the insert. The lambda
                // gives the scope the incoming DTO as its target.
                using (AuditScope auditLog = AuditScope.Create("ItemMAS: Create", () => objItemMAS))
                {

                    string msg = string.Empty;
                    // IsValid reports the failure text through msg. The else branch throws that
                    // text, and the outer catch wraps it once more with the same message.
                    if (ItemMASRules.IsValid(objItemMAS, out msg))
                    {
                        //ItemMASList
                        itemTypeMASList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                        // An AppCache is built from the same connection string before its static
                        // lists are touched. Every read or reset of an AppCache list in this class
                        // follows such a construction.
                        obj = new AppCache(redisCacheURL);
                        // A null from the "ItemMAS" key means Redis gave nothing, so the AppCache
                        // item list takes its place.
                        itemTypeMASList = itemTypeMASList == null ? AppCache.ItemMASList : itemTypeMASList;
                        //add a where clause for getting the both Name and Deleted

                        int duplicateRecordCount = itemTypeMASList.Where(
                            IM => IM.Name.ToLower() == objItemMAS.Name.ToLower() 
                            && IM.IsDeleted == true &&
                            IM.HospitalId == objItemMAS.HospitalId &&
                            IM.BranchId == objItemMAS.BranchId).Select(IM => IM.Name).Count();

                        // Names are compared after ToLower on both sides (current culture), so
                        // "Paracetamol" and "PARACETAMOL" clash. Only cached rows with IsDeleted
                        // true, the same HospitalId and the same BranchId are counted. A null Name
                        // on either side throws inside the lambda, and that exception is wrapped
                        // below.
                        if (duplicateRecordCount > 0)
                        {
                            // On a clash nothing is written to the database and no AppCache list
                            // is reset.
                            StrMaxID = "Already";
                        }
                        else
                        {
                            objItemMASDBMgr = new ItemMASDBMgr();
                            // ItemMASDBMgr.Create returns the new id, and Convert.ToString makes
                            // it the string this method returns.
                            StrMaxID = Convert.ToString(objItemMASDBMgr.Create(objItemMAS));

                            //-------------REDIS CACHE INSERT AND UPDATE -----------------------------

                            obj = new AppCache(redisCacheURL);
                            // After the insert, AppCache.ItemMASList is assigned null and then
                            // read back through AppCache's static accessors. Whatever those
                            // accessors do on set and get decides what later callers receive.
                            AppCache.ItemMASList = null;
                            itemTypeMASList = AppCache.ItemMASList;

                            //ItemTypeMASList
                            AppCache.ProductTypeMASList = null;
                            // The product-type list goes through the same null-then-read sequence
                            // right after the item list.
                            productTypeMASList = AppCache.ProductTypeMASList;
                        }

                    }
                    else
                    {
                        throw new Exception(msg);
                    }
                }
            }
            catch (Exception ex)
            {
                // Rewrapping keeps the message and nests the original exception. Callers therefore
                // always catch a plain Exception, whether the source was validation, Redis or the
                // database.
                throw new Exception(ex.Message, ex);
            }
            return StrMaxID;

        }

        //Create HMS Module 
        public List<ItemMASDTO> CreateHMSItemMAS(List<ItemMASDTO> objItemMAS)
        {

            string generatedCodeValue = null;

            ItemMASDBMgr objItemMASDBMgr = null;
            List<ItemMASDTO> itemTypeMASList = null;
            // CreateHMSItemMAS takes a batch of items from the HMS side and maps their hospital
            // and branch to inventory ids. For each item it either reuses a matching cached record
            // or inserts a new one. It writes Id and ItemTypeId back into the same DTOs and
            // returns the caller's own list, changed in place.
            CommonBL objCommonBL = new CommonBL();
            List<OrganizationMasterDTO> OrganizationList = new List<OrganizationMasterDTO>();
            List<BranchMasterDTO> BranchList = new List<BranchMasterDTO>();

            List<ProductTypeMASDTO> productTypeMASList = null;

            // These end up holding inventory ids (OrganizationMasterDTO.ID and
            // BranchMasterDTO.ID), not the HMS values the caller sent.
            int HospitalId = 0;
            int BranchId = 0;


            ItemMASDTO objMedicines = null;

            try
            {
                using (AuditScope auditLog = AuditScope.Create("ItemMAS: Create", () => objItemMAS))
                {
                    string msg = string.Empty;


                    // The Redis keys "InventoryOrganizationList" and "InventoryBranchList" are
                    // tried first. A null from either key falls back to the matching CommonBL
                    // list.
                    OrganizationList = cache.GetData<List<OrganizationMasterDTO>>("InventoryOrganizationList");
                    BranchList = cache.GetData<List<BranchMasterDTO>>("InventoryBranchList");
                    OrganizationList = OrganizationList == null ? objCommonBL.OrganizationList() : OrganizationList;
                    BranchList = BranchList == null ? objCommonBL.BranchList() : BranchList;

                    // Only the first element's HospitalId and BranchId drive the lookup, so the
                    // whole batch is mapped to one organization and branch. An empty input list
                    // throws at objItemMAS[0], and the catch below wraps that error.
                    OrganizationList = OrganizationList.Where(item => item.HospitalId == objItemMAS[0].HospitalId).ToList();
                    // A branch must match both the HMS branch id and the organization just found.
                    // If no organization matched, OrganizationList[0] throws here.
                    BranchList = BranchList.Where(item => item.HospitalBranchId == objItemMAS[0].BranchId && item.OrganizationId == OrganizationList[0].ID).ToList();

                    // Example: the first item carries HospitalId 5, and the organization with
                    // HospitalId 5 has ID 2. The branch with HospitalBranchId 1 under organization
                    // 2 has ID 9. Every item then gets HospitalId 2 and BranchId 9. If no branch
                    // matched, BranchList[0] throws.
                    HospitalId = OrganizationList[0].ID;
                    BranchId = BranchList[0].ID;


                    for (int i = 0; i < objItemMAS.Count; i++)
                    {
                        // Items are validated one at a time. A failure throws from inside the
                        // loop, after earlier items in the batch may already have gone to
                        // ItemMASDBMgr.CreateHMSItemMAS.
                        if (ItemMASRules.IsValid(objItemMAS[i], out msg))
                        {
                            // Check insert Item if present return Id else insert Item
                            objItemMAS[i].HospitalId = HospitalId;
                            // The ids are overwritten before the duplicate check, so the check
                            // compares cached records against the inventory ids, not the HMS ones.
                            objItemMAS[i].BranchId = BranchId;

                            
                            // The cached item list is fetched again on every pass of the loop
                            // rather than once before it.
                            itemTypeMASList = cache.GetData<List<ItemMASDTO>>("ItemMAS");

                            obj = new AppCache(redisCacheURL);
                            itemTypeMASList = itemTypeMASList == null ? AppCache.ItemMASList : itemTypeMASList;

                            //add a where clause for getting the both Name and Deleted
                            int duplicateRecordCount = itemTypeMASList.Where(
                                IM => IM.Name.ToLower() == objItemMAS[i].Name.ToLower() 
                                && IM.IsDeleted == true &&
                                IM.HospitalId == objItemMAS[i].HospitalId &&
                                IM.BranchId == objItemMAS[i].BranchId).Select(IM => IM.Name).Count();

                            // A match means the item already exists. The first matching cached row
                            // supplies Id and ItemTypeId, and nothing is inserted for this
                            // element.
                            if (duplicateRecordCount > 0)
                            {
                                // The filter repeats the counting predicate, so itemTypeMASList[0]
                                // is the first match in cached-list order. The count above being
                                // positive guarantees that element exists.
                                itemTypeMASList = itemTypeMASList.Where(
                                    IM => IM.Name.ToLower() == objItemMAS[i].Name.ToLower() 
                                    && IM.IsDeleted == true &&
                                    IM.HospitalId == objItemMAS[i].HospitalId &&
                                    IM.BranchId == objItemMAS[i].BranchId).ToList();

                                objItemMAS[i].Id = itemTypeMASList[0].Id;
                                objItemMAS[i].ItemTypeId = itemTypeMASList[0].ItemTypeId;

                            }
                            else
                            {
                                objItemMASDBMgr = new ItemMASDBMgr();
                                objMedicines = new ItemMASDTO();

                                // The DB manager returns a DTO whose Id and ItemTypeId are copied
                                // onto the input item. The empty ItemMASDTO made on the line
                                // before is simply replaced by this return value.
                                objMedicines = objItemMASDBMgr.CreateHMSItemMAS(objItemMAS[i]);
                                objItemMAS[i].Id = objMedicines.Id;
                                objItemMAS[i].ItemTypeId = objMedicines.ItemTypeId;



                                //------------------------Redis-----------------

                                obj = new AppCache(redisCacheURL);
                                // The same AppCache null-then-read sequence as in CreateCustom
                                // runs after each inserted item, not once per batch.
                                AppCache.ItemMASList = null;
                                itemTypeMASList = AppCache.ItemMASList;

                                //ItemTypeMASList
                                AppCache.ProductTypeMASList = null;
                                productTypeMASList = AppCache.ProductTypeMASList;
                            }


                        }
                        else
                        {
                            throw new Exception(msg);
                        }


                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            // This is the list that was passed in, with HospitalId, BranchId, Id and ItemTypeId
            // now set on every element.
            return objItemMAS;

        }

        /// <summary>
        /// Returns "Already" when another cached record shares the name. Otherwise it returns
        /// "True" or "False", which is Convert.ToString of the bool from ItemMASDBMgr.Update.
        /// </summary>
        public string UpdateCustom(ItemMASDTO objItemMAS)
        {
            string status = null;
            bool returnValue = false;
            ItemMASDBMgr objItemMASDBMgr = null;
            List<ItemMASDTO> itemTypeMASList = null;
            List<ProductTypeMASDTO> productTypeMASList = null;

            try
            {
                using (AuditScope auditLog = AuditScope.Create("ItemMAS: Update", () => objItemMAS))
                {

                    string msg = string.Empty;
                    if (ItemMASRules.IsValid(objItemMAS, out msg))
                    {
                        //ItemMASList
                        itemTypeMASList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                        obj = new AppCache(redisCacheURL);
                        itemTypeMASList = itemTypeMASList == null ? AppCache.ItemMASList : itemTypeMASList;
                        //add a where clause for getting the both Name and Deleted

                        int duplicateRecordCount = itemTypeMASList.Where(
                            IM => IM.Name.ToLower() == objItemMAS.Name.ToLower() 
                            && IM.Id != objItemMAS.Id 
                            && IM.IsDeleted == true &&
                            IM.HospitalId == objItemMAS.HospitalId &&
                            IM.BranchId == objItemMAS.BranchId).Select(IM => IM.Name).Count();

                        // The IM.Id != objItemMAS.Id term leaves the edited record out of the
                        // count. Saving an item under its current name, or a case change of it, is
                        // therefore not a clash. Apart from that, the rule matches CreateCustom's.
                        if (duplicateRecordCount > 0)
                        {
                            status = "Already";
                        }
                        else
                        {
                            objItemMASDBMgr = new ItemMASDBMgr();
                            returnValue = objItemMASDBMgr.Update(objItemMAS);

                            status = Convert.ToString(returnValue);

                            //-------------REDIS CACHE INSERT AND UPDATE ----------------------------- 

                            obj = new AppCache(redisCacheURL);
                            // After an update, both the item list and the product-type list get
                            // the same null-then-read sequence used after inserts.
                            AppCache.ItemMASList = null;
                            itemTypeMASList = AppCache.ItemMASList;

                            //ItemTypeMASList
                            AppCache.ProductTypeMASList = null;
                            productTypeMASList = AppCache.ProductTypeMASList;
                        }
                    }
                    else
                    {
                        throw new Exception(msg);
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
        /// Builds one flat row per cached item by left-joining the item list to seven reference
        /// lists, each read from Redis or AppCache. It then adds a comma-separated tax percentage
        /// string and a supplier-category count to each row.
        /// </summary>
        public IEnumerable<object> ListCustom()
        {
            // Incremented inside the projection as Seq = count++. The lambda captures the
            // variable, so its value outlives this method call.
            int count;
            List<ItemMASDTO> itemMASList = null;
            List<HSNMASDTO> hsnMasList = null;
            List<ManufactureMASDTO> manufactureMasList = null;
            List<UnitMASDTO> unitMasList = null;
            List<ProductTypeMASDTO> productTypeMasList = null;
            List<GroupMASDTO> groupMasList = null;
            List<SubGroupMASDTO> subGroupMasList = null;
            List<ItemGenericMASDTO> ItemGenericMasList = null;
            List<HSNTaxLinkMASDTO> HSNTaxLinkMASList = null;
            List<TaxMASDTO> TaxList = null;

            //---Supplier Category
            List<SupplierCategoryMappingDTO> SupplierCategoryMappingList = null;
            SupplierCategoryMappingDBMgr supplierCategoryMappingDBMgr = null;
            // Supplier-category mappings are loaded from the database on every call, not from the
            // cache. These lines sit before the try, so a failure here is not rewrapped.
            supplierCategoryMappingDBMgr = new SupplierCategoryMappingDBMgr();
            SupplierCategoryMappingList = new List<SupplierCategoryMappingDTO>();
            SupplierCategoryMappingList = supplierCategoryMappingDBMgr.List();


            // Holds the projected anonymous rows. Only items with IsDeleted true pass the Where
            // that precedes the projection. SupplierCategoryListCount counts mappings whose
            // ItemCategoryId equals the item's ItemTypeId.
            IEnumerable<object> objPMList = null;
            ItemMASDBMgr objItemMASDBMgr = null;

            string JsonOutPut = null;

            try
            {

                //--------------------Cache-------------------------------
                itemMASList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                // Each list has its own Redis key. Any key that returns null is filled separately
                // from AppCache below, so one call can mix Redis data and AppCache data.
                hsnMasList = cache.GetData<List<HSNMASDTO>>("HSNMAS");
                manufactureMasList = cache.GetData<List<ManufactureMASDTO>>("Manufactures");
                unitMasList = cache.GetData<List<UnitMASDTO>>("UnitMaster");
                productTypeMasList = cache.GetData<List<ProductTypeMASDTO>>("ProductTypeMAS");
                groupMasList = cache.GetData<List<GroupMASDTO>>("GroupMAS");
                subGroupMasList = cache.GetData<List<SubGroupMASDTO>>("SubGroupMAS");
                ItemGenericMasList = cache.GetData<List<ItemGenericMASDTO>>("ItemGenericMAS");

                HSNTaxLinkMASList = cache.GetData<List<HSNTaxLinkMASDTO>>("HSNTaxLinkMAS");
                TaxList = cache.GetData<List<TaxMASDTO>>("TaxMAS");

                //---------------------------------------------------------------------------------

                obj = new AppCache(redisCacheURL);

                // Each null list is replaced one by one with its AppCache counterpart. The join
                // keys below then see a list from whichever source supplied it.
                itemMASList = itemMASList == null ? AppCache.ItemMASList : itemMASList;
                hsnMasList = hsnMasList == null ? AppCache.HSNMASList : hsnMasList;
                manufactureMasList = manufactureMasList == null ? AppCache.ManufactureList : manufactureMasList;
                unitMasList = unitMasList == null ? AppCache.UnitMasterList : unitMasList;
                productTypeMasList = productTypeMasList == null ? AppCache.ProductTypeMASList : productTypeMasList;
                groupMasList = groupMasList == null ? AppCache.GroupMASList : groupMasList;
                subGroupMasList = subGroupMasList == null ? AppCache.SubGroupMASList : subGroupMasList;
                // The item is joined below on HSNId, ManufatureId, UnitId, ItemTypeId,
                // ItemGroupId, SubGroupId and GenericId, in that order, each against the Id of the
                // corresponding list.
                ItemGenericMasList = ItemGenericMasList == null ? AppCache.ItemGenericList : ItemGenericMasList;


                // The TaxPercentage subquery uses only these two lists. It joins links to taxes on
                // TaxId and keeps links whose HSNId equals the item's HSN id (0 when no HSN
                // matched) and whose tax has TaxType 1. The matching percentages are joined with
                // commas: two at 5 and 12 give "5,12", and none give "". A link without a tax row
                // adds nothing.
                HSNTaxLinkMASList = HSNTaxLinkMASList == null ? AppCache.HSNTaxLinkMASList : HSNTaxLinkMASList;
                TaxList = TaxList == null ? AppCache.TaxMASList : TaxList;
                //---------------------------------------------------------------------------------------

                count = 1;

                // Each GroupJoin followed by SelectMany over DefaultIfEmpty acts as a left join:
                // an unmatched item keeps its row with null in that slot, which the projection
                // turns into 0 or "". Each pair also wraps the row in two more levels of c. The
                // item therefore sits 13 .c steps below the final row, and the value from the k-th
                // pair sits 2×(7−k) steps below: hm at 12, gm at 4, sgm at 2, igm at 0.
                objPMList = itemMASList.GroupJoin(
                            hsnMasList,
                            im => im.HSNId,
                            hm => hm.Id,
                            (im, hmJoin) => new { im, hmJoin }
                            ).SelectMany(
                            c => c.hmJoin.DefaultIfEmpty(),
                            (c, hm) => new { c, hm })
                             .GroupJoin(
                            manufactureMasList,
                            ih => ih.c.im.ManufatureId,
                            mm => mm.Id,
                            (c, mmJoin) => new { c, mmJoin }
                            ).SelectMany(
                            c => c.mmJoin.DefaultIfEmpty(),
                            (c, mm) => new { c, mm })
                            .GroupJoin(
                            unitMasList,
                            ihm => ihm.c.c.c.im.UnitId,
                            um => um.Id,
                            (c, umJoin) => new { c, umJoin }
                            ).SelectMany(
                            c => c.umJoin.DefaultIfEmpty(),
                            (c, um) => new { c, um })
                            .GroupJoin(
                            productTypeMasList,
                            ihmm => ihmm.c.c.c.c.c.im.ItemTypeId,
                            pm => pm.Id,
                            (c, pmJoin) => new { c, pmJoin }
                            ).SelectMany(
                            c => c.pmJoin.DefaultIfEmpty(),
                            (c, pm) => new { c, pm })
                             .GroupJoin(
                            groupMasList,
                            ihmmp => ihmmp.c.c.c.c.c.c.c.im.ItemGroupId,
                            gm => gm.Id,
                            (c, gmJoin) => new { c, gmJoin }
                            ).SelectMany(
                            c => c.gmJoin.DefaultIfEmpty(),
                            (c, gm) => new { c, gm })
                             .GroupJoin(
                            subGroupMasList,
                            ihmmpg => ihmmpg.c.c.c.c.c.c.c.c.c.im.SubGroupId,
                            sgm => sgm.Id,
                            (c, sgmJoin) => new { c, sgmJoin }
                            ).SelectMany(
                            c => c.sgmJoin.DefaultIfEmpty(),
                            (c, sgm) => new { c, sgm })
                             .GroupJoin(
                            ItemGenericMasList,
                            ihmmpgs => ihmmpgs.c.c.c.c.c.c.c.c.c.c.c.im.GenericId,
                            igm => igm.Id,
                            (c, igmJoin) => new { c, igmJoin }
                            ).SelectMany(
                            c => c.igmJoin.DefaultIfEmpty(),
                            (c, igm) => new { c, igm }
                            ).Where(c => c.c.c.c.c.c.c.c.c.c.c.c.c.c.im.IsDeleted == true)
                            .Select(c =>
                            new
                            {
                                Seq = count++,
                                ItemId = c.c.c.c.c.c.c.c.c.c.c.c.c.c.im.Id,
                                ItemCode = c.c.c.c.c.c.c.c.c.c.c.c.c.c.im.Code,
                                Name = c.c.c.c.c.c.c.c.c.c.c.c.c.c.im.Name,
                                HSNId = c.c.c.c.c.c.c.c.c.c.c.c.c.hm == null ? 0 : c.c.c.c.c.c.c.c.c.c.c.c.c.hm.Id,
                                HSNCode = c.c.c.c.c.c.c.c.c.c.c.c.c.hm == null ? "" : c.c.c.c.c.c.c.c.c.c.c.c.c.hm.HSNName,
                                MnId = c.c.c.c.c.c.c.c.c.c.c.mm == null ? 0 : c.c.c.c.c.c.c.c.c.c.c.mm.Id,
                                MnName = c.c.c.c.c.c.c.c.c.c.c.mm == null ? "" : c.c.c.c.c.c.c.c.c.c.c.mm.Name,
                                UMId = c.c.c.c.c.c.c.c.c.um == null ? 0 : c.c.c.c.c.c.c.c.c.um.Id,
                                UMName = c.c.c.c.c.c.c.c.c.um == null ? "" : c.c.c.c.c.c.c.c.c.um.Name,
                                PMId = c.c.c.c.c.c.c.pm == null ? 0 : c.c.c.c.c.c.c.pm.Id,
                                PMName = c.c.c.c.c.c.c.pm == null ? "" : c.c.c.c.c.c.c.pm.Name,
                                GMId = c.c.c.c.c.gm == null ? 0 : c.c.c.c.c.gm.Id,
                                GMName = c.c.c.c.c.gm == null ? "" : c.c.c.c.c.gm.Name,
                                SGMId = c.c.c.sgm == null ? 0 : c.c.c.sgm.Id,
                                SGMName = c.c.c.sgm == null ? "" : c.c.c.sgm.Name,
                                MRP = c.c.c.c.c.c.c.c.c.c.c.c.c.c.im.MRP,
                                GenId = c.igm == null ? 0 : c.igm.Id,
                                GenName = c.igm == null ? "" : c.igm.GenericName,
                                TaxPercentage = string.Join(",", (from htl in HSNTaxLinkMASList
                                                                  join tl in TaxList
                                                                  on htl.TaxId
                                                                  equals tl.Id
                                                                  into ht
                                                                  from g in ht
                                                                  where htl.HSNId == (c.c.c.c.c.c.c.c.c.c.c.c.c.hm == null ? 0 : c.c.c.c.c.c.c.c.c.c.c.c.c.hm.Id)
                                                                  && g.TaxType == 1
                                                                  select g.TaxPercentage).ToArray()),
                                SupplierCategoryListCount = SupplierCategoryMappingList.Where(sc => sc.ItemCategoryId == c.c.c.c.c.c.c.c.c.c.c.c.c.c.im.ItemTypeId).Select(sc => sc.Id).Count(),
                                IsActive = c.c.c.c.c.c.c.c.c.c.c.c.c.c.im.IsActive,
                                AvgLandingCost = c.c.c.c.c.c.c.c.c.c.c.c.c.c.im.AvgLandingCost,
                                HospitalId = c.c.c.c.c.c.c.c.c.c.c.c.c.c.im.HospitalId,
                                BranchId = c.c.c.c.c.c.c.c.c.c.c.c.c.c.im.BranchId,

                            });

                // The query is returned unexecuted. It runs when the caller enumerates it, so Seq
                // numbering, the tax subquery and any exception from the joins all happen then,
                // outside this try block. Seq starts at 1 on the first enumeration and continues
                // from the captured count on any later one.
                return objPMList;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

        }

        /// <summary>
        /// Passes the store id text unchanged to the DB manager. The audit event is labelled
        /// "ItemMAS: GetById" and targets the store id.
        /// </summary>
        public List<ItemMASDTO> ListCustomByStoreId(string StoreId)
        {

            List<ItemMASDTO> itemMASList = null;
            ItemMASDBMgr objItemMASDBMgr = new ItemMASDBMgr();
            try
            {


                using (AuditScope auditLog = AuditScope.Create("ItemMAS: GetById", () => StoreId))
                {

                    itemMASList = objItemMASDBMgr.ListCustomByStoreId(StoreId);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return itemMASList;
        }


        /// <summary>
        /// Pairs the item code with the HSN code for one item id, using the cached lists. Join is
        /// an inner join, so an unknown id or an item whose HSNId has no HSN record gives an empty
        /// sequence. Here HSNCode comes from HSNMASDTO.HSNCode, whereas ListCustom fills its
        /// HSNCode from HSNName.
        /// </summary>
        public IEnumerable<object> GetByIdCustom(int id)
        {
            List<ItemMASDTO> itemMASList = null;

            List<HSNMASDTO> hsnMasList = null;

            IEnumerable<object> itemmaster = null;

            ItemMASDTO itemMas = null;

            ItemMASDBMgr objItemMASDBMgr = new ItemMASDBMgr();

            try
            {
                //---------------------------------CACHE-----------------------------------------
                itemMASList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                hsnMasList = cache.GetData<List<HSNMASDTO>>("HSNMAS");


                obj = new AppCache(redisCacheURL);
                // The same per-list fallback as in ListCustom: Redis first, then AppCache for
                // whichever list came back null.
                itemMASList = itemMASList == null ? AppCache.ItemMASList : itemMASList;
                hsnMasList = hsnMasList == null ? AppCache.HSNMASList : hsnMasList;
                //---------------------------------------------------------------------------------------

                itemmaster = itemMASList
                .Join(
                hsnMasList,
                item => item.HSNId,
                hsn => hsn.Id,
                (item, hsn) => new { item, hsn }
                ).Where(c => c.item.Id == id)
                .Select(c => new
                {
                    ItemCode = c.item.Code,
                    HSNCode = c.hsn.HSNCode,
                });





            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            // The Join and the id filter run only when the caller enumerates this sequence, so
            // their exceptions surface outside the try. Filtering happens after the join, so every
            // item is joined before the id is compared.
            return itemmaster;
        }

        /// <summary>
        /// Deletes through ItemMASDBMgr.Delete and returns its result. It then runs the
        /// null-then-read sequence on AppCache.ItemMASList only; unlike the create and update
        /// paths, it leaves the product-type list alone.
        /// </summary>
        public bool DeleteCustom(int id)
        {
            ItemMASDBMgr objItemMASDBMgr = null;

            List<ItemMASDTO> itemMASList = null;

            bool returnValue = false;

            try
            {
                using (AuditScope auditLog = AuditScope.Create("ItemMAS: Delete", () => id))
                {

                    objItemMASDBMgr = new ItemMASDBMgr();
                    returnValue = objItemMASDBMgr.Delete(id);

                    //---------------------------------CACHE-----------------------------------------
                    obj = new AppCache(redisCacheURL);
                    AppCache.ItemMASList = null;
                    itemMASList = AppCache.ItemMASList;

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return returnValue;
        }

        /// <summary>
        /// Passes the status flag for an id to ItemMASDBMgr.Active and returns that result. It
        /// resets the item list the same way as DeleteCustom. The audit event type is "ItemMAS:
        /// Delete", with the id as target.
        /// </summary>
        public bool Active(int id, bool Status)
        {
            ItemMASDBMgr objItemMASDBMgr = null;

            List<ItemMASDTO> itemMASList = null;

            bool returnValue = false;

            try
            {
                using (AuditScope auditLog = AuditScope.Create("ItemMAS: Delete", () => id))
                {

                    objItemMASDBMgr = new ItemMASDBMgr();
                    returnValue = objItemMASDBMgr.Active(id, Status);

                    //---------------------------------CACHE-----------------------------------------
                    obj = new AppCache(redisCacheURL);
                    AppCache.ItemMASList = null;
                    itemMASList = AppCache.ItemMASList;

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return returnValue;
        }

        /// <summary>
        /// Forwards all five filters unchanged to the DB manager, so matching on ItemName, Type and
        /// SupplierId happens there. Only FromStoreId is handed to the audit scope.
        /// </summary>
        public List<ItemMASDTO> GetItemByStoreId(int FromStoreId, int ToStoreId, string ItemName, int Type, int SupplierId)
        {

            List<ItemMASDTO> itemMASList = null;
            ItemMASDBMgr objItemMASDBMgr = new ItemMASDBMgr();
            try
            {
                using (AuditScope auditLog = AuditScope.Create("ItemMAS: GetById", () => FromStoreId))
                {
                    
                    itemMASList = objItemMASDBMgr.GetItemByStoreId(FromStoreId, ToStoreId, ItemName, Type , SupplierId);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return itemMASList;
        }


        /// <summary>
        /// A thin pass-through to ItemMASDBMgr.ListItemByStoreId with the store id as audit target.
        /// There is no cache lookup on this path.
        /// </summary>
        public List<ItemMASDTO> ListItemByStoreId(int StoreId)
        {

            List<ItemMASDTO> itemMASList = null;
            ItemMASDBMgr objItemMASDBMgr = new ItemMASDBMgr();
            try
            {
                using (AuditScope auditLog = AuditScope.Create("ItemMAS: GetById", () => StoreId))
                {

                    itemMASList = objItemMASDBMgr.ListItemByStoreId(StoreId);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return itemMASList;
        }


        /// <summary>
        /// Forwards the six numeric filters unchanged to the DB manager. The audit scope targets
        /// ItemId only.
        /// </summary>
        public List<ItemMASDTO> GetByItemId(int ItemId, int StoreId, int BarCodeNo, int BrandId, int ModelNumberId, int SizeId)
        {

            List<ItemMASDTO> itemMASList = null;
            ItemMASDBMgr objItemMASDBMgr = new ItemMASDBMgr();
            try
            {
                using (AuditScope auditLog = AuditScope.Create("ItemMAS: GetByItemId", () => ItemId))
                {
                    
                    itemMASList = objItemMASDBMgr.GetByItemId(ItemId, StoreId, BarCodeNo,  BrandId,  ModelNumberId,  SizeId);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return itemMASList;
        }


        /// <summary>
        /// ItemId and BarCodeNo travel as strings and reach the DB manager unparsed, together with
        /// the numeric StoreId.
        /// </summary>
        public List<ItemMASDTO> GetItemStockDetails(string ItemId, string BarCodeNo , int  StoreId)
        {

            List<ItemMASDTO> itemMASList = null;
            ItemMASDBMgr objItemMASDBMgr = new ItemMASDBMgr();
            try
            {
                using (AuditScope auditLog = AuditScope.Create("ItemMAS: GetItemStockDetails", () => ItemId))
                {

                    itemMASList = objItemMASDBMgr.GetItemStockDetails(ItemId, BarCodeNo , StoreId);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return itemMASList;
        }


        /// <summary>
        /// Validates each requested item in order. For each valid item it gathers the rows the DB
        /// manager returns for Id, Quantity, StoreId, Brand, ModelNumber and Size into one list,
        /// keeping input order. The first invalid item aborts the call with its validation message.
        /// An empty input returns an empty list, typed as object.
        /// </summary>
        public object GetBarCodeNoByItemId(List<ItemMASDTO> objItemMAS)
        {
            string generatedCodeValue = null;

            ItemMASDBMgr objItemMASDBMgr = null;
            List<ItemMASDTO> itemMASList = null;
            List<object> itemMASBarCodeNoList = new List<object>();
            try
            {
                using (AuditScope auditLog = AuditScope.Create("ItemMAS: Create", () => objItemMAS))
                {

                    string msg = string.Empty;
                    for (int i = 0; i < objItemMAS.Count; i++)
                    {
                     
                        if (ItemMASRules.IsValid(objItemMAS[i], out msg))
                        {
                            objItemMASDBMgr = new ItemMASDBMgr();
                           
                            List<ItemMASDTO> itemMAS = objItemMASDBMgr.GetBarCodeNoByItemId(objItemMAS[i].Id, objItemMAS[i].Quantity, objItemMAS[i].StoreId , objItemMAS[i].Brand ,  objItemMAS[i].ModelNumber ,  objItemMAS[i].Size);
                            // AddRange accepts a List<ItemMASDTO> into a List<object> because
                            // IEnumerable<T> is covariant for reference types.
                            itemMASBarCodeNoList.AddRange(itemMAS);



                        }
                        else
                        {
                            throw new Exception(msg);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return itemMASBarCodeNoList;

        }

        /// <summary>
        /// Returns, typed as object, a List&lt;object&gt; of the rows
        /// ItemMASDBMgr.CheckItemAvailability gives for the item and the two date strings. The
        /// dates are passed on without parsing, and no ItemMASRules check runs on this path.
        /// </summary>
        public object CheckItemAvailability(int ItemId, string FromDate,  string ToDate)
        {
            string generatedCodeValue = null;

            ItemMASDBMgr objItemMASDBMgr = null;
            List<ItemMASDTO> itemMASList = null;
            List<object> itemMASBarCodeNoList = new List<object>();
            try
            {
                using (AuditScope auditLog = AuditScope.Create("ItemMAS: Create", () => ItemId))
                {

                    string msg = string.Empty;
                    
                    {
                            objItemMASDBMgr = new ItemMASDBMgr();

                        List<ItemMASDTO> itemMAS = objItemMASDBMgr.CheckItemAvailability(ItemId, FromDate, ToDate);
                        itemMASBarCodeNoList.AddRange(itemMAS);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return itemMASBarCodeNoList;
        }

        /// <summary>
        /// Hospitalid arrives as a hospital code and Branchid as an HMS branch number in text. Both
        /// are mapped to inventory ids before ItemMASDBMgr searches by ItemName and StoreId.
        /// </summary>
        public List<MedicineDTO> GetItemByMedicineName(string ItemName, string Hospitalid, string Branchid, int StoreId)
        {
            List<MedicineDTO> itemList = null;
            ItemMASDBMgr objItemMASDBMgr = new ItemMASDBMgr();

            CommonBL commonBL = new CommonBL();
            List<ItemMASDTO> itemMASList = null;
            List<OrganizationMasterDTO> OrganizationList = new List<OrganizationMasterDTO>();
            List<BranchMasterDTO> BranchList = new List<BranchMasterDTO>();

            int BranchId = 0;
            try
            {
                using (AuditScope auditLog = AuditScope.Create("ItemMAS: GetById", () => ItemName))
                {

                    OrganizationList = cache.GetData<List<OrganizationMasterDTO>>("InventoryOrganizationList");
                    BranchList = cache.GetData<List<BranchMasterDTO>>("InventoryBranchList");
                    OrganizationList = OrganizationList == null ? commonBL.OrganizationList() : OrganizationList;
                    BranchList = BranchList == null ? commonBL.BranchList() : BranchList;

                    // HospitalCode is matched with ==, so the comparison is exact and
                    // case-sensitive. With no match, OrganizationList[0] throws. Hospitalid is
                    // then reused to hold the organization ID as a string.
                    OrganizationList = OrganizationList.Where(item => item.HospitalCode == Hospitalid).ToList();
                    Hospitalid = OrganizationList[0].ID.ToString();

                    
                    // Convert.ToInt32 throws FormatException on non-numeric text and returns 0 for
                    // null. Example: code "H1" maps to organization ID 3, and Branchid "2" then
                    // selects the branch with HospitalBranchId 2 and OrganizationId 3.
                    int branchId = Convert.ToInt32(Branchid);
                    BranchList = BranchList.Where(item => item.HospitalBranchId == branchId && item.OrganizationId == Convert.ToInt32(Hospitalid)).ToList();
               
                    BranchId = BranchList[0].ID;

                    // The DB manager receives the organization ID string and the inventory branch
                    // ID, not the values the caller sent.
                    itemList =objItemMASDBMgr.GetItemByMedicineName(ItemName, Hospitalid, BranchId, StoreId);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return itemList;
        }


        /// <summary>
        /// Applies the same hospital-code mapping as GetItemByMedicineName but without a branch
        /// step. ItemName and the organization ID string go to ItemMASDBMgr.GetProductType.
        /// </summary>
        public List<MedicineProductTypeDTO> GetProductType(string ItemName,  string Hospitalid)
        {
            List<MedicineProductTypeDTO> itemList = null;
            ItemMASDBMgr objItemMASDBMgr = new ItemMASDBMgr();

            CommonBL commonBL = new CommonBL();
            List<ItemMASDTO> itemMASList = null;
            List<OrganizationMasterDTO> OrganizationList = new List<OrganizationMasterDTO>();
            try
            {
                using (AuditScope auditLog = AuditScope.Create("ItemMAS: GetById", () => ItemName))
                {

                    OrganizationList = cache.GetData<List<OrganizationMasterDTO>>("InventoryOrganizationList");
                    OrganizationList = OrganizationList == null ? commonBL.OrganizationList() : OrganizationList;

                    OrganizationList = OrganizationList.Where(item => item.HospitalCode == Hospitalid).ToList();
                    Hospitalid = OrganizationList[0].ID.ToString();

                  
                    itemList = objItemMASDBMgr.GetProductType(ItemName, Hospitalid);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return itemList;
        }


        /// <summary>
        /// Filters the cached item list by a comma-separated id string without calling the
        /// database. There is no audit scope on this path.
        /// </summary>
        public List<ItemMASDTO> ListItemByMultipleItemIds(string ItemIds)
        {

            List<ItemMASDTO> itemMASList = null;
            ItemMASDTO objItemMASDTO = null;
            try
            {

                itemMASList = cache.GetData<List<ItemMASDTO>>("ItemMAS");

                obj = new AppCache(redisCacheURL);
                itemMASList = itemMASList == null ? AppCache.ItemMASList : itemMASList;

                // "3,7" becomes [3, 7]. int.Parse tolerates spaces around a number but throws on
                // an empty piece such as in "3,,7" or "". A null ItemIds throws at Split; every
                // one of these errors is wrapped below.
                List<int> itemIdsList = ItemIds.Split(',').Select(int.Parse).ToList();

                // Output follows the cached list's order, not the order of the ids. An id repeated
                // in the input still yields its item once, and unknown ids are silently dropped.
                itemMASList=itemMASList.Where(x=> itemIdsList.Contains(x.Id)).ToList();

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return itemMASList;
        }
        
        
        /// <summary>
        /// Maps HospitalId (a hospital code) and BranchId (an HMS branch number) to inventory ids
        /// the same way GetItemByMedicineName does. It then passes both to the DB manager as
        /// strings, together with the four numeric filters.
        /// </summary>
        public List<ItemMASDTO> GetByItemIdHMS(int ItemId,   int BrandId, int ModelNumberId, int SizeId, string HospitalId, string BranchId)
        {

            List<ItemMASDTO> itemMASList = null;
            ItemMASDBMgr objItemMASDBMgr = new ItemMASDBMgr();
            CommonBL objCommonBL = new CommonBL();

            List<OrganizationMasterDTO> OrganizationList = new List<OrganizationMasterDTO>();
            List<BranchMasterDTO> BranchList = new List<BranchMasterDTO>();

            int BranchIdInventory = 0;
            try
            {
                using (AuditScope auditLog = AuditScope.Create("ItemMAS: GetByItemId", () => ItemId))
                {
                    OrganizationList = cache.GetData<List<OrganizationMasterDTO>>("InventoryOrganizationList");
                    BranchList = cache.GetData<List<BranchMasterDTO>>("InventoryBranchList");
                    OrganizationList = OrganizationList == null ? objCommonBL.OrganizationList() : OrganizationList;
                    BranchList = BranchList == null ? objCommonBL.BranchList() : BranchList;

                    OrganizationList = OrganizationList.Where(item => item.HospitalCode == HospitalId).ToList();
                    HospitalId = OrganizationList[0].ID.ToString();


                    int branchId = Convert.ToInt32(BranchId);
                    // Convert.ToInt32(HospitalId) sits inside the predicate, so it is evaluated
                    // again for each branch in the list. HospitalId already holds the organization
                    // ID text at this point.
                    BranchList = BranchList.Where(item => item.HospitalBranchId == branchId && item.OrganizationId == Convert.ToInt32(HospitalId)).ToList();

                    BranchIdInventory = BranchList[0].ID;

                    itemMASList = objItemMASDBMgr.GetByItemIdHMS(ItemId, BrandId, ModelNumberId, SizeId , HospitalId , BranchIdInventory.ToString());
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return itemMASList;
        }

        /// <summary>
        /// A plain create: validation and insert only, with no duplicate-name check and no AppCache
        /// reset. The new id is written onto the passed DTO and also returned.
        /// </summary>
        public int Create(ItemMASDTO objItemMAS)
        {

            string generatedCodeValue = null;

            ItemMASDBMgr objItemMASDBMgr = null;
            try
            {
                using (AuditScope auditLog = AuditScope.Create("ItemMAS: Create", () => objItemMAS))
                {

                    string msg = string.Empty;
                    if (ItemMASRules.IsValid(objItemMAS, out msg))
                    {
                        objItemMASDBMgr = new ItemMASDBMgr();
                        objItemMAS.Id = objItemMASDBMgr.Create(objItemMAS);
                    }
                    else
                    {
                        throw new Exception(msg);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objItemMAS.Id;
        }


        /// <summary>
        /// A plain update: validation then ItemMASDBMgr.Update, returning its bool. It does no
        /// duplicate-name check and leaves the cached lists untouched.
        /// </summary>
        public bool Update(ItemMASDTO objItemMAS)
        {

            bool returnValue = false;
            ItemMASDBMgr objItemMASDBMgr = null;
            try
            {
                using (AuditScope auditLog = AuditScope.Create("ItemMAS: Update", () => objItemMAS))
                {

                    string msg = string.Empty;
                    if (ItemMASRules.IsValid(objItemMAS, out msg))
                    {
                        objItemMASDBMgr = new ItemMASDBMgr();
                        returnValue = objItemMASDBMgr.Update(objItemMAS);
                    }
                    else
                    {
                        throw new Exception(msg);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return returnValue;
        }


        /// <summary>
        /// Reads one item straight from the database by id, bypassing Redis and AppCache.
        /// </summary>
        public ItemMASDTO GetById(int id)
        {

            ItemMASDTO objItemMAS = null;
            ItemMASDBMgr objItemMASDBMgr = new ItemMASDBMgr();
            try
            {
                using (AuditScope auditLog = AuditScope.Create("ItemMAS: GetById", () => id))
                {
                    
                    objItemMAS = objItemMASDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objItemMAS;
        }

        public List<ItemMASDTO> GetItemInStoreById(int ItemId, int StoreId)
        {

            List<ItemMASDTO> itemMASList = null;
            ItemMASDBMgr objItemMASDBMgr = new ItemMASDBMgr();
            try
            {
                // Create receives StoreId as a third argument after the target lambda; only ItemId
                // is returned by that lambda.
                using (AuditScope auditLog = AuditScope.Create("ItemMAS: GetItemInStoreById", () => ItemId, StoreId))
                {
                    
                    itemMASList = objItemMASDBMgr.GetItemInStoreById(ItemId, StoreId);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return itemMASList;
        }

        /// <summary>
        /// Loads every item from the database, not the cache. The audit target lambda captures
        /// ItemMASList, so whenever the scope invokes it, it sees the variable's current value:
        /// null before the load and the loaded list after it.
        /// </summary>
        public List<ItemMASDTO> List()
        {

            List<ItemMASDTO> ItemMASList = null;
            ItemMASDBMgr objItemMASDBMgr = null;

            string eventId = null;
            try
            {
                using (AuditScope auditLog = AuditScope.Create("ItemMAS: List", () => ItemMASList))
                {
                    eventId = auditLog.EventType;
                    objItemMASDBMgr = new ItemMASDBMgr();
                    ItemMASList = new List<ItemMASDTO>();
                    ItemMASList = objItemMASDBMgr.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return ItemMASList;
        }

        /// <summary>
        /// Forwards the product-type id, date range and page values unchanged. Any date filtering
        /// and paging happen inside ItemMASDBMgr.ListItemMASByProductTypeMASID.
        /// </summary>
        public List<ItemMASDTO> ListItemMASByProductTypeMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {

            List<ItemMASDTO> ItemMASList = null;
            ItemMASDBMgr objItemMASDBMgr = null;

            string eventId = null;
            try
            {
                using (AuditScope auditLog = AuditScope.Create("ItemMAS: List", () => ItemMASList))
                {
                    eventId = auditLog.EventType;
                    objItemMASDBMgr = new ItemMASDBMgr();
                    ItemMASList = new List<ItemMASDTO>();
                    ItemMASList = objItemMASDBMgr.ListItemMASByProductTypeMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return ItemMASList;
        }

        /// <summary>
        /// Has the same shape as the product-type variant, keyed by unit id. The date range and
        /// page values go unchanged to the DB manager.
        /// </summary>
        public List<ItemMASDTO> ListItemMASByUnitMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {

            List<ItemMASDTO> ItemMASList = null;
            ItemMASDBMgr objItemMASDBMgr = null;

            string eventId = null;
            try
            {
                using (AuditScope auditLog = AuditScope.Create("ItemMAS: List", () => ItemMASList))
                {
                    eventId = auditLog.EventType;
                    objItemMASDBMgr = new ItemMASDBMgr();
                    ItemMASList = new List<ItemMASDTO>();
                    ItemMASList = objItemMASDBMgr.ListItemMASByUnitMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return ItemMASList;
        }

        /// <summary>
        /// Has the same shape, keyed by group id. Dates and paging are left to
        /// ItemMASDBMgr.ListItemMASByGroupMASID.
        /// </summary>
        public List<ItemMASDTO> ListItemMASByGroupMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {

            List<ItemMASDTO> ItemMASList = null;
            ItemMASDBMgr objItemMASDBMgr = null;

            string eventId = null;
            try
            {
                using (AuditScope auditLog = AuditScope.Create("ItemMAS: List", () => ItemMASList))
                {
                    eventId = auditLog.EventType;
                    objItemMASDBMgr = new ItemMASDBMgr();
                    ItemMASList = new List<ItemMASDTO>();
                    ItemMASList = objItemMASDBMgr.ListItemMASByGroupMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return ItemMASList;
        }

        /// <summary>
        /// Has the same shape, keyed by sub-group id, with the date range and page values forwarded
        /// untouched.
        /// </summary>
        public List<ItemMASDTO> ListItemMASBySubGroupMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {

            List<ItemMASDTO> ItemMASList = null;
            ItemMASDBMgr objItemMASDBMgr = null;

            string eventId = null;
            try
            {
                using (AuditScope auditLog = AuditScope.Create("ItemMAS: List", () => ItemMASList))
                {
                    eventId = auditLog.EventType;
                    objItemMASDBMgr = new ItemMASDBMgr();
                    ItemMASList = new List<ItemMASDTO>();
                    ItemMASList = objItemMASDBMgr.ListItemMASBySubGroupMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return ItemMASList;
        }

        /// <summary>
        /// Has the same shape, keyed by pack-size id. This path does not read Redis or AppCache.
        /// </summary>
        public List<ItemMASDTO> ListItemMASByPackSizeMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {

            List<ItemMASDTO> ItemMASList = null;
            ItemMASDBMgr objItemMASDBMgr = null;

            string eventId = null;
            try
            {
                using (AuditScope auditLog = AuditScope.Create("ItemMAS: List", () => ItemMASList))
                {
                    eventId = auditLog.EventType;
                    objItemMASDBMgr = new ItemMASDBMgr();
                    ItemMASList = new List<ItemMASDTO>();
                    ItemMASList = objItemMASDBMgr.ListItemMASByPackSizeMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return ItemMASList;
        }

        /// <summary>
        /// Has the same shape, keyed by generic id, with the parameters forwarded unchanged.
        /// </summary>
        public List<ItemMASDTO> ListItemMASByItemGenericMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {

            List<ItemMASDTO> ItemMASList = null;
            ItemMASDBMgr objItemMASDBMgr = null;

            string eventId = null;
            try
            {
                using (AuditScope auditLog = AuditScope.Create("ItemMAS: List", () => ItemMASList))
                {
                    eventId = auditLog.EventType;
                    objItemMASDBMgr = new ItemMASDBMgr();
                    ItemMASList = new List<ItemMASDTO>();
                    ItemMASList = objItemMASDBMgr.ListItemMASByItemGenericMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return ItemMASList;
        }

        /// <summary>
        /// Has the same shape, keyed by manufacturer id, with the date range and page values
        /// forwarded unchanged.
        /// </summary>
        public List<ItemMASDTO> ListItemMASByManufactureMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {

            List<ItemMASDTO> ItemMASList = null;
            ItemMASDBMgr objItemMASDBMgr = null;

            string eventId = null;
            try
            {
                using (AuditScope auditLog = AuditScope.Create("ItemMAS: List", () => ItemMASList))
                {
                    eventId = auditLog.EventType;
                    objItemMASDBMgr = new ItemMASDBMgr();
                    ItemMASList = new List<ItemMASDTO>();
                    ItemMASList = objItemMASDBMgr.ListItemMASByManufactureMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return ItemMASList;
        }

        /// <summary>
        /// Has the same shape, keyed by HSN id. As in the other list variants, the audit target is
        /// the result variable.
        /// </summary>
        public List<ItemMASDTO> ListItemMASByHSNMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {

            List<ItemMASDTO> ItemMASList = null;
            ItemMASDBMgr objItemMASDBMgr = null;

            string eventId = null;
            try
            {
                using (AuditScope auditLog = AuditScope.Create("ItemMAS: List", () => ItemMASList))
                {
                    eventId = auditLog.EventType;
                    objItemMASDBMgr = new ItemMASDBMgr();
                    ItemMASList = new List<ItemMASDTO>();
                    ItemMASList = objItemMASDBMgr.ListItemMASByHSNMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return ItemMASList;
        }

        /// <summary>
        /// Deletes through the DB manager like DeleteCustom, but leaves AppCache.ItemMASList
        /// untouched afterwards.
        /// </summary>
        public bool Delete(int id)
        {
            ItemMASDBMgr objItemMASDBMgr = null;

            bool returnValue = false;

            try
            {
                using (AuditScope auditLog = AuditScope.Create("ItemMAS: Delete", () => id))
                {

                    objItemMASDBMgr = new ItemMASDBMgr();
                    returnValue = objItemMASDBMgr.Delete(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return returnValue;
        }
    }
}
