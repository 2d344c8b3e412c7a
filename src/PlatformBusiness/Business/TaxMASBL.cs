/*
 * Business layer for tax master records. It validates input, checks for duplicates or blocking
 * links against cached lists, calls TaxMASDBMgr for database work, and wraps each operation in an
 * AuditScope. Reads try the shared CacheService first under keys such as "TaxMAS",
 * "SubTaxMasterMAS" and "HSNTaxLinkMAS". When a key returns null, they use the static lists
 * exposed by AppCache, after building a new AppCache from the same connection string. The Custom
 * methods and Active reset AppCache.TaxMASList after a successful write. The base-region methods
 * go straight to the database manager without any cache lookup.
 */
using Audit.Core;
using CoreDomain;
using CoreRules;
using GarvenorOnePlatform;
using PlatformDataAccess.DataAccessMgr;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PlatformBusiness.Business
{
    public class TaxMASBL : ITaxMASBL
    {
        #region Cache Initialization
        /// <summary>
        /// Field initializers run before the constructor body, so this connection string is already
        /// set when the constructor builds the CacheService. Each later AppCache in this class is
        /// also built from it.
        /// </summary>
        private string redisCacheURL = PlatformBaseLibrary.DataFactory.GetCacheConnectionstring();
        /// <summary>
        /// Static and shared by every instance. Each cache-reading method overwrites it with a
        /// fresh AppCache before it reads AppCache's static lists.
        /// </summary>
        public static AppCache obj;
        /// <summary>
        /// Static, so every new TaxMASBL replaces the one CacheService that all instances share.
        /// </summary>
        public static CacheService cache;
        public TaxMASBL()
        {
            cache = new CacheService(redisCacheURL);
        }
        #endregion
        #region CustomRegion
        /// <summary>
        /// Returns "Already" when a matching tax exists. Otherwise it returns the new id from
        /// TaxMASDBMgr.Create as a string, for example 42 becomes "42". Invalid input throws with
        /// the TaxMASRules message.
        /// </summary>
        public string CreateCustom(TaxMASDTO objTaxMAS)
        {
            string ReturnValue = null;
            TaxMASDBMgr objRoleBL = null;
            List<TaxMASDTO> taxList;
            string rslt = null;
            try
            {
                using (AuditScope objAudit = AuditScope.Create("TaxMAS: Create", () => objTaxMAS))
                {
                    
                    string ErrorMessage = string.Empty;
                    if (TaxMASRules.IsValid(objTaxMAS, out ErrorMessage))
                    {
                        // Cache first. A null from the "TaxMAS" key falls back to
                        // AppCache.TaxMASList on the next lines.
                        taxList = cache.GetData<List<TaxMASDTO>>("TaxMAS");
                        obj = new AppCache(redisCacheURL);
                        taxList = taxList == null ? AppCache.TaxMASList : taxList;
                        // Counts rows with the same TaxName, TaxType, HospitalId and BranchId
                        // whose IsDeleted flag is true. For example, an existing row ("VAT", 0,
                        // hospital 1, branch 2) with IsDeleted true gives cnt 1, so no insert
                        // happens.
                        int cnt = (from rl in taxList where rl.TaxName == objTaxMAS.TaxName && rl.TaxType == objTaxMAS.TaxType &&  rl.IsDeleted && rl.HospitalId== objTaxMAS.HospitalId && rl.BranchId == objTaxMAS.BranchId select rl.TaxName).Count();

                        if (cnt > 0)
                        {
                            rslt = "Already";
                        }
                        else
                        {

                            objRoleBL = new TaxMASDBMgr();
                            rslt = Convert.ToString(objRoleBL.Create(objTaxMAS));
                            obj = new AppCache(redisCacheURL);
                            // After the insert, AppCache.TaxMASList is set to null and then read
                            // back through the property. This runs only on the insert path, not
                            // when "Already" is returned.
                            AppCache.TaxMASList = null;
                            List<TaxMASDTO> resultTax = AppCache.TaxMASList;
                        }
                       
                    }
                    else
                    {
                        // Raised inside the try, so the catch below rewraps it. Callers still see
                        // the TaxMASRules message as Message.
                        throw new Exception(ErrorMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                // Keeps the original message and attaches the original exception as
                // InnerException.
                throw new Exception(ex.Message, ex);
            }
            return rslt;
        }
        /// <summary>
        /// Same flow as CreateCustom. The non-duplicate result is the bool from TaxMASDBMgr.Update
        /// as a string, so "True" or "False".
        /// </summary>
        public string UpdateCustom(TaxMASDTO objTaxMAS)
        {
            string ReturnValue = null;
            bool Result = false;
            TaxMASDBMgr objRoleBL = null;
            List<TaxMASDTO> taxList;
            string result = null;
            try
            {
                using (AuditScope objAudit = AuditScope.Create("TaxMAS: Update", () => objTaxMAS))
                {
                    string ErrorMessage = string.Empty;
                    if (TaxMASRules.IsValid(objTaxMAS, out ErrorMessage))
                    {
                       
                        taxList = cache.GetData<List<TaxMASDTO>>("TaxMAS");
                        obj = new AppCache(redisCacheURL);
                        taxList = taxList == null ? AppCache.TaxMASList : taxList;
                        // Adds rl.Id != objTaxMAS.Id so the record being edited never counts
                        // against itself. Editing record 5 with unchanged fields gives cnt 0,
                        // while another record 7 with the same name, type, hospital and branch
                        // gives "Already".
                        int cnt = (from rl in taxList where rl.TaxName == objTaxMAS.TaxName && rl.TaxType == objTaxMAS.TaxType && rl.Id!=objTaxMAS.Id && rl.IsDeleted && rl.HospitalId == objTaxMAS.HospitalId && rl.BranchId == objTaxMAS.BranchId select rl.TaxName).Count();
                        if (cnt > 0)
                        {
                            result = "Already";
                        }
                        else
                        {
                            objRoleBL = new TaxMASDBMgr();
                            result = Convert.ToString(objRoleBL.Update(objTaxMAS));
                            obj = new AppCache(redisCacheURL);
                            AppCache.TaxMASList = null;
                            List<TaxMASDTO> resultC = AppCache.TaxMASList;

                        } 
                    }
                    else
                    {
                        throw new Exception(ErrorMessage);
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
        /// Reads one record straight from TaxMASDBMgr.GetByID, with no cache lookup or validation.
        /// </summary>
        public TaxMASDTO GetByIdCustom(int id)
        {
            TaxMASDTO objRole = null;
            TaxMASDBMgr objRoleBL = new TaxMASDBMgr();
            try
            {
                using (AuditScope objAudit = AuditScope.Create("TaxMAS: GetById", () => id))
                {
                    objRole = objRoleBL.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objRole;
        }
        /// <summary>
        /// Returns the cached "TaxMAS" list, or AppCache.TaxMASList when the cache has nothing. It
        /// does not filter by IsDeleted, hospital or branch.
        /// </summary>
        public List<TaxMASDTO> ListCustom()
        {
            List<TaxMASDTO> TaxMASList = null;
            TaxMASDBMgr objRoleBL = null;
            string evt = null;
            try
            {
                // The lambda captures the local variable rather than its current value. The audit
                // target therefore reflects whatever TaxMASList holds when the scope reads it,
                // which is null at creation.
                using (AuditScope objAudit = AuditScope.Create("TaxMAS: List", () => TaxMASList))
                {
                    evt = objAudit.EventType;
                    TaxMASList = cache.GetData<List<TaxMASDTO>>("TaxMAS");
                    obj = new AppCache(redisCacheURL);
                    TaxMASList = TaxMASList == null ? AppCache.TaxMASList : TaxMASList;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return TaxMASList;
        }
        /// <summary>
        /// Builds display rows for the tax grid from the tax list and the sub-type list, each taken
        /// from the cache or its AppCache fallback. The query is returned unmaterialized, so the
        /// join runs when the caller enumerates it, after this try/catch and audit scope have
        /// ended.
        /// </summary>
        public IEnumerable<object> TaxListCustom()
        {
            List<TaxMASDTO> TaxMASList = null;
            List<SubTaxMasterMASDTO> SubTaxMasterList = null;
            TaxMASDBMgr objRoleBL = null;
            string evt = null;
            IEnumerable<object> result = null;
            try
            {
                using (AuditScope objAudit = AuditScope.Create("TaxMAS: List", () => TaxMASList))
                {
                    evt = objAudit.EventType;
                    TaxMASList = cache.GetData<List<TaxMASDTO>>("TaxMAS");
                    SubTaxMasterList = cache.GetData<List<SubTaxMasterMASDTO>>("SubTaxMasterMAS");
                    obj = new AppCache(redisCacheURL);
                    TaxMASList = TaxMASList == null ? AppCache.TaxMASList : TaxMASList;
                    SubTaxMasterList = SubTaxMasterList == null ? AppCache.SubTaxMasterList : SubTaxMasterList;

                    // count is captured by the query's closure and increments only as rows are
                    // enumerated. One pass over three rows yields SlNo 1, 2, 3, and a second pass
                    // over the same result continues with 4, 5, 6.
                    int count = 1;
                    // This is an inner join, so a tax whose TaxSubType matches no sub-type Id is
                    // left out. TaxType 0 maps to "Sales Tax", 1 to "Purchase Tax", and any other
                    // value to an empty string.
                    result = (from tml in TaxMASList
                              join stm in SubTaxMasterList on tml.TaxSubType equals stm.Id
                              where tml.IsDeleted
                              select new
                              {
                                  SlNo=count++,
                                  Id=tml.Id,
                                  TaxCode=tml.TaxCode,
                                  TaxName=tml.TaxName,
                                  TaxType= (tml.TaxType==0) ? "Sales Tax": (tml.TaxType==1 ? "Purchase Tax":"") ,
                                  TaxSubType=stm.Name,
                                  Status=tml.IsActive,
                                  BranchId=tml.BranchId,
                                  HospitalId=tml.HospitalId,
                                  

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
        /// Returns "Hsn Master" without deleting when the tax is still linked in the HSN tax list.
        /// Otherwise it returns TaxMASDBMgr.Delete's result as a string and resets
        /// AppCache.TaxMASList.
        /// </summary>
        public string DeleteCustom(int id)
        {
            TaxMASDBMgr objRoleBL = null;
            List<HSNTaxLinkMASDTO> HSNTAXList;
            bool Result = false;
            string ReturnValue = null;
            try
            {
                using (AuditScope objAudit = AuditScope.Create("TaxMAS: Delete", () => id))
                {
                    HSNTAXList = cache.GetData<List<HSNTaxLinkMASDTO>>("HSNTaxLinkMAS");
                    obj = new AppCache(redisCacheURL);
                    HSNTAXList = HSNTAXList == null ? AppCache.HSNTaxLinkMASList : HSNTAXList;
                    // A link blocks the delete only when its TaxId equals id and both its IsActive
                    // and IsDeleted flags are true. A link with IsActive false does not block.
                    int Count = HSNTAXList.Where(HSNTAXLM => HSNTAXLM.TaxId == id && HSNTAXLM.IsActive && HSNTAXLM.IsDeleted).Select(HSNTAXLM => HSNTAXLM.Id).Count();
                    if (Count > 0)
                    {
                        ReturnValue = "Hsn Master";
                    }
                    else
                    {
                        objRoleBL = new TaxMASDBMgr();
                        ReturnValue = Convert.ToString(objRoleBL.Delete(id));
                        obj = new AppCache(redisCacheURL);
                        AppCache.TaxMASList = null;
                        List<TaxMASDTO> resultC = AppCache.TaxMASList;
                    }
                   
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return ReturnValue;
        }
        /// <summary>
        /// Applies the same HSN-link check as DeleteCustom before calling TaxMASDBMgr.Active with
        /// the requested Status. The same link blocks both activating and deactivating, and returns
        /// "Hsn Master".
        /// </summary>
        public string Active(int id, bool Status)
        {
            TaxMASDBMgr objRoleBL = null;
            List<HSNTaxLinkMASDTO> HSNTAXList;
            bool Result = false;
            string ReturnValue = null;
            try
            {
                // Audited under the same "TaxMAS: Delete" event type that DeleteCustom uses, with
                // the id as target.
                using (AuditScope objAudit = AuditScope.Create("TaxMAS: Delete", () => id))
                {
                    HSNTAXList = cache.GetData<List<HSNTaxLinkMASDTO>>("HSNTaxLinkMAS");
                    obj = new AppCache(redisCacheURL);
                    HSNTAXList = HSNTAXList == null ? AppCache.HSNTaxLinkMASList : HSNTAXList;
                    int Count = HSNTAXList.Where(HSNTAXLM => HSNTAXLM.TaxId == id && HSNTAXLM.IsActive && HSNTAXLM.IsDeleted).Select(HSNTAXLM => HSNTAXLM.Id).Count();
                    if (Count > 0)
                    {
                        ReturnValue = "Hsn Master";
                    }
                    else
                    {

                        objRoleBL = new TaxMASDBMgr();
                        ReturnValue = Convert.ToString(objRoleBL.Active(id, Status));
                        obj = new AppCache(redisCacheURL);
                        AppCache.TaxMASList = null;
                        List<TaxMASDTO> resultC = AppCache.TaxMASList;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return ReturnValue;
        }
        #endregion
        #region BaseMethodsRegion
        /// <summary>
        /// Validates, then inserts without any duplicate check or cache reset. The new id is
        /// written back onto the caller's DTO and also returned.
        /// </summary>
        public int Create(TaxMASDTO objTaxMAS)
        {
            TaxMASDBMgr objRoleBL = null;
            try
            {
                using (AuditScope objAudit = AuditScope.Create("TaxMAS: Create", () => objTaxMAS))
                {
                    string ErrorMessage = string.Empty;
                    if (TaxMASRules.IsValid(objTaxMAS, out ErrorMessage))
                    {
                        objRoleBL = new TaxMASDBMgr();
                        objTaxMAS.Id = objRoleBL.Create(objTaxMAS);
                    }
                    else
                    {
                        throw new Exception(ErrorMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objTaxMAS.Id;
        }
        /// <summary>
        /// Validates and updates directly. It returns TaxMASDBMgr.Update's bool, with no duplicate
        /// check and no change to AppCache.TaxMASList.
        /// </summary>
        public bool Update(TaxMASDTO objTaxMAS)
        {
            bool Result = false;
            TaxMASDBMgr objRoleBL = null;
            try
            {
                using (AuditScope objAudit = AuditScope.Create("TaxMAS: Update", () => objTaxMAS))
                {
                    string ErrorMessage = string.Empty;
                    if (TaxMASRules.IsValid(objTaxMAS, out ErrorMessage))
                    {
                        objRoleBL = new TaxMASDBMgr();
                        Result = objRoleBL.Update(objTaxMAS);
                    }
                    else
                    {
                        throw new Exception(ErrorMessage);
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
        /// Same behaviour as GetByIdCustom: a direct database read inside a "TaxMAS: GetById" audit
        /// scope.
        /// </summary>
        public TaxMASDTO GetById(int id)
        {
            TaxMASDTO objRole = null;
            TaxMASDBMgr objRoleBL = new TaxMASDBMgr();
            try
            {
                using (AuditScope objAudit = AuditScope.Create("TaxMAS: GetById", () => id))
                {
                    objRole = objRoleBL.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objRole;
        }
        /// <summary>
        /// Always reads from TaxMASDBMgr.List and never consults CacheService or AppCache. The
        /// empty list created first is replaced by the manager's result.
        /// </summary>
        public List<TaxMASDTO> List()
        {
            List<TaxMASDTO> TaxMASList = null;
            TaxMASDBMgr objRoleBL = null;
            string evt = null;
            try
            {
                using (AuditScope objAudit = AuditScope.Create("TaxMAS: List", () => TaxMASList))
                {
                    evt = objAudit.EventType;
                    objRoleBL = new TaxMASDBMgr();
                    TaxMASList = new List<TaxMASDTO>();
                    TaxMASList = objRoleBL.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return TaxMASList;
        }

        public bool Delete(int id)
        {
            TaxMASDBMgr objRoleBL = null;
            bool Result = false;
            try
            {
                // Audited under the "TaxMAS: Delete" event type with the id as target, as in
                // DeleteCustom.
                using (AuditScope objAudit = AuditScope.Create("TaxMAS: Delete", () => id))
                {
                    objRoleBL = new TaxMASDBMgr();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return Result;
        }
        #endregion
    }
}
