/*
 * Stock records without authorization pass through this business layer on their way to
 * StockWithoutAuthTMDBMgr. Each method opens an Audit.NET scope and builds its own data manager,
 * so no state is shared between calls. Create and Update first check the DTO with
 * CoreRules.StockWithoutAuthTMRules.IsValid and throw its message on rejection. Reads, date-ranged
 * paged lists filtered by StockWOTransTM or AuthorizeMAS id, and Delete go straight to the data
 * manager. Failures reach the caller as a plain Exception that keeps the original as
 * InnerException.
 */
using Audit.Core;
using CoreDomain;
using System;
using System.Collections.Generic;

/// <summary>
///  Stock without authorization busines layer.
/// </summary>
namespace PlatformBusiness.Business
{
    /// <summary>
    /// Stock without authorization busines layer contains methods Create, Update, GetById, List,
    /// ListStockWithoutAuthTMByStockWOTransTMId, ListStockWithoutAuthTMByAuthorizeMASId and Delete
    /// </summary>
    public class StockWithoutAuthTMBL : IStockWithoutAuthTMBL
    {
        /// <summary>
        /// Create StockWithoutAuthTM. 
        /// </summary>
        /// <param name="objStockWithoutAuthTM">The stock out  is the DTO (Data Transfer Object) of the StockWithoutAuthTM Table.</param>
        /// <returns>Returns a StockWithoutAuthTM id</returns>
        public int Create(StockWithoutAuthTMDTO objStockWithoutAuthTM)
        {
            // Both the rule check and the insert sit in this try, so both failure kinds reach the
            // caller in the same wrapped form.
            try
            {
                //Audit of class
                using (AuditScope auditScope = AuditScope.Create("StockWithoutAuthTM: Create", () => objStockWithoutAuthTM)) 
                {
                    String message = string.Empty;
                    // IsValid must assign message through its out parameter; on a false result
                    // that text becomes the thrown message.
                    if (CoreRules.StockWithoutAuthTMRules.IsValid(objStockWithoutAuthTM, out message))//getting validation flag from rule class
                    {
                        PlatformDataAccess.DataAccessMgr.StockWithoutAuthTMDBMgr objMASDBMgr = new PlatformDataAccess.DataAccessMgr.StockWithoutAuthTMDBMgr();
                        // The id from the data manager is stored on the caller's DTO, which is
                        // changed by this call.
                        objStockWithoutAuthTM.Id = objMASDBMgr.Create(objStockWithoutAuthTM);

                    }
                    else
                    {
                        // Raised inside the try, so the catch wraps it again; Message and
                        // InnerException.Message are then identical.
                        throw new Exception(message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception type collapses to Exception here; the specific original remains
                // available as InnerException.
                throw new Exception(ex.Message, ex);
            }
            // Only reached after a successful insert, so Id is the value just assigned.
            return objStockWithoutAuthTM.Id;
        }

        /// <summary>
        /// Update StockWithoutAuthTM. 
        /// </summary>
        /// <param name="objStockWithoutAuthTM">The stock out  is the DTO (Data Transfer Object) of the StockWithoutAuthTM Table.</param>
        /// <returns>Returns whether the StockWithoutAuthTM was updated</returns>
        public Boolean Update(StockWithoutAuthTMDTO objStockWithoutAuthTM)
        {
            // Stays false unless the data manager reports otherwise; an invalid DTO throws rather
            // than returning false.
            Boolean blnFound = false;
            try
            {
                //Audit of class
                using (AuditScope auditScope = AuditScope.Create("StockWithoutAuthTM: Update", () => objStockWithoutAuthTM)) 
                {
                    String message = string.Empty;
                    if (CoreRules.StockWithoutAuthTMRules.IsValid(objStockWithoutAuthTM, out message))//getting validation flag from rule class
                    {
                        PlatformDataAccess.DataAccessMgr.StockWithoutAuthTMDBMgr objMASDBMgr = new PlatformDataAccess.DataAccessMgr.StockWithoutAuthTMDBMgr();
                        // The validated DTO goes to the data manager as is, and its Boolean is
                        // returned unchanged.
                        blnFound = objMASDBMgr.Update(objStockWithoutAuthTM);
                    }
                    else
                    {
                        throw new Exception(message);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return blnFound;
        }

        /// <summary>
        /// Get a particular StockWithoutAuthTM.
        /// </summary>
        /// <param name="id">id is id of StockWithoutAuthTM</param>
        /// <returns>Returns a StockWithoutAuthTM dto</returns>
        public StockWithoutAuthTMDTO GetById(int id)
        {
            // Null unless GetByID finds a record; the method returns whatever the data manager
            // gives.
            StockWithoutAuthTMDTO objStockWithoutAuthTM = null;
            // Constructed before the try, so a constructor failure is not rewrapped by the catch
            // below.
            PlatformDataAccess.DataAccessMgr.StockWithoutAuthTMDBMgr objMASDBMgr = new PlatformDataAccess.DataAccessMgr.StockWithoutAuthTMDBMgr();
            try
            {
                // Only the id is audited, and it is not checked before the lookup.
                using (AuditScope auditScope = AuditScope.Create("StockWithoutAuthTM: GetById", () => id))
                {
                    objStockWithoutAuthTM = objMASDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objStockWithoutAuthTM;
        }

        /// <summary>
        /// List of StockWithoutAuthTM .Returns a list of StockWithoutAuthTM
        /// </summary>
        public List<StockWithoutAuthTMDTO> List(DateTime startDate, DateTime endDate, int pageNum = 0, int pageSize = 0)
        {
            List<StockWithoutAuthTMDTO> StockWithoutAuthTMList = null;
            PlatformDataAccess.DataAccessMgr.StockWithoutAuthTMDBMgr objMASDBMgr = null;

            try
            {
                // The lambda captures the local list, so the audit sees null when the scope opens
                // and the loaded rows when it is disposed.
                using (AuditScope auditScope = AuditScope.Create("StockWithoutAuthTM: List", () => StockWithoutAuthTMList))
                {
                    //Getting  all StockWithoutAuthTMList
                    objMASDBMgr = new PlatformDataAccess.DataAccessMgr.StockWithoutAuthTMDBMgr();
                    StockWithoutAuthTMList = new List<StockWithoutAuthTMDTO>();
                    // The 0 defaults for pageNum and pageSize are passed through unchanged; the
                    // date range is not checked here either.
                    StockWithoutAuthTMList = objMASDBMgr.List(startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockWithoutAuthTMList;
        }


        /// <summary>
        /// Returns rows for one StockWOTransTM id within a date range and page, with filtering and
        /// paging left to the data manager.
        /// </summary>
        public List<StockWithoutAuthTMDTO> ListStockWithoutAuthTMByStockWOTransTMId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<StockWithoutAuthTMDTO> StockWithoutAuthTMList = null;
            PlatformDataAccess.DataAccessMgr.StockWithoutAuthTMDBMgr objMASDBMgr = null;

            try
            {
                // Shares the "StockWithoutAuthTM: List" event name with the other list methods,
                // with the result list as the audit target.
                using (AuditScope auditScope = AuditScope.Create("StockWithoutAuthTM: List", () => StockWithoutAuthTMList))
                {
                    //Getting  all StockWithoutAuthTMList By StockWOTransTM id
                    objMASDBMgr = new PlatformDataAccess.DataAccessMgr.StockWithoutAuthTMDBMgr();
                    StockWithoutAuthTMList = new List<StockWithoutAuthTMDTO>();
                    StockWithoutAuthTMList = objMASDBMgr.ListStockWithoutAuthTMByStockWOTransTMID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockWithoutAuthTMList;
        }


        /// <summary>
        /// Same flow as the StockWOTransTM query, but rows are selected by an AuthorizeMAS id.
        /// </summary>
        public List<StockWithoutAuthTMDTO> ListStockWithoutAuthTMByAuthorizeMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<StockWithoutAuthTMDTO> StockWithoutAuthTMList = null;
            PlatformDataAccess.DataAccessMgr.StockWithoutAuthTMDBMgr objMASDBMgr = null;

            try
            {
                using (AuditScope auditScope = AuditScope.Create("StockWithoutAuthTM: List", () => StockWithoutAuthTMList))
                {
                    //Getting  all StockWithoutAuthTMList By AuthorizeMAS id
                    objMASDBMgr = new PlatformDataAccess.DataAccessMgr.StockWithoutAuthTMDBMgr();
                    StockWithoutAuthTMList = new List<StockWithoutAuthTMDTO>();
                    // Arguments are forwarded in the order received: Id, startDate, endDate,
                    // pageNum, pageSize.
                    StockWithoutAuthTMList = objMASDBMgr.ListStockWithoutAuthTMByAuthorizeMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockWithoutAuthTMList;
        }



        /// <summary>
        /// Delete  StockWithoutAuthTM
        /// </summary>
        /// <param name="id">id of StockWithoutAuthTM</param>
        /// <returns>Returns whether the StockWithoutAuthTM was deleted</returns>
        public Boolean Delete(int id)
        {
            PlatformDataAccess.DataAccessMgr.StockWithoutAuthTMDBMgr objMASDBMgr = null;
            Boolean blnFound = false;
            try
            {
                // No rule check precedes Delete; only the id is recorded in the audit.
                using (AuditScope auditScope = AuditScope.Create("StockWithoutAuthTM: Delete", () => id))
                {
                    objMASDBMgr = new PlatformDataAccess.DataAccessMgr.StockWithoutAuthTMDBMgr();
                    // The data manager's Boolean is returned as is, so a false result is not
                    // raised as an error.
                    blnFound = objMASDBMgr.Delete(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return blnFound;
        }
    }
}
