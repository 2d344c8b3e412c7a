/*
 * Stock out authorization records pass through this business layer on their way to
 * StockOutAuthorizationTMDBMgr. Every method opens an Audit.NET scope and builds its own data
 * manager, and the class holds no fields, so its methods may be called in any order. Create and
 * Update first run CoreRules.StockOutAuthorizationTMRules.IsValid and throw its message if the DTO
 * is rejected. Reads, date-ranged paged lists and Delete go straight to the data manager. Any
 * failure leaves as a plain Exception that keeps the original message, with the caught exception
 * as InnerException.
 */
using Audit.Core;
using CoreDomain;
using System;
using System.Collections.Generic;

/// <summary>
///  Stock out authorization busines layer.
/// </summary>
namespace PlatformBusiness.Business
{
    /// <summary>
    /// Stock out authorization busines layer contains methods Create, Update, GetById, List,
    /// ListStockOutAuthorizationTMByStockOutMasterTMId, ListStockOutAuthorizationTMByAuthorizeMASId and Delete
    /// </summary>
    public class StockOutAuthorizationTMBL : IStockOutAuthorizationTMBL
    {
        /// <summary>
        /// Create StockOutAuthorizationTM. 
        /// </summary>
        /// <param name="objStockOutAuthorizationTM">The stock out  is the DTO (Data Transfer Object) of the StockOutAuthorizationTM Table.</param>
        /// <returns>Returns a StockOutAuthorizationTM id</returns>
        public int Create(StockOutAuthorizationTMDTO objStockOutAuthorizationTM)
        {
            // The try covers validation as well as persistence, so a rule rejection thrown below
            // is caught and rewrapped by the catch just like a data access error.
            try
            {
                //Audit of class
                using (AuditScope auditScope = AuditScope.Create("StockOutAuthorizationTM: Create", () => objStockOutAuthorizationTM)) 
                {
                    // IsValid takes message as an out parameter and must assign it, so on
                    // rejection the rule class's text becomes the exception message.
                    String message = string.Empty;
                    // Validation runs before any data manager is created, so a rejected DTO never
                    // reaches the database layer.
                    if (CoreRules.StockOutAuthorizationTMRules.IsValid(objStockOutAuthorizationTM, out message))//getting validation flag from rule class
                    {
                        PlatformDataAccess.DataAccessMgr.StockOutAuthorizationTMDBMgr objMASDBMgr = new PlatformDataAccess.DataAccessMgr.StockOutAuthorizationTMDBMgr();
                        // The id from the data manager is written back onto the caller's DTO, so
                        // after success the passed object and the return value hold the same id.
                        objStockOutAuthorizationTM.Id = objMASDBMgr.Create(objStockOutAuthorizationTM);

                    }
                    else
                    {
                        // Thrown inside the try, so the caller receives it rewrapped, with outer
                        // and inner exception carrying the same message text.
                        throw new Exception(message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception is replaced by a plain Exception with the same message and the
                // original as InnerException; callers that need the specific type, such as a
                // database error, must look at InnerException.
                throw new Exception(ex.Message, ex);
            }
            // Reached only on success, when Id holds the value assigned by the data manager.
            return objStockOutAuthorizationTM.Id;
        }

        /// <summary>
        /// Update StockOutAuthorizationTM. 
        /// </summary>
        /// <param name="objStockOutAuthorizationTM">The stock out  is the DTO (Data Transfer Object) of the StockOutAuthorizationTM Table.</param>
        /// <returns>Returns whether the StockOutAuthorizationTM was updated</returns>
        public Boolean Update(StockOutAuthorizationTMDTO objStockOutAuthorizationTM)
        {
            // Starts false and is set only from the data manager's result; a DTO that fails
            // validation throws instead of returning false.
            Boolean blnFound = false;
            try
            {
                //Audit of class
                using (AuditScope auditScope = AuditScope.Create("StockOutAuthorizationTM: Update", () => objStockOutAuthorizationTM)) 
                {
                    String message = string.Empty;
                    if (CoreRules.StockOutAuthorizationTMRules.IsValid(objStockOutAuthorizationTM, out message))//getting validation flag from rule class
                    {
                        PlatformDataAccess.DataAccessMgr.StockOutAuthorizationTMDBMgr objMASDBMgr = new PlatformDataAccess.DataAccessMgr.StockOutAuthorizationTMDBMgr();
                        // The Boolean comes straight from the data manager's Update, with no
                        // further check here.
                        blnFound = objMASDBMgr.Update(objStockOutAuthorizationTM);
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
        /// Get a particular StockOutAuthorizationTM.
        /// </summary>
        /// <param name="id">id is id of StockOutAuthorizationTM</param>
        /// <returns>Returns a StockOutAuthorizationTM dto</returns>
        public StockOutAuthorizationTMDTO GetById(int id)
        {
            // Stays null unless GetByID returns a DTO, and the method returns whatever GetByID
            // yields.
            StockOutAuthorizationTMDTO objStockOutAuthorizationTM = null;
            // Constructed outside the try, so an exception from this constructor propagates
            // without the rewrap applied below.
            PlatformDataAccess.DataAccessMgr.StockOutAuthorizationTMDBMgr objMASDBMgr = new PlatformDataAccess.DataAccessMgr.StockOutAuthorizationTMDBMgr();
            try
            {
                // The audit target is only the requested id; no check is made on it, so a zero or
                // negative id goes straight to the data manager.
                using (AuditScope auditScope = AuditScope.Create("StockOutAuthorizationTM: GetById", () => id))
                {
                    objStockOutAuthorizationTM = objMASDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objStockOutAuthorizationTM;
        }

        /// <summary>
        /// List of StockOutAuthorizationTM .Returns a list of StockOutAuthorizationTM
        /// </summary>
        public List<StockOutAuthorizationTMDTO> List(DateTime startDate, DateTime endDate, int pageNum = 0, int pageSize = 0)
        {
            List<StockOutAuthorizationTMDTO> StockOutAuthorizationTMList = null;
            PlatformDataAccess.DataAccessMgr.StockOutAuthorizationTMDBMgr objMASDBMgr = null;

            try
            {
                // The target lambda reads the local list, which is null when the scope opens and
                // holds the fetched rows when the scope is disposed at the end of the using block.
                using (AuditScope auditScope = AuditScope.Create("StockOutAuthorizationTM: List", () => StockOutAuthorizationTMList))
                {
                    //Getting  all StockOutAuthorizationTMList
                    objMASDBMgr = new PlatformDataAccess.DataAccessMgr.StockOutAuthorizationTMDBMgr();
                    StockOutAuthorizationTMList = new List<StockOutAuthorizationTMDTO>();
                    // Dates and paging values, including the 0 defaults, are forwarded unchanged;
                    // nothing here rejects a startDate later than endDate. The returned list
                    // replaces the empty one created just above.
                    StockOutAuthorizationTMList = objMASDBMgr.List(startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockOutAuthorizationTMList;
        }


        /// <summary>
        /// Returns authorization rows for one StockOutMasterTM id within a date range and page,
        /// leaving filtering and paging to the data manager.
        /// </summary>
        public List<StockOutAuthorizationTMDTO> ListStockOutAuthorizationTMByStockOutMasterTMId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<StockOutAuthorizationTMDTO> StockOutAuthorizationTMList = null;
            PlatformDataAccess.DataAccessMgr.StockOutAuthorizationTMDBMgr objMASDBMgr = null;

            try
            {
                // Uses the same event name, "StockOutAuthorizationTM: List", as the other list
                // methods, with the result list as the audit target.
                using (AuditScope auditScope = AuditScope.Create("StockOutAuthorizationTM: List", () => StockOutAuthorizationTMList))
                {
                    //Getting  all StockOutAuthorizationTMList By StockOutMasterTM id
                    objMASDBMgr = new PlatformDataAccess.DataAccessMgr.StockOutAuthorizationTMDBMgr();
                    StockOutAuthorizationTMList = new List<StockOutAuthorizationTMDTO>();
                    StockOutAuthorizationTMList = objMASDBMgr.ListStockOutAuthorizationTMByStockOutMasterTMID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockOutAuthorizationTMList;
        }


        /// <summary>
        /// Same flow as the StockOutMasterTM query, but the rows are selected by an AuthorizeMAS
        /// id.
        /// </summary>
        public List<StockOutAuthorizationTMDTO> ListStockOutAuthorizationTMByAuthorizeMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<StockOutAuthorizationTMDTO> StockOutAuthorizationTMList = null;
            PlatformDataAccess.DataAccessMgr.StockOutAuthorizationTMDBMgr objMASDBMgr = null;

            try
            {
                using (AuditScope auditScope = AuditScope.Create("StockOutAuthorizationTM: List", () => StockOutAuthorizationTMList))
                {
                    //Getting  all StockOutAuthorizationTMList By AuthorizeMAS id
                    objMASDBMgr = new PlatformDataAccess.DataAccessMgr.StockOutAuthorizationTMDBMgr();
                    StockOutAuthorizationTMList = new List<StockOutAuthorizationTMDTO>();
                    // Arguments reach the data manager in the order they arrive: Id, startDate,
                    // endDate, pageNum, pageSize.
                    StockOutAuthorizationTMList = objMASDBMgr.ListStockOutAuthorizationTMByAuthorizeMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockOutAuthorizationTMList;
        }



        /// <summary>
        /// Delete  StockOutAuthorizationTM
        /// </summary>
        /// <param name="id">id of StockOutAuthorizationTM</param>
        /// <returns>Returns whether the StockOutAuthorizationTM was deleted</returns>
        public Boolean Delete(int id)
        {
            PlatformDataAccess.DataAccessMgr.StockOutAuthorizationTMDBMgr objMASDBMgr = null;
            Boolean blnFound = false;
            try
            {
                // Delete is audited with only the id and runs no rule check, unlike Create and
                // Update.
                using (AuditScope auditScope = AuditScope.Create("StockOutAuthorizationTM: Delete", () => id))
                {
                    objMASDBMgr = new PlatformDataAccess.DataAccessMgr.StockOutAuthorizationTMDBMgr();
                    // The result comes from the data manager; this method does not turn a false
                    // result into an exception.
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
