/*
 * Stock transaction history records pass through this business layer on their way to
 * StockTransactionHISDBMgr. Each call runs inside an Audit.NET scope and creates a fresh data
 * manager, and the class holds no state between calls. Create and Update first run
 * CoreRules.StockTransactionHISRules.IsValid and throw its message on rejection. GetById, List,
 * the ItemMAS and StoreMAS filtered lists and Delete call the data manager directly. Every
 * exception is rethrown as a plain Exception with the same message and the original as
 * InnerException.
 */
using Audit.Core;
using CoreDomain;
using System;
using System.Collections.Generic;

/// <summary>
///  StockTransactionHIS Busines Layer
/// </summary>
namespace PlatformBusiness.Business
{
    /// <summary>
    /// StockTransactionHIS busines layer contains methods Create, Update, GetById, List,
    /// ListStockTransactionHISByItemMASId, ListStockTransactionHISByStoreMASId and Delete
    /// </summary>
    public class StockTransactionHISBL : IStockTransactionHISBL
    {
        #region StockTransactionHIS
        /// <summary>
        /// Create TransactionHIS. 
        /// </summary>
        /// <param name="objStockTransactionHIS">The TranactionHIS is the DTO (Data Transfer Object) od StockTransactionHIS of the StockTransactionHIS Table.</param>
        /// <returns>Returns a StockTransactionHIS id</returns>
        public int Create(StockTransactionHISDTO objStockTransactionHIS)
        {
            // Wraps rule checking and the insert together, so a rule rejection is rewrapped by the
            // catch like any other failure.
            try
            {
                //Audit of class
                using (AuditScope auditScope = AuditScope.Create("StockTransactionHIS: Create", () => objStockTransactionHIS)) 
                {
                    String message = string.Empty;
                    // The out message from the rule class is only used when IsValid returns false.
                    if (CoreRules.StockTransactionHISRules.IsValid(objStockTransactionHIS, out message))//getting validation flag from rule class
                    {
                        PlatformDataAccess.DataAccessMgr.StockTransactionHISDBMgr objMASDBMgr = new PlatformDataAccess.DataAccessMgr.StockTransactionHISDBMgr();
                        // Assigns the generated id to the caller's DTO, which is then used as the
                        // return value.
                        objStockTransactionHIS.Id = objMASDBMgr.Create(objStockTransactionHIS);

                    }
                    else
                    {
                        // Caught by the enclosing catch, so the caller gets an outer Exception
                        // whose inner exception has this same message.
                        throw new Exception(message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catching Exception and throwing a new one means callers can only recover the
                // original type, such as a database error, through InnerException.
                throw new Exception(ex.Message, ex);
            }
            return objStockTransactionHIS.Id;
        }

        /// <summary>
        /// Update StockTransactionHIS. 
        /// </summary>
        /// <param name="objStockTransactionHIS">The StockTransactionHIS is the DTO (Data Transfer Object) od StockTransactionHIS of the StockTransactionHIS Table.</param>
        /// <returns>Returns whether the StockTransactionHIS was updated</returns>
        public Boolean Update(StockTransactionHISDTO objStockTransactionHIS)
        {
            // Remains false only if the data manager returns false; invalid input throws before
            // reaching it.
            Boolean blnFound = false;
            try
            {
                //Audit of class
                using (AuditScope auditScope = AuditScope.Create("StockTransactionHIS: Update", () => objStockTransactionHIS)) 
                {
                    String message = string.Empty;
                    if (CoreRules.StockTransactionHISRules.IsValid(objStockTransactionHIS, out message))//getting validation flag from rule class
                    {
                        PlatformDataAccess.DataAccessMgr.StockTransactionHISDBMgr objMASDBMgr = new PlatformDataAccess.DataAccessMgr.StockTransactionHISDBMgr();
                        // The result is the data manager's own report of the update, returned
                        // without further checks.
                        blnFound = objMASDBMgr.Update(objStockTransactionHIS);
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
        /// Get a particular StockTransactionHIS.
        /// </summary>
        /// <param name="id">id is id of StockTransactionHIS</param>
        /// <returns>Returns a StockTransactionHIS dto</returns>
        public StockTransactionHISDTO GetById(int id)
        {
            // Returned as null if GetByID yields no DTO; no exception is raised for a missing
            // record here.
            StockTransactionHISDTO objStockTransactionHIS = null;
            // Sits outside the try, so its constructor exceptions are not rewrapped.
            PlatformDataAccess.DataAccessMgr.StockTransactionHISDBMgr objMASDBMgr = new PlatformDataAccess.DataAccessMgr.StockTransactionHISDBMgr();
            try
            {
                // Audits the id alone; the value is not validated before lookup.
                using (AuditScope auditScope = AuditScope.Create("StockTransactionHIS: GetById", () => id))
                {
                    objStockTransactionHIS = objMASDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objStockTransactionHIS;
        }

        /// <summary>
        /// List of StockTransactionHIS .Returns a list of StockTransactionHIS
        /// </summary>
        public List<StockTransactionHISDTO> List()
        {
            List<StockTransactionHISDTO> StockTransactionHISList = null;
            PlatformDataAccess.DataAccessMgr.StockTransactionHISDBMgr objMASDBMgr = null;

            try
            {
                // The audit target is the local list variable, so the scope records null at
                // creation and the loaded list at disposal.
                using (AuditScope auditScope = AuditScope.Create("StockTransactionHIS: List", () => StockTransactionHISList))
                {
                    //Getting  all StockTransactionHISList
                    objMASDBMgr = new PlatformDataAccess.DataAccessMgr.StockTransactionHISDBMgr();
                    StockTransactionHISList = new List<StockTransactionHISDTO>();
                    // The whole set from the data manager replaces the empty list above; no date
                    // range or paging is applied in this overload.
                    StockTransactionHISList = objMASDBMgr.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockTransactionHISList;
        }

        /// <summary>
        /// Returns history rows for one ItemMAS id within a date range and page, with filtering
        /// left to the data manager.
        /// </summary>
        public List<StockTransactionHISDTO> ListStockTransactionHISByItemMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<StockTransactionHISDTO> StockTransactionHISList = null;
            PlatformDataAccess.DataAccessMgr.StockTransactionHISDBMgr objMASDBMgr = null;

            try
            {
                using (AuditScope auditScope = AuditScope.Create("StockTransactionHIS: List", () => StockTransactionHISList))
                {
                    //Getting  all StockTransactionHISList By ItemMAS id
                    objMASDBMgr = new PlatformDataAccess.DataAccessMgr.StockTransactionHISDBMgr();
                    StockTransactionHISList = new List<StockTransactionHISDTO>();
                    // The data manager receives pageSize before pageNum, the reverse of this
                    // method's parameter order.
                    StockTransactionHISList = objMASDBMgr.ListStockTransactionHISByItemMASID(Id, startDate, endDate, pageSize, pageNum);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockTransactionHISList;
        }


        /// <summary>
        /// Same flow as the ItemMAS query, but rows are selected by a StoreMAS id.
        /// </summary>
        public List<StockTransactionHISDTO> ListStockTransactionHISByStoreMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<StockTransactionHISDTO> StockTransactionHISList = null;
            PlatformDataAccess.DataAccessMgr.StockTransactionHISDBMgr objMASDBMgr = null;

            try
            {
                using (AuditScope auditScope = AuditScope.Create("StockTransactionHIS: List", () => StockTransactionHISList))
                {
                    //Getting  all StockTransactionHISList By StoreMAS id
                    objMASDBMgr = new PlatformDataAccess.DataAccessMgr.StockTransactionHISDBMgr();
                    StockTransactionHISList = new List<StockTransactionHISDTO>();
                    // As in the ItemMAS query, pageSize is passed ahead of pageNum to the data
                    // manager.
                    StockTransactionHISList = objMASDBMgr.ListStockTransactionHISByStoreMASID(Id, startDate, endDate, pageSize, pageNum);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockTransactionHISList;
        }



        /// <summary>
        /// Delete  StockTransactionHIS
        /// </summary>
        /// <param name="id">id of StockTransactionHIS</param>
        /// <returns>Returns whether the StockTransactionHIS was deleted</returns>
        public Boolean Delete(int id)
        {
            PlatformDataAccess.DataAccessMgr.StockTransactionHISDBMgr objMASDBMgr = null;
            Boolean blnFound = false;
            try
            {
                // Delete runs no rule check and audits only the id, unlike Create and Update.
                using (AuditScope auditScope = AuditScope.Create("StockTransactionHIS: Delete", () => id))
                {
                    objMASDBMgr = new PlatformDataAccess.DataAccessMgr.StockTransactionHISDBMgr();
                    // Returns the data manager's Boolean unchanged; false is not turned into an
                    // exception.
                    blnFound = objMASDBMgr.Delete(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return blnFound;
        }
        #endregion
    }
}
