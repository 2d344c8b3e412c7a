/*
 * Business layer for other-terms master records. The Custom methods first validate with
 * OtherTermsMASRules and check cached lists for a duplicate description or a referencing supplier.
 * They then call OtherTermsMASDBMgr and, after a write, reset AppCache.OtherTermsMASList. Reads
 * try CacheService under a string key first and fall back to AppCache's static list when that
 * returns null. Every method runs inside an AuditScope, and any exception is rethrown as a new
 * Exception with the same message and the original as inner exception. Create, Update, GetById and
 * List in the Default region call the data-access manager directly, without cache lookups or
 * resets.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using PlatformBaseLibrary;
using CoreDomain;
using CoreRules;
using Audit.Core;
using GarvenorOnePlatform;

namespace PlatformBusiness.Business
{
    public class OtherTermsMASBL : IOtherTermsMASBL
    {
        #region Custom Methods
        /// <summary>
        /// Static, so it is shared by every instance and thread; each constructor call replaces it
        /// with a fresh CacheService, and all instances use the one built last.
        /// </summary>
        public static CacheService cache;
        /// <summary>
        /// Static holder that is assigned a new AppCache before each read or reset of AppCache's
        /// static lists below.
        /// </summary>
        public static AppCache obj;
        /// <summary>
        /// Field initializers run before the constructor body, so the connection string is already
        /// set when the constructor builds the cache.
        /// </summary>
        string redisCacheURL = DataFactory.GetCacheConnectionstring();

        public OtherTermsMASBL()
        {
            cache = new CacheService(redisCacheURL);
        }

        /// <summary>
        /// Returns "Already" when the duplicate check matches. Otherwise it returns the value from
        /// OtherTermsMASDBMgr.Create as a string, e.g. 42 becomes "42". Invalid input throws with
        /// the rules' message, and nothing is written.
        /// </summary>
        public string CreateCustom(OtherTermsMASDTO objOtherTermsMAS)
        {
            string retCode = null;
            PlatformDataAccess.DataAccessMgr.OtherTermsMASDBMgr objOtherTermsMASDBMgr = null;
            List<OtherTermsMASDTO> objOtherTermsMASDTO = null;

            try
            {

                using (var audit = AuditScope.Create("OtherTermsMAS: Create", () => objOtherTermsMAS))
                {
                    var valMsg = string.Empty;
                    if (OtherTermsMASRules.IsValid(objOtherTermsMAS, out valMsg))
                    {
                        // The cached list is read first; only a null result switches to
                        // AppCache.OtherTermsMASList, and if both are null the Where call below
                        // throws ArgumentNullException.
                        objOtherTermsMASDTO = cache.GetData<List<OtherTermsMASDTO>>("OtherTermsMAS");
                        obj = new AppCache(redisCacheURL);
                        objOtherTermsMASDTO = objOtherTermsMASDTO == null ? AppCache.OtherTermsMASList : objOtherTermsMASDTO;
                        // Counts case-insensitive description matches among entries with IsDeleted
                        // true and the same HospitalId and BranchId. E.g. an existing "Net 30" and
                        // an incoming "net 30" for hospital 1, branch 2 both lower to "net 30",
                        // giving count 1. A null OtherTermDesc on either side throws at ToLower.
                        int count = objOtherTermsMASDTO.Where(ot => (ot.OtherTermDesc.ToLower() == objOtherTermsMAS.OtherTermDesc.ToLower() && ot.IsDeleted && ot.HospitalId == objOtherTermsMAS.HospitalId && ot.BranchId== objOtherTermsMAS.BranchId)).Select(ot => ot.Id).Count();
                        if (count >0)
                        {
                            retCode = "Already";
                        }
                        else
                        {
                            objOtherTermsMASDBMgr = new PlatformDataAccess.DataAccessMgr.OtherTermsMASDBMgr();
                            retCode = Convert.ToString(objOtherTermsMASDBMgr.Create(objOtherTermsMAS));


                            obj = new AppCache(redisCacheURL);
                            // After the insert the shared static list is set to null and then read
                            // back through its getter; the value read is not used here.
                            AppCache.OtherTermsMASList = null;
                            var loclist = AppCache.OtherTermsMASList;

                        }
                    }
                    else
                    {
                        // Thrown inside the using block, so the audit scope is disposed before the
                        // catch below rewraps the message.
                        throw new Exception(valMsg);
                    }
                }
            }
            catch (Exception ex)
            {
                // Rewrapping keeps the message text and puts the original exception, with its
                // stack trace, in InnerException. E.g. a validation failure reaches the caller as
                // Exception(valMsg) wrapping Exception(valMsg).
                throw new Exception(ex.Message, ex);
            }
            return retCode;
        }

        /// <summary>
        /// Same flow as CreateCustom, but the Boolean from OtherTermsMASDBMgr.Update comes back as
        /// "True" or "False", and "Already" is returned when another entry has the description.
        /// </summary>
        public string UpdateCustom(OtherTermsMASDTO objOtherTermsMAS)
        {
            string retCode = null;
            bool retVal = false;
            PlatformDataAccess.DataAccessMgr.OtherTermsMASDBMgr objOtherTermsMASDBMgr = null;

            List<OtherTermsMASDTO> objOtherTermsMASDTO = null;

            try
            {
                using (var audit = AuditScope.Create("OtherTermsMAS: Update", () => objOtherTermsMAS))
                {
                    var valMsg = string.Empty;
                    if (OtherTermsMASRules.IsValid(objOtherTermsMAS, out valMsg))
                    {
                        objOtherTermsMASDTO = cache.GetData<List<OtherTermsMASDTO>>("OtherTermsMAS");
                        obj = new AppCache(redisCacheURL);
                        objOtherTermsMASDTO = objOtherTermsMASDTO == null ? AppCache.OtherTermsMASList : objOtherTermsMASDTO;
                        // The extra Id inequality lets a record keep its own description. E.g.
                        // updating Id 5 from "Net 30" to "NET 30" skips entry 5 itself and counts
                        // only other matches.
                        int count = objOtherTermsMASDTO.Where(ot => (ot.OtherTermDesc.ToLower() == objOtherTermsMAS.OtherTermDesc.ToLower() && ot.Id != objOtherTermsMAS.Id && ot.IsDeleted && ot.HospitalId == objOtherTermsMAS.HospitalId && ot.BranchId == objOtherTermsMAS.BranchId)).Select(ot => ot.Id).Count();
                        if (count >0)
                        {
                            retCode = "Already";
                        }
                        else
                        {
                            objOtherTermsMASDBMgr = new PlatformDataAccess.DataAccessMgr.OtherTermsMASDBMgr();
                            retCode = Convert.ToString(objOtherTermsMASDBMgr.Update(objOtherTermsMAS));


                            obj = new AppCache(redisCacheURL);
                            AppCache.OtherTermsMASList = null;
                            var loclist = AppCache.OtherTermsMASList;

                        }
                    }
                    else
                    {
                        throw new Exception(valMsg);
                    }
                }
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }
            return retCode;
        }

        /// <summary>
        /// Returns the list cached under "OtherTermsMAS", or AppCache.OtherTermsMASList when the
        /// cache gives null; no database call is made here.
        /// </summary>
        public List<OtherTermsMASDTO> ListCustom()
        {
            List<OtherTermsMASDTO> OtherTermsMASList = null;
            PlatformDataAccess.DataAccessMgr.OtherTermsMASDBMgr objOtherTermsMASDBMgr = null;
            string eventType = null;

            try
            {
                // The audit lambda captures the local variable, so a read of the target when the
                // scope ends sees the loaded list instead of the initial null.
                using (var audit = AuditScope.Create("OtherTermsMAS: List", () => OtherTermsMASList))
                {
                    eventType = audit.EventType;
                    OtherTermsMASList = cache.GetData<List<OtherTermsMASDTO>>("OtherTermsMAS");
                    obj = new AppCache(redisCacheURL);
                    OtherTermsMASList = OtherTermsMASList == null ? AppCache.OtherTermsMASList : OtherTermsMASList;
                }


            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }


            return OtherTermsMASList;
        }

        /// <summary>
        /// Refuses with "Supplier Master" when a supplier references this id. Otherwise it deletes
        /// through OtherTermsMASDBMgr and returns the manager's result as a string.
        /// </summary>
        public string DeleteCustom(int id)
        {
            PlatformDataAccess.DataAccessMgr.OtherTermsMASDBMgr objOtherTermsMASDBMgr = null;
            bool retVal = false;
            List<SupplierMASDTO> objSupplierMASDTO = null;
            string retCode = null;

            try
            {
                using (var audit = AuditScope.Create("OtherTermsMAS: Delete", () => id))
                {
                    objSupplierMASDTO = cache.GetData<List<SupplierMASDTO>>("SupplierMAS");
                    obj = new AppCache(redisCacheURL);
                    objSupplierMASDTO = objSupplierMASDTO == null ? AppCache.SupplierMASList : objSupplierMASDTO;
                    // A supplier counts only when its OtherTermsId equals id and both IsDeleted
                    // and IsActive are true. E.g. one such supplier for id 7 gives countSup 1, and
                    // no delete is issued.
                    int countSup = objSupplierMASDTO.Where(sp => (sp.OtherTermsId == id) && sp.IsDeleted && sp.IsActive).Select(sp => sp.Id).Count();
                    if (countSup> 0)
                    {
                        retCode = "Supplier Master";
                    }
                    else
                    {
                        objOtherTermsMASDBMgr = new PlatformDataAccess.DataAccessMgr.OtherTermsMASDBMgr();
                        retCode = Convert.ToString(objOtherTermsMASDBMgr.Delete(id));
                        obj = new AppCache(redisCacheURL);
                        // Resets the OtherTermsMAS list, not the supplier list read above.
                        AppCache.OtherTermsMASList = null;
                        var loclist = AppCache.OtherTermsMASList;

                    }
                }


            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }


            return retCode;
        }
        /// <summary>
        /// Applies the same supplier check as DeleteCustom before passing Status to
        /// OtherTermsMASDBMgr.Active, so a referenced entry is refused whatever Status holds. The
        /// manager's result comes back as a string.
        /// </summary>
        public string Active(int id, bool Status)
        {
            PlatformDataAccess.DataAccessMgr.OtherTermsMASDBMgr objOtherTermsMASDBMgr = null;
            bool retVal = false;
            List<SupplierMASDTO> objSupplierMASDTO = null;
            string retCode = null;

            try
            {
                using (var audit = AuditScope.Create("OtherTermsMAS: Delete", () => id))
                {
                    objSupplierMASDTO = cache.GetData<List<SupplierMASDTO>>("SupplierMAS");
                    obj = new AppCache(redisCacheURL);
                    objSupplierMASDTO = objSupplierMASDTO == null ? AppCache.SupplierMASList : objSupplierMASDTO;
                    int countSup = objSupplierMASDTO.Where(sp => (sp.OtherTermsId == id) && sp.IsDeleted && sp.IsActive).Select(sp => sp.Id).Count();
                    if (countSup > 0)
                    {
                        retCode = "Supplier Master";
                    }
                    else
                    {
                        objOtherTermsMASDBMgr = new PlatformDataAccess.DataAccessMgr.OtherTermsMASDBMgr();
                        retCode = Convert.ToString(objOtherTermsMASDBMgr.Active(id, Status));
                        obj = new AppCache(redisCacheURL);
                        AppCache.OtherTermsMASList = null;
                        var loclist = AppCache.OtherTermsMASList;

                    }
                }


            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }


            return retCode;
        }
        #endregion

     

        #region Default Methods

        /// <summary>
        /// Validates, inserts through OtherTermsMASDBMgr and writes the returned id onto the passed
        /// DTO before returning it, so the caller's object changes too. Unlike CreateCustom, it
        /// runs no duplicate check and leaves AppCache untouched.
        /// </summary>
        public int Create(OtherTermsMASDTO objOtherTermsMAS)
        {
            string retCode = null;
            PlatformDataAccess.DataAccessMgr.OtherTermsMASDBMgr objOtherTermsMASDBMgr = null;

            try
            {

                using (var audit = AuditScope.Create("OtherTermsMAS: Create", () => objOtherTermsMAS))
                {
                    var valMsg = string.Empty;
                    if (OtherTermsMASRules.IsValid(objOtherTermsMAS, out valMsg))
                    {
                        objOtherTermsMASDBMgr = new PlatformDataAccess.DataAccessMgr.OtherTermsMASDBMgr();
                        objOtherTermsMAS.Id = objOtherTermsMASDBMgr.Create(objOtherTermsMAS);

                    }
                    else
                    {
                        throw new Exception(valMsg);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objOtherTermsMAS.Id;
        }

        /// <summary>
        /// Returns the Boolean from OtherTermsMASDBMgr.Update directly, with no duplicate check or
        /// cache reset; an invalid DTO throws instead of returning false.
        /// </summary>
        public bool Update(OtherTermsMASDTO objOtherTermsMAS)
        {
            string retCode = null;
            bool retVal = false;
            PlatformDataAccess.DataAccessMgr.OtherTermsMASDBMgr objOtherTermsMASDBMgr = null;

            try
            {
                using (var audit = AuditScope.Create("OtherTermsMAS: Update", () => objOtherTermsMAS))
                {
                    var valMsg = string.Empty;
                    if (OtherTermsMASRules.IsValid(objOtherTermsMAS, out valMsg))
                    {
                        objOtherTermsMASDBMgr = new PlatformDataAccess.DataAccessMgr.OtherTermsMASDBMgr();
                        retVal = objOtherTermsMASDBMgr.Update(objOtherTermsMAS);

                    }
                    else
                    {
                        throw new Exception(valMsg);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return retVal;
        }

        /// <summary>
        /// Reads one record from the database on each call and bypasses both caches. The manager is
        /// built before the try, so a failure in its constructor is not rewrapped.
        /// </summary>
        public OtherTermsMASDTO GetById(int id)
        {
            OtherTermsMASDTO OtherTermsMASDTO = null;
            PlatformDataAccess.DataAccessMgr.OtherTermsMASDBMgr objOtherTermsMASDBMgr = new PlatformDataAccess.DataAccessMgr.OtherTermsMASDBMgr();
            try
            {


                using (var audit = AuditScope.Create("OtherTermsMAS: GetById", () => id))
                {
                    OtherTermsMASDTO = objOtherTermsMASDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }


            return OtherTermsMASDTO;
        }

        /// <summary>
        /// Loads the full list from OtherTermsMASDBMgr.List, so its result does not depend on the
        /// cached copies that ListCustom reads.
        /// </summary>
        public List<OtherTermsMASDTO> List()
        {

            List<OtherTermsMASDTO> OtherTermsMASList = null;
            PlatformDataAccess.DataAccessMgr.OtherTermsMASDBMgr objOtherTermsMASDBMgr = null;
            string eventType = null;

            try
            {
                using (var audit = AuditScope.Create("OtherTermsMAS: List", () => OtherTermsMASList))
                {
                    eventType = audit.EventType;


                    objOtherTermsMASDBMgr = new PlatformDataAccess.DataAccessMgr.OtherTermsMASDBMgr();
                    OtherTermsMASList = new List<OtherTermsMASDTO>();
                    OtherTermsMASList = objOtherTermsMASDBMgr.List();

                }


            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }


            return OtherTermsMASList;
        }

        public bool Delete(int id)
        {

            PlatformDataAccess.DataAccessMgr.OtherTermsMASDBMgr objOtherTermsMASDBMgr = null;
            bool retVal = false;
            try
            {
                using (var audit = AuditScope.Create("OtherTermsMAS: Delete", () => id))
                {

                    objOtherTermsMASDBMgr = new PlatformDataAccess.DataAccessMgr.OtherTermsMASDBMgr();

                }


            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message, ex);
            }


            return retVal;
        }

        #endregion

    }
}
