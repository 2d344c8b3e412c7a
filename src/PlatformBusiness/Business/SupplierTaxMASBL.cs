/*
 * Validates, audits and persists supplier-tax master records through SupplierTaxMASDBMgr, with no
 * caching involved. Each public method opens an Audit.NET scope, creates a new manager for the
 * call and rethrows any failure as a plain Exception whose InnerException is the original. Create
 * and Update must pass SupplierTaxMASRules.IsValid first, while GetById, List and Delete call the
 * manager without validation.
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
    /// Holds no fields, so nothing is shared between calls or instances.
    /// </summary>
    public class SupplierTaxMASBL : ISupplierTaxMASBL
    {
        /// <summary>
        /// Inserts a validated DTO, stores the manager's returned key on its Id and returns that
        /// key. The audit reads the DTO at scope start and end, so the key appears in the final
        /// snapshot.
        /// </summary>
        public int Create(SupplierTaxMASDTO objSupplierTaxMAS)
        {
            string logNote = null;
            SupplierTaxMASDBMgr objSupplierTaxMASDBMgr = null;
            try
            {
                using (var scope = AuditScope.Create("SupplierTaxMAS: Create", () => objSupplierTaxMAS))
                {
                    string responceMsg = string.Empty;
                    // When validation fails, the rules' message is thrown and then rewrapped by
                    // the catch below, so the caller sees that message with the validation
                    // exception as InnerException.
                    if (SupplierTaxMASRules.IsValid(objSupplierTaxMAS, out responceMsg))
                    {
                        objSupplierTaxMASDBMgr = new SupplierTaxMASDBMgr();
                        objSupplierTaxMAS.Id = objSupplierTaxMASDBMgr.Create(objSupplierTaxMAS);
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
            return objSupplierTaxMAS.Id;
        }

        /// <summary>
        /// Invalid input throws instead of returning, so false is returned only when the manager's
        /// Update returns false.
        /// </summary>
        public bool Update(SupplierTaxMASDTO objSupplierTaxMAS)
        {
            string logNote = null;
            bool status = false;
            SupplierTaxMASDBMgr objSupplierTaxMASDBMgr = null;
            try
            {
                using (var scope = AuditScope.Create("SupplierTaxMAS: Update", () => objSupplierTaxMAS))
                {
                    string responceMsg = string.Empty;
                    if (SupplierTaxMASRules.IsValid(objSupplierTaxMAS, out responceMsg))
                    {
                        objSupplierTaxMASDBMgr = new SupplierTaxMASDBMgr();
                        status = objSupplierTaxMASDBMgr.Update(objSupplierTaxMAS);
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
        /// Returns the manager's result for the key, null included. The manager is constructed
        /// outside the try, so its constructor's exceptions are not wrapped.
        /// </summary>
        public SupplierTaxMASDTO GetById(int id)
        {
            SupplierTaxMASDTO objSupplierTaxMAS = null;
            SupplierTaxMASDBMgr objSupplierTaxMASDBMgr = new SupplierTaxMASDBMgr();
            try
            {
                using (var scope = AuditScope.Create("SupplierTaxMAS: GetById", () => id))
                {
                    objSupplierTaxMAS = objSupplierTaxMASDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objSupplierTaxMAS;
        }

        /// <summary>
        /// The audit target is the result variable, null when the scope opens and the fetched list
        /// when it closes. A null from the manager is returned as null.
        /// </summary>
        public List<SupplierTaxMASDTO> List()
        {
            List<SupplierTaxMASDTO> SupplierTaxMASList = null;
            SupplierTaxMASDBMgr objSupplierTaxMASDBMgr = null;
            string logNote = null;
            try
            {
                using (var scope = AuditScope.Create("SupplierTaxMAS: List", () => SupplierTaxMASList))
                {
                    logNote = scope.EventType;
                    objSupplierTaxMASDBMgr = new SupplierTaxMASDBMgr();
                    SupplierTaxMASList = new List<SupplierTaxMASDTO>();
                    SupplierTaxMASList = objSupplierTaxMASDBMgr.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return SupplierTaxMASList;
        }

        /// <summary>
        /// Deletes by key and returns the manager's result. Only the id is audited, so the deleted
        /// record's contents are not recorded.
        /// </summary>
        public bool Delete(int id)
        {
            SupplierTaxMASDBMgr objSupplierTaxMASDBMgr = null;
            bool Isdelete = false;
            try
            {
                using (var scope = AuditScope.Create("SupplierTaxMAS: Delete", () => id))
                {
                    objSupplierTaxMASDBMgr = new SupplierTaxMASDBMgr();
                    Isdelete = objSupplierTaxMASDBMgr.Delete(id);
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
