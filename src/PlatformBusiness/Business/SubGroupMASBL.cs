/*
 * Business-layer operations for sub-group master records. The operations validate input with
 * SubGroupMASRules, check for conflicts against lists read from a cache, and pass writes and
 * queries to SubGroupMASDBMgr. Each operation runs inside an Audit.NET scope and rethrows any
 * failure as a plain Exception that carries the original message and keeps the original as its
 * inner exception. The "Custom" variants return strings, with sentinel values such as "Already" or
 * "Item Master" when a conflict blocks the write. After a successful write they set
 * AppCache.SubGroupMASList to null and read it back. Cached lists come first from CacheService and
 * otherwise from AppCache's static properties.
 */
using CoreDomain;
using CoreRules;
using PlatformDataAccess.DataAccessMgr;
using GarvenorOnePlatform;
using PlatformBaseLibrary;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PlatformBusiness.Business
{
    /// <summary>
    /// The two static cache fields are shared by every instance and every thread, so constructing
    /// any SubGroupMASBL replaces the CacheService that all other instances then use.
    /// </summary>
    public class SubGroupMASBL : ISubGroupMASBL
    {
        /// <summary>
        /// The cache
        /// </summary>
        public static CacheService cache;

        /// <summary>
        /// Reassigned with a new AppCache before each use of AppCache's static lists. The methods
        /// here read those lists through the type, not through this instance.
        /// </summary>
        public static AppCache obj;

       /// <summary>
       /// Instance field initialisers run before the constructor body, so this connection string is
       /// already set when the constructor builds the shared CacheService from it.
       /// </summary>
       string redisCacheURL = DataFactory.GetCacheConnectionstring();
         /// <summary>
         /// Each construction overwrites the static cache with a fresh CacheService for the same
         /// connection string.
         /// </summary>
         public SubGroupMASBL()
        {
            cache = new CacheService(redisCacheURL);
        }
        #region Package helper methods
        #region Life Cycle Methods
        /// <summary>
        /// Creates the custom.
        /// </summary>
        /// <param name="objSubGroupMAS">The object sub group mas.</param>
        /// <returns></returns>
        public string CreateCustom(SubGroupMASDTO objSubGroupMAS)
        {
            // validationMessage is declared here but never read; the message that matters comes
            // from IsValid's out parameter.
            string validationMessage = null;
            SubGroupMASDBMgr objSubGroupMASDBMgr = null;
            List<SubGroupMASDTO> SubGroupMASList = null;
            string result = null;
            try
            {
                using (var scope = Audit.Core.AuditScope.Create("SubGroupMAS: Create",
                    () => objSubGroupMAS))
                {
                    string errorMessage = string.Empty;


                    // A failed rule check throws with the rules' message. The catch below then
                    // wraps it, so callers see that message on the outer exception.
                    if (SubGroupMASRules.IsValid(objSubGroupMAS, out errorMessage))
                    {
                        // The "SubGroupMAS" key is tried first. If that read returns null, the
                        // static AppCache.SubGroupMASList is used instead. If both are null, the
                        // Where below throws ArgumentNullException, which the catch wraps.
                        SubGroupMASList = cache.GetData<List<SubGroupMASDTO>>("SubGroupMAS");
                        obj = new AppCache(redisCacheURL);
                        SubGroupMASList = SubGroupMASList == null ? AppCache.SubGroupMASList : SubGroupMASList;
                        // Counts cached entries whose Name matches case-insensitively through
                        // ToLower, whose IsDeleted is true, and whose HospitalId and BranchId
                        // equal the incoming record's. For example, an input "Tablets" matches a
                        // cached "TABLETS" with the same hospital and branch. A null Name on
                        // either side throws NullReferenceException.
                        var LoadCount = SubGroupMASList.Where(subm => subm.Name.ToLower() == objSubGroupMAS.Name.ToLower() && subm.IsDeleted == true && subm.HospitalId == objSubGroupMAS.HospitalId && subm.BranchId == objSubGroupMAS.BranchId).Select(subm => subm.Name).Count();
                        if (LoadCount > 0)
                        {
                            // The sentinel "Already" is returned instead of a numeric result, so
                            // callers must compare the string before treating it as a value from
                            // the data layer.
                            result = "Already";
                        }
                        else
                        {
                            objSubGroupMASDBMgr = new SubGroupMASDBMgr();
                            // The data manager's return value is turned into a string for the
                            // caller; its meaning depends on SubGroupMASDBMgr.Create.
                            result = Convert.ToString(objSubGroupMASDBMgr.Create(objSubGroupMAS));
                            obj = new AppCache(redisCacheURL);
                            // Setting the static list to null and then reading it back is the step
                            // that follows every successful write here. Whatever AppCache does on
                            // that read decides what later cache fallbacks see.
                            AppCache.SubGroupMASList = null;
                            SubGroupMASList = AppCache.SubGroupMASList;
                        }
                    }
                    else
                    {
                        throw new Exception(errorMessage);
                    }
                   
                }

            }
            catch (Exception exp)
            {
                // Wrapping keeps the message and the original exception as InnerException, but the
                // outer type is always plain Exception.
                throw new Exception(exp.Message, exp);
            }
            return result;
        }
        #endregion
        /// <summary>
        /// Updates the custom.
        /// </summary>
        /// <param name="objSubGroupMAS">The object sub group mas.</param>
        /// <returns></returns>
        public string UpdateCustom(SubGroupMASDTO objSubGroupMAS)
        {
            string validationMessage = null;
            bool isValid = false;
            SubGroupMASDBMgr objSubGroupMASDBMgr = null;
            List<SubGroupMASDTO> SubGroupMASList = null;
            string result = null;
            try
            {
                using (var scope = Audit.Core.AuditScope.Create("SubGroupMAS: Update",
                    () => objSubGroupMAS))
                {
                    string errorMessage = string.Empty;
                    if (SubGroupMASRules.IsValid(objSubGroupMAS, out errorMessage))
                    {
                        SubGroupMASList = cache.GetData<List<SubGroupMASDTO>>("SubGroupMAS");
                        obj = new AppCache(redisCacheURL);
                        SubGroupMASList = SubGroupMASList == null ? AppCache.SubGroupMASList : SubGroupMASList;
                        // Same duplicate test as CreateCustom, plus Id inequality so the record
                        // being updated does not count against itself. For example, renaming
                        // record 7 to its own current name finds only record 7, which is excluded,
                        // so the update goes ahead.
                        var LoadCount = SubGroupMASList.Where(subm => subm.Name.ToLower() == objSubGroupMAS.Name.ToLower() && subm.Id != objSubGroupMAS.Id && subm.IsDeleted == true && subm.HospitalId == objSubGroupMAS.HospitalId && subm.BranchId == objSubGroupMAS.BranchId).Select(subm => subm.Name).Count();

                        if (LoadCount > 0)
                        {
                            result = "Already";
                        }
                        else
                        {
                            objSubGroupMASDBMgr = new SubGroupMASDBMgr();
                            // Runs only when no conflicting entry was found. The boolean from
                            // Update becomes "True" or "False" as text.
                            result = Convert.ToString(objSubGroupMASDBMgr.Update(objSubGroupMAS));
                            obj = new AppCache(redisCacheURL);
                            AppCache.SubGroupMASList = null;
                            SubGroupMASList = AppCache.SubGroupMASList;
                        }
                    }
                    else
                    {
                        throw new Exception(errorMessage);
                    }
                    
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return result;
        }

       /// <summary>
       /// Reads a single record straight from the data layer by id, with no cache lookup, inside an
       /// audit scope that records the id.
       /// </summary>
       public SubGroupMASDTO GetByIdCustom(int id)
        {
            SubGroupMASDTO objSubGroupMASDTO = null;
            SubGroupMASDBMgr objSubGroupMASBL = new SubGroupMASDBMgr();
            try
            {
                using (var scope = Audit.Core.AuditScope.Create("SubGroupMAS: GetById", () => id))
                {
                    objSubGroupMASDTO = objSubGroupMASBL.GetByID(id);
                }

            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return objSubGroupMASDTO;
        }

        /// <summary>
        /// Lists this instance.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<object> ListCustom()
        {
            List<SubGroupMASDTO> SubGroupMASList = null;
            SubGroupMASDBMgr objSubGroupMASDBMgr = null;
            List<GroupMASDTO> GroupMASList = null;
            List<ProductTypeMASDTO> ProductTypeMASList = null;
            IEnumerable<object> OutputList = null;
            string auditType = null;
            try
            {
                using (var scope = Audit.Core.AuditScope.Create("SubGroupMAS: List", () => SubGroupMASList))
                {
                    auditType = scope.EventType;
                    // All three lists come from CacheService when present and otherwise from the
                    // matching AppCache static list. A null in both sources makes the Join throw.
                    ProductTypeMASList = cache.GetData<List<ProductTypeMASDTO>>("ProductTypeMAS");
                    GroupMASList = cache.GetData<List<GroupMASDTO>>("GroupMAS");
                    SubGroupMASList = cache.GetData<List<SubGroupMASDTO>>("SubGroupMAS");

                    obj = new AppCache(redisCacheURL);
                    ProductTypeMASList = ProductTypeMASList == null ? AppCache.ProductTypeMASList : ProductTypeMASList;
                    GroupMASList = GroupMASList == null ? AppCache.GroupMASList : GroupMASList;
                    SubGroupMASList = SubGroupMASList == null ? AppCache.SubGroupMASList : SubGroupMASList;

                    // The counter is captured by the lambda below. Join is deferred, so row
                    // numbers are assigned when the caller enumerates, not here.
                    int count = 1;
                    // Inner join on GroupId to group Id, so sub-groups whose GroupId matches no
                    // group are left out. Each row pairs sub-group fields with the group's name
                    // and id, and starts with a running number from 1. Enumerating the result a
                    // second time continues from the last number, because count is not reset.
                    // Exceptions during enumeration also escape this method's try/catch.
                    OutputList = SubGroupMASList.Join(GroupMASList, sgm => sgm.GroupId, gm => gm.Id, (sgm, gm) => new SubGroupListRow<int, int, string, string, int, string, bool, int?, int?, int>(count++, sgm.Id, sgm.Name, gm.Name, gm.Id, sgm.Code, sgm.IsActive, sgm.HospitalId, sgm.BranchId, sgm.GroupId));
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return OutputList;
        }
        /// <summary>
        /// Lists the sub group mas by group mas identifier custom.
        /// </summary>
        /// <param name="Id">The group mas identifier</param>
        /// <param name="startDate">The start Date.</param>
        /// <param name="endDate">The end Date.</param>
        /// <param name="pageNum">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <returns></returns>
        public List<SubGroupMASDTO> ListSubGroupMASByGroupMASIdCustom(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<SubGroupMASDTO> SubGroupMASList = null;
            SubGroupMASDBMgr objSubGroupMASDBMgr = null;
            string auditType = null;
            try
            {
                using (var scope = Audit.Core.AuditScope.Create("SubGroupMAS: List", () => SubGroupMASList))
                {
                    auditType = scope.EventType;
                    objSubGroupMASDBMgr = new SubGroupMASDBMgr();
                    SubGroupMASList = new List<SubGroupMASDTO>();
                    // The empty list created just above is replaced by the data manager's result.
                    // Id, date range and paging values are passed through unchanged.
                    SubGroupMASList = objSubGroupMASDBMgr.ListSubGroupMASByGroupMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return SubGroupMASList;
        }
        /// <summary>
        /// Removal is refused, returning "Item Master", while any cached item references this
        /// sub-group. Otherwise the data manager's result is returned as text.
        /// </summary>
        public string DeleteCustom(int id)
        {
            SubGroupMASDBMgr objSubGroupMASDBMgr = null;
            bool result = false;
            List<ItemMASDTO> ItemMASList = null;
            string result1 = null;
            try
            {
                using (var scope = Audit.Core.AuditScope.Create("SubGroupMAS: Delete",
                   () => id))
                {
                    ItemMASList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                    obj = new AppCache(redisCacheURL);
                    ItemMASList = ItemMASList == null ? AppCache.ItemMASList : ItemMASList;

                    // Counts cached items with SubGroupId equal to id and both IsActive and
                    // IsDeleted true. Any count above zero blocks the data-layer call.
                    var LoadCount = ItemMASList.Where(IM => IM.SubGroupId == id && IM.IsActive == true && IM.IsDeleted == true).Select(IM => IM.Id).Count();
                    if (LoadCount > 0)
                    {
                        result1 = "Item Master";
                    }
                    else
                    {
                        objSubGroupMASDBMgr = new SubGroupMASDBMgr();
                        // Only reached when no blocking item was counted. Afterwards the AppCache
                        // sub-group list is set to null and read back, as after other writes here.
                        result1 = Convert.ToString(objSubGroupMASDBMgr.Delete(id));
                        obj = new AppCache(redisCacheURL);
                        AppCache.SubGroupMASList = null;
                        List<SubGroupMASDTO> MRPList = AppCache.SubGroupMASList;
                    }
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return result1;
        }

        //Action to IsActive or Inactive 
        public string Active(int id, bool Status)
        {
            SubGroupMASDBMgr objSubGroupMASDBMgr = null;
            bool result = false;
            List<ItemMASDTO> ItemMASList = null;
            string result1 = null;
            try
            {
                using (var scope = Audit.Core.AuditScope.Create("SubGroupMAS: Delete",
                   () => id))
                {
                    // Uses the same item check as DeleteCustom, so a sub-group with blocking items
                    // can be neither deleted nor toggled; "Item Master" is returned instead.
                    ItemMASList = cache.GetData<List<ItemMASDTO>>("ItemMAS");

                    obj = new AppCache(redisCacheURL);
                    ItemMASList = ItemMASList == null ? AppCache.ItemMASList : ItemMASList;

                    var LoadCount = ItemMASList.Where(IM => IM.SubGroupId == id && IM.IsActive == true && IM.IsDeleted == true).Select(IM => IM.Id).Count();
                    if (LoadCount > 0)
                    {
                        result1 = "Item Master";
                    }
                    else
                    {
                        objSubGroupMASDBMgr = new SubGroupMASDBMgr();
                        // Status is passed straight to the data layer, and its result is converted
                        // to text.
                        result1 = Convert.ToString(objSubGroupMASDBMgr.Active(id, Status));
                        obj = new AppCache(redisCacheURL);
                        AppCache.SubGroupMASList = null;
                        List<SubGroupMASDTO> MRPList = AppCache.SubGroupMASList;
                    }
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return result1;
        }

        #region Life Cycle Methods

        /// <summary>
        /// Validates, then writes without any duplicate or cache check, and returns the id produced
        /// by the data layer.
        /// </summary>
        public int Create(SubGroupMASDTO objSubGroupMAS)
        {
            string validationMessage = null;
            SubGroupMASDBMgr objSubGroupMASDBMgr = null;
            try
            {
                using (var scope = Audit.Core.AuditScope.Create("SubGroupMAS: Create",
                    () => objSubGroupMAS))
                {
                    string errorMessage = string.Empty;


                    if (SubGroupMASRules.IsValid(objSubGroupMAS, out errorMessage))
                    {
                        objSubGroupMASDBMgr = new SubGroupMASDBMgr();
                        // The new id is stored back on the caller's DTO, so the argument object is
                        // changed as well as returned.
                        objSubGroupMAS.Id = objSubGroupMASDBMgr.Create(objSubGroupMAS);
                    }
                    else
                    {
                        throw new Exception(errorMessage);
                    }
                   
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return objSubGroupMAS.Id;
        }
        #endregion
        /// <summary>
        /// Validates and writes without a duplicate check, returning the data manager's boolean. A
        /// rule failure throws instead of returning false.
        /// </summary>
        public bool Update(SubGroupMASDTO objSubGroupMAS)
        {
            string validationMessage = null;
            bool isValid = false;
            SubGroupMASDBMgr objSubGroupMASDBMgr = null;
            try
            {
                using (var scope = Audit.Core.AuditScope.Create("SubGroupMAS: Update",
                    () => objSubGroupMAS))
                {
                    string errorMessage = string.Empty;
                    if (SubGroupMASRules.IsValid(objSubGroupMAS, out errorMessage))
                    {
                        objSubGroupMASDBMgr = new SubGroupMASDBMgr();
                        isValid = objSubGroupMASDBMgr.Update(objSubGroupMAS);
                    }
                    else
                    {
                        throw new Exception(errorMessage);
                    }
                    
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return isValid;
        }
        /// <summary>
        /// Gets the by identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        public SubGroupMASDTO GetById(int id)
        {
            SubGroupMASDTO SubGroupMASList = null;
            SubGroupMASDBMgr objSubGroupMASBL = new SubGroupMASDBMgr();
            try
            {
                using (var scope = Audit.Core.AuditScope.Create("SubGroupMAS: GetById", () => id))
                {
                    // Runs the same data-layer call as GetByIdCustom; despite the local's name,
                    // the result is a single DTO or whatever GetByID returns for an unknown id.
                    SubGroupMASList = objSubGroupMASBL.GetByID(id);
                }

            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return SubGroupMASList;
        }

        /// <summary>
        /// Lists this instance.
        /// </summary>
        /// <returns></returns>
        public List<SubGroupMASDTO> List()
        {
            List<SubGroupMASDTO> SubGroupMASList = null;
            SubGroupMASDBMgr objSubGroupMASDBMgr = null;
            string auditType = null;
            try
            {
                using (var scope = Audit.Core.AuditScope.Create("SubGroupMAS: List", () => SubGroupMASList))
                {
                    auditType = scope.EventType;
                    objSubGroupMASDBMgr = new SubGroupMASDBMgr();
                    SubGroupMASList = new List<SubGroupMASDTO>();
                    // Reads the full list from the data layer rather than the cache. The audit
                    // scope's target delegate refers to this local, so it sees the list as it
                    // stands whenever the scope reads it.
                    SubGroupMASList = objSubGroupMASDBMgr.List();
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return SubGroupMASList;
        }
        /// <summary>
        /// Lists the sub group mas by group mas identifier.
        /// </summary>
        /// <param name="Id">The identifier.</param>
        /// <param name="startDate">The start date.</param>
        /// <param name="endDate">The end date.</param>
        /// <param name="pageNum">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <returns></returns>
        public List<SubGroupMASDTO> ListSubGroupMASByGroupMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<SubGroupMASDTO> SubGroupMASList = null;
            SubGroupMASDBMgr objSubGroupMASDBMgr = null;
            string auditType = null;
            try
            {
                using (var scope = Audit.Core.AuditScope.Create("SubGroupMAS: List", () => SubGroupMASList))
                {
                    auditType = scope.EventType;
                    objSubGroupMASDBMgr = new SubGroupMASDBMgr();
                    SubGroupMASList = new List<SubGroupMASDTO>();
                    // Passes paging and date filters straight to the data manager, exactly as the
                    // Custom variant above does.
                    SubGroupMASList = objSubGroupMASDBMgr.ListSubGroupMASByGroupMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return SubGroupMASList;
        }
        /// <summary>
        /// Deletes the specified identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        public bool Delete(int id)
        {
            SubGroupMASDBMgr objSubGroupMASDBMgr = null;
            bool result = false;
            try
            {
                using (var scope = Audit.Core.AuditScope.Create("SubGroupMAS: Delete",
                  () => id))
                {
                    objSubGroupMASDBMgr = new SubGroupMASDBMgr();
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return result;
        }
        #endregion
       
    }

}
