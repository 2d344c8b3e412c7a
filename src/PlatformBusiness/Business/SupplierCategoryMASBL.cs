/*
 * Validates, audits and persists supplier-category master records through
 * SupplierCategoryMASDBMgr, and turns every failure into a plain Exception that keeps the original
 * as InnerException. Each successful write (Create, Update, and the two-argument Delete) clears
 * AppCache.SupplierCategoryMASList and reads it back, so the shared cached list is rebuilt from
 * current data. Reads go to the manager, not the cache. Create and Update must pass
 * SupplierCategoryMASRules.IsValid before the manager is called.
 */
using CoreDomain;
using CoreRules;
using System;
using System.Collections.Generic;
using Audit.Core;
using Newtonsoft.Json;
using PlatformDataAccess.DataAccessMgr;

namespace PlatformBusiness.Business
{
    /// <summary>
    /// Has no fields; the only shared state it changes is the static
    /// AppCache.SupplierCategoryMASList.
    /// </summary>
    public class SupplierCategoryMASBL : ISupplierCategoryMASBL
    {
        /// <summary>
        /// Writes the key returned by the manager onto the DTO's Id and returns it. The cache is
        /// cleared only once the insert has returned without throwing.
        /// </summary>
        public int Create(SupplierCategoryMASDTO objSupplierCategoryMAS)
        {
            string logNote = null;
            SupplierCategoryMASDBMgr objSupplierCategoryMASDBMgr = null;
            try
            {
                using (var scope = AuditScope.Create("SupplierCategoryMAS: Create", () => objSupplierCategoryMAS))
                {
                    string responceMsg = string.Empty;
                    if (SupplierCategoryMASRules.IsValid(objSupplierCategoryMAS, out responceMsg))
                    {
                        objSupplierCategoryMASDBMgr = new SupplierCategoryMASDBMgr();
                        objSupplierCategoryMAS.Id = objSupplierCategoryMASDBMgr.Create(objSupplierCategoryMAS);
                        // The next line's read goes into an unused local, so any effect of that
                        // read comes from the SupplierCategoryMASList getter.
                        AppCache.SupplierCategoryMASList = null;
                        var _AppCache = AppCache.SupplierCategoryMASList;
                    }
                    else
                    {
                        throw new Exception(responceMsg);
                    }
                }
            }
            catch (Exception ex)
            {
                // Rewraps the failure as a new Exception with the same message and the original
                // nested inside.
                throw new Exception(ex.Message, ex);
            }
            return objSupplierCategoryMAS.Id;
        }

        /// <summary>
        /// Has the same validation gate as Create. False comes back only when the manager's Update
        /// returns false, and the cache is cleared in both the true and false cases.
        /// </summary>
        public bool Update(SupplierCategoryMASDTO objSupplierCategoryMAS)
        {
            string logNote = null;
            bool status = false;
            SupplierCategoryMASDBMgr objSupplierCategoryMASDBMgr = null;
            try
            {
                using (var scope = AuditScope.Create("SupplierCategoryMAS: Update", () => objSupplierCategoryMAS))
                {
                    string responceMsg = string.Empty;
                    if (SupplierCategoryMASRules.IsValid(objSupplierCategoryMAS, out responceMsg))
                    {
                        objSupplierCategoryMASDBMgr = new SupplierCategoryMASDBMgr();
                        status = objSupplierCategoryMASDBMgr.Update(objSupplierCategoryMAS);
                        AppCache.SupplierCategoryMASList = null;
                        var _AppCache = AppCache.SupplierCategoryMASList;
                    }
                    else
                    {
                        throw new Exception(responceMsg);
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
        /// Reads directly from the manager without validation. A constructor failure of the manager
        /// is outside the try and escapes unwrapped.
        /// </summary>
        public SupplierCategoryMASDTO GetById(int id)
        {
            SupplierCategoryMASDTO objSupplierCategoryMAS = null;
            SupplierCategoryMASDBMgr objSupplierCategoryMASDBMgr = new SupplierCategoryMASDBMgr();
            try
            {
                using (var scope = AuditScope.Create("SupplierCategoryMAS: GetById", () => id))
                {
                    objSupplierCategoryMAS = objSupplierCategoryMASDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objSupplierCategoryMAS;
        }

        /// <summary>
        /// Returns the manager's full list, or null if the manager returns null, since the empty
        /// list made first is replaced.
        /// </summary>
        public List<SupplierCategoryMASDTO> List()
        {
            List<SupplierCategoryMASDTO> SupplierCategoryMASList = null;
            SupplierCategoryMASDBMgr objSupplierCategoryMASDBMgr = null;
            string logNote = null;
            try
            {
                using (var scope = AuditScope.Create("SupplierCategoryMAS: List", () => SupplierCategoryMASList))
                {
                    logNote = scope.EventType;
                    objSupplierCategoryMASDBMgr = new SupplierCategoryMASDBMgr();
                    SupplierCategoryMASList = new List<SupplierCategoryMASDTO>();
                    SupplierCategoryMASList = objSupplierCategoryMASDBMgr.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return SupplierCategoryMASList;
        }

        /// <summary>
        /// Passes both the id and the Status value to the manager's Delete, and what Status selects
        /// is decided there. Only the id is audited, and the cache is cleared afterwards even when
        /// the manager returns false.
        /// </summary>
        public bool Delete(int id, int Status)
        {
            SupplierCategoryMASDBMgr objSupplierCategoryMASDBMgr = null;
            bool Isdelete = false;
            try
            {
                using (var scope = AuditScope.Create("SupplierCategoryMAS: Delete", () => id))
                {
                    objSupplierCategoryMASDBMgr = new SupplierCategoryMASDBMgr();
                    Isdelete = objSupplierCategoryMASDBMgr.Delete(id, Status);
                    AppCache.SupplierCategoryMASList = null;
                    var _AppCache = AppCache.SupplierCategoryMASList;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return Isdelete;
        }
    }
}
