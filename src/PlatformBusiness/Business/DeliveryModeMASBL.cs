/*
 * Business layer for delivery modes. Each public method opens an audit scope, validates writes
 * with the core rules and then calls DeliveryModeMASDBMgr. The custom methods read the list from
 * the CacheService key "DeliveryModeMAS" and fall back to AppCache's static list when that returns
 * null. After a write they reset AppCache's list. Any failure reaches the caller as a plain
 * Exception that keeps the original message and holds the original as its inner exception.
 */
using CoreDomain;
using System;
using System.Collections.Generic;
using System.Linq;
using PlatformDataAccess.DataAccessMgr;
using GarvenorOnePlatform;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    /// <summary>
    /// This is DeliveryModeMASBL Class.
    /// </summary>
    public class DeliveryModeMASBL : IDeliveryModeMASBL
    {
        /// <summary>
        /// Static and shared by every instance, yet each constructor replaces it, so the most
        /// recently created instance decides which client all instances use.
        /// </summary>
        public static CacheService cache;
        private string redisCacheURL = DataFactory.GetCacheConnectionstring();
        /// <summary>
        /// Holds the AppCache built most recently by any method; the code itself reads AppCache's
        /// static lists rather than members of this object.
        /// </summary>
        public static AppCache obj;
        #region CustomMethods

        public DeliveryModeMASBL()
        {
             
                cache = new GarvenorOnePlatform.CacheService(redisCacheURL);
        }
        /// <summary>
        ///  DeliveryModeMAS Create Method to save DeliveryModeMAS  -
        /// </summary>
        /// <value>자동 구현 속성</value>
        /// 
        public string CreateCustom(DeliveryModeMASDTO objDeliveryModeMAS)
        {
            string returnString = null;
            DeliveryModeMASDBMgr objDeliveryModeMASDBMgr = null;
            List<DeliveryModeMASDTO> DeliveryModeMASList;
            string duplicatee = null;
            try
            {
                // The DTO is passed as a lambda, so the scope reads it when it needs it instead of
                // capturing a value now. The scope ends when the using block is left, including
                // when an exception leaves it.
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("DeliveryModeMAS: Create", () => objDeliveryModeMAS))
                {
                    string errors = string.Empty;
                    // Invalid input takes the else branch, which throws the rules' error text. The
                    // outer catch then wraps that exception once more with the same message.
                    if (CoreRules.DeliveryModeMASRules.IsValid(objDeliveryModeMAS, out errors))
                    {
                        // The cache is tried first, and a null result falls back to AppCache's
                        // static list. AppCache is constructed with the connection string before
                        // that fallback is read, and every custom method keeps this order.
                        DeliveryModeMASList = cache.GetData<List<DeliveryModeMASDTO>>("DeliveryModeMAS");
                        obj = new AppCache(redisCacheURL);
                        DeliveryModeMASList = DeliveryModeMASList == null ? AppCache.DeliveryModeMASList : DeliveryModeMASList;
                        /*Duplicate Check*/
                        var duplicateCheck = DeliveryModeMASList.Where(dm => dm.DeliveryModeDesc.ToLower() == objDeliveryModeMAS.DeliveryModeDesc.ToLower() && dm.IsDeleted == true && dm.HospitalId == objDeliveryModeMAS.HospitalId && dm.BranchId == objDeliveryModeMAS.BranchId).Select(dm => dm.DeliveryModeDesc).Count();

                        // Matches are counted case-insensitively on the description, within the
                        // same HospitalId and BranchId, and only among entries whose IsDeleted is
                        // true. For example, "Courier" against a cached "COURIER" counts 1, so the
                        // method returns "Already" and never reaches the database. A null
                        // description on either side throws inside the query.
                        if (duplicateCheck > 0)
                        {
                            duplicatee = "Already";
                        }
                        else
                        {
                            objDeliveryModeMASDBMgr = new DeliveryModeMASDBMgr();
                            // Otherwise the result is whatever the data manager's Create returns,
                            // converted to text. Callers tell a blocked save from a completed one
                            // by comparing the result with "Already".
                            duplicatee = Convert.ToString(objDeliveryModeMASDBMgr.Create(objDeliveryModeMAS));

                            obj = new AppCache(redisCacheURL);
                            // Nulls AppCache's static list after the write and reads the property
                            // once. Whatever its getter does for a null list therefore runs now
                            // rather than on the next lookup.
                            AppCache.DeliveryModeMASList = null;
                            List<DeliveryModeMASDTO> temp = AppCache.DeliveryModeMASList;
                        }

                    }
                    else
                    {
                        throw new Exception(errors);
                    }
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return duplicatee;
        }

        /// <summary>
        ///  DeliveryModeMAS editUpdate Method to edit DeliveryModeMAS  -
        /// </summary>
        /// <param name="DeliveryModeMASDTO"></param>
        /// <returns>This Returns string value</returns>
        public string UpdateCustom(DeliveryModeMASDTO objDeliveryModeMAS)
        {
            string returnString = null;
            bool duplicatee = false;
            DeliveryModeMASDBMgr objDeliveryModeMASDBMgr = null;
            string duplicate = null;
            List<DeliveryModeMASDTO> DeliveryModeMASList = new List<DeliveryModeMASDTO>();

            try
            {
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("DeliveryModeMAS: Update", () => objDeliveryModeMAS))
                {
                    string errors = string.Empty;
                    if (CoreRules.DeliveryModeMASRules.IsValid(objDeliveryModeMAS, out errors))
                    {
                        DeliveryModeMASList = cache.GetData<List<DeliveryModeMASDTO>>("DeliveryModeMAS");
                        obj = new AppCache(redisCacheURL);
                        DeliveryModeMASList = DeliveryModeMASList == null ? AppCache.DeliveryModeMASList : DeliveryModeMASList;
                        /*Duplicate Check*/
                        var duplicateCheck = DeliveryModeMASList.Where(dm => dm.DeliveryModeDesc.ToLower() == objDeliveryModeMAS.DeliveryModeDesc.ToLower() && dm.Id != objDeliveryModeMAS.Id && dm.IsDeleted == true && dm.HospitalId == objDeliveryModeMAS.HospitalId && dm.BranchId == objDeliveryModeMAS.BranchId).Select(dm => dm.DeliveryModeDesc).Count();

                        // Same rule as on create, except that the entry carrying the record's own
                        // Id is left out. Saving a record with an unchanged description therefore
                        // does not clash with itself.
                        if (duplicateCheck > 0)
                        {
                            duplicate = "Already";
                        }
                        else
                        {
                            objDeliveryModeMASDBMgr = new DeliveryModeMASDBMgr();
                            // The data manager's Update returns a bool, so a save that gets past
                            // the duplicate check yields the text "True" or "False".
                            duplicate = Convert.ToString(objDeliveryModeMASDBMgr.Update(objDeliveryModeMAS));

                            obj = new AppCache(redisCacheURL);
                            AppCache.DeliveryModeMASList = null;
                            List<DeliveryModeMASDTO> temp = AppCache.DeliveryModeMASList;
                        }

                    }
                    else
                    {
                        throw new Exception(errors);
                    }
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return duplicate;
        }

        public List<DeliveryModeMASDTO> ListCustom()
        {
            List<DeliveryModeMASDTO> DeliveryModeMASList = null;
            DeliveryModeMASDBMgr objDeliveryModeMASDBMgr = null;
            string message = null;
            try
            {
                // The lambda captures the variable rather than its current null value, so a read
                // of the audit target after the assignment below sees the loaded list.
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("DeliveryModeMAS: List", () => DeliveryModeMASList))
                {
                    message = auditScope.EventType;


                    // Served only from the cache or AppCache. Unlike List, this path never queries
                    // DeliveryModeMASDBMgr.
                    DeliveryModeMASList = cache.GetData<List<DeliveryModeMASDTO>>("DeliveryModeMAS");
                    obj = new AppCache(redisCacheURL);
                    DeliveryModeMASList = DeliveryModeMASList == null ? AppCache.DeliveryModeMASList : DeliveryModeMASList;

                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return DeliveryModeMASList;
        }

        /// <summary>
        ///  DeliveryModeMAS delete Method to delete DeliveryModeMAS  -
        /// </summary>
        /// <param name="id"></param>
        /// <returns>This Returns boolean value</returns>
        public bool DeleteCustom(int id)
        {
            DeliveryModeMASDBMgr oDataAccessManager = null;
            bool returnBoolean = false;
            try
            {
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("DeliveryModeMAS: Delete", () => id))
                {
                    oDataAccessManager = new DeliveryModeMASDBMgr();
                    // Deletes through the data manager with no dependency check and returns its
                    // bool unchanged. The AppCache reset below runs whatever that bool is.
                    returnBoolean = oDataAccessManager.Delete(id);

                    obj = new AppCache(redisCacheURL);
                    AppCache.DeliveryModeMASList = null;
                    List<DeliveryModeMASDTO> temp = AppCache.DeliveryModeMASList;
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return returnBoolean;
        }


        /// <summary>
        ///  DeliveryModeMAS Active Method to set the status of DeliveryModeMAS  -
        /// </summary>
        /// <param name="id"></param>
        /// <returns>This Returns boolean value</returns>
        public bool Active(int id, bool Status)
        {
            DeliveryModeMASDBMgr oDataAccessManager = null;
            bool returnBoolean = false;
            try
            {
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("DeliveryModeMAS: Delete", () => id))
                {
                    oDataAccessManager = new DeliveryModeMASDBMgr();
                    // Sets the active flag to Status through the data manager and returns its
                    // result. As with delete, the AppCache list is reset afterwards whether the
                    // result is true or false.
                    returnBoolean = oDataAccessManager.Active(id, Status);

                    obj = new AppCache(redisCacheURL);
                    AppCache.DeliveryModeMASList = null;
                    List<DeliveryModeMASDTO> temp = AppCache.DeliveryModeMASList;
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return returnBoolean;
        }


        #endregion CustomMethods
        #region DefaultMethods

        /// <summary>
        ///  DeliveryModeMAS Create Method to save DeliveryModeMAS  -
        /// </summary>
        /// <value>Auto implements attribute</value>
        /// 
        public int Create(DeliveryModeMASDTO objDeliveryModeMAS)
        {
            DeliveryModeMASDBMgr objDeliveryModeMASDBMgr = null;
            try
            {
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("DeliveryModeMAS: Create", () => objDeliveryModeMAS))
                {
                    string errors = string.Empty;

                    // This path has no duplicate check and no AppCache reset. The key returned by
                    // the data manager is written into the DTO's Id, which is also the return
                    // value.
                    if (CoreRules.DeliveryModeMASRules.IsValid(objDeliveryModeMAS, out errors))
                    {
                        objDeliveryModeMASDBMgr = new DeliveryModeMASDBMgr();
                        objDeliveryModeMAS.Id = objDeliveryModeMASDBMgr.Create(objDeliveryModeMAS);

                    }
                    else
                    {
                        throw new Exception(errors);
                    }
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return objDeliveryModeMAS.Id;
        }

        /// <summary>
        ///  DeliveryModeMAS editUpdate Method to edit DeliveryModeMAS  -
        /// </summary>
        /// <param name="DeliveryModeMASDTO"></param>
        /// <returns>This Returns boolean value</returns>
        public bool Update(DeliveryModeMASDTO objDeliveryModeMAS)
        {
            bool returnString = false;
            DeliveryModeMASDBMgr objDeliveryModeMASDBMgr = null;
            try
            {
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("DeliveryModeMAS: Update", () => objDeliveryModeMAS))
                {
                    #region BusinessRule
                    string errors = string.Empty;
                    
                    if (CoreRules.DeliveryModeMASRules.IsValid(objDeliveryModeMAS, out errors))
                    {

                        objDeliveryModeMASDBMgr = new DeliveryModeMASDBMgr();
                        // Returns the data manager's bool directly. Unlike UpdateCustom, there is
                        // no duplicate check and no AppCache reset.
                        returnString = objDeliveryModeMASDBMgr.Update(objDeliveryModeMAS);
                    }
                    else
                    {
                        throw new Exception(errors);
                    }
                    #endregion BusinessRule
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return returnString;
        }

        /// <summary>
        ///  DeliveryModeMAS getByID Method to get DeliveryModeMAS  -
        /// </summary>
        /// <param name="id"></param>
        /// <returns>This Returns DeliveryModeMASBusinessEntity</returns>
        public DeliveryModeMASDTO GetById(int id)
        {
            DeliveryModeMASDTO DeliveryModeMASBusinessEntity = null;
            // Created before the try, so an exception from this constructor reaches the caller
            // without the usual wrapping.
            DeliveryModeMASDBMgr DeliveryModeMASDBMgrObj = new DeliveryModeMASDBMgr();
            try
            {
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("DeliveryModeMAS: GetById", () => id))
                {
                    // Reads straight from the data manager and bypasses both the cache and
                    // AppCache.
                    DeliveryModeMASBusinessEntity = DeliveryModeMASDBMgrObj.GetByID(id);
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return DeliveryModeMASBusinessEntity;
        }

        /// <summary>
        ///  DeliveryModeMAS list Method to List DeliveryModeMAS  -
        /// </summary>
        /// <returns>This Returns List</returns>
        public List<DeliveryModeMASDTO> List()
        {
            List<DeliveryModeMASDTO> DeliveryModeMASList = null;
            DeliveryModeMASDBMgr objDeliveryModeMASDBMgr = null;
            string message = null;
            try
            {
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("DeliveryModeMAS: List", () => DeliveryModeMASList))
                {
                    message = auditScope.EventType;
                    objDeliveryModeMASDBMgr = new DeliveryModeMASDBMgr();
                    DeliveryModeMASList = new List<DeliveryModeMASDTO>();
                    // Queries the data manager on every call, unlike ListCustom, which prefers the
                    // cached list.
                    DeliveryModeMASList = objDeliveryModeMASDBMgr.List();
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return DeliveryModeMASList;
        }

        /// <summary>
        ///  DeliveryModeMAS delete Method to delete DeliveryModeMAS  -
        /// </summary>
        /// <param name="id"></param>
        /// <returns>This Returns boolean value</returns>
        public bool Delete(int id)
        {
            DeliveryModeMASDBMgr oDataAccessManager = null;
            bool returnBoolean = false;
            try
            {
                using (Audit.Core.AuditScope auditScope = Audit.Core.AuditScope.Create("DeliveryModeMAS: Delete", () => id))
                {
                    oDataAccessManager = new DeliveryModeMASDBMgr();
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return returnBoolean;
        }


        #endregion DefaultMethods
    }
}
