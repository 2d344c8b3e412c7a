/*
 * Stock out sub detail records pass through this business layer on their way to
 * StockOutSubDetailsTDDBMgr, with every call wrapped in an Audit.NET scope. Create and Update
 * check the DTO with CoreRules.StockOutSubDetailsTDRules.IsValid before any data manager is made,
 * and throw the rule's message when it fails. GetById, the unfiltered List and Delete do no
 * validation. Three list methods filter by a related id (StockOutMasterTM, StockOutDetailsTD or
 * SubTaxMasterMAS) plus a date range and page. The class keeps no state, and every method rethrows
 * failures as a plain Exception holding the original as InnerException.
 */
using Audit.Core;
using CoreDomain;
using System;
using System.Collections.Generic;

/// <summary>
///  Stock out sub details busines layer.
/// </summary>
namespace PlatformBusiness.Business
{
    /// <summary>
    /// Stock out sub details busines layer contains methods Create, Update, GetById, List,
    /// ListStockOutSubDetailsTDByStockOutMasterTMId, ListStockOutSubDetailsTDByStockOutDetailsTDId,
    /// ListStockOutSubDetailsTDBySubTaxMasterMASId and Delete
    /// </summary>
    public class StockOutSubDetailsTDBL : IStockOutSubDetailsTDBL
    {
        /// <summary>
        /// Create StockOutSubDetailsTD. 
        /// </summary>
        /// <param name="objStockOutSubDetailsTD">The stock out sub details is the DTO (Data Transfer Object) od Item of the StockOutSubDetailsTD Table.</param>
        /// <returns>Returns a StockOutSubDetailsTD id</returns>
        public int Create(StockOutSubDetailsTDDTO objStockOutSubDetailsTD)
        {
            // Validation failure and data manager errors share this one try, so both reach the
            // caller through the same rewrap in the catch.
            try
            {
                //Audit of class
                using (AuditScope auditScope = AuditScope.Create("StockOutSubDetailsTD: Create", () => objStockOutSubDetailsTD)) 
                {
                    String message = string.Empty;
                    // IsValid returns the verdict and, through its out parameter, the message used
                    // for the exception when the verdict is false.
                    if (CoreRules.StockOutSubDetailsTDRules.IsValid(objStockOutSubDetailsTD, out message))//getting validation flag from rule class
                    {
                        PlatformDataAccess.DataAccessMgr.StockOutSubDetailsTDDBMgr objMASDBMgr = new PlatformDataAccess.DataAccessMgr.StockOutSubDetailsTDDBMgr();
                        // The new id is stored on the caller's DTO as well as returned, so the
                        // object passed in is changed by this call.
                        objStockOutSubDetailsTD.Id = objMASDBMgr.Create(objStockOutSubDetailsTD);

                    }
                    else
                    {
                        // This text is what the caller sees as Message, since the catch below
                        // copies it into the outer exception.
                        throw new Exception(message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Rewrapping loses the original exception type at the top level; the original,
                // with its stack trace, stays reachable through InnerException.
                throw new Exception(ex.Message, ex);
            }
            // Executed only when no exception escaped, so Id is the data manager's value at this
            // point.
            return objStockOutSubDetailsTD.Id;
        }

        /// <summary>
        /// Update StockOutSubDetailsTD. 
        /// </summary>
        /// <param name="objStockOutSubDetailsTD">The stock out sub details is the DTO (Data Transfer Object) od Item of the StockOutSubDetailsTD Table.</param>
        /// <returns>Returns whether the StockOutSubDetailsTD was updated</returns>
        public Boolean Update(StockOutSubDetailsTDDTO objStockOutSubDetailsTD)
        {
            // Default result if the data manager is never reached; a rule failure throws, so false
            // here can only come from the data manager.
            Boolean blnFound = false;
            try
            {
                //Audit of class
                using (AuditScope auditScope = AuditScope.Create("StockOutSubDetailsTD: Update", () => objStockOutSubDetailsTD)) 
                {
                    String message = string.Empty;
                    if (CoreRules.StockOutSubDetailsTDRules.IsValid(objStockOutSubDetailsTD, out message))//getting validation flag from rule class
                    {
                        PlatformDataAccess.DataAccessMgr.StockOutSubDetailsTDDBMgr objMASDBMgr = new PlatformDataAccess.DataAccessMgr.StockOutSubDetailsTDDBMgr();
                        // Passes the validated DTO on unchanged and returns the data manager's
                        // Boolean as is.
                        blnFound = objMASDBMgr.Update(objStockOutSubDetailsTD);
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
        /// Get a particular StockOutSubDetailsTD.
        /// </summary>
        /// <param name="id">id is id of StockOutSubDetailsTD</param>
        /// <returns>Returns a StockOutSubDetailsTD dto</returns>
        public StockOutSubDetailsTDDTO GetById(int id)
        {
            // Null unless the data manager returns a record; this method adds no not-found
            // handling.
            StockOutSubDetailsTDDTO objStockOutSubDetailsTD = null;
            // Built before the try, so a failure in this constructor escapes unwrapped, unlike
            // failures in GetByID.
            PlatformDataAccess.DataAccessMgr.StockOutSubDetailsTDDBMgr objMASDBMgr = new PlatformDataAccess.DataAccessMgr.StockOutSubDetailsTDDBMgr();
            try
            {
                // Only the id is given to the audit scope; it is not checked, so any int, zero
                // included, is looked up.
                using (AuditScope auditScope = AuditScope.Create("StockOutSubDetailsTD: GetById", () => id))
                {
                    objStockOutSubDetailsTD = objMASDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objStockOutSubDetailsTD;
        }

        /// <summary>
        /// List of StockOutSubDetailsTD .Returns a list of StockOutSubDetailsTD
        /// </summary>
        public List<StockOutSubDetailsTDDTO> List()
        {
            List<StockOutSubDetailsTDDTO> StockOutSubDetailsTDList = null;
            PlatformDataAccess.DataAccessMgr.StockOutSubDetailsTDDBMgr objMASDBMgr = null;

            try
            {
                // The lambda is evaluated against the local variable, so the audit sees null at
                // the start and the fetched list when the scope is disposed.
                using (AuditScope auditScope = AuditScope.Create("StockOutSubDetailsTD: List", () => StockOutSubDetailsTDList))
                {
                    //Getting  all StockOutSubDetailsTDList
                    objMASDBMgr = new PlatformDataAccess.DataAccessMgr.StockOutSubDetailsTDDBMgr();
                    StockOutSubDetailsTDList = new List<StockOutSubDetailsTDDTO>();
                    // The data manager's list replaces the empty list made on the line above; it
                    // is returned as given, null included.
                    StockOutSubDetailsTDList = objMASDBMgr.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockOutSubDetailsTDList;
        }

        /// <summary>
        /// Returns sub detail rows for one StockOutMasterTM id; the dates and paging values are not
        /// checked here.
        /// </summary>
        public List<StockOutSubDetailsTDDTO> ListStockOutSubDetailsTDByStockOutMasterTMId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<StockOutSubDetailsTDDTO> StockOutSubDetailsTDList = null;
            PlatformDataAccess.DataAccessMgr.StockOutSubDetailsTDDBMgr objMASDBMgr = null;

            try
            {
                // All list queries use the event name "StockOutSubDetailsTD: List", so the event
                // name alone does not tell the filtered and unfiltered queries apart.
                using (AuditScope auditScope = AuditScope.Create("StockOutSubDetailsTD: List", () => StockOutSubDetailsTDList))
                {
                    //Getting  all StockOutSubDetailsTDList By StockOutMasterTM id
                    objMASDBMgr = new PlatformDataAccess.DataAccessMgr.StockOutSubDetailsTDDBMgr();
                    StockOutSubDetailsTDList = new List<StockOutSubDetailsTDDTO>();
                    // Forwards Id, startDate, endDate, pageNum and pageSize in the order received.
                    StockOutSubDetailsTDList = objMASDBMgr.ListStockOutSubDetailsTDByStockOutMasterTMID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockOutSubDetailsTDList;
        }


        /// <summary>
        /// Same flow, with rows selected by a StockOutDetailsTD id instead of the master id.
        /// </summary>
        public List<StockOutSubDetailsTDDTO> ListStockOutSubDetailsTDByStockOutDetailsTDId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<StockOutSubDetailsTDDTO> StockOutSubDetailsTDList = null;
            PlatformDataAccess.DataAccessMgr.StockOutSubDetailsTDDBMgr objMASDBMgr = null;

            try
            {
                using (AuditScope auditScope = AuditScope.Create("StockOutSubDetailsTD: List", () => StockOutSubDetailsTDList))
                {
                    //Getting  all StockOutSubDetailsTDList By StockOutDetailsTD id
                    objMASDBMgr = new PlatformDataAccess.DataAccessMgr.StockOutSubDetailsTDDBMgr();
                    StockOutSubDetailsTDList = new List<StockOutSubDetailsTDDTO>();
                    StockOutSubDetailsTDList = objMASDBMgr.ListStockOutSubDetailsTDByStockOutDetailsTDID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockOutSubDetailsTDList;
        }


        /// <summary>
        /// Same flow again, with rows selected by a SubTaxMasterMAS id.
        /// </summary>
        public List<StockOutSubDetailsTDDTO> ListStockOutSubDetailsTDBySubTaxMasterMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<StockOutSubDetailsTDDTO> StockOutSubDetailsTDList = null;
            PlatformDataAccess.DataAccessMgr.StockOutSubDetailsTDDBMgr objMASDBMgr = null;

            try
            {
                using (AuditScope auditScope = AuditScope.Create("StockOutSubDetailsTD: List", () => StockOutSubDetailsTDList))
                {
                    //Getting  all StockOutSubDetailsTDList By SubTaxMasterMAS id
                    objMASDBMgr = new PlatformDataAccess.DataAccessMgr.StockOutSubDetailsTDDBMgr();
                    StockOutSubDetailsTDList = new List<StockOutSubDetailsTDDTO>();
                    // Paging arguments are forwarded as pageNum then pageSize, matching this
                    // method's own parameter order.
                    StockOutSubDetailsTDList = objMASDBMgr.ListStockOutSubDetailsTDBySubTaxMasterMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockOutSubDetailsTDList;
        }



        /// <summary>
        /// Delete  StockOutSubDetailsTD
        /// </summary>
        /// <param name="id">id of StockOutSubDetailsTD</param>
        /// <returns>Returns whether the StockOutSubDetailsTD was deleted</returns>
        public Boolean Delete(int id)
        {
            PlatformDataAccess.DataAccessMgr.StockOutSubDetailsTDDBMgr objMASDBMgr = null;
            Boolean blnFound = false;
            try
            {
                // Delete skips the rule class entirely, so only the id is audited and nothing
                // about the row is checked before removal.
                using (AuditScope auditScope = AuditScope.Create("StockOutSubDetailsTD: Delete", () => id))
                {
                    objMASDBMgr = new PlatformDataAccess.DataAccessMgr.StockOutSubDetailsTDDBMgr();
                    // True or false comes from the data manager; a false result is returned, not
                    // thrown.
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
