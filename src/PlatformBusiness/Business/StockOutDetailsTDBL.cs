/*
 * Business-layer entry points for stock-out detail rows sit between callers and
 * PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr. Write paths first check each row with
 * StockOutDetailsTDRules.IsValid and stop at the first rule failure. Reads and deletes pass their
 * arguments straight through. Every call runs inside an Audit.NET AuditScope and creates a fresh
 * data manager. Any exception is rethrown as a plain Exception with the same message and the
 * original as InnerException.
 */
#region References

using Audit.Core;
using CoreDomain;
using CoreRules;
using System;
using System.Collections.Generic;

#endregion

namespace PlatformBusiness.Business
{
    /// <summary>
    /// Holds no fields, so every method is self-contained and builds its own data manager. No call
    /// order between methods is needed.
    /// </summary>
    public class StockOutDetailsTDBL : IStockOutDetailsTDBL
    {
        #region Constructor

        /// <summary>
        /// Saves a batch in list order and writes each generated key back into that row's Id. It
        /// returns 1 whether the list holds zero, one or many rows, so callers must read the Ids
        /// rather than the return value to learn what was saved.
        /// </summary>
        public int CreateCustom(List<StockOutDetailsTDDTO> objStockOutDetailsTD)
        {
            string message = null;
            PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr objDBMgr = null;
            try
            {
                // The audit target is the list itself, so the audit record can hold the rows both
                // before and after their Ids are filled in.
                using (AuditScope.Create("StockOutDetailsTD: Create", () => objStockOutDetailsTD))
                {
                    string RulesInfo = string.Empty;
                    // A null list fails here on Count with a NullReferenceException, which the
                    // catch below wraps. An empty list skips the loop, makes no data-access call
                    // and still returns 1.
                    for (int i = 0; i < objStockOutDetailsTD.Count; i++)
                    {
                        // Validation happens row by row, not up front. For example, with three
                        // rows where the second is invalid, the first row is already passed to
                        // Create and given its Id, the exception comes from the second, and the
                        // third is never reached.
                        if (StockOutDetailsTDRules.IsValid(objStockOutDetailsTD[i], out RulesInfo))
                        {
                            // A new data manager is built for each valid row, so no connection or
                            // state is shared between rows from this side.
                            objDBMgr = new PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr();
                            objStockOutDetailsTD[i].Id = objDBMgr.Create(objStockOutDetailsTD[i]);
                            continue;
                        }
                        else
                        {
                            // The rules text becomes the exception message. The catch below then
                            // wraps it again, so callers see that text as the outer message with
                            // this exception as the inner one.
                            throw new Exception(RulesInfo);
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                // Rewrapping keeps the message and stack via InnerException, but callers can no
                // longer catch by the original exception type without looking at InnerException.
                throw new Exception(ex.Message, ex);
            }
            // This constant is reached only if every row passed validation and every insert
            // returned without throwing.
            return 1;
        }

        /// <summary>
        /// Follows the same loop, validation and early-stop rules as CreateCustom, but stores each
        /// row through the data manager's CreateHMSStockOutDetailsTD instead of Create.
        /// </summary>
        public int CreateHMSStockOutDetailsTD(List<StockOutDetailsTDDTO> objStockOutDetailsTD)
        {
            string message = null;
            PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr objDBMgr = null;
            try
            {
                using (AuditScope.Create("StockOutDetailsTD: Create", () => objStockOutDetailsTD))
                {
                    string RulesInfo = string.Empty;
                    for (int i = 0; i < objStockOutDetailsTD.Count; i++)
                    {
                        if (StockOutDetailsTDRules.IsValid(objStockOutDetailsTD[i], out RulesInfo))
                        {
                            objDBMgr = new PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr();
                            // Whatever key the HMS-specific insert returns is written into the
                            // row, so callers read the Ids from the list they passed in.
                            objStockOutDetailsTD[i].Id = objDBMgr.CreateHMSStockOutDetailsTD(objStockOutDetailsTD[i]);
                            continue;
                        }
                        else
                        {
                            throw new Exception(RulesInfo);
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return 1;
        }

        /// <summary>
        /// Same batch pattern again, with inserts going through CreateStockOutDetailsByBilling.
        /// Rows before the first invalid one have already been handed to the data manager when the
        /// exception is raised.
        /// </summary>
        public int CreateStockOutDetailsByBilling(List<StockOutDetailsTDDTO> objStockOutDetailsTD)
        {
            string message = null;
            PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr objDBMgr = null;
            try
            {
                using (AuditScope.Create("StockOutDetailsTD: Create", () => objStockOutDetailsTD))
                {
                    string RulesInfo = string.Empty;
                    for (int i = 0; i < objStockOutDetailsTD.Count; i++)
                    {
                        if (StockOutDetailsTDRules.IsValid(objStockOutDetailsTD[i], out RulesInfo))
                        {
                            objDBMgr = new PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr();
                            // The returned key replaces the row's Id just as in the other batch
                            // methods.
                            objStockOutDetailsTD[i].Id = objDBMgr.CreateStockOutDetailsByBilling(objStockOutDetailsTD[i]);
                            continue;
                        }
                        else
                        {
                            throw new Exception(RulesInfo);
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return 1;
        }

        /// <summary>
        /// Runs no validation. The Id is passed unchanged to the data manager's DeleteCustom, and
        /// its boolean comes back as is.
        /// </summary>
        public bool DeleteCustom(int Id)
        {
            PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr objDBmgr = null;
            bool value = false;
            try
            {
                // Shares the audit event name with Delete, so audit records alone do not show
                // which of the two delete paths ran.
                using (AuditScope.Create("StockOutDetailsTD: Delete", () => Id))
                {
                    objDBmgr = new PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr();
                    value = objDBmgr.DeleteCustom(Id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return value;
        }


        /// <summary>
        /// To Create in StockOutDetailsTD
        /// </summary>
        /// <param name="objStockOutDetailsTD"></param>
        public int Create(StockOutDetailsTDDTO objStockOutDetailsTD)
        {
            // Single-row form of CreateCustom. It returns the key from the data manager, and also
            // stores it on the DTO, instead of a constant.
            string message = null;
            PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr objDBMgr = null;
            try
            {
                using (AuditScope.Create("StockOutDetailsTD: Create", () => objStockOutDetailsTD))
                {
                    string RulesInfo = string.Empty;
                    // An invalid row never reaches the data manager, so its Id keeps whatever
                    // value the caller set.
                    if (StockOutDetailsTDRules.IsValid(objStockOutDetailsTD, out RulesInfo))
                    {
                        objDBMgr = new PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr();
                        objStockOutDetailsTD.Id = objDBMgr.Create(objStockOutDetailsTD);
                    }
                    else
                    {
                        throw new Exception(RulesInfo);
                    }
                }
            }

            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            // After a successful insert this is the new key. If anything throws, the method leaves
            // before reaching this return.
            return objStockOutDetailsTD.Id;
        }

        /// <summary>
        /// To update in StockOutDetailsTD
        /// </summary>
        /// <param name="objStockOutDetailsTD"></param>
        public bool Update(StockOutDetailsTDDTO objStockOutDetailsTD)
        {
            // Update uses the same IsValid check as Create. The boolean result is exactly what the
            // data manager's Update returns.
            string message = null;
            bool value = false;
            PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr objDBmgr = null;
            try
            {
                using (AuditScope.Create("StockOutDetailsTD: Update", () => objStockOutDetailsTD))
                {
                    string RulesInfo = string.Empty;
                    if (StockOutDetailsTDRules.IsValid(objStockOutDetailsTD, out RulesInfo))
                    {
                        objDBmgr = new PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr();
                        value = objDBmgr.Update(objStockOutDetailsTD);
                    }
                    else
                    {
                        // As in Create, a rule failure is thrown as the rules text and then
                        // wrapped again by the catch below.
                        throw new Exception(RulesInfo);
                    }
                }
            }

            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return value;
        }

        /// <summary>
        /// To Get By Id for StockOutDetailsTD
        /// </summary>
        /// <param name="id"></param>
        public StockOutDetailsTDDTO GetById(int id)
        {
            StockOutDetailsTDDTO StockOutDetailsTDTest = null;
            // The data manager is built before the try block, so a failure in its constructor
            // reaches the caller unwrapped, unlike failures inside GetByID.
            PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr objDBmgr = new PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr();
            try
            {
                using (AuditScope.Create("StockOutDetailsTD: GetById", () => id))
                {
                    // Whatever GetByID yields, including null when it finds nothing, is returned
                    // without checks.
                    StockOutDetailsTDTest = objDBmgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockOutDetailsTDTest;
        }

        /// <summary>
        /// To Get List for StockOutDetailsTD
        /// </summary>
        public List<StockOutDetailsTDDTO> List()
        {
            List<StockOutDetailsTDDTO> StockOutDetailsTDList = null;
            PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr objDBmgr = null;
            string sAction = null;
            try
            {
                // The audit getter captures the local variable by closure. It is null when the
                // scope opens and holds the fetched list when the scope is disposed, so the audit
                // shows the result.
                using (AuditScope scope = AuditScope.Create("StockOutDetailsTD: List", () => StockOutDetailsTDList))
                {
                    sAction = scope.EventType;
                    objDBmgr = new PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr();
                    StockOutDetailsTDList = new List<StockOutDetailsTDDTO>();
                    // This assignment replaces the empty list created just above, so the caller
                    // gets the data manager's result as is.
                    StockOutDetailsTDList = objDBmgr.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockOutDetailsTDList;
        }

        /// <summary>
        /// Id, date range and paging values are passed unchanged to the data manager. This layer
        /// checks none of them, so the meaning of pageNum and pageSize, and any handling of an
        /// inverted date range, is left to the data-access side.
        /// </summary>
        public List<StockOutDetailsTDDTO> ListStockOutDetailsTDByStockOutMasterTMId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<StockOutDetailsTDDTO> StockOutDetailsTDList = null;
            PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr objDBmgr = null;
            string sAction = null;
            try
            {
                using (AuditScope scope = AuditScope.Create("StockOutDetailsTD: List", () => StockOutDetailsTDList))
                {
                    sAction = scope.EventType;
                    objDBmgr = new PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr();
                    StockOutDetailsTDList = new List<StockOutDetailsTDDTO>();
                    StockOutDetailsTDList = objDBmgr.ListStockOutDetailsTDByStockOutMasterTMID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockOutDetailsTDList;
        }

        /// <summary>
        /// Same pass-through filtered list as the master-id variant, but keyed by pack size. It is
        /// also audited under the generic "StockOutDetailsTD: List" event.
        /// </summary>
        public List<StockOutDetailsTDDTO> ListStockOutDetailsTDByPackSizeMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<StockOutDetailsTDDTO> StockOutDetailsTDList = null;
            PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr objDBmgr = null;
            string sAction = null;
            try
            {
                using (AuditScope scope = AuditScope.Create("StockOutDetailsTD: List", () => StockOutDetailsTDList))
                {
                    sAction = scope.EventType;
                    objDBmgr = new PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr();
                    StockOutDetailsTDList = new List<StockOutDetailsTDDTO>();
                    StockOutDetailsTDList = objDBmgr.ListStockOutDetailsTDByPackSizeMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockOutDetailsTDList;
        }

        /// <summary>
        /// Pass-through list filtered by HSN id with the same date and paging arguments. It shares
        /// the generic list audit event name.
        /// </summary>
        public List<StockOutDetailsTDDTO> ListStockOutDetailsTDByHSNMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<StockOutDetailsTDDTO> StockOutDetailsTDList = null;
            PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr objDBmgr = null;
            string sAction = null;
            try
            {
                using (AuditScope scope = AuditScope.Create("StockOutDetailsTD: List", () => StockOutDetailsTDList))
                {
                    sAction = scope.EventType;
                    objDBmgr = new PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr();
                    StockOutDetailsTDList = new List<StockOutDetailsTDDTO>();
                    StockOutDetailsTDList = objDBmgr.ListStockOutDetailsTDByHSNMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockOutDetailsTDList;
        }

        /// <summary>
        /// Pass-through list filtered by tax id. Arguments and result go through untouched apart
        /// from exception wrapping.
        /// </summary>
        public List<StockOutDetailsTDDTO> ListStockOutDetailsTDByTaxMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<StockOutDetailsTDDTO> StockOutDetailsTDList = null;
            PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr objDBmgr = null;
            string sAction = null;
            try
            {
                using (AuditScope scope = AuditScope.Create("StockOutDetailsTD: List", () => StockOutDetailsTDList))
                {
                    sAction = scope.EventType;
                    objDBmgr = new PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr();
                    StockOutDetailsTDList = new List<StockOutDetailsTDDTO>();
                    StockOutDetailsTDList = objDBmgr.ListStockOutDetailsTDByTaxMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockOutDetailsTDList;
        }

        /// <summary>
        /// Pass-through list filtered by stock reason id. It follows the same audit and wrapping
        /// pattern as the other filtered lists.
        /// </summary>
        public List<StockOutDetailsTDDTO> ListStockOutDetailsTDByStockReasonMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<StockOutDetailsTDDTO> StockOutDetailsTDList = null;
            PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr objDBmgr = null;
            string sAction = null;
            try
            {
                using (AuditScope scope = AuditScope.Create("StockOutDetailsTD: List", () => StockOutDetailsTDList))
                {
                    sAction = scope.EventType;
                    objDBmgr = new PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr();
                    StockOutDetailsTDList = new List<StockOutDetailsTDDTO>();
                    StockOutDetailsTDList = objDBmgr.ListStockOutDetailsTDByStockReasonMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StockOutDetailsTDList;
        }


        /// <summary>
        /// To Delete in StockOutDetailsTD
        /// </summary>
        /// <param name="id"></param>
        public bool Delete(int id)
        {
            // Plain delete by id without validation. It returns the data manager's boolean, and
            // any exception arrives wrapped with the original as InnerException.
            PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr objDBmgr = null;
            bool value = false;
            try
            {
                using (AuditScope.Create("StockOutDetailsTD: Delete", () => id))
                {
                    objDBmgr = new PlatformDataAccess.DataAccessMgr.StockOutDetailsTDDBMgr();
                    value = objDBmgr.Delete(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return value;
        }



        #endregion
    }
}
