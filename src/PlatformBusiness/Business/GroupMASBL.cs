/*
 * Manages group master records by validating a DTO with GroupMASRules, checking it against lists
 * read from the cache service, and writing through GroupMASDBMgr. When the cache returns null for
 * a key, each read falls back to the matching static list on AppCache. The Custom variants return
 * string codes ("Already", "Item Master", "Sub Group Master") or the stringified database result,
 * and reset AppCache.GroupMASList after a successful write. The plain variants skip the cache
 * checks and return the database manager's raw result. Every operation runs inside an Audit.NET
 * scope, and any exception is rethrown as a new Exception with the same message and the original
 * as its inner exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Audit.Core;
using CoreDomain;
using CoreRules;
using GarvenorOnePlatform;
using PlatformBaseLibrary;
using PlatformDataAccess.DataAccessMgr;

namespace PlatformBusiness.Business
{
    /// <summary>
    /// Holds no per-request state beyond the connection string, since both cache handles are static
    /// and shared by every instance and thread.
    /// </summary>
    public class GroupMASBL : IGroupMASBL
    {
        /// <summary>
        /// Static, so each new GroupMASBL replaces it for all instances, and every method uses
        /// whichever CacheService was built last.
        /// </summary>
        public static CacheService cache;
        public static AppCache obj;
        /// <summary>
        /// Field initializers run before the constructor body, so this string is already set when
        /// the constructor builds the CacheService from it.
        /// </summary>
        private string redisCacheURL = DataFactory.GetCacheConnectionstring();
        public GroupMASBL()
        {
            cache = new CacheService(redisCacheURL);
        }

        #region Group Master
        /// <summary>
        /// Returns "Already" when a matching name exists and nothing is written, otherwise the new
        /// id as text from Convert.ToString of the int that Create returns, such as "42". A failed
        /// validation throws with GroupMASRules' message, which the catch block re-wraps.
        /// </summary>
        public string CreateCustom(GroupMASDTO objGroupMAS)
        {
            string ID = null;
            List<GroupMASDTO> getData = null;
            string result = null;
            try
            {
                using (AuditScope.Create("GroupMAS: Create", () => objGroupMAS))
                {
                    string ValidationMsg = string.Empty;

                    if (GroupMASRules.IsValid(objGroupMAS, out ValidationMsg))
                    {
                        // A null from the cache service for "GroupMAS" means the static
                        // AppCache.GroupMASList is used instead; an AppCache is constructed first
                        // with the same connection string.
                        getData = cache.GetData<List<GroupMASDTO>>("GroupMAS");
                        obj = new AppCache(redisCacheURL);
                        getData = getData == null ? AppCache.GroupMASList : getData;

                        // Name match ignores case through ToLower, and only rows with IsDeleted
                        // true and the same HospitalId and BranchId count. Example: a cached
                        // "Tablets" for hospital 1, branch 2 with IsDeleted true, and an input
                        // "tablets" for 1/2, gives 1, so "Already" is returned. A null Name on
                        // either side throws NullReferenceException, which ends up wrapped by the
                        // catch.
                        int Dupliacate = (from rl in getData
                                          where rl.Name.ToLower() == objGroupMAS.Name.ToLower() && rl.IsDeleted == true && rl.HospitalId == objGroupMAS.HospitalId && rl.BranchId == objGroupMAS.BranchId
                                          select rl.Name).Count();
                        if (Dupliacate > 0)
                        {
                            result = "Already";
                        }
                        else
                        {
                            GroupMASDBMgr objGroupMASDBMgr = new GroupMASDBMgr();
                            result = Convert.ToString(objGroupMASDBMgr.Create(objGroupMAS));
                            obj = new AppCache(redisCacheURL);
                            // The static group list is nulled right after the database write and
                            // then read back once, so the next duplicate check or ListCustom call
                            // sees what AppCache's property returns after a reset rather than the
                            // pre-write list.
                            AppCache.GroupMASList = null;
                            var getData2 = AppCache.GroupMASList;
                        }
                    }
                    else
                        throw new Exception(ValidationMsg);
                }
            }
            catch (Exception ex)
            {
                // Flattens every failure, including validation messages, into a plain Exception
                // that keeps the message and nests the original for its stack trace.
                throw new Exception(ex.Message, ex);
            }
            return result;
        }
        /// <summary>
        /// Returns "Already" on a name clash, otherwise "True" or "False" from Convert.ToString of
        /// the bool returned by GroupMASDBMgr.Update, and then resets the cached group list as
        /// CreateCustom does.
        /// </summary>
        public string UpdateCustom(GroupMASDTO objGroupMAS)
        {
            string ID = null;
            bool result = false;
            GroupMASDBMgr objGroupMASDBMgr = null;
            List<GroupMASDTO> getData = null;
            string Result = null;
            try
            {
                using (AuditScope.Create("GroupMAS: Update", () => objGroupMAS))
                {
                    string ValidationMsg = string.Empty;

                    if (GroupMASRules.IsValid(objGroupMAS, out ValidationMsg))
                    {
                        getData = cache.GetData<List<GroupMASDTO>>("GroupMAS");
                        obj = new AppCache(redisCacheURL);
                        getData = getData == null ? AppCache.GroupMASList : getData;

                        // Excludes the record's own Id, so saving a group under its current name,
                        // in any letter case, is not treated as a duplicate; other filters match
                        // CreateCustom.
                        int Dupliacate = (from rl in getData
                                          where rl.Name.ToLower() == objGroupMAS.Name.ToLower() &&
                                          rl.Id != objGroupMAS.Id && rl.IsDeleted == true && rl.HospitalId == objGroupMAS.HospitalId && rl.BranchId == objGroupMAS.BranchId

                                          select rl.Name).Count();
                        if (Dupliacate > 0)
                        {
                            Result = "Already";
                        }
                        else
                        {
                            getData = cache.GetData<List<GroupMASDTO>>("GroupMAS");
                            objGroupMASDBMgr = new GroupMASDBMgr();
                            Result = Convert.ToString(objGroupMASDBMgr.Update(objGroupMAS));
                            obj = new AppCache(redisCacheURL);
                            AppCache.GroupMASList = null;
                            var getData2 = AppCache.GroupMASList;
                        }
                    }
                    else
                        throw new Exception(ValidationMsg);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return Result;
        }
        public GroupMASDTO GetByIdCustom(int id)
        {
            GroupMASDTO getData = null;
            GroupMASDBMgr objGroupMASDBMgr = new GroupMASDBMgr();
            try
            {
                using (AuditScope.Create("GroupMAS: GetById", () => id))
                {
                    getData = objGroupMASDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return getData;
        }
        /// <summary>
        /// Builds one row per group that has a matching product type, read from the cache with
        /// AppCache fallback for each of the three lists. The query is deferred, so it runs when
        /// the caller enumerates it, after the audit scope and try block have closed, and any error
        /// at that point is not re-wrapped.
        /// </summary>
        public IEnumerable<object> ListCustom()
        {
            List<GroupMASDTO> GroupMASList = null;
            GroupMASDBMgr objGroupMASDBMgr = null;
            List<ProductTypeMASDTO> productTypeMASList = null;
            List<SubGroupMASDTO> SubGroupMASList = null;
            IEnumerable<object> result = null;
            try
            {

                using (var _auditScope = AuditScope.Create("GroupMAS: List", () => GroupMASList))
                {
                    string _eventType = _auditScope.EventType;
                    productTypeMASList = cache.GetData<List<ProductTypeMASDTO>>("ProductTypeMAS");
                    GroupMASList = cache.GetData<List<GroupMASDTO>>("GroupMAS");
                    SubGroupMASList = cache.GetData<List<SubGroupMASDTO>>("SubGroupMAS");

                    obj = new AppCache(redisCacheURL);
                    productTypeMASList = productTypeMASList == null ? AppCache.ProductTypeMASList : productTypeMASList;
                    GroupMASList = GroupMASList == null ? AppCache.GroupMASList : GroupMASList;
                    SubGroupMASList = SubGroupMASList == null ? AppCache.SubGroupMASList : SubGroupMASList;

                    int count = 1;

                    // Inner join on ParentId to ProductTypeMAS.Id, so a group whose ParentId
                    // matches no product type is left out, and one matching two product types
                    // appears twice. SubGroupCount scans the whole sub-group list for each row,
                    // counting entries whose GroupId equals the group's Id.
                    result = (from p in GroupMASList
                              join l in productTypeMASList on p.ParentId equals l.Id
                              select new
                              {
                                  // The captured counter advances at each row as it is enumerated.
                                  // It is not reset, so enumerating the result twice numbers rows
                                  // 1..3 and then 4..6 for three groups.
                                  SLNO = count++,
                                  GroupId = p.Id,
                                  Name = p.Name,
                                  ParentName= l.Name,
                                  ParentId= l.Id,
                                  IsActive = p.IsActive,
                                  Code = p.Code,
                                  SubGroupCount = SubGroupMASList.Where(a => p.Id == a.GroupId).Count(),
                                  HospitalId = p.HospitalId,
                                  BranchId = p.BranchId,
                                  PId = p.ParentId,
                              });
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }

        /// <summary>
        /// Passes the product-type id, date range and paging values unchanged to GroupMASDBMgr and
        /// returns its list without touching the cache.
        /// </summary>
        public List<GroupMASDTO> ListGroupMASByProductTypeMASIdCustom(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<GroupMASDTO> GroupMASList = null;
            GroupMASDBMgr objGroupMASDBMgr = null;
            try
            {

                using (var _auditScope = AuditScope.Create("GroupMAS: List", () => GroupMASList))
                {
                    string _eventType = _auditScope.EventType;
                    objGroupMASDBMgr = new GroupMASDBMgr();
                    GroupMASList = new List<GroupMASDTO>();
                    GroupMASList = objGroupMASDBMgr.ListGroupMASByProductTypeMASID(Id, startDate,endDate,pageNum,pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return GroupMASList;
        }

        /// <summary>
        /// Refuses deletion while dependent records exist, returning "Item Master" or "Sub Group
        /// Master"; otherwise it deletes through GroupMASDBMgr, returns its result as text and
        /// resets the cached group list.
        /// </summary>
        public string DeleteCustom(int id)
        {
            GroupMASDBMgr objGroupMASDBMgr = null;
            bool result = false;
            List<ItemMASDTO> getData = null;
            List<SubGroupMASDTO> SGMData = null;
            string Result = null;
            try
            {

                using (AuditScope.Create("GroupMAS: Delete", () => id))
                {
                    getData = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                    obj = new AppCache(redisCacheURL);
                    getData = getData == null ? AppCache.ItemMASList : getData;
                    // Counts cached items that point to this group through ItemGroupId and have
                    // both IsActive and IsDeleted true; items falling back to AppCache.ItemMASList
                    // when the cache returns null.
                    int Count = (from IM in getData
                                 where IM.ItemGroupId == id && IM.IsActive == true && IM.IsDeleted == true
                                 select IM.Id).Count();
                    SGMData = cache.GetData<List<SubGroupMASDTO>>("SubGroupMAS");
                    obj = new AppCache(redisCacheURL);
                    SGMData = SGMData == null ? AppCache.SubGroupMASList : SGMData;
                    // Same test against sub-groups by GroupId, read from "SubGroupMAS" with
                    // fallback to AppCache.SubGroupMASList.
                    int SGMCount = (from SGM in SGMData
                                    where SGM.GroupId == id && SGM.IsActive == true && SGM.IsDeleted == true
                                    select SGM.Id).Count();
                    // Items are checked first, so when both counts are non-zero, for example 2
                    // items and 1 sub-group, the caller gets "Item Master".
                    if (Count > 0)
                    {
                        Result = "Item Master";
                    }
                    else if (SGMCount > 0)
                    {
                        Result = "Sub Group Master";
                    }
                    else
                    {
                        objGroupMASDBMgr = new GroupMASDBMgr();
                        Result = Convert.ToString(objGroupMASDBMgr.Delete(id));
                        obj = new AppCache(redisCacheURL);
                        AppCache.GroupMASList = null;
                        var getData2 = AppCache.GroupMASList;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return Result;
        }

        /// <summary>
        /// Uses the same dependency checks and result codes as DeleteCustom, but on success passes
        /// Status to GroupMASDBMgr.Active instead of deleting, then resets the cached group list.
        /// </summary>
        public string Active(int id, bool Status)
        {
            GroupMASDBMgr objGroupMASDBMgr = null;
            bool result = false;
            List<ItemMASDTO> getData = null;
            List<SubGroupMASDTO> SGMData = null;
            string Result = null;
            try
            {

                using (AuditScope.Create("GroupMAS: Delete", () => id))
                {
                    getData = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                    obj = new AppCache(redisCacheURL);
                    getData = getData == null ? AppCache.ItemMASList : getData;
                    int Count = (from IM in getData
                                 where IM.ItemGroupId == id && IM.IsActive == true && IM.IsDeleted == true
                                 select IM.Id).Count();
                    SGMData = cache.GetData<List<SubGroupMASDTO>>("SubGroupMAS");
                    obj = new AppCache(redisCacheURL);
                    SGMData = SGMData == null ? AppCache.SubGroupMASList : SGMData;
                    int SGMCount = (from SGM in SGMData
                                    where SGM.GroupId == id && SGM.IsActive == true && SGM.IsDeleted == true
                                    select SGM.Id).Count();
                    if (Count > 0)
                    {
                        Result = "Item Master";
                    }
                    else if (SGMCount > 0)
                    {
                        Result = "Sub Group Master";
                    }
                    else
                    {
                        objGroupMASDBMgr = new GroupMASDBMgr();
                        Result = Convert.ToString(objGroupMASDBMgr.Active(id,Status));
                        obj = new AppCache(redisCacheURL);
                        AppCache.GroupMASList = null;
                        var getData2 = AppCache.GroupMASList;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return Result;
        }

        /// <summary>
        /// Validates and inserts without the duplicate check or cache reset of CreateCustom; the
        /// new id is written back onto the passed DTO, so the caller's object changes as well as
        /// receiving the return value.
        /// </summary>
        public int Create(GroupMASDTO objGroupMAS)
        {
            string ID = null;
            GroupMASDBMgr objGroupMASDBMgr = null;
            try
            {
                using (AuditScope.Create("GroupMAS: Create", () => objGroupMAS))
                {
                    string ValidationMsg = string.Empty;

                    if (GroupMASRules.IsValid(objGroupMAS, out ValidationMsg))
                    {
                        objGroupMASDBMgr = new GroupMASDBMgr();
                        objGroupMAS.Id = objGroupMASDBMgr.Create(objGroupMAS);
                    }
                    else
                        throw new Exception(ValidationMsg);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objGroupMAS.Id;
        }

        /// <summary>
        /// Validates and updates without a duplicate check or cache reset, returning the database
        /// manager's bool directly.
        /// </summary>
        public bool Update(GroupMASDTO objGroupMAS)
        {
            string ID = null;
            bool result = false;
            GroupMASDBMgr objGroupMASDBMgr = null;
            try
            {
                using (AuditScope.Create("GroupMAS: Update", () => objGroupMAS))
                {
                    string ValidationMsg = string.Empty;

                    if (GroupMASRules.IsValid(objGroupMAS, out ValidationMsg))
                    {
                        objGroupMASDBMgr = new GroupMASDBMgr();
                        result = objGroupMASDBMgr.Update(objGroupMAS);
                    }
                    else
                        throw new Exception(ValidationMsg);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }
        /// <summary>
        /// Reads straight from the database manager inside an audit scope; a missing id yields
        /// whatever GetByID returns for it.
        /// </summary>
        public GroupMASDTO GetById(int id)
        {
            GroupMASDTO getData = null;
            GroupMASDBMgr objGroupMASDBMgr = new GroupMASDBMgr();
            try
            {
                using (AuditScope.Create("GroupMAS: GetById", () => id))
                {
                    getData = objGroupMASDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return getData;
        }
        /// <summary>
        /// Always reads the full list from the database, not the cache, so it reflects writes that
        /// have not yet reached AppCache.
        /// </summary>
        public List<GroupMASDTO> List()
        {
            List<GroupMASDTO> GroupMASList = null;
            GroupMASDBMgr objGroupMASDBMgr = null;
            try
            {

                using (var _auditScope = AuditScope.Create("GroupMAS: List", () => GroupMASList))
                {
                    string _eventType = _auditScope.EventType;
                    objGroupMASDBMgr = new GroupMASDBMgr();
                    GroupMASList = new List<GroupMASDTO>();
                    GroupMASList = objGroupMASDBMgr.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return GroupMASList;
        }

        /// <summary>
        /// Same pass-through as ListGroupMASByProductTypeMASIdCustom; the empty list built first is
        /// replaced by the manager's result.
        /// </summary>
        public List<GroupMASDTO> ListGroupMASByProductTypeMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<GroupMASDTO> GroupMASList = null;
            GroupMASDBMgr objGroupMASDBMgr = null;
            try
            {

                using (var _auditScope = AuditScope.Create("GroupMAS: List", () => GroupMASList))
                {
                    string _eventType = _auditScope.EventType;
                    objGroupMASDBMgr = new GroupMASDBMgr();
                    GroupMASList = new List<GroupMASDTO>();
                    GroupMASList = objGroupMASDBMgr.ListGroupMASByProductTypeMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return GroupMASList;
        }

        public bool Delete(int id)
        {
            GroupMASDBMgr objGroupMASDBMgr = null;
            bool result = false;
            try
            {

                using (AuditScope.Create("GroupMAS: Delete", () => id))
                {
                    objGroupMASDBMgr = new GroupMASDBMgr();
                }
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
