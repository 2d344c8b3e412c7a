/*
 * Exposes create, update, get, list and delete for TaxDetailsMASDTO by wrapping each call to a new
 * TaxDetailsMASDBMgr in an Audit.NET AuditScope. Create and Update first run
 * TaxDetailsMASRules.IsValid and throw its message when validation fails; the read and delete
 * paths skip validation. Exceptions raised inside each try block are rethrown as a new Exception
 * with the same message and the original as InnerException.
 */
using System;
using System.Collections.Generic;
using Audit.Core;
using CoreRules;
using PlatformDataAccess.DataAccessMgr;
using CoreDomain;

namespace PlatformBusiness.Business
{
    /// <summary>
    /// Holds no fields, and each method builds its own data manager, so nothing carries over from
    /// one call to the next.
    /// </summary>
    public class TaxDetailsMASBL : ITaxDetailsMASBL
    {
        public int Create(TaxDetailsMASDTO objTaxDetailsMAS)
        {
            string AuditEventType = null;
            TaxDetailsMASDBMgr objDBMgrCreate = null;
            try
            {
                // The audit target lambda returns the DTO itself, so the scope reads it at the
                // start and again at the end, after the new Id is assigned.
                using (var scope = AuditScope.Create("TaxDetailsMAS: Create", () => objTaxDetailsMAS))
                {
                    string resultCreate = string.Empty;
                    // On failure the rules message is thrown from inside the using block, and the
                    // catch below wraps it again. The message then appears both as Message and in
                    // InnerException.
                    if (TaxDetailsMASRules.IsValid(objTaxDetailsMAS, out resultCreate))
                    {
                        objDBMgrCreate = new TaxDetailsMASDBMgr();
                        // The new Id from the manager is written back onto the caller's DTO, which
                        // is also what gets returned.
                        objTaxDetailsMAS.Id = objDBMgrCreate.Create(objTaxDetailsMAS);
                    }
                    else
                        throw new Exception(resultCreate);
                }

            }
            catch (Exception ex)
            {
                // Rewrapping keeps Message and keeps the original as InnerException, but the new
                // exception's stack trace starts here.
                throw new Exception(ex.Message, ex);
            }

            return objTaxDetailsMAS.Id;
        }
        public bool Update(TaxDetailsMASDTO objTaxDetailsMAS)
        {
            string AuditEventType = null;
            bool details = false;
            TaxDetailsMASDBMgr objDBMgrUpdate = null;
            try
            {
                using (var scope = AuditScope.Create("TaxDetailsMAS: Update", () => objTaxDetailsMAS))
                {
                    string resultUpdate = string.Empty;
                    // An invalid DTO never reaches the manager; the caller gets an exception
                    // rather than false.
                    if (TaxDetailsMASRules.IsValid(objTaxDetailsMAS, out resultUpdate))
                    {
                        objDBMgrUpdate = new TaxDetailsMASDBMgr();
                        // details stays false unless the manager's Update returns true.
                        details = objDBMgrUpdate.Update(objTaxDetailsMAS);
                    }
                    else
                        throw new Exception(resultUpdate);
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return details;
        }
        public TaxDetailsMASDTO GetById(int id)
        {
            TaxDetailsMASDTO objTaxDetailsMAS = null;
            // Unlike the other methods, the manager is built before the try, so an exception from
            // its constructor reaches the caller without being rewrapped.
            TaxDetailsMASDBMgr objDBMgrGetById = new TaxDetailsMASDBMgr();
            try
            {
                using (var scope = AuditScope.Create("TaxDetailsMAS: GetById", () => id))
                {
                    // The result is passed back exactly as the manager returns it, with no check
                    // here.
                    objTaxDetailsMAS = objDBMgrGetById.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objTaxDetailsMAS;
        }
        public List<TaxDetailsMASDTO> List()
        {
            List<TaxDetailsMASDTO> TaxDetailsMASList = null;
            TaxDetailsMASDBMgr objDBMgrList = null;
            string AuditEventType = null;
            try
            {
                // The lambda captures the local list, which is null when the scope starts and
                // holds the fetched list when it ends.
                using (var scope = AuditScope.Create("TaxDetailsMAS: List", () => TaxDetailsMASList))
                {
                    AuditEventType = scope.EventType;
                    objDBMgrList = new TaxDetailsMASDBMgr();
                    TaxDetailsMASList = new List<TaxDetailsMASDTO>();
                    // The returned list is the manager's result, with no filtering here.
                    TaxDetailsMASList = objDBMgrList.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return TaxDetailsMASList;
        }
        public bool Delete(int id)
        {
            TaxDetailsMASDBMgr objDBMgrDelete = null;
            bool status = false;
            try
            {
                using (var scope = AuditScope.Create("TaxDetailsMAS: Delete", () => id))
                {
                    objDBMgrDelete = new TaxDetailsMASDBMgr();
                    // id is not checked, so zero or an unknown id goes straight to the manager,
                    // and status is whatever it returns.
                    status = objDBMgrDelete.Delete(id);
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
