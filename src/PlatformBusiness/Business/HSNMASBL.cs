/*
 * Provides business operations for HSN master records, each wrapped in an audit scope and
 * persisted through HSNMASDBMgr, with HSNMASRules validation before any create or update. The
 * Custom methods read the HSN, tax-link, tax, sub-tax and item lists from the shared cache
 * service, and fall back to AppCache's static lists when the cache returns null. They use these
 * lists for duplicate checks, child-item checks and joined listings, and after a write they set
 * the affected AppCache static lists to null and read them back. The plain methods call the data
 * manager directly and touch neither cache. Every method rewraps any exception in a new Exception
 * that carries the original message and the original exception as its inner exception.
 */
using CoreRules;
using System;
using System.Collections.Generic;
using System.Linq;
using PlatformBaseLibrary;
using CoreDomain;
using PlatformDataAccess.DataAccessMgr;
using Audit.Core;
using GarvenorOnePlatform;

namespace PlatformBusiness.Business
{
    public class HSNMASBL : IHSNMASBL
    {
        /// <summary>
        /// Static, so every instance shares one CacheService, and each constructor call replaces
        /// it; the most recently built instance decides the connection that all of them use.
        /// </summary>
        public static CacheService cache;
        /// <summary>
        /// Shared AppCache instance, assigned again before each fallback read; apart from that
        /// assignment, the methods use only AppCache's static members.
        /// </summary>
        public static AppCache obj;
        /// <summary>
        /// Read per instance from DataFactory when the object is built, and used for both the
        /// shared CacheService and each new AppCache.
        /// </summary>
        string redisCacheURL = DataFactory.GetCacheConnectionstring();

        public HSNMASBL()
        {
            cache = new CacheService(redisCacheURL);
        }

        /// <summary>
        /// Returns "Already" when a matching name exists; otherwise returns the data manager's new
        /// id as text, so id 42 gives "42". A failed validation throws with the rule message
        /// instead.
        /// </summary>
        public string CreateCustom(HSNMASDTO objHSNMAS)
        {
            string result = null;
            List<HSNMASDTO> liHSNMast = null;
            string pQueryStatus = null;
            HSNMASDBMgr objHSNMASDBMgr = null;
            try
            {
                using (AuditScope.Create("HSNMAS: Create",
                        () => objHSNMAS))
                {
                    // Validate
                    string valid = string.Empty;
                    // When IsValid returns false, the message it puts in valid becomes the text of
                    // the exception thrown below.
                    if (HSNMASRules.IsValid(objHSNMAS, out valid))
                    {
                        liHSNMast = cache.GetData<List<HSNMASDTO>>("HSNMAS");
                        obj = new AppCache(redisCacheURL);
                        // The cache list comes first and the AppCache static list second. The
                        // fallback applies only when GetData returns null, so an empty cached list
                        // is used as is and finds no duplicates.
                        liHSNMast = liHSNMast == null ? AppCache.HSNMASList : liHSNMast;
                        // Counts rows whose name matches after ToLower, so "Syrup" and "SYRUP"
                        // match, in the same hospital and branch and with IsDeleted true. A null
                        // name on either side throws here.
                        var checkDup = (from rl in liHSNMast where rl.HSNName.ToLower() == objHSNMAS.HSNName.ToLower() && rl.IsDeleted == true && rl.HospitalId == objHSNMAS.HospitalId && rl.BranchId == objHSNMAS.BranchId select rl.HSNName).Count();

                        if (checkDup > 0)
                        {
                            pQueryStatus = "Already";
                        }
                        else
                        {
                            objHSNMASDBMgr = new HSNMASDBMgr();
                            pQueryStatus = Convert.ToString(objHSNMASDBMgr.Create(objHSNMAS));

                            obj = new AppCache(redisCacheURL);
                            // Sets the shared HSN list to null and reads it back through the
                            // property, so whatever AppCache's getter does with a null list
                            // happens now; the "HSNMAS" cache entry itself is not written here.
                            AppCache.HSNMASList = null;
                            List<HSNMASDTO> regionBlist = AppCache.HSNMASList;
                        }
                    }
                    else
                    {
                        throw new Exception(valid);    // BusinessRule validation error occurred
                    }
                }
            }
            catch (Exception ex)
            {
                // A validation failure is rewrapped as well, so callers see its message on the
                // outer exception and the original in InnerException.
                throw new Exception(ex.Message, ex);
            }
            return pQueryStatus;
        }

        /// <summary>
        /// Follows the same flow as CreateCustom, except that the data manager's bool result comes
        /// back as "True" or "False".
        /// </summary>
        public string UpdateCustom(HSNMASDTO objHSNMAS)
        {
            string result = null;
            bool dllHSNMASResult = false;
            HSNMASDBMgr objHSNMASDBMgr = null;

            List<HSNMASDTO> liHSNMast = null;

            string pQueryStatus = null;
            try
            {
                using (AuditScope.Create("HSNMAS: Update",
                                    () => objHSNMAS))
                {
                    // Validate
                    string valid = string.Empty;
                    if (HSNMASRules.IsValid(objHSNMAS, out valid))
                    {
                        liHSNMast = cache.GetData<List<HSNMASDTO>>("HSNMAS");
                        obj = new AppCache(redisCacheURL);
                        liHSNMast = liHSNMast == null ? AppCache.HSNMASList : liHSNMast;
                        // The Id inequality leaves out the record being updated, so saving a
                        // record under its own unchanged name is not reported as "Already".
                        var checkDup = (from rl in liHSNMast where rl.HSNName.ToLower() == objHSNMAS.HSNName.ToLower() && rl.Id != objHSNMAS.Id && rl.IsDeleted == true && rl.HospitalId == objHSNMAS.HospitalId && rl.BranchId == objHSNMAS.BranchId select rl.HSNName).Count();

                        if (checkDup > 0)
                        {
                            pQueryStatus = "Already";
                        }
                        else
                        {
                            objHSNMASDBMgr = new HSNMASDBMgr();

                            pQueryStatus = Convert.ToString(objHSNMASDBMgr.Update(objHSNMAS));

                            obj = new AppCache(redisCacheURL);
                            AppCache.HSNMASList = null;
                            List<HSNMASDTO> regionBlist = AppCache.HSNMASList;
                        }
                    }
                    else
                    {
                        throw new Exception(valid);    // BusinessRule validation error occurred
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return pQueryStatus;
        }

        /// <summary>
        /// Builds one anonymous row per cached HSN record with this id, holding its name and codes
        /// plus four sequences over the tax links: TxnType 1 feeds TaxId and TaxLinkId, and TxnType
        /// 0 feeds the Inward pair. The query is deferred, so it runs only when the caller
        /// enumerates it, after the audit scope has closed.
        /// </summary>
        public IEnumerable<dynamic> GetByIdCustom(int id)
        {
            List<HSNTaxLinkMASDTO> HSNTaxLinkMASList = null;
            List<HSNMASDTO> HSNMASList = null;
            HSNMASDTO result = null;

            HSNMASDBMgr objHSNMASDBMgr = new HSNMASDBMgr();
            IEnumerable<dynamic> list = null;
            try
            {
                using (AuditScope.Create("HSNMAS: GetById",
                                    () => id))
                {
                    result = objHSNMASDBMgr.GetByID(id);
                    HSNMASList = cache.GetData<List<HSNMASDTO>>("HSNMAS");
                    HSNTaxLinkMASList = cache.GetData<List<HSNTaxLinkMASDTO>>("HSNTaxLinkMAS");

                    obj = new AppCache(redisCacheURL);
                    // Each list falls back to AppCache on its own, so one list can come from the
                    // cache service while the other comes from AppCache.
                    HSNMASList = HSNMASList == null ? AppCache.HSNMASList : HSNMASList;
                    HSNTaxLinkMASList = HSNTaxLinkMASList == null ? AppCache.HSNTaxLinkMASList : HSNTaxLinkMASList;

                    // Each inner sequence filters the whole link list by HSNId. For example, links
                    // (HSNId 5, TxnType 1, TaxId 3) and (5, 0, 7) give TaxId [3] and InwardTaxId
                    // [7] for id 5.
                    list = (from hsn in HSNMASList where hsn.Id == id select new { hsn.HSNName, hsn.Code, hsn.HSNCode, TaxId = (from link in HSNTaxLinkMASList where link.HSNId == id && link.TxnType == 1 select link.TaxId), TaxLinkId = (from link in HSNTaxLinkMASList where link.HSNId == id && link.TxnType == 1 select link.Id), InwardTaxId = (from link in HSNTaxLinkMASList where link.HSNId == id && link.TxnType == 0 select link.TaxId), InwardTaxLinkId = (from link in HSNTaxLinkMASList where link.HSNId == id && link.TxnType == 0 select link.Id) }).Distinct();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return list;
        }

        /// <summary>
        /// Produces one display row for each HSN record with IsDeleted true, joining it to its tax
        /// links, taxes and sub-tax entries, with the cache-then-AppCache fallback applied to each
        /// of the four lists.
        /// </summary>
        public IEnumerable<dynamic> ListCustom()
        {
            List<HSNMASDTO> HSNMASList = null;
            List<HSNTaxLinkMASDTO> HSNTaxLinkMASList = null;
            List<TaxMASDTO> TaxMASList = null;
            List<SubTaxMasterMASDTO> SubTaxMasterMASList = null;
            HSNMASDBMgr objHSNMASDBMgr = null;
            IEnumerable<dynamic> result = null;
            string queryStatus = null;
            try
            {
                // The target lambda captures the HSNMASList variable rather than its current
                // value, so a later read through it sees the list assigned inside the block.
                using (var auditScope = AuditScope.Create("HSNMAS: List",
                                    () => HSNMASList))
                {
                    queryStatus = auditScope.EventType;

                    HSNMASList = cache.GetData<List<HSNMASDTO>>("HSNMAS");
                    HSNTaxLinkMASList = cache.GetData<List<HSNTaxLinkMASDTO>>("HSNTaxLinkMAS");
                    TaxMASList = cache.GetData<List<TaxMASDTO>>("TaxMAS");
                    SubTaxMasterMASList = cache.GetData<List<SubTaxMasterMASDTO>>("SubTaxMasterMAS");
                    obj = new AppCache(redisCacheURL);
                    HSNMASList = HSNMASList == null ? AppCache.HSNMASList : HSNMASList;
                    HSNTaxLinkMASList = HSNTaxLinkMASList == null ? AppCache.HSNTaxLinkMASList : HSNTaxLinkMASList;
                    TaxMASList = TaxMASList == null ? AppCache.TaxMASList : TaxMASList;
                    SubTaxMasterMASList = SubTaxMasterMASList == null ? AppCache.SubTaxMasterList : SubTaxMasterMASList;
                    // count is captured by the deferred query below, so Slno is assigned during
                    // enumeration. Three rows give 1, 2, 3, and enumerating the same result again
                    // continues at 4.
                    int count = 1;
                    // Outward columns use links with TxnType 1 and inward columns use TxnType 0,
                    // in both cases only links with IsDeleted true. TaxPercent takes the sub-tax
                    // Percentage when SubTaxType is 1 and Amount otherwise, matched through
                    // TaxMAS.TaxSubType equal to the sub-tax Id. For example, two outward taxes
                    // with a percentage of 9 and an amount of 50 give "9,50" and TaxType "In
                    // Percentage,In Amount". A tax with no matching sub-tax row drops out of these
                    // columns but still appears in TaxName.
                    result = (from hsn in HSNMASList where hsn.IsDeleted == true select new { Slno = count++, Id = hsn.Id, HSNCode = hsn.HSNCode, Code = hsn.Code, HSNName = hsn.HSNName, TaxName = string.Join(",", (from tm in TaxMASList join hl in HSNTaxLinkMASList on tm.Id equals hl.TaxId where hl.HSNId == hsn.Id && hl.TxnType == 1 && hl.IsDeleted == true select string.Join(",", tm.TaxName))), InwardTaxName = string.Join(",", (from tm in TaxMASList join hl in HSNTaxLinkMASList on tm.Id equals hl.TaxId where hl.HSNId == hsn.Id && hl.TxnType == 0 && hl.IsDeleted == true select string.Join(",", tm.TaxName))), TaxPercent = string.Join(",", (from sm in SubTaxMasterMASList join tm in TaxMASList on sm.Id equals tm.TaxSubType join hl in HSNTaxLinkMASList on tm.Id equals hl.TaxId where hl.HSNId == hsn.Id && hl.TxnType == 1 && hl.IsDeleted == true select string.Join(",", sm.SubTaxType == 1 ? sm.Percentage : sm.Amount))), InwardTaxPercent = string.Join(",", (from sm in SubTaxMasterMASList join tm in TaxMASList on sm.Id equals tm.TaxSubType join hl in HSNTaxLinkMASList on tm.Id equals hl.TaxId where hl.HSNId == hsn.Id && hl.TxnType == 0 && hl.IsDeleted == true select string.Join(",", sm.SubTaxType == 1 ? sm.Percentage : sm.Amount))), TaxType = string.Join(",", (from sm in SubTaxMasterMASList join tm in TaxMASList on sm.Id equals tm.TaxSubType join hl in HSNTaxLinkMASList on tm.Id equals hl.TaxId where hl.HSNId == hsn.Id && hl.TxnType == 1 && hl.IsDeleted == true select string.Join(",", sm.SubTaxType == 1 ? "In Percentage" : "In Amount"))), InwardTaxType = string.Join(",", (from sm in SubTaxMasterMASList join tm in TaxMASList on sm.Id equals tm.TaxSubType join hl in HSNTaxLinkMASList on tm.Id equals hl.TaxId where hl.HSNId == hsn.Id && hl.TxnType == 0 && hl.IsDeleted == true select string.Join(",", sm.SubTaxType == 1 ? "In Percentage" : "In Amount"))), IsActive = hsn.IsActive, BranchId = hsn.BranchId, HospitalId = hsn.HospitalId });
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }

        /// <summary>
        /// Returns "Item Master" and deletes nothing when a child item exists; otherwise deletes
        /// through the data manager and returns its result as text.
        /// </summary>
        public string DeleteCustom(int id)
        {
            HSNMASDBMgr objHSNMASDBMgr = null;
            bool result = false;
            List<HSNMASDTO> HSNMASList = null;
            List<ItemMASDTO> ItemMASList = null;
            string pQueryStatus = null;
            try
            {
                using (AuditScope.Create("HSNMAS: Delete",
                                    () => id))
                {
                    HSNMASList = cache.GetData<List<HSNMASDTO>>("HSNMAS");
                    ItemMASList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                    obj = new AppCache(redisCacheURL);
                    HSNMASList = HSNMASList == null ? AppCache.HSNMASList : HSNMASList;
                    ItemMASList = ItemMASList == null ? AppCache.ItemMASList : ItemMASList;
                    // Only items with IsActive and IsDeleted both true count as children, so a
                    // single such item whose HSNId equals id blocks the delete.
                    var IsChildExits = (from IM in ItemMASList where IM.HSNId == id && IM.IsActive == true && IM.IsDeleted == true select IM.Id).Count();
                    // check child
                    if (IsChildExits > 0)
                    {
                        pQueryStatus = "Item Master";
                    }
                    else
                    {
                        objHSNMASDBMgr = new HSNMASDBMgr();
                        pQueryStatus = Convert.ToString(objHSNMASDBMgr.Delete(id));

                        obj = new AppCache(redisCacheURL);
                        // Both the HSN and the tax-link static lists are set to null and read
                        // back, whereas CreateCustom and UpdateCustom reset only the HSN list.
                        AppCache.HSNMASList = null;
                        HSNMASList = AppCache.HSNMASList;
                        AppCache.HSNTaxLinkMASList = null;
                        List<HSNTaxLinkMASDTO> HSNTaxLinkMASList = AppCache.HSNTaxLinkMASList;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return pQueryStatus;
        }
        /// <summary>
        /// Runs the same child-item check as DeleteCustom before changing the status, so an HSN
        /// used by active items gets "Item Master" whether Status is true or false.
        /// </summary>
        public string Active(int id, bool Status)
        {
            HSNMASDBMgr objHSNMASDBMgr = null;
            bool result = false;
            List<HSNMASDTO> HSNMASList = null;
            List<ItemMASDTO> ItemMASList = null;
            string pQueryStatus = null;
            try
            {
                using (AuditScope.Create("HSNMAS: Delete",
                                    () => id))
                {
                    HSNMASList = cache.GetData<List<HSNMASDTO>>("HSNMAS");
                    ItemMASList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                    obj = new AppCache(redisCacheURL);
                    HSNMASList = HSNMASList == null ? AppCache.HSNMASList : HSNMASList;
                    ItemMASList = ItemMASList == null ? AppCache.ItemMASList : ItemMASList;
                    var IsChildExits = (from IM in ItemMASList where IM.HSNId == id && IM.IsActive == true && IM.IsDeleted == true select IM.Id).Count();
                    // check child
                    if (IsChildExits > 0)
                    {
                        pQueryStatus = "Item Master";
                    }
                    else
                    {
                        objHSNMASDBMgr = new HSNMASDBMgr();
                        // Only the HSN list is reset afterwards; the tax-link list stays as it
                        // was.
                        pQueryStatus = Convert.ToString(objHSNMASDBMgr.Active(id,Status));
                        obj = new AppCache(redisCacheURL);
                        AppCache.HSNMASList = null;
                        HSNMASList = AppCache.HSNMASList;

                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return pQueryStatus;
        }


        /// <summary>
        /// Validates, inserts through the data manager and writes the returned id onto the passed
        /// DTO, so the caller's object carries the new id as well as the return value.
        /// </summary>
        public int Create(HSNMASDTO objHSNMAS)
        {
            string result = null;
            HSNMASDBMgr objHSNMASDBMgr = null;
            try
            {
                using (AuditScope.Create("HSNMAS: Create",
                        () => objHSNMAS))
                {
                    // Validate
                    string valid = string.Empty;
                    if (HSNMASRules.IsValid(objHSNMAS, out valid))
                    {
                       
                        // Call Data access layer.....
                        objHSNMASDBMgr = new HSNMASDBMgr();
                        objHSNMAS.Id = objHSNMASDBMgr.Create(objHSNMAS);

                    }
                    else
                    {
                        throw new Exception(valid);    // BusinessRule validation error occurred
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objHSNMAS.Id;
        }

        /// <summary>
        /// Returns the data manager's bool as is. Unlike UpdateCustom, it runs no duplicate check
        /// and resets no cache list.
        /// </summary>
        public bool Update(HSNMASDTO objHSNMAS)
        {
            string result = null;
            bool dllHSNMASResult = false;
            HSNMASDBMgr objHSNMASDBMgr = null;
            try
            {
                using (AuditScope.Create("HSNMAS: Update",
                                    () => objHSNMAS))
                {
                    // Validate
                    string valid = string.Empty;
                    if (HSNMASRules.IsValid(objHSNMAS, out valid))
                    {
                        objHSNMASDBMgr = new HSNMASDBMgr();
                        dllHSNMASResult = objHSNMASDBMgr.Update(objHSNMAS);

                    }
                    else
                    {
                        throw new Exception(valid);    // BusinessRule validation error occurred
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return dllHSNMASResult;
        }

        /// <summary>
        /// Reads from the data manager rather than from the cached lists that GetByIdCustom uses.
        /// </summary>
        public HSNMASDTO GetById(int id)
        {
            HSNMASDTO result = null;
            HSNMASDBMgr objHSNMASDBMgr = new HSNMASDBMgr();
            try
            {
                using (AuditScope.Create("HSNMAS: GetById",
                                    () => id))
                {
                    result = objHSNMASDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }

        /// <summary>
        /// Returns the data manager's list without applying the IsDeleted filter that ListCustom
        /// uses, and without reading the cache.
        /// </summary>
        public List<HSNMASDTO> List()
        {
            List<HSNMASDTO> HSNMASList = null;
            HSNMASDBMgr objHSNMASDBMgr = null;
            string queryStatus = null;
            try
            {
                using (var auditScope = AuditScope.Create("HSNMAS: List",
                                    () => HSNMASList))
                {
                    queryStatus = auditScope.EventType;


                    objHSNMASDBMgr = new HSNMASDBMgr();
                    HSNMASList = new List<HSNMASDTO>();
                    // The empty list assigned just above is replaced by this result, so a null
                    // from the data manager reaches the caller as null.
                    HSNMASList = objHSNMASDBMgr.List();

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return HSNMASList;
        }

        public bool Delete(int id)
        {
            HSNMASDBMgr objHSNMASDBMgr = null;
            bool result = false;
            try
            {
                using (AuditScope.Create("HSNMAS: Delete",
                                    () => id))
                {
                    objHSNMASDBMgr = new HSNMASDBMgr();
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
