/*
 * Moves stock-in master records between StockInMasterTMDTO objects and the database through named
 * stored procedures. Each internal method opens its own connection from DataFactory, builds a
 * stored-procedure command, binds its arguments as named parameters, and then either reads a
 * scalar result or passes the open IDataReader to one of three private mappers. The mappers (List,
 * ListMaster, ListMasterCustom) walk the reader row by row and copy non-NULL columns onto new
 * DTOs, so each procedure must return the columns its chosen mapper reads. No state is shared
 * between calls. Errors are rethrown as plain Exception: a SqlException becomes a shared database
 * message, and any other failure is wrapped with the original kept as its inner exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using PlatformBaseLibrary;
 
using CoreDomain;
 
namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// A data-access manager with no fields, so one instance can serve any number of calls. Its
    /// members are internal or private, so only code in this assembly can reach them. Each call
    /// opens and releases its own connection.
    /// </summary>
    public class StockInMasterTMDBMgr
    {
        /// <summary>
        /// Inserts a master record through CREATEStockInMasterTM and returns the key the procedure
        /// reports. The value from ExecuteScalar is written back into objStockInMasterTM.Id, so the
        /// caller's object holds the new key after the call and also receives it as the return
        /// value. The DTO must not be null, because every parameter line dereferences it.
        /// </summary>
        internal int Create(StockInMasterTMDTO objStockInMasterTM)
        {
            // The connection and command are declared outside the try so the finally block can
            // reach the connection. The using statements below assign to these variables rather
            // than declaring new ones.
            IDbConnection conn = null;
            IDbCommand cmd = null;
            try
            {
                // The using block disposes the connection when it ends, whether the procedure
                // succeeds or throws, before the catch and finally clauses run.
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (cmd = DataFactory.CreateCommand("CREATEStockInMasterTM", conn))
                    {
                        // Marks the command text as a procedure name rather than SQL text, so the
                        // parameter names below must match the procedure's declared parameters.
                        cmd.CommandType = CommandType.StoredProcedure;
 
                        // Id is sent even though the procedure's scalar result replaces it
                        // afterwards. On a new DTO the value, for example 0, is simply passed
                        // through.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objStockInMasterTM.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DocType", objStockInMasterTM.DocType));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DocNo", objStockInMasterTM.DocNo));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DocDate", objStockInMasterTM.DocDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StoreId", objStockInMasterTM.StoreId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("FromStore", objStockInMasterTM.FromStore));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ToStore", objStockInMasterTM.ToStore));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SupplierId", objStockInMasterTM.SupplierId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DcNo", objStockInMasterTM.DcNo));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DcDate", objStockInMasterTM.DcDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("InvoiceNo", objStockInMasterTM.InvoiceNo));
                        cmd.Parameters.Add(DataFactory.CreateParameter("InvoiceDate", objStockInMasterTM.InvoiceDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("InwardNo", objStockInMasterTM.InwardNo));
                        cmd.Parameters.Add(DataFactory.CreateParameter("InwardDate", objStockInMasterTM.InwardDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Type", objStockInMasterTM.Type));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Status", objStockInMasterTM.Status));
                        cmd.Parameters.Add(DataFactory.CreateParameter("AuthorizedStatus", objStockInMasterTM.AuthorizedStatus));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CancelReason", objStockInMasterTM.CancelReason));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Cancelled", objStockInMasterTM.Cancelled));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RefId", objStockInMasterTM.RefId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RefNo", objStockInMasterTM.RefNo));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStockInMasterTM.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStockInMasterTM.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStockInMasterTM.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStockInMasterTM.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Remarks", objStockInMasterTM.Remarks));
                        // Amounts are sent exactly as they sit on the DTO. No total such as
                        // NetAmount or DueAmount is computed or checked in this method.
                        cmd.Parameters.Add(DataFactory.CreateParameter("SubDetailsAmount", objStockInMasterTM.SubDetailsAmount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TaxAmount", objStockInMasterTM.TaxAmount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DiscountAmount", objStockInMasterTM.DiscountAmount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Amount", objStockInMasterTM.Amount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ClosedReason", objStockInMasterTM.ClosedReason));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Closed", objStockInMasterTM.Closed));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Subject", objStockInMasterTM.Subject));
                        cmd.Parameters.Add(DataFactory.CreateParameter("HospitalId", objStockInMasterTM.HospitalId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("BranchId", objStockInMasterTM.BranchId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("GrnPaymentType", objStockInMasterTM.GrnPaymentType));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CrNoteAmt", objStockInMasterTM.CrNoteAmt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DueAmount", objStockInMasterTM.DueAmount));
                       cmd.Parameters.Add(DataFactory.CreateParameter("PatientId", objStockInMasterTM.PatientId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("VisitId", objStockInMasterTM.VisitId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TempPatientId", objStockInMasterTM.TempPatientId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TotalTransportCharges", objStockInMasterTM.TotalTransportCharges));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TotalServiceCharges", objStockInMasterTM.TotalServiceCharges));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TotalOtherCharges", objStockInMasterTM.TotalOtherCharges));
                        cmd.Parameters.Add(DataFactory.CreateParameter("NetAmount", objStockInMasterTM.NetAmount));
                       cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objStockInMasterTM.IsActive));
                    
                        // EntityId and IsApproved are bound only here. Update binds neither, so
                        // through this class they can be set at creation but not changed by
                        // Update.
                        cmd.Parameters.Add(DataFactory.CreateParameter("EntityId", objStockInMasterTM.EntityId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TotalQty", objStockInMasterTM.TotalQty));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsApproved", objStockInMasterTM.IsApproved));
                        // ExecuteScalar returns the first column of the first row. Convert.ToInt32
                        // turns a null result (no row) into 0, so Id becomes 0 and the method
                        // returns 0. A DBNull value instead throws InvalidCastException, which
                        // reaches the general catch. Example: a returned row whose first column
                        // holds 57 sets Id to 57 and returns 57.
                        objStockInMasterTM.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                // The SqlException is not attached as the inner exception. Only the shared message
                // from ERPExceptionlog.DbException reaches the caller, so the provider's error
                // details stop here.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Any other failure, including a conversion error on the scalar, is rethrown with
                // the same message and the original kept as InnerException.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Runs after the using block has already disposed the connection. The state check
                // keeps Close from being called on a connection that is already closed.
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            // Reached only when nothing threw, so the returned value is always the one produced by
            // ExecuteScalar.
            return objStockInMasterTM.Id;
        }
 
        /// <summary>
        /// Rewrites an existing master row through UPDATEStockInMasterTM, matched by the Id the DTO
        /// carries. Returns true only when the procedure's scalar result converts to a number above
        /// zero. A zero, negative or missing result gives false, while database and conversion
        /// errors throw instead of returning false.
        /// </summary>
        internal bool Update(StockInMasterTMDTO objStockInMasterTM)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
            // Starts at 0 so that if ExecuteScalar yields no row, the check after the finally
            // reports false.
            int retVal = 0;
            try
            {
 
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (cmd = DataFactory.CreateCommand("UPDATEStockInMasterTM", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Id selects the row to change, so it must be a key such as the one Create
                        // returned. The other values overwrite the stored ones, including
                        // CreatedBy and CreatedAt, which are sent again here.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objStockInMasterTM.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DocType", objStockInMasterTM.DocType));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DocNo", objStockInMasterTM.DocNo));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DocDate", objStockInMasterTM.DocDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StoreId", objStockInMasterTM.StoreId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("FromStore", objStockInMasterTM.FromStore));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ToStore", objStockInMasterTM.ToStore));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SupplierId", objStockInMasterTM.SupplierId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DcNo", objStockInMasterTM.DcNo));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DcDate", objStockInMasterTM.DcDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("InvoiceNo", objStockInMasterTM.InvoiceNo));
                        cmd.Parameters.Add(DataFactory.CreateParameter("InvoiceDate", objStockInMasterTM.InvoiceDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("InwardNo", objStockInMasterTM.InwardNo));
                        cmd.Parameters.Add(DataFactory.CreateParameter("InwardDate", objStockInMasterTM.InwardDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Type", objStockInMasterTM.Type));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Status", objStockInMasterTM.Status));
                        cmd.Parameters.Add(DataFactory.CreateParameter("AuthorizedStatus", objStockInMasterTM.AuthorizedStatus));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CancelReason", objStockInMasterTM.CancelReason));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Cancelled", objStockInMasterTM.Cancelled));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RefId", objStockInMasterTM.RefId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RefNo", objStockInMasterTM.RefNo));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStockInMasterTM.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStockInMasterTM.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStockInMasterTM.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStockInMasterTM.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Remarks", objStockInMasterTM.Remarks));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SubDetailsAmount", objStockInMasterTM.SubDetailsAmount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TaxAmount", objStockInMasterTM.TaxAmount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DiscountAmount", objStockInMasterTM.DiscountAmount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Amount", objStockInMasterTM.Amount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ClosedReason", objStockInMasterTM.ClosedReason));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Closed", objStockInMasterTM.Closed));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Subject", objStockInMasterTM.Subject));
                        cmd.Parameters.Add(DataFactory.CreateParameter("HospitalId", objStockInMasterTM.HospitalId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("BranchId", objStockInMasterTM.BranchId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("GrnPaymentType", objStockInMasterTM.GrnPaymentType));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CrNoteAmt", objStockInMasterTM.CrNoteAmt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DueAmount", objStockInMasterTM.DueAmount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PatientId", objStockInMasterTM.PatientId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("VisitId", objStockInMasterTM.VisitId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TempPatientId", objStockInMasterTM.TempPatientId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TotalTransportCharges", objStockInMasterTM.TotalTransportCharges));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TotalServiceCharges", objStockInMasterTM.TotalServiceCharges));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TotalOtherCharges", objStockInMasterTM.TotalOtherCharges));
                        cmd.Parameters.Add(DataFactory.CreateParameter("NetAmount", objStockInMasterTM.NetAmount));
                        
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objStockInMasterTM.IsActive));
                      
                        // TotalQty is the last bound parameter. EntityId and IsApproved, which
                        // Create binds, are not part of this call.
                        cmd.Parameters.Add(DataFactory.CreateParameter("TotalQty", objStockInMasterTM.TotalQty));
                        // A missing row converts to 0, which the check after the finally turns
                        // into false. Example: a scalar of 1 gives true, and a scalar of 0 gives
                        // false.
                        retVal = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            // Any positive value counts as success, so a procedure returning 2 or 5 is treated the
            // same as one returning 1.
            if (retVal > 0)
            {
                
                return true;
            }
            else
            {
                return false;
            }
        }
 
        /// <summary>
        /// Loads one master record by key through GETStockInMasterTMByID and returns null when the
        /// procedure yields no rows. Unlike the private mappers, this method converts columns
        /// without a DBNull test. A NULL in any integer, date, boolean or decimal column therefore
        /// makes the conversion throw, and the call fails with a wrapped Exception. NULL text
        /// columns are tolerated.
        /// </summary>
        internal StockInMasterTMDTO GetByID(int Id)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            // Stays null unless a row is read, which lets callers tell a missing key from a found
            // one.
            StockInMasterTMDTO indent = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    // Opens the connection only when it is closed, so a connection the factory
                    // returns already open is used as it is.
                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("GETStockInMasterTMByID", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The key is the only parameter. An id with no record gives zero rows and
                        // therefore a null result.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        // The reader is consumed fully inside the command's using block, while the
                        // connection is still open.
                        reader = cmd.ExecuteReader();
                        // A new DTO is built for each row, so if the procedure returned several
                        // rows, only the last would remain in indent. With one row per key, the
                        // loop body runs once.
                        while (reader.Read())
                        {
                            indent = new StockInMasterTMDTO();
                            // Each column is converted directly. Convert.ToString turns a NULL
                            // text column into an empty string, but Convert.ToInt32, ToDateTime,
                            // ToBoolean and ToDecimal throw InvalidCastException on DBNull.Value.
                            indent.Id = Convert.ToInt32(reader["Id"]);
                            indent.DocType = Convert.ToString(reader["DocType"]);
                            indent.DocNo = Convert.ToString(reader["DocNo"]);
                            indent.DocDate = Convert.ToDateTime(reader["DocDate"]);
                            indent.StoreId = Convert.ToInt32(reader["StoreId"]);
                            indent.FromStore = Convert.ToInt32(reader["FromStore"]);
                            indent.ToStore = Convert.ToInt32(reader["ToStore"]);
                            indent.SupplierId = Convert.ToInt32(reader["SupplierId"]);
                            indent.DcNo = Convert.ToString(reader["DcNo"]);
                            indent.DcDate = Convert.ToDateTime(reader["DcDate"]);
                            indent.InvoiceNo = Convert.ToString(reader["InvoiceNo"]);
                            indent.InvoiceDate = Convert.ToDateTime(reader["InvoiceDate"]);
                            indent.InwardNo = Convert.ToString(reader["InwardNo"]);
                            indent.InwardDate = Convert.ToDateTime(reader["InwardDate"]);
                            indent.Type = Convert.ToString(reader["Type"]);
                            indent.Status = Convert.ToString(reader["Status"]);
                            // Convert.ToBoolean accepts a bit column directly. For a numeric
                            // column, any nonzero value maps to true, so 1 gives true and 0 gives
                            // false.
                            indent.AuthorizedStatus = Convert.ToBoolean(reader["AuthorizedStatus"]);
                            indent.CancelReason = Convert.ToString(reader["CancelReason"]);
                            indent.Cancelled = Convert.ToBoolean(reader["Cancelled"]);
                            indent.RefId = Convert.ToInt32(reader["RefId"]);
                            indent.RefNo = Convert.ToString(reader["RefNo"]);
                            indent.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            indent.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            indent.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            indent.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            indent.Remarks = Convert.ToString(reader["Remarks"]);
                            indent.ClosedReason = Convert.ToString(reader["ClosedReason"]);
                            indent.Closed = Convert.ToBoolean(reader["Closed"]);
                            indent.Subject = Convert.ToString(reader["Subject"]);
                            indent.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                            indent.BranchId = Convert.ToInt32(reader["BranchId"]);
                            indent.GrnPaymentType = Convert.ToString(reader["GrnPaymentType"]);
                            indent.PatientId = Convert.ToInt32(reader["PatientId"]);
                            indent.VisitId = Convert.ToInt32(reader["VisitId"]);
                            indent.TempPatientId = Convert.ToInt32(reader["TempPatientId"]);
                            // Charge and amount columns become decimals. SubDetailsAmount,
                            // CrNoteAmt and DueAmount, which Create and Update send, are not read
                            // here and keep the DTO's defaults.
                            indent.TotalTransportCharges = Convert.ToDecimal(reader["TotalTransportCharges"]);
                            indent.TotalServiceCharges = Convert.ToDecimal(reader["TotalServiceCharges"]);
                            indent.TotalOtherCharges = Convert.ToDecimal(reader["TotalOtherCharges"]);
                            indent.NetAmount = Convert.ToDecimal(reader["NetAmount"]);
                            indent.Amount = Convert.ToDecimal(reader["Amount"]);
                            indent.DiscountAmount = Convert.ToDecimal(reader["DiscountAmount"]);
                            indent.TaxAmount = Convert.ToDecimal(reader["TaxAmount"]);

                            // IsActive is the last field filled. EntityId, TotalQty and IsApproved
                            // are also not read by this method.
                            indent.IsActive = Convert.ToBoolean(reader["IsActive"]);
                        }
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            // Null when no row matched; otherwise the DTO built from the last row read.
            return indent;
        }
 
        /// <summary>
        /// Fetches one stock-in through GetStockInMasterTMByIdCustom and maps it with
        /// ListMasterCustom. Each element holds both master fields and item-level fields such as
        /// ItemId, BatchNo and Rate, so a single key can yield several elements.
        /// </summary>
        internal List<StockInMasterTMDTOCustom> GetByStockInIdCustom(int Id)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            // Assigned from ListMasterCustom, which always returns a list. A successful call
            // therefore yields an empty list rather than null when nothing matches.
            List<StockInMasterTMDTOCustom> listStockInMasterCustom = null;
 
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("GetStockInMasterTMByIdCustom", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        reader = cmd.ExecuteReader();
                        // The reader must be mapped while the command and connection are still
                        // open, which is why the mapping call sits inside both using blocks.
                        listStockInMasterCustom = ListMasterCustom(reader);
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            // Returned only when no exception escaped. Any failure reaches the caller as a thrown
            // Exception, never as a null list.
            return listStockInMasterCustom;
        }

        /// <summary>
        /// Returns one page of master records from ListStockInMasterTM, filtered by a date range,
        /// DocType, and up to four column name and value pairs. Rows are mapped by ListMaster,
        /// which also copies the rowscount and RowNumber columns, so each element carries the
        /// procedure's values for those alongside the record fields.
        /// </summary>
        internal List<StockInMasterTMDTO> List(string startDate, string endDate, string DocType, int pageNum, int pageSize, string columnName, string columnValue, string columnName1, string columnValue1, string columnName2, string columnValue2, string columnName3, string columnValue3, int Flag,string SearchOption)
        {
            List<StockInMasterTMDTO> listStockInMaster = null;
            IDbConnection conn = null;
            IDbCommand cmd = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();

                    using (cmd = DataFactory.CreateCommand("ListStockInMasterTM", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Dates are passed as strings exactly as received. This method does not
                        // parse, validate or convert them.
                        cmd.Parameters.Add(DataFactory.CreateParameter("startDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("endDate", endDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DocType", DocType));
                        cmd.Parameters.Add(DataFactory.CreateParameter("pageSize", pageSize));
                        cmd.Parameters.Add(DataFactory.CreateParameter("pageNum", pageNum));
                        // The method does not check these column names or values. Each pair
                        // reaches the procedure unchanged, and empty or null entries are passed
                        // through as given.
                        cmd.Parameters.Add(DataFactory.CreateParameter("columnName", columnName));
                        cmd.Parameters.Add(DataFactory.CreateParameter("columnValue", columnValue));
                        cmd.Parameters.Add(DataFactory.CreateParameter("columnName1", columnName1));
                        cmd.Parameters.Add(DataFactory.CreateParameter("columnValue1", columnValue1));
                        cmd.Parameters.Add(DataFactory.CreateParameter("columnName2", columnName2));
                        cmd.Parameters.Add(DataFactory.CreateParameter("columnValue2", columnValue2));
                        cmd.Parameters.Add(DataFactory.CreateParameter("columnName3", columnName3));
                        cmd.Parameters.Add(DataFactory.CreateParameter("columnValue3", columnValue3));
                        // Flag and SearchOption are forwarded unchanged for the procedure to act
                        // on.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Flag", Flag));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SearchOption", SearchOption));
                        IDataReader reader = cmd.ExecuteReader();
                        // ListMaster reads rowscount, RowNumber, StockTransId, SupplierName and
                        // other columns directly by name. A result set missing any of them makes
                        // the reader's indexer throw, which surfaces as a wrapped Exception.
                        listStockInMaster = ListMaster(reader);
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return listStockInMaster;
        }

        /// <summary>
        /// Lists master records for a given id through ListStockInMasterTMByPIId. It uses the same
        /// ListMaster mapping as the paged List, so this procedure must return that same column
        /// set, including rowscount and RowNumber.
        /// </summary>
        internal List<StockInMasterTMDTO> GetListByPIId(int Id)
        {
            List<StockInMasterTMDTO> listStockInMaster = null;
            IDbConnection conn = null;
            IDbCommand cmd = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockInMasterTMByPIId", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Id is the single filter sent. How it is compared with stored rows is not
                        // decided in this method.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));

                        IDataReader reader = cmd.ExecuteReader();
                        // An empty result gives an empty list, not null.
                        listStockInMaster = ListMaster(reader);
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return listStockInMaster;
        }
 
        /// <summary>
        /// Lists records from ListStockInTransTMCustom, with no parameters. It maps with
        /// List(IDataReader), which reads only the base master columns, so this procedure is not
        /// required to return the names, counts or row numbers that ListMaster needs.
        /// </summary>
        internal List<StockInMasterTMDTO> ListCustom()
        {
            List<StockInMasterTMDTO> listStockInMaster = null;
            IDbConnection conn = null;
            IDbCommand cmd = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
 
                    using (cmd = DataFactory.CreateCommand("ListStockInTransTMCustom", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The reader goes straight to the private List overload. The call resolves
                        // to that overload because its single IDataReader argument matches it and
                        // not the paged List.
                        IDataReader reader = cmd.ExecuteReader();
                        listStockInMaster = List(reader);
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return listStockInMaster;
        }
 
        /// <summary>
        /// Looks up master records by code, document type and store through ListByStockInCode. Like
        /// ListCustom, it maps with List(IDataReader), so only the base master columns are filled.
        /// It returns an empty list when nothing matches.
        /// </summary>
        internal List<StockInMasterTMDTO> ListByStockInCode(string Code, string DocType, int StoreId)
        {
            List<StockInMasterTMDTO> listStockInMaster = null;
            IDbConnection conn = null;
            IDbCommand cmd = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
 
                    using (cmd = DataFactory.CreateCommand("ListByStockInCode", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // No matching is done here. Code, DocType and StoreId reach the procedure
                        // unchanged.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Code", Code));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DocType", DocType));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StoreId", StoreId));
                        IDataReader reader = cmd.ExecuteReader();
                        listStockInMaster = List(reader);
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return listStockInMaster;
        }
 
        /// <summary>
        /// Deletes a master record by key through DELETEStockInMasterTMByID and reports the outcome
        /// as a boolean. True requires the procedure's scalar to convert to a value above zero. A
        /// missing or zero result gives false, and a database error throws instead of returning
        /// false.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
            // Defaults to false, so any non-positive or missing result leaves the answer false.
            bool output = false;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("DELETEStockInMasterTMByID", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // Example: a scalar of 1 sets output to true, while a null scalar converts
                        // to 0 and leaves it false. A DBNull scalar throws InvalidCastException
                        // and is rethrown wrapped.
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            output = true;
                        }
                    }
 
                }
            }
            catch (SqlException sqlEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return output;
        }
 
        /// <summary>
        /// Sets a new Status on one master record through the StockInStatusChanged procedure. The
        /// result follows the same rule as Delete: true only when the scalar converts to a value
        /// above zero.
        /// </summary>
        internal bool StockInStatusChanged(int Id, string Status)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
            bool output = false;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("StockInStatusChanged", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        // Status is not checked against any set of allowed values here. Whatever
                        // string is given is handed to DataFactory.CreateParameter as it is.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Status", Status));
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            output = true;
                        }
                    }
 
                }
            }
            catch (SqlException sqlEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return output;
        }
 
 
        /// <summary>
        /// Writes an approval value for a master record through
        /// UpdateApprovalStatusStockInMasterTM. The record is identified by EntityTransactionId
        /// rather than by a DTO's Id. IsApproved is an int, so any integer can be sent, not only 0
        /// or 1. Returns true only when the scalar result is above zero.
        /// </summary>
        internal bool UpdateApprovalStatus(int EntityTransactionId,int IsApproved)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
            int retVal = 0;
            try
            {

                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (cmd = DataFactory.CreateCommand("UpdateApprovalStatusStockInMasterTM", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("EntityTransactionId ", EntityTransactionId));
                         cmd.Parameters.Add(DataFactory.CreateParameter("IsApproved", IsApproved));
                        // A missing row converts to 0 and yields false in the check below.
                        retVal = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            if (retVal > 0)
            {

                return true;
            }
            else
            {
                return false;
            }
        }

 
 
        /// <summary>
        /// Has the same shape as UpdateApprovalStatus but calls
        /// UpdateApprovalStatusStockInDetailsTD for the given EntityTransactionId. Neither method
        /// calls the other, and each opens its own connection, so this class does not join the two
        /// updates in one transaction.
        /// </summary>
        internal bool UpdateStockInDetailApprovalStatus(int EntityTransactionId,int IsApproved)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
            int retVal = 0;
            try
            {

                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (cmd = DataFactory.CreateCommand("UpdateApprovalStatusStockInDetailsTD", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("EntityTransactionId ", EntityTransactionId));
                         cmd.Parameters.Add(DataFactory.CreateParameter("IsApproved", IsApproved));
                        // Example: a scalar of 3 returns true, while 0 or no row returns false.
                        retVal = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            if (retVal > 0)
            {

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Maps a reader onto base StockInMasterTMDTO objects, one per row, for ListCustom and
        /// ListByStockInCode. Each column is read by name and copied only when it is not DBNull, so
        /// a NULL leaves that property at the DTO default. Every column named here must exist in
        /// the result set. Extra columns such as rowscount or the store names are not read.
        /// </summary>
        private List<StockInMasterTMDTO> List(IDataReader reader)
        {
            // Created before reading, so a result with no rows still returns an empty list rather
            // than null.
            List<StockInMasterTMDTO> listStockInMaster = new List<StockInMasterTMDTO>();
            StockInMasterTMDTO StockInMaster = null;
            try
            {
                // Read advances one row per pass and returns false after the last row, which ends
                // the loop. The reader is not closed in this method.
                while (reader.Read())
                {
                    // A fresh DTO per row keeps one row's values from carrying into the next when
                    // a later column is NULL and its assignment is skipped.
                    StockInMaster = new StockInMasterTMDTO();

                    // The DBNull guard lets NULL columns pass without the InvalidCastException
                    // that Convert.ToInt32 would throw on DBNull.Value.
                    if (reader["Id"] != DBNull.Value)
                    {
                        StockInMaster.Id = Convert.ToInt32(reader["Id"]);
                    }

                    if (reader["DocType"] != DBNull.Value)
                    {
                        StockInMaster.DocType = Convert.ToString(reader["DocType"]);
                    }

                    if (reader["DocNo"] != DBNull.Value)
                    {
                        StockInMaster.DocNo = Convert.ToString(reader["DocNo"]);
                    }

                    if (reader["DocDate"] != DBNull.Value)
                    {
                        StockInMaster.DocDate = Convert.ToDateTime(reader["DocDate"]);
                    }

                    if (reader["StoreId"] != DBNull.Value)
                    {
                        StockInMaster.StoreId = Convert.ToInt32(reader["StoreId"]);
                    }

                    if (reader["FromStore"] != DBNull.Value)
                    {
                        StockInMaster.FromStore = Convert.ToInt32(reader["FromStore"]);
                    }

                    if (reader["ToStore"] != DBNull.Value)
                    {
                        StockInMaster.ToStore = Convert.ToInt32(reader["ToStore"]);
                    }

                    if (reader["SupplierId"] != DBNull.Value)
                    {
                        StockInMaster.SupplierId = Convert.ToInt32(reader["SupplierId"]);
                    }

                    if (reader["DcNo"] != DBNull.Value)
                    {
                        StockInMaster.DcNo = Convert.ToString(reader["DcNo"]);
                    }

                    if (reader["DcDate"] != DBNull.Value)
                    {
                        StockInMaster.DcDate = Convert.ToDateTime(reader["DcDate"]);
                    }

                    if (reader["InvoiceNo"] != DBNull.Value)
                    {
                        StockInMaster.InvoiceNo = Convert.ToString(reader["InvoiceNo"]);
                    }

                    if (reader["InvoiceDate"] != DBNull.Value)
                    {
                        StockInMaster.InvoiceDate = Convert.ToDateTime(reader["InvoiceDate"]);
                    }

                    if (reader["InwardNo"] != DBNull.Value)
                    {
                        StockInMaster.InwardNo = Convert.ToString(reader["InwardNo"]);
                    }

                    if (reader["InwardDate"] != DBNull.Value)
                    {
                        StockInMaster.InwardDate = Convert.ToDateTime(reader["InwardDate"]);
                    }

                    if (reader["Type"] != DBNull.Value)
                    {
                        StockInMaster.Type = Convert.ToString(reader["Type"]);
                    }

                    if (reader["Status"] != DBNull.Value)
                    {
                        StockInMaster.Status = Convert.ToString(reader["Status"]);
                    }

                    // Boolean columns go through Convert.ToBoolean, so a bit value maps directly
                    // and a nonzero integer counts as true.
                    if (reader["AuthorizedStatus"] != DBNull.Value)
                    {
                        StockInMaster.AuthorizedStatus = Convert.ToBoolean(reader["AuthorizedStatus"]);
                    }

                    if (reader["CancelReason"] != DBNull.Value)
                    {
                        StockInMaster.CancelReason = Convert.ToString(reader["CancelReason"]);
                    }

                    if (reader["Cancelled"] != DBNull.Value)
                    {
                        StockInMaster.Cancelled = Convert.ToBoolean(reader["Cancelled"]);
                    }

                    if (reader["RefId"] != DBNull.Value)
                    {
                        StockInMaster.RefId = Convert.ToInt32(reader["RefId"]);
                    }

                    if (reader["RefNo"] != DBNull.Value)
                    {
                        StockInMaster.RefNo = Convert.ToString(reader["RefNo"]);
                    }

                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        StockInMaster.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }

                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        StockInMaster.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }

                    if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        StockInMaster.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }

                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        StockInMaster.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }

                    if (reader["Remarks"] != DBNull.Value)
                    {
                        StockInMaster.Remarks = Convert.ToString(reader["Remarks"]);
                    }

                    // Amounts are read as decimals. This mapper includes SubDetailsAmount,
                    // CrNoteAmt and DueAmount, which GetByID does not read.
                    if (reader["SubDetailsAmount"] != DBNull.Value)
                    {
                        StockInMaster.SubDetailsAmount = Convert.ToDecimal(reader["SubDetailsAmount"]);
                    }

                    if (reader["TaxAmount"] != DBNull.Value)
                    {
                        StockInMaster.TaxAmount = Convert.ToDecimal(reader["TaxAmount"]);
                    }

                    if (reader["DiscountAmount"] != DBNull.Value)
                    {
                        StockInMaster.DiscountAmount = Convert.ToDecimal(reader["DiscountAmount"]);
                    }

                    if (reader["Amount"] != DBNull.Value)
                    {
                        StockInMaster.Amount = Convert.ToDecimal(reader["Amount"]);
                    }

                    if (reader["TotalTransportCharges"] != DBNull.Value)
                    {
                        StockInMaster.TotalTransportCharges = Convert.ToDecimal(reader["TotalTransportCharges"]);
                    }

                    if (reader["TotalServiceCharges"] != DBNull.Value)
                    {
                        StockInMaster.TotalServiceCharges = Convert.ToDecimal(reader["TotalServiceCharges"]);
                    }

                    if (reader["TotalOtherCharges"] != DBNull.Value)
                    {
                        StockInMaster.TotalOtherCharges = Convert.ToDecimal(reader["TotalOtherCharges"]);
                    }

                    if (reader["NetAmount"] != DBNull.Value)
                    {
                        StockInMaster.NetAmount = Convert.ToDecimal(reader["NetAmount"]);
                    }

                    // Unlike its neighbours, ClosedReason is converted without a DBNull test.
                    // Convert.ToString turns a database NULL into an empty string, so a NULL gives
                    // an empty string rather than the DTO's default.
                    StockInMaster.ClosedReason = Convert.ToString(reader["ClosedReason"]);
                    if (reader["Closed"] != DBNull.Value)
                    {
                        StockInMaster.Closed = Convert.ToBoolean(reader["Closed"]);
                    }

                    if (reader["Subject"] != DBNull.Value)
                    {
                        StockInMaster.Subject = Convert.ToString(reader["Subject"]);
                    }

                    if (reader["HospitalId"] != DBNull.Value)
                    {
                        StockInMaster.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    }

                    if (reader["BranchId"] != DBNull.Value)
                    {
                        StockInMaster.BranchId = Convert.ToInt32(reader["BranchId"]);
                    }

                    if (reader["GrnPaymentType"] != DBNull.Value)
                    {
                        StockInMaster.GrnPaymentType = Convert.ToString(reader["GrnPaymentType"]);
                    }

                    if (reader["CrNoteAmt"] != DBNull.Value)
                    {
                        StockInMaster.CrNoteAmt = Convert.ToDecimal(reader["CrNoteAmt"]);
                    }

                    if (reader["DueAmount"] != DBNull.Value)
                    {
                        StockInMaster.DueAmount = Convert.ToDecimal(reader["DueAmount"]);
                    }

                    if (reader["PatientId"] != DBNull.Value)
                    {
                        StockInMaster.PatientId = Convert.ToInt32(reader["PatientId"]);
                    }

                    if (reader["VisitId"] != DBNull.Value)
                    {
                        StockInMaster.VisitId = Convert.ToInt32(reader["VisitId"]);
                    }

                    if (reader["TempPatientId"] != DBNull.Value)
                    {
                        StockInMaster.TempPatientId = Convert.ToInt32(reader["TempPatientId"]);
                    }

                    if (reader["IsActive"] != DBNull.Value)
                    {
                        StockInMaster.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    // A row is appended only after all its columns are copied. A conversion
                    // failure partway through a row therefore aborts the whole call, and no
                    // partial list is returned.
                    listStockInMaster.Add(StockInMaster);
                }
            }
            catch (SqlException sqlEx)
            {
                // A SqlException raised while fetching rows is replaced by the shared database
                // message, without the original. The calling method's general catch then wraps it
                // once more, keeping that message.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            // Holds one DTO per row, in the reader's order, and is empty when the reader had no
            // rows.
            return listStockInMaster;
        }

        /// <summary>
        /// Maps reader rows onto StockInMasterTMDTO for the paged List and for GetListByPIId.
        /// Besides the base master columns, it reads SupplierName, FromStoreName, ToStoreName,
        /// ItemCout, ReturnStatus, rowscount, RowNumber and related ids, all of which must be
        /// present. RequestRefNo, CreatedAtHR and DocDateHR are read only when the result set's
        /// schema lists them, so a procedure may include or omit those three.
        /// </summary>
        private List<StockInMasterTMDTO> ListMaster(IDataReader reader)
        {
            List<StockInMasterTMDTO> List = new List<StockInMasterTMDTO>();
            StockInMasterTMDTO StockInMaster = null;
            // The schema table is fetched once, before the first Read. It has one row per result
            // column, with the column's name in its ColumnName field. The optional-column checks
            // below search it for every data row.
            var schemaTable = reader.GetSchemaTable();
            try
            {
                while (reader.Read())
                {
                    StockInMaster = new StockInMasterTMDTO();

                    if (reader["Id"] != DBNull.Value)
                    {
                        StockInMaster.Id = Convert.ToInt32(reader["Id"]);
                    }

                    if (reader["DocType"] != DBNull.Value)
                    {
                        StockInMaster.DocType = Convert.ToString(reader["DocType"]);
                    }

                    if (reader["DocNo"] != DBNull.Value)
                    {
                        StockInMaster.DocNo = Convert.ToString(reader["DocNo"]);
                    }

                    if (reader["DocDate"] != DBNull.Value)
                    {
                        StockInMaster.DocDate = Convert.ToDateTime(reader["DocDate"]);
                    }

                    if (reader["StoreId"] != DBNull.Value)
                    {
                        StockInMaster.StoreId = Convert.ToInt32(reader["StoreId"]);
                    }

                    if (reader["FromStore"] != DBNull.Value)
                    {
                        StockInMaster.FromStore = Convert.ToInt32(reader["FromStore"]);
                    }

                    if (reader["ToStore"] != DBNull.Value)
                    {
                        StockInMaster.ToStore = Convert.ToInt32(reader["ToStore"]);
                    }

                    if (reader["SupplierId"] != DBNull.Value)
                    {
                        StockInMaster.SupplierId = Convert.ToInt32(reader["SupplierId"]);
                    }

                    if (reader["DcNo"] != DBNull.Value)
                    {
                        StockInMaster.DcNo = Convert.ToString(reader["DcNo"]);
                    }

                    if (reader["DcDate"] != DBNull.Value)
                    {
                        StockInMaster.DcDate = Convert.ToDateTime(reader["DcDate"]);
                    }

                    if (reader["InvoiceNo"] != DBNull.Value)
                    {
                        StockInMaster.InvoiceNo = Convert.ToString(reader["InvoiceNo"]);
                    }

                    if (reader["InvoiceDate"] != DBNull.Value)
                    {
                        StockInMaster.InvoiceDate = Convert.ToDateTime(reader["InvoiceDate"]);
                    }

                    if (reader["InwardNo"] != DBNull.Value)
                    {
                        StockInMaster.InwardNo = Convert.ToString(reader["InwardNo"]);
                    }

                    if (reader["InwardDate"] != DBNull.Value)
                    {
                        StockInMaster.InwardDate = Convert.ToDateTime(reader["InwardDate"]);
                    }

                    if (reader["Type"] != DBNull.Value)
                    {
                        StockInMaster.Type = Convert.ToString(reader["Type"]);
                    }

                    if (reader["Status"] != DBNull.Value)
                    {
                        StockInMaster.Status = Convert.ToString(reader["Status"]);
                    }

                    if (reader["AuthorizedStatus"] != DBNull.Value)
                    {
                        StockInMaster.AuthorizedStatus = Convert.ToBoolean(reader["AuthorizedStatus"]);
                    }

                    if (reader["CancelReason"] != DBNull.Value)
                    {
                        StockInMaster.CancelReason = Convert.ToString(reader["CancelReason"]);
                    }

                    if (reader["Cancelled"] != DBNull.Value)
                    {
                        StockInMaster.Cancelled = Convert.ToBoolean(reader["Cancelled"]);
                    }

                    if (reader["RefId"] != DBNull.Value)
                    {
                        StockInMaster.RefId = Convert.ToInt32(reader["RefId"]);
                    }

                    if (reader["RefNo"] != DBNull.Value)
                    {
                        StockInMaster.RefNo = Convert.ToString(reader["RefNo"]);
                    }

                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        StockInMaster.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }

                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        StockInMaster.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }

                    if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        StockInMaster.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }

                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        StockInMaster.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }

                    if (reader["Remarks"] != DBNull.Value)
                    {
                        StockInMaster.Remarks = Convert.ToString(reader["Remarks"]);
                    }

                    if (reader["SubDetailsAmount"] != DBNull.Value)
                    {
                        StockInMaster.SubDetailsAmount = Convert.ToDecimal(reader["SubDetailsAmount"]);
                    }

                    if (reader["TaxAmount"] != DBNull.Value)
                    {
                        StockInMaster.TaxAmount = Convert.ToDecimal(reader["TaxAmount"]);
                    }

                    if (reader["DiscountAmount"] != DBNull.Value)
                    {
                        StockInMaster.DiscountAmount = Convert.ToDecimal(reader["DiscountAmount"]);
                    }

                    if (reader["Amount"] != DBNull.Value)
                    {
                        StockInMaster.Amount = Convert.ToDecimal(reader["Amount"]);
                    }

                    if (reader["TotalTransportCharges"] != DBNull.Value)
                    {
                        StockInMaster.TotalTransportCharges = Convert.ToDecimal(reader["TotalTransportCharges"]);
                    }

                    if (reader["TotalServiceCharges"] != DBNull.Value)
                    {
                        StockInMaster.TotalServiceCharges = Convert.ToDecimal(reader["TotalServiceCharges"]);
                    }

                    if (reader["TotalOtherCharges"] != DBNull.Value)
                    {
                        StockInMaster.TotalOtherCharges = Convert.ToDecimal(reader["TotalOtherCharges"]);
                    }

                    if (reader["NetAmount"] != DBNull.Value)
                    {
                        StockInMaster.NetAmount = Convert.ToDecimal(reader["NetAmount"]);
                    }

                    // rowscount is copied onto each DTO as the procedure supplies it, so callers
                    // of the paged List can read it from an element of the returned page.
                    if (reader["rowscount"] != DBNull.Value)
                    {
                        StockInMaster.rowscount = Convert.ToInt32(reader["rowscount"]);
                    }

                    if (reader["ClosedReason"] != DBNull.Value)
                    {
                        StockInMaster.ClosedReason = Convert.ToString(reader["ClosedReason"]);
                    }

                    if (reader["Closed"] != DBNull.Value)
                    {
                        StockInMaster.Closed = Convert.ToBoolean(reader["Closed"]);
                    }

                    if (reader["Subject"] != DBNull.Value)
                    {
                        StockInMaster.Subject = Convert.ToString(reader["Subject"]);
                    }

                    if (reader["HospitalId"] != DBNull.Value)
                    {
                        StockInMaster.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    }

                    if (reader["BranchId"] != DBNull.Value)
                    {
                        StockInMaster.BranchId = Convert.ToInt32(reader["BranchId"]);
                    }

                    if (reader["GrnPaymentType"] != DBNull.Value)
                    {
                        StockInMaster.GrnPaymentType = Convert.ToString(reader["GrnPaymentType"]);
                    }

                    if (reader["CrNoteAmt"] != DBNull.Value)
                    {
                        StockInMaster.CrNoteAmt = Convert.ToDecimal(reader["CrNoteAmt"]);
                    }

                    if (reader["DueAmount"] != DBNull.Value)
                    {
                        StockInMaster.DueAmount = Convert.ToDecimal(reader["DueAmount"]);
                    }

                    if (reader["PatientId"] != DBNull.Value)
                    {
                        StockInMaster.PatientId = Convert.ToInt32(reader["PatientId"]);
                    }

                    if (reader["VisitId"] != DBNull.Value)
                    {
                        StockInMaster.VisitId = Convert.ToInt32(reader["VisitId"]);
                    }

                    if (reader["TempPatientId"] != DBNull.Value)
                    {
                        StockInMaster.TempPatientId = Convert.ToInt32(reader["TempPatientId"]);
                    }

                    if (reader["IsActive"] != DBNull.Value)
                    {
                        StockInMaster.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    // These columns are read only by this mapper and not by List(IDataReader).
                    // StockTransId, the supplier and store names and the item count come back on
                    // the same element as the record fields.
                    if (reader["StockTransId"] != DBNull.Value)
                    {
                        StockInMaster.StockTransId = Convert.ToInt32(reader["StockTransId"]);
                    }
                    if (reader["SupplierName"] != DBNull.Value)
                    {
                        StockInMaster.SupplierName = Convert.ToString(reader["SupplierName"]);
                    }
                    if (reader["ItemCout"] != DBNull.Value)
                    {
                        StockInMaster.ItemCout = Convert.ToInt32(reader["ItemCout"]);
                    }
                    if (reader["FromStoreName"] != DBNull.Value)
                    {
                        StockInMaster.FromStoreName = Convert.ToString(reader["FromStoreName"]);
                    }
                    if (reader["ToStoreName"] != DBNull.Value)
                    {
                        StockInMaster.ToStoreName = Convert.ToString(reader["ToStoreName"]);
                    }
                    // FromStoreId and ToStoreId are separate properties from FromStore and ToStore
                    // above, and each is filled from its own column.
                    if(reader["FromStoreId"] != DBNull.Value)
                    {
                        StockInMaster.FromStoreId=Convert.ToInt32(reader["FromStoreId"]);
                    }
                    if(reader["ToStoreId"] != DBNull.Value)
                    {
                        StockInMaster.ToStoreId=Convert.ToInt32(reader["ToStoreId"]);
                    }
                    if(reader["ReturnStatus"] != DBNull.Value)
                    {
                        StockInMaster.ReturnStatus=Convert.ToInt32(reader["ReturnStatus"]);
                    }
                    // RowNumber is copied as supplied. This mapper neither computes nor renumbers
                    // it.
                    if (reader["RowNumber"] != DBNull.Value)
                    {
                        StockInMaster.RowNumber = Convert.ToInt32(reader["RowNumber"]);
                    }

                    // Any checks the schema for a column named RequestRefNo before the reader is
                    // indexed, because reading a missing name would throw. The string comparison
                    // is exact and case-sensitive. The scan repeats for every row, so its cost
                    // grows with rows times columns.
                    if (schemaTable.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "RequestRefNo") && reader["RequestRefNo"] != DBNull.Value)
                    {
                        StockInMaster.RequestRefNo = Convert.ToString(reader["RequestRefNo"]);
                    }
                    if (schemaTable.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "CreatedAtHR") && reader["CreatedAtHR"] != DBNull.Value)
                    {
                        StockInMaster.CreatedAtHR = Convert.ToString(reader["CreatedAtHR"]);
                    }

                    if (schemaTable.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "DocDateHR") && reader["DocDateHR"] != DBNull.Value)
                    {
                        StockInMaster.DocDateHR = Convert.ToString(reader["DocDateHR"]);
                    }
                    // Rows that throw during conversion are never added, because the exception
                    // ends the loop before this line.
                    List.Add(StockInMaster);
                }
            }
            catch (SqlException sqlEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            // Empty when the procedure returned no rows; never null.
            return List;
        }
 
        /// <summary>
        /// Maps reader rows onto StockInMasterTMDTOCustom for GetByStockInIdCustom. Each row fills
        /// master fields plus item, tax, price, batch, barcode and quantity fields, most read by
        /// name and copied only when not DBNull. ReturnStatus, Brand, ModelNumber, Size, their
        /// display names, DocDateHR and IsApproved are read only when the schema lists them.
        /// </summary>
        private List<StockInMasterTMDTOCustom> ListMasterCustom(IDataReader reader)
        {
            List<StockInMasterTMDTOCustom> List = new List<StockInMasterTMDTOCustom>();
            StockInMasterTMDTOCustom StockInMaster = null;
            // Taken before the loop so the optional-column checks near the end can consult the
            // result set's column names without touching the current row.
            var schemaTable = reader.GetSchemaTable();

            try
            {
                while (reader.Read())
                {
                    StockInMaster = new StockInMasterTMDTOCustom();
 
                    if (reader["Id"] != DBNull.Value)
                    {
                        StockInMaster.Id = Convert.ToInt32(reader["Id"]);
                    }
 
                    if (reader["DocType"] != DBNull.Value)
                    {
                        StockInMaster.DocType = Convert.ToString(reader["DocType"]);
                    }
 
                    if (reader["DocNo"] != DBNull.Value)
                    {
                        StockInMaster.DocNo = Convert.ToString(reader["DocNo"]);
                    }
 
                    if (reader["DocDate"] != DBNull.Value)
                    {
                        StockInMaster.DocDate = Convert.ToDateTime(reader["DocDate"]);
                    }
 
                    if (reader["StoreId"] != DBNull.Value)
                    {
                        StockInMaster.StoreId = Convert.ToInt32(reader["StoreId"]);
                    }
 
                    if (reader["FromStore"] != DBNull.Value)
                    {
                        StockInMaster.FromStore = Convert.ToInt32(reader["FromStore"]);
                    }
 
                    if (reader["ToStore"] != DBNull.Value)
                    {
                        StockInMaster.ToStore = Convert.ToInt32(reader["ToStore"]);
                    }
 
                    if (reader["SupplierId"] != DBNull.Value)
                    {
                        StockInMaster.SupplierId = Convert.ToInt32(reader["SupplierId"]);
                    }
 
                    if (reader["DcNo"] != DBNull.Value)
                    {
                        StockInMaster.DcNo = Convert.ToString(reader["DcNo"]);
                    }
 
                    if (reader["DcDate"] != DBNull.Value)
                    {
                        StockInMaster.DcDate = Convert.ToDateTime(reader["DcDate"]);
                    }
 
                    if (reader["InvoiceNo"] != DBNull.Value)
                    {
                        StockInMaster.InvoiceNo = Convert.ToString(reader["InvoiceNo"]);
                    }
 
                    if (reader["InvoiceDate"] != DBNull.Value)
                    {
                        StockInMaster.InvoiceDate = Convert.ToDateTime(reader["InvoiceDate"]);
                    }
 
                    if (reader["InwardNo"] != DBNull.Value)
                    {
                        StockInMaster.InwardNo = Convert.ToString(reader["InwardNo"]);
                    }
 
                    if (reader["InwardDate"] != DBNull.Value)
                    {
                        StockInMaster.InwardDate = Convert.ToDateTime(reader["InwardDate"]);
                    }
 
                    if (reader["Type"] != DBNull.Value)
                    {
                        StockInMaster.Type = Convert.ToString(reader["Type"]);
                    }
 
                    if (reader["Status"] != DBNull.Value)
                    {
                        StockInMaster.Status = Convert.ToString(reader["Status"]);
                    }
 
                    if (reader["AuthorizedStatus"] != DBNull.Value)
                    {
                        StockInMaster.AuthorizedStatus = Convert.ToBoolean(reader["AuthorizedStatus"]);
                    }
 
                    if (reader["CancelReason"] != DBNull.Value)
                    {
                        StockInMaster.CancelReason = Convert.ToString(reader["CancelReason"]);
                    }
 
                    if (reader["Cancelled"] != DBNull.Value)
                    {
                        StockInMaster.Cancelled = Convert.ToBoolean(reader["Cancelled"]);
                    }
 
                    // This mapper reads RefIdByMas and RefMASNo where the other mappers read
                    // RefNo. RefId is also read, further down.
                    if (reader["RefIdByMas"] != DBNull.Value)
                    {
                        StockInMaster.RefIdByMas = Convert.ToInt32(reader["RefIdByMas"]);
                    }
 
                    if (reader["RefMASNo"] != DBNull.Value)
                    {
                        StockInMaster.RefMASNo = Convert.ToString(reader["RefMASNo"]);
                    }
 
                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        StockInMaster.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
 
                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        StockInMaster.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
 
                    if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        StockInMaster.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }
 
                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        StockInMaster.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }
 
                    if (reader["Remarks"] != DBNull.Value)
                    {
                        StockInMaster.Remarks = Convert.ToString(reader["Remarks"]);
                    }
 
                    if (reader["SubDetailsAmount"] != DBNull.Value)
                    {
                        StockInMaster.SubDetailsAmount = Convert.ToDecimal(reader["SubDetailsAmount"]);
                    }
 
                    // C# property names are case-sensitive, so lower-case properties such as
                    // taxamount, grossamount and netamount are distinct from the TaxAmount and
                    // NetAmount properties the other mappers fill.
                    if (reader["taxamount"] != DBNull.Value)
                    {
                        StockInMaster.taxamount = Convert.ToDecimal(reader["taxamount"]);
                    }
 
                    if (reader["totaldiscountamount"] != DBNull.Value)
                    {
                        StockInMaster.totaldiscountamount = Convert.ToDecimal(reader["totaldiscountamount"]);
                    }
 
                    if (reader["grossamount"] != DBNull.Value)
                    {
                        StockInMaster.grossamount = Convert.ToDecimal(reader["grossamount"]);
                    }
 
                    if (reader["totaltransportcharges"] != DBNull.Value)
                    {
                        StockInMaster.totaltransportcharges = Convert.ToDecimal(reader["totaltransportcharges"]);
                    }
 
                    if (reader["totalservicecharges"] != DBNull.Value)
                    {
                        StockInMaster.totalservicecharges = Convert.ToDecimal(reader["totalservicecharges"]);
                    }
 
                    if (reader["totalothercharges"] != DBNull.Value)
                    {
                        StockInMaster.totalothercharges = Convert.ToDecimal(reader["totalothercharges"]);
                    }
 
                    if (reader["netamount"] != DBNull.Value)
                    {
                        StockInMaster.netamount = Convert.ToDecimal(reader["netamount"]);
                    }
 
                    if (reader["ClosedReason"] != DBNull.Value)
                    {
                        StockInMaster.ClosedReason = Convert.ToString(reader["ClosedReason"]);
                    }
 
                    if (reader["Closed"] != DBNull.Value)
                    {
                        StockInMaster.Closed = Convert.ToBoolean(reader["Closed"]);
                    }
 
                    if (reader["Subject"] != DBNull.Value)
                    {
                        StockInMaster.Subject = Convert.ToString(reader["Subject"]);
                    }
 
                    if (reader["HospitalId"] != DBNull.Value)
                    {
                        StockInMaster.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    }
 
                    if (reader["BranchId"] != DBNull.Value)
                    {
                        StockInMaster.BranchId = Convert.ToInt32(reader["BranchId"]);
                    }
 
                    if (reader["GrnPaymentType"] != DBNull.Value)
                    {
                        StockInMaster.GrnPaymentType = Convert.ToString(reader["GrnPaymentType"]);
                    }
 
                    if (reader["CrNoteAmt"] != DBNull.Value)
                    {
                        StockInMaster.CrNoteAmt = Convert.ToDecimal(reader["CrNoteAmt"]);
                    }
 
                    if (reader["DueAmount"] != DBNull.Value)
                    {
                        StockInMaster.DueAmount = Convert.ToDecimal(reader["DueAmount"]);
                    }
 
                    if (reader["PatientId"] != DBNull.Value)
                    {
                        StockInMaster.PatientId = Convert.ToInt32(reader["PatientId"]);
                    }
 
                    if (reader["VisitId"] != DBNull.Value)
                    {
                        StockInMaster.VisitId = Convert.ToInt32(reader["VisitId"]);
                    }
 
                    if (reader["TempPatientId"] != DBNull.Value)
                    {
                        StockInMaster.TempPatientId = Convert.ToInt32(reader["TempPatientId"]);
                    }
 
                    if (reader["IsActive"] != DBNull.Value)
                    {
                        StockInMaster.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    if (reader["RefId"] != DBNull.Value)
                    {
                        StockInMaster.RefId = Convert.ToInt32(reader["RefId"]);
                    }
                    // Item-level columns start here. They fill the item id, names, code, HSN
                    // fields and rates on the same element as the master fields above.
                    if (reader["ItemId"] != DBNull.Value)
                    {
                        StockInMaster.ItemId = Convert.ToInt32(reader["ItemId"]);
                    }
                    if (reader["Itemname1"] != DBNull.Value)
                    {
                        StockInMaster.Itemname1 = Convert.ToString(reader["Itemname1"]);
                    }
                    if (reader["ItemCode"] != DBNull.Value)
                    {
                        StockInMaster.ItemCode = Convert.ToString(reader["ItemCode"]);
                    }
                    if(reader["HSNId"] != DBNull.Value)
                    {
                        StockInMaster.HSNId=Convert.ToInt32(reader["HSNId"]);
                    }
                    if (reader["HSNCode"] != DBNull.Value)
                    {
                        StockInMaster.HSNCode = Convert.ToString(reader["HSNCode"]);
                    }
                    // Rate and UnitRate come from separate decimal columns. Each is copied as it
                    // is, and neither is derived from the other.
                    if (reader["Rate"] != DBNull.Value)
                    {
                        StockInMaster.Rate = Convert.ToDecimal(reader["Rate"]);
                    }
                    if (reader["UnitRate"] != DBNull.Value)
                    {
                        StockInMaster.UnitRate = Convert.ToDecimal(reader["UnitRate"]);
                    }

                    if (reader["Totalvalue"] != DBNull.Value)
                    {
                        StockInMaster.Totalvalue = Convert.ToDecimal(reader["Totalvalue"]);
                    }
                    // The percentage and its tax amount are copied as separate decimals. The
                    // mapper does not check that one matches the other.
                    if (reader["PurchasePercentage"] != DBNull.Value)
                    {
                        StockInMaster.PurchasePercentage = Convert.ToDecimal(reader["PurchasePercentage"]);
                    }

                    if (reader["Purchasetaxamount"] != DBNull.Value)
                    {
                        StockInMaster.Purchasetaxamount = Convert.ToDecimal(reader["Purchasetaxamount"]);
                    }
                    // Quantities are converted with Convert.ToInt32, so a fractional decimal value
                    // is rounded to the nearest integer with ties to even: 2.5 becomes 2 and 3.5
                    // becomes 4.
                    if(reader["ItemQuantity"] != DBNull.Value)
                    {
                        StockInMaster.ItemQuantity=Convert.ToInt32(reader["ItemQuantity"]);
                    }
                    if (reader["SalesPercentage"] != DBNull.Value)
                    {
                        StockInMaster.SalesPercentage = Convert.ToDecimal(reader["SalesPercentage"]);
                    }

                    if (reader["Salestaxamount"] != DBNull.Value)
                    {
                        StockInMaster.Salestaxamount = Convert.ToDecimal(reader["Salestaxamount"]);
                    }

                    if (reader["MRP"] != DBNull.Value)
                    {
                        StockInMaster.MRP = Convert.ToDecimal(reader["MRP"]);
                    }
                    if (reader["StockDetailsId"] != DBNull.Value)
                    {
                        StockInMaster.StockDetailsId = Convert.ToInt32(reader["StockDetailsId"]);
                    }
                    if (reader["Discount"] != DBNull.Value)
                    {
                        StockInMaster.Discount = Convert.ToDecimal(reader["Discount"]);
                    }
                    if (reader["DiscountAmount"] != DBNull.Value)
                    {
                        StockInMaster.DiscountAmount = Convert.ToDecimal(reader["DiscountAmount"]);
                    }
                    if (reader["PackSizeId"] != DBNull.Value)
                    {
                        StockInMaster.PackSizeId = Convert.ToInt32(reader["PackSizeId"]);
                    }
                    if (reader["BatchNo"] != DBNull.Value)
                    {
                        StockInMaster.BatchNo = Convert.ToString(reader["BatchNo"]);
                    }
                    // The per-row transportcharges, servicecharges and othercharges sit next to
                    // the totals read earlier. The mapper copies both levels without summing or
                    // comparing them.
                    if(reader["transportcharges"] !=DBNull.Value)
                    {
                        StockInMaster.transportcharges=Convert.ToDecimal(reader["transportcharges"]);
                    }
                    if(reader["servicecharges"] !=DBNull.Value)
                    {
                        StockInMaster.servicecharges=Convert.ToDecimal(reader["servicecharges"]);
                    }
                    if(reader["othercharges"] !=DBNull.Value)
                    {
                        StockInMaster.othercharges=Convert.ToDecimal(reader["othercharges"]);
                    }
                    if(reader["IssuedQty"] != DBNull.Value)
                    {
                        StockInMaster.IssuedQty=Convert.ToInt32(reader["IssuedQty"]);
                    }
                    if (reader["SupplierName"] != DBNull.Value)
                    {
                        StockInMaster.SupplierName = Convert.ToString(reader["SupplierName"]);
                    }
                    if (reader["SalesUnitName"] != DBNull.Value)
                    {
                        StockInMaster.SalesUnitName = Convert.ToString(reader["SalesUnitName"]);
                    }
                    if (reader["PurchaseUnitName"] != DBNull.Value)
                    {
                        StockInMaster.PurchaseUnitName = Convert.ToString(reader["PurchaseUnitName"]);
                    }
                    if (reader["SalesPrice"] != DBNull.Value)
                    {
                        StockInMaster.SalesPrice = Convert.ToDouble(reader["SalesPrice"]);
                    }
                    if(reader["CategoryId"] !=DBNull.Value)
                    {
                        StockInMaster.CategoryId=Convert.ToInt32(reader["CategoryId"]);
                    }
                    if(reader["PurchaseUnit"] !=DBNull.Value)
                    {
                        StockInMaster.PurchaseUnit=Convert.ToInt32(reader["PurchaseUnit"]);
                    }
                    if(reader["SalesUnit"] !=DBNull.Value)
                    {
                        StockInMaster.SalesUnit=Convert.ToInt32(reader["SalesUnit"]);
                    }
                    if(reader["ItemCategory1"] !=DBNull.Value)
                    {
                        StockInMaster.ItemCategory1=Convert.ToString(reader["ItemCategory1"]);
                    }
                    // RequestedQty, RecievedQty and ReturnsQty are three separate integer columns.
                    // The mapper copies each one and computes none from the others.
                    if(reader["RequestedQty"] != DBNull.Value)
                    {
                        StockInMaster.RequestedQty=Convert.ToInt32(reader["RequestedQty"]);
                    }
                    if(reader["RecievedQty"] != DBNull.Value)
                    {
                        StockInMaster.RecievedQty=Convert.ToInt32(reader["RecievedQty"]);
                    }
                    if(reader["ReturnsQty"] != DBNull.Value)
                    {
                        StockInMaster.ReturnsQty=Convert.ToInt32(reader["ReturnsQty"]);
                    }

                    // BarCodeNo is converted to an integer while BarCode stays text. A BarCodeNo
                    // value outside the Int32 range would throw OverflowException and fail the
                    // call.
                    if (reader["BarCodeNo"] != DBNull.Value)
                    {
                        StockInMaster.BarCodeNo = Convert.ToInt32(reader["BarCodeNo"]);
                    }

                    if (reader["BarCode"] != DBNull.Value)
                    {
                        StockInMaster.BarCode = Convert.ToString(reader["BarCode"]);
                    }

                    // These flags become booleans through Convert.ToBoolean. A NULL leaves each at
                    // the DTO default.
                    if (reader["ExpiryDtRequired"] != DBNull.Value)
                    {
                        StockInMaster.ExpiryDtRequired = Convert.ToBoolean(reader["ExpiryDtRequired"]);
                    }
                    if (reader["BatchRequired"] != DBNull.Value)
                    {
                        StockInMaster.BatchRequired = Convert.ToBoolean(reader["BatchRequired"]);
                    }
                    if (reader["NoMrp"] != DBNull.Value)
                    {
                        StockInMaster.NoMrp = Convert.ToBoolean(reader["NoMrp"]);
                    }
                    // ExpiryDate is copied only when present, so a NULL leaves the DTO's default
                    // date.
                    if (reader["ExpiryDate"] != DBNull.Value)
                    {
                        StockInMaster.ExpiryDate = Convert.ToDateTime(reader["ExpiryDate"]);
                    }
                    if(reader["PurchaseType"] != DBNull.Value)
                    {
                        StockInMaster.PurchaseType=Convert.ToInt32(reader["PurchaseType"]);
                    }
                    if(reader["SalesType"] != DBNull.Value)
                    {
                        StockInMaster.SalesType=Convert.ToInt32(reader["SalesType"]);
                    }
                    if(reader["StateId"] != DBNull.Value)
                    {
                        StockInMaster.StateId=Convert.ToInt32(reader["StateId"]);
                    }
                    if(reader["totalqty"] != DBNull.Value)
                    {
                        StockInMaster.totalqty=Convert.ToInt32(reader["totalqty"]);
                    }
                    if(reader["PoQty"] != DBNull.Value)
                    {
                        StockInMaster.PoQty=Convert.ToInt32(reader["PoQty"]);
                    }
                     if (reader["DiscountAmount"] != DBNull.Value)
                    {
                        StockInMaster.Discountamount = Convert.ToDecimal(reader["DiscountAmount"]);
                    }
                     // salesTax and salesTaxValue are separate decimals, copied as given.
                     if (reader["salesTax"] != DBNull.Value)
                    {
                        StockInMaster.salesTax = Convert.ToDecimal(reader["salesTax"]);
                    }
                    if (reader["salesTaxValue"] != DBNull.Value)
                    {
                        StockInMaster.salesTaxValue = Convert.ToDecimal(reader["salesTaxValue"]);
                    }
                    if (reader["Purchasetaxamount"] != DBNull.Value)
                    {
                        StockInMaster.PurchasePrice = Convert.ToDecimal(reader["Purchasetaxamount"]);
                    }
                    if (reader["FreeQty"] != DBNull.Value)
                    {
                        StockInMaster.FreeQty = Convert.ToInt32(reader["FreeQty"]);
                    }

                    // The trailing columns are guarded by a schema lookup, so the procedure may
                    // omit any of them without breaking the mapping. Each check is an exact,
                    // case-sensitive name match.
                    if (schemaTable.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "ReturnStatus") && reader["ReturnStatus"] != DBNull.Value)
                    {
                        StockInMaster.ReturnStatus = Convert.ToInt32(reader["ReturnStatus"]);
                    }

                    // Brand, ModelNumber and Size are read as integers, and their display names as
                    // text, each from its own column.
                    if (schemaTable.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "Brand") && reader["Brand"] != DBNull.Value)
                    {
                        StockInMaster.Brand = Convert.ToInt32(reader["Brand"]);
                    }

                    if (schemaTable.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "ModelNumber") && reader["ModelNumber"] != DBNull.Value)
                    {
                        StockInMaster.ModelNumber = Convert.ToInt32(reader["ModelNumber"]);
                    }

                    if (schemaTable.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "Size") && reader["Size"] != DBNull.Value)
                    {
                        StockInMaster.Size = Convert.ToInt32(reader["Size"]);
                    }

                    if (schemaTable.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "BrandName") && reader["BrandName"] != DBNull.Value)
                    {
                        StockInMaster.BrandName = Convert.ToString(reader["BrandName"]);
                    }

                    if (schemaTable.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "ModelNumberName") && reader["ModelNumberName"] != DBNull.Value)
                    {
                        StockInMaster.ModelNumberName = Convert.ToString(reader["ModelNumberName"]);
                    }

                    if (schemaTable.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "SizeName") && reader["SizeName"] != DBNull.Value)
                    {
                        StockInMaster.SizeName = Convert.ToString(reader["SizeName"]);
                    }

                    if (schemaTable.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "DocDateHR") && reader["DocDateHR"] != DBNull.Value)
                    {
                        StockInMaster.DocDateHR = Convert.ToString(reader["DocDateHR"]);
                    }

                    // IsApproved is read as an int, the same type UpdateApprovalStatus sends.
                    // Among the methods here, this is the only mapping that reads IsApproved.
                    if (schemaTable.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "IsApproved") && reader["IsApproved"] != DBNull.Value)
                    {
                        StockInMaster.IsApproved = Convert.ToInt32(reader["IsApproved"]);
                    }


                    // One element is added per reader row, in order, so the list's count equals
                    // the number of rows the procedure returned.
                    List.Add(StockInMaster);
                }
            }
            catch (SqlException sqlEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            // Never null: an empty list is returned when no rows came back.
            return List;
        }
 
 
    }
}
