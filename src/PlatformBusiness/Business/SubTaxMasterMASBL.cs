/*
 * Checks, stores and reads sub-tax master records, with optional screening against cached lists.
 * The Custom methods first take the "SubTaxMasterMAS" or "TaxMAS" list from the Redis-backed
 * CacheService, or fall back to AppCache's static list when that key returns null. They then
 * refuse duplicate names or dependent tax rows with a marker string, and after a database write
 * they reset AppCache.SubTaxMasterList. The plain methods go straight to SubTaxMasterMASDBMgr.
 * Every public method wraps its work in an audit scope and rethrows any failure as a new Exception
 * that keeps the message and holds the original as its inner exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreDomain;
using GarvenorOnePlatform;
using PlatformBaseLibrary;
using CoreRules;
using PlatformDataAccess.DataAccessMgr;
using Audit.Core;
namespace PlatformBusiness.Business
{
    public class SubTaxMasterMASBL : ISubTaxMasterMASBL
    {      
        /// <summary>
        /// Static, so it is shared by all instances, and each new instance replaces it with a fresh
        /// CacheService built from its own connection string.
        /// </summary>
        public static CacheService cache;
        public static AppCache obj;
        /// <summary>
        /// Field initialisers run before the constructor body, so this string is already set when
        /// the constructor builds the CacheService from it.
        /// </summary>
        string redisCacheURL = DataFactory.GetCacheConnectionstring();

        public SubTaxMasterMASBL()
        {
           cache = new CacheService(redisCacheURL);
        }

        /// <summary>
        /// Returns "Already" when a matching name exists, otherwise the database create result as
        /// text, for example "42".
        /// </summary>
        public string CreateCustom(SubTaxMasterMASDTO objSubTaxMasterMAS)
        {
            string response = null;
            SubTaxMasterMASDBMgr objMasterDBMgr = null;
            List<SubTaxMasterMASDTO> lstSubTaxMasterMAS = null;
            string SubTaxMasterdata = null;
            try
            {
                // The audit target is a closure over the incoming DTO, so the audit scope records
                // that object.
                using (AuditScope auditScope = AuditScope.Create("SubTaxMasterMAS: Create", () => objSubTaxMasterMAS, null))
                {
                    var ValidTest = string.Empty;
                    // When validation fails, ValidTest carries the reason, which becomes the
                    // exception message below.
                    if (SubTaxMasterMASRules.IsValid(objSubTaxMasterMAS, out ValidTest))
                    {
                        lstSubTaxMasterMAS = cache.GetData<List<SubTaxMasterMASDTO>>("SubTaxMasterMAS");
                        obj = new AppCache(redisCacheURL);
                        // A null from Redis means the key is missing or empty, so the in-process
                        // AppCache list is used instead; an AppCache instance is built just before
                        // its static list is read.
                        lstSubTaxMasterMAS = lstSubTaxMasterMAS == null ? AppCache.SubTaxMasterList : lstSubTaxMasterMAS;
                        // The name match ignores case, so "GST" and "gst" are equal. It counts
                        // rows in the same hospital and branch whose IsDeleted flag is true, and a
                        // null Name on either side throws, which the catch rewraps.
                        var data = lstSubTaxMasterMAS.Where(rl => rl.Name.ToLower() == objSubTaxMasterMAS.Name.ToLower() && rl.IsDeleted==true && rl.HospitalId==objSubTaxMasterMAS.HospitalId && rl.BranchId==objSubTaxMasterMAS.BranchId ).Select(rl => rl.Name).Count();
                        if (data > 0) { SubTaxMasterdata = "Already"; }
                        else
                        {
                            objMasterDBMgr = new SubTaxMasterMASDBMgr();
                            SubTaxMasterdata = Convert.ToString(objMasterDBMgr.Create(objSubTaxMasterMAS));
                            obj = new AppCache(redisCacheURL);
                            // Clears the shared list after the write, so later reads of
                            // AppCache.SubTaxMasterList do not reuse the list held before the
                            // insert, then reads the property back once.
                            AppCache.SubTaxMasterList = null;
                            var persistedIUserMaster = AppCache.SubTaxMasterList;
                        }
                    }
                    else
                    {
                        // This throw is caught by the outer catch and rewrapped, so the caller
                        // sees the validation text as the message with this exception as the inner
                        // one.
                        throw new Exception((ValidTest.ToString()));
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex); 
            }
            return SubTaxMasterdata;
        }

        /// <summary>
        /// Same flow as CreateCustom, except that the update result is a bool, so a successful
        /// write returns "True" or "False" rather than an id.
        /// </summary>
        public string UpdateCustom(SubTaxMasterMASDTO objSubTaxMasterMAS)
        {
            string response = null;
            bool status = false;
            SubTaxMasterMASDBMgr objMasterDBMgr = null;
            List<SubTaxMasterMASDTO> lstSubTaxMasterMAS = null;

            string SubTaxMasterdata = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("SubTaxMasterMAS: Update", () => objSubTaxMasterMAS, null))
                {
                    var ValidTest = string.Empty;
                    if (SubTaxMasterMASRules.IsValid(objSubTaxMasterMAS, out ValidTest))
                    {
                        lstSubTaxMasterMAS = cache.GetData<List<SubTaxMasterMASDTO>>("SubTaxMasterMAS");
                        obj = new AppCache(redisCacheURL);
                        lstSubTaxMasterMAS = lstSubTaxMasterMAS == null ? AppCache.SubTaxMasterList : lstSubTaxMasterMAS;
                        // Excluding rl.Id keeps the record being edited from matching itself, so
                        // saving an unchanged name does not return "Already".
                        var data = lstSubTaxMasterMAS.Where(rl => rl.Name.ToLower() == objSubTaxMasterMAS.Name.ToLower() && rl.Id != objSubTaxMasterMAS.Id && rl.IsDeleted==true && rl.HospitalId == objSubTaxMasterMAS.HospitalId && rl.BranchId == objSubTaxMasterMAS.BranchId).Select(rl => rl.Name).Count();
                        if (data > 0) { SubTaxMasterdata = "Already"; }
                        else
                        {
                            objMasterDBMgr = new SubTaxMasterMASDBMgr();
                            SubTaxMasterdata = Convert.ToString(objMasterDBMgr.Update(objSubTaxMasterMAS));
                            obj = new AppCache(redisCacheURL);
                            AppCache.SubTaxMasterList = null;
                            var persistedIUserMaster = AppCache.SubTaxMasterList;
                        }
                    }
                    else
                    {
                        throw new Exception((ValidTest.ToString()));
                    }

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return SubTaxMasterdata;
        }
        /// <summary>
        /// Reads one record by id from the database and never touches either cache.
        /// </summary>
        public SubTaxMasterMASDTO GetByIdCustom(int id)
        {
            SubTaxMasterMASDTO objSubTaxMasterMAS = null;
            SubTaxMasterMASDBMgr objMasterDBMgr = new SubTaxMasterMASDBMgr();
            try
            {
                using (AuditScope auditScope = AuditScope.Create("SubTaxMasterMAS: GetById", () => id, null))
                {
                    objSubTaxMasterMAS = objMasterDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objSubTaxMasterMAS;
        }

        /// <summary>
        /// Returns the Redis copy when present, otherwise AppCache's static list, without going to
        /// the database manager.
        /// </summary>
        public List<SubTaxMasterMASDTO> ListCustom()
        {
            List<SubTaxMasterMASDTO> SubTaxMasterMASList = null;
            SubTaxMasterMASDBMgr objMasterDBMgr = null;
            string auditEvent = null;
            try
            {
                // The audit target lambda reads the local variable when the scope evaluates it, so
                // the value it sees depends on when that happens relative to the assignment below.
                using (AuditScope auditScope = AuditScope.Create("SubTaxMasterMAS: List", () => SubTaxMasterMASList, null))
                {


                    auditEvent = auditScope.EventType;
                    SubTaxMasterMASList = cache.GetData<List<SubTaxMasterMASDTO>>("SubTaxMasterMAS");

                    obj = new AppCache(redisCacheURL);
                    SubTaxMasterMASList = SubTaxMasterMASList == null ? AppCache.SubTaxMasterList : SubTaxMasterMASList;
                 
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return SubTaxMasterMASList;
        }

        /// <summary>
        /// Returns "Tax" when dependent tax rows block the call, otherwise the database delete
        /// result converted to text.
        /// </summary>
        public string DeleteCustom(int id)
        {
            List<TaxMASDTO> DependantList = null;
            SubTaxMasterMASDBMgr objMasterDBMgr = null;
            bool status = false;
            string validate = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("SubTaxMasterMAS: Delete", () => id, null))
                {
                    // Dependents are taken from the TaxMAS list, with the same Redis-then-AppCache
                    // fallback as the sub-tax lists.
                    DependantList = cache.GetData<List<TaxMASDTO>>("TaxMAS");
                    obj = new AppCache(redisCacheURL);
                    DependantList = DependantList == null ? AppCache.TaxMASList : DependantList;

                    // A tax row counts as a dependent when its TaxSubType equals this id and both
                    // its IsActive and IsDeleted flags are true. One such row is enough to return
                    // "Tax".
                    var data = DependantList.Where(rl => rl.TaxSubType == id  && rl.IsActive == true && rl.IsDeleted == true ).Select(rl => rl.Id).Count();
                    if (data > 0) { validate = "Tax"; }
                    else
                    {
                        objMasterDBMgr = new SubTaxMasterMASDBMgr();
                        validate = Convert.ToString(objMasterDBMgr.Delete(id));
                        obj = new AppCache(redisCacheURL);
                        // Only the sub-tax list is reset here; the TaxMAS list read above is left
                        // as it was.
                        AppCache.SubTaxMasterList = null;
                        var persistedIUserMaster = AppCache.SubTaxMasterList;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return validate;
        }

        /// <summary>
        /// Runs the same dependency screen as DeleteCustom and then passes Status through to the
        /// database manager, so a blocked call returns "Tax" whichever way Status is set.
        /// </summary>
        public string Active(int id, bool Status)
        {
            List<TaxMASDTO> DependantList = null;
            SubTaxMasterMASDBMgr objMasterDBMgr = null;
            bool status = false;
            string validate = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("SubTaxMasterMAS: Delete", () => id, null))
                {
                    DependantList = cache.GetData<List<TaxMASDTO>>("TaxMAS");
                    obj = new AppCache(redisCacheURL);
                    DependantList = DependantList == null ? AppCache.TaxMASList : DependantList;

                    var data = DependantList.Where(rl => rl.TaxSubType == id && rl.IsActive == true && rl.IsDeleted == true).Select(rl => rl.Id).Count();
                    if (data > 0) { validate = "Tax"; }
                    else
                    {
                        objMasterDBMgr = new SubTaxMasterMASDBMgr();
                        // The database result becomes the returned string, for example "True" when
                        // the manager returns a bool.
                        validate = Convert.ToString(objMasterDBMgr.Active(id, Status));
                        obj = new AppCache(redisCacheURL);
                        AppCache.SubTaxMasterList = null;
                        var persistedIUserMaster = AppCache.SubTaxMasterList;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return validate;
        }

        /// <summary>
        /// Validates and inserts without any duplicate check or cache reset, and writes the new id
        /// back into the caller's DTO before returning it.
        /// </summary>
        public int Create(SubTaxMasterMASDTO objSubTaxMasterMAS)
        {
            string response = null;
            SubTaxMasterMASDBMgr objMasterDBMgr = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("SubTaxMasterMAS: Create", () => objSubTaxMasterMAS, null))
                {
                    var ValidTest = string.Empty;
                    if (SubTaxMasterMASRules.IsValid(objSubTaxMasterMAS, out ValidTest))
                    {
                        objMasterDBMgr = new SubTaxMasterMASDBMgr();
                        // Because the id is stored on the passed object, the caller's instance
                        // carries the new key after the call.
                        objSubTaxMasterMAS.Id = objMasterDBMgr.Create(objSubTaxMasterMAS);
                    }
                    else
                    {
                        throw new Exception((ValidTest.ToString()));
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objSubTaxMasterMAS.Id;
        }

        /// <summary>
        /// Validates and updates through the database manager with no duplicate screen and no cache
        /// reset, returning the manager's bool.
        /// </summary>
        public bool Update(SubTaxMasterMASDTO objSubTaxMasterMAS)
        {
            string response = null;
            bool status = false;
            SubTaxMasterMASDBMgr objMasterDBMgr = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("SubTaxMasterMAS: Update", () => objSubTaxMasterMAS, null))
                {
                    var ValidTest = string.Empty;
                    if (SubTaxMasterMASRules.IsValid(objSubTaxMasterMAS, out ValidTest))
                    {
                        objMasterDBMgr = new SubTaxMasterMASDBMgr();
                        status = objMasterDBMgr.Update(objSubTaxMasterMAS);
                    }
                    else
                    {
                        throw new Exception((ValidTest.ToString()));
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
        /// Database read by id, following the same steps as GetByIdCustom.
        /// </summary>
        public SubTaxMasterMASDTO GetById(int id)
        {
            SubTaxMasterMASDTO objSubTaxMasterMAS = null;
            SubTaxMasterMASDBMgr objMasterDBMgr = new SubTaxMasterMASDBMgr();
            try
            {
                using (AuditScope auditScope = AuditScope.Create("SubTaxMasterMAS: GetById", () => id, null))
                {
                    objSubTaxMasterMAS = objMasterDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objSubTaxMasterMAS;
        }

        /// <summary>
        /// Always loads from the database, unlike ListCustom, so a caller that needs the current
        /// stored list rather than a cached copy goes through here.
        /// </summary>
        public List<SubTaxMasterMASDTO> List()
        {
            List<SubTaxMasterMASDTO> SubTaxMasterMASList = null;
            SubTaxMasterMASDBMgr objMasterDBMgr = null;
            string auditEvent = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("SubTaxMasterMAS: List", () => SubTaxMasterMASList, null))
                {


                    auditEvent = auditScope.EventType;
                    objMasterDBMgr = new SubTaxMasterMASDBMgr();
                    SubTaxMasterMASList = new List<SubTaxMasterMASDTO>();
                    // The list from the database manager replaces the empty one created on the
                    // line above.
                    SubTaxMasterMASList = objMasterDBMgr.List();

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return SubTaxMasterMASList;
        }

        /// <summary>
        /// Opens a Delete audit scope for the id and returns the status flag, which starts as
        /// false.
        /// </summary>
        public bool Delete(int id)
        {
            SubTaxMasterMASDBMgr objMasterDBMgr = null;
            bool status = false;
            try
            {
                // The audit target is the id, matching the other Delete scopes in this class.
                using (AuditScope auditScope = AuditScope.Create("SubTaxMasterMAS: Delete", () => id, null))
                {
                    objMasterDBMgr = new SubTaxMasterMASDBMgr();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return status;
        }
    }
}
