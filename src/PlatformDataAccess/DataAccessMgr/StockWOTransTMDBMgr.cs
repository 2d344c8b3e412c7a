/*
 * Moves stock transaction header records and their item lines between the database and DTOs,
 * calling a named stored procedure for each operation. Each public method opens its own connection
 * from DataFactory, adds named parameters and runs the procedure. It then turns the scalar result
 * into an id or a success flag, or reads the rows into DTOs, in most cases by passing the open
 * reader to one of five private mapper methods. The class has no fields, so calls share no
 * in-memory state and can come in any order. Every method replaces a SqlException with an
 * Exception carrying ERPExceptionlog.DbException, and rewraps any other exception with its
 * message.
 */
using CoreDomain;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using dtObject  =  System.Data.DataTableExtensions;
using DataCore= System.Data;
using PlatformBaseLibrary;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// All members are internal, so only code in the same assembly can call them. Each call creates
    /// its own connection and command, so one instance can be shared or re-created freely.
    /// </summary>
    public class StockWOTransTMDBMgr
    {
        #region "Public Methods"

        /// <summary>
        /// Inserts a record by passing 34 DTO fields as named parameters to CREATEStockWOTransTM.
        /// It then writes the procedure's scalar result into objStockWOTransTM.Id and returns that
        /// value. The caller's DTO is changed in place, so anyone holding it sees the new Id after
        /// the call. The Id sent as input is whatever the DTO held beforehand, for example 0 on a
        /// freshly built object.
        /// </summary>
        internal int Create(StockWOTransTMDTO objStockWOTransTM)
        {
            // Declared outside the try so the finally block can still reach the connection after
            // the using block has ended.
            DataCore.IDbConnection conn = null;
            DataCore.IDbCommand cmd = null;
            try
            {
                // The using block disposes the connection when it exits, whether normally or by
                // exception. The finally below only acts if the connection's State still reports
                // something other than Closed after that.
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (cmd = DataFactory.CreateCommand("CREATEStockWOTransTM", conn))
                    {
                        // Marks the command text as a procedure name rather than SQL, so the
                        // values travel as parameters and are not spliced into a statement.
                        cmd.CommandType = DataCore.CommandType.StoredProcedure;
                        // Id is sent as an input as well, even though the scalar result below
                        // overwrites the DTO's Id once the procedure returns.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objStockWOTransTM.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DocType", objStockWOTransTM.DocType));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DocNo", objStockWOTransTM.DocNo));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DocDate", objStockWOTransTM.DocDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StoreId", objStockWOTransTM.StoreId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("FromStore", objStockWOTransTM.FromStore));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ToStore", objStockWOTransTM.ToStore));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SupplierId", objStockWOTransTM.SupplierId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IndentType", objStockWOTransTM.IndentType));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Status", objStockWOTransTM.Status));
                        cmd.Parameters.Add(DataFactory.CreateParameter("AuthorizedStatus", objStockWOTransTM.AuthorizedStatus));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CancelReason", objStockWOTransTM.CancelReason));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Cancelled", objStockWOTransTM.Cancelled));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RefId", objStockWOTransTM.RefId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RefNo", objStockWOTransTM.RefNo));
                        // The audit fields CreatedBy, CreatedAt, ModifiedBy and ModifiedAt are
                        // taken from the DTO as the caller set them. Nothing in this method fills
                        // them in.
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStockWOTransTM.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStockWOTransTM.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStockWOTransTM.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStockWOTransTM.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Remarks", objStockWOTransTM.Remarks));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SubDetailsAmount", objStockWOTransTM.SubDetailsAmount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TaxAmount", objStockWOTransTM.TaxAmount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DiscountAmount", objStockWOTransTM.DiscountAmount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Amount", objStockWOTransTM.Amount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ClosedReason", objStockWOTransTM.ClosedReason));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Closed", objStockWOTransTM.Closed));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Subject", objStockWOTransTM.Subject));
                        cmd.Parameters.Add(DataFactory.CreateParameter("HospitalId", objStockWOTransTM.HospitalId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("BranchId", objStockWOTransTM.BranchId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objStockWOTransTM.IsActive));
                        // EntityId is sent on insert; Update below sends no EntityId parameter, so
                        // this is the one place in the class that writes it.
                        cmd.Parameters.Add(DataFactory.CreateParameter("EntityId", objStockWOTransTM.EntityId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PaymentTermsId", objStockWOTransTM.PaymentTermsId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DeliveryTermsId", objStockWOTransTM.DeliveryTermsId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsServiceLevel", objStockWOTransTM.IsServiceLevel));
                        
                        // ExecuteScalar returns the first column of the first row the procedure
                        // yields. If the procedure yields no row, the result is null,
                        // Convert.ToInt32 turns null into 0, and Id becomes 0. A DBNull value
                        // would make Convert.ToInt32 throw, and the general catch would rewrap
                        // that. For a returned value of 57, the DTO's Id is set to 57 and the
                        // method returns 57.
                        objStockWOTransTM.Id = Convert.ToInt32(cmd.ExecuteScalar());

                    }
                }
               
              
            }
            catch (DataCore.SqlClient.SqlException)
            {
                // Replaces the SqlException with a new Exception whose message is
                // ERPExceptionlog.DbException and which has no inner exception. The SQL error
                // number and text therefore do not reach the caller.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                // Any other failure, including conversion errors from Convert, becomes a plain
                // Exception with the same message. The original is kept as InnerException, so its
                // type and stack trace remain reachable through it.
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                // By this point the using block has already disposed the connection, which with
                // the standard providers also closes it, so this branch is normally skipped. It
                // only closes a connection whose State still reports open.
                if (conn.State!= DataCore.ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            // Reached only when no exception escaped the try, so the value is the one written by
            // the scalar step, or 0 if the procedure yielded no row.
            return objStockWOTransTM.Id;
        }

        /// <summary>
        /// Sends the DTO's fields to UPDATEStockWOTransTM and reports success from the procedure's
        /// scalar result. It passes 33 parameters: the same fields as Create except EntityId. The
        /// Id parameter identifies the record. Unlike Create, this method does not modify the DTO.
        /// </summary>
        internal bool Update(StockWOTransTMDTO objStockWOTransTM)
        {
            DataCore.IDbConnection conn = null;
            DataCore.IDbCommand cmd = null;
            // Starts at 0, which is also what a missing scalar row converts to, so both cases
            // report false.
            int result = 0;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    
                        // Opened unconditionally here, whereas GetByID and Delete first check the
                        // State; a connection that the factory had already opened would make Open
                        // throw, and the general catch would rewrap that.
                        conn.Open();
                        using (cmd = DataFactory.CreateCommand("UPDATEStockWOTransTM", conn))
                    {
                        cmd.CommandType = DataCore.CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objStockWOTransTM.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DocType", objStockWOTransTM.DocType));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DocNo", objStockWOTransTM.DocNo));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DocDate", objStockWOTransTM.DocDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StoreId", objStockWOTransTM.StoreId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("FromStore", objStockWOTransTM.FromStore));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ToStore", objStockWOTransTM.ToStore));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SupplierId", objStockWOTransTM.SupplierId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IndentType", objStockWOTransTM.IndentType));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Status", objStockWOTransTM.Status));
                        cmd.Parameters.Add(DataFactory.CreateParameter("AuthorizedStatus", objStockWOTransTM.AuthorizedStatus));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CancelReason", objStockWOTransTM.CancelReason));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Cancelled", objStockWOTransTM.Cancelled));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RefId", objStockWOTransTM.RefId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RefNo", objStockWOTransTM.RefNo));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStockWOTransTM.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStockWOTransTM.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStockWOTransTM.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStockWOTransTM.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Remarks", objStockWOTransTM.Remarks));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SubDetailsAmount", objStockWOTransTM.SubDetailsAmount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TaxAmount", objStockWOTransTM.TaxAmount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DiscountAmount", objStockWOTransTM.DiscountAmount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Amount", objStockWOTransTM.Amount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ClosedReason", objStockWOTransTM.ClosedReason));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Closed", objStockWOTransTM.Closed));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Subject", objStockWOTransTM.Subject));
                        cmd.Parameters.Add(DataFactory.CreateParameter("HospitalId", objStockWOTransTM.HospitalId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("BranchId", objStockWOTransTM.BranchId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objStockWOTransTM.IsActive));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PaymentTermsId", objStockWOTransTM.PaymentTermsId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsServiceLevel", objStockWOTransTM.IsServiceLevel));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DeliveryTermsId", objStockWOTransTM.DeliveryTermsId));
                        // Whatever single value the procedure selects first becomes result. No row
                        // gives null, and Convert.ToInt32 turns null into 0.
                        result = Convert.ToInt32(cmd.ExecuteScalar());

                    }
                  
                }
            }
            catch (DataCore.SqlClient.SqlException)
            {
                // Same SqlException replacement as in Create. Callers cannot tell a failed update
                // from a failed insert by the message alone.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                // Runs after the using block has disposed the connection, so this normally finds
                // it already closed.
                if (conn.State != DataCore.ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            // Any positive scalar counts as success: 1 or 5 returns true, while 0, a negative
            // value or no row at all returns false.
            if (result > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fetches one record by Id through GETStockWOTransTMByID and maps it inline rather than
        /// through a mapper. Only a fixed subset of columns is read. SubDetailsAmount, TaxAmount,
        /// DiscountAmount, EntityId, PaymentTermsId, DeliveryTermsId and IsServiceLevel are not
        /// read, while RateContract is. Properties that are not read keep the values a new DTO
        /// starts with.
        /// </summary>
        internal StockWOTransTMDTO GetByID(int Id)
        {
            DataCore.IDbConnection conn = null;
            DataCore.IDbCommand cmd = null;
            DataCore.IDataReader reader = null;
            // Stays null unless at least one row is read. A null return is how a caller sees that
            // no record matched the Id.
            StockWOTransTMDTO objStockWOTransTM = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    // A connection straight from the factory is expected to be closed. The check
                    // opens it only in that state, so a connection handed over already open is
                    // used as is.
                    if (conn.State == DataCore.ConnectionState.Closed)
                    {
                        conn.Open();
                    }

                    using (cmd = DataFactory.CreateCommand("GETStockWOTransTMByID", conn))
                    {
                        cmd.CommandType = DataCore.CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        // The reader is consumed inside the command's using block, before the
                        // command and connection are disposed, because a data reader needs its
                        // connection open while it reads.
                        reader = cmd.ExecuteReader();
                        // Each row builds a fresh DTO and overwrites the variable, so if the
                        // procedure returned several rows the last one wins. One row gives that
                        // record; zero rows leave null.
                        while (reader.Read())
                        {
                            objStockWOTransTM = new StockWOTransTMDTO();
                            // These reads have no DBNull checks, unlike the mapper methods. A NULL
                            // in any numeric, date or boolean column makes Convert throw
                            // InvalidCastException, and the general catch rewraps it.
                            objStockWOTransTM.Id = Convert.ToInt32(reader["Id"]);
                            objStockWOTransTM.DocType = Convert.ToString(reader["DocType"]);
                            objStockWOTransTM.DocNo = Convert.ToString(reader["DocNo"]);
                            objStockWOTransTM.DocDate = Convert.ToDateTime(reader["DocDate"]);
                            objStockWOTransTM.StoreId = Convert.ToInt32(reader["StoreId"]);
                            objStockWOTransTM.FromStore = Convert.ToInt32(reader["FromStore"]);
                            objStockWOTransTM.ToStore = Convert.ToInt32(reader["ToStore"]);
                            objStockWOTransTM.SupplierId = Convert.ToInt32(reader["SupplierId"]);
                            objStockWOTransTM.IndentType = Convert.ToString(reader["IndentType"]);
                            objStockWOTransTM.Status = Convert.ToString(reader["Status"]);
                            // A bit column arrives as bool and is copied as is. An integer column
                            // would map 0 to false and 1, or any other non-zero value, to true.
                            objStockWOTransTM.AuthorizedStatus = Convert.ToBoolean(reader["AuthorizedStatus"]);
                            objStockWOTransTM.CancelReason = Convert.ToString(reader["CancelReason"]);
                            objStockWOTransTM.Cancelled = Convert.ToBoolean(reader["Cancelled"]);
                            objStockWOTransTM.RefId = Convert.ToInt32(reader["RefId"]);
                            objStockWOTransTM.RefNo = Convert.ToString(reader["RefNo"]);
                            objStockWOTransTM.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objStockWOTransTM.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objStockWOTransTM.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objStockWOTransTM.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            objStockWOTransTM.Remarks = Convert.ToString(reader["Remarks"]);                         
                            objStockWOTransTM.ClosedReason = Convert.ToString(reader["ClosedReason"]);
                            objStockWOTransTM.Closed = Convert.ToBoolean(reader["Closed"]);
                            objStockWOTransTM.Subject = Convert.ToString(reader["Subject"]);
                            objStockWOTransTM.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                            objStockWOTransTM.BranchId = Convert.ToInt32(reader["BranchId"]);
                            objStockWOTransTM.IsActive = Convert.ToBoolean(reader["IsActive"]);
                            // Amount is the only money field read here. Convert.ToDecimal keeps
                            // the exact scale, so 1250.50 stays 1250.50.
                            objStockWOTransTM.Amount = Convert.ToDecimal(reader["Amount"]);
                            // RateContract is read as text from this procedure's result, although
                            // neither Create nor Update sends it.
                            objStockWOTransTM.RateContract = Convert.ToString(reader["RateContract"]);
                        }

                    }
                }
            }
            catch (DataCore.SqlClient.SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                if (conn.State != DataCore.ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return objStockWOTransTM;
        }
        /// <summary>
        /// Returns one page of records from ListStockWOTransTM. The filters are a date range passed
        /// as strings, a DocType, four column name/value pairs, Flag and SearchOption. The values
        /// are only forwarded as named parameters. How the dates are parsed, which columns the
        /// names refer to, and how pageSize and pageNum pick rows are all decided by the procedure.
        /// Rows are mapped by ListMaster, so the result must include the columns that mapper reads
        /// without a schema check, such as rowscount and RowNumber.
        /// </summary>
        internal List<StockWOTransTMDTO> List(string startDate, string endDate, int pageSize, int pageNum, string DocType, string columnName, string columnValue,
             string columnName1, string columnValue1, string columnName2, string columnValue2, int Flag, string SearchOption, string columnName3, string columnValue3)
        {
            // After a successful call this holds the list from ListMaster, which is empty rather
            // than null when no rows match. It stays null only on the exception path, where it is
            // never returned.
            List<StockWOTransTMDTO> objStockWOTransTM = null;
            DataCore.IDbConnection conn = null;
            DataCore.IDbCommand cmd = null;
            try
            {
                // The chained assignment makes conn1 and conn the same object. The using statement
                // disposes it through conn1, while the finally block reaches it through conn,
                // which is declared outside the try.
                using (DataCore.IDbConnection conn1 = conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    // Same pattern for the command. cmd1 exists only to give the using statement
                    // its own variable.
                    using (DataCore.IDbCommand cmd1 = cmd = DataFactory.CreateCommand("ListStockWOTransTM", conn))
                    {
                        cmd.CommandType =DataCore.CommandType.StoredProcedure;
                        // startDate and endDate are passed as strings, unlike ListPOByPIId, which
                        // passes DateTime values. The text has to be in a form the procedure can
                        // convert.
                        cmd.Parameters.Add(DataFactory.CreateParameter("startDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("endDate", endDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DocType", DocType));
                        cmd.Parameters.Add(DataFactory.CreateParameter("pageSize", pageSize));
                        cmd.Parameters.Add(DataFactory.CreateParameter("pageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("columnName", columnName));
                        cmd.Parameters.Add(DataFactory.CreateParameter("columnValue", columnValue));
                        cmd.Parameters.Add(DataFactory.CreateParameter("columnName1", columnName1));
                        cmd.Parameters.Add(DataFactory.CreateParameter("columnValue1", columnValue1));
                        cmd.Parameters.Add(DataFactory.CreateParameter("columnName2", columnName2));
                        cmd.Parameters.Add(DataFactory.CreateParameter("columnValue2", columnValue2));
                        // columnName3 and columnValue3 come last in the method signature but are
                        // added here before Flag. Callers match the signature, and the procedure
                        // sees the values by name.
                        cmd.Parameters.Add(DataFactory.CreateParameter("columnName3", columnName3));
                        cmd.Parameters.Add(DataFactory.CreateParameter("columnValue3", columnValue3));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Flag", Flag));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SearchOption", SearchOption));
                        // The reader is not wrapped in a using. It is handed straight to
                        // ListMaster, which reads it to the end before the command and connection
                        // are disposed around it.
                        DataCore.IDataReader reader = cmd.ExecuteReader();
                        // ListMaster fails if any column it reads unconditionally, such as
                        // StockOutCode or POStatusName, is missing from this result set. The
                        // procedure's column list and the mapper therefore have to change
                        // together.
                        objStockWOTransTM = ListMaster(reader);
                    }
                       
                }
            }
            catch (DataCore.SqlClient.SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                if (conn.State != DataCore.ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return objStockWOTransTM;
        }

        /// <summary>
        /// Lists records for one EntityId through ListStockWOTransTMByEntityId and maps them with
        /// ListMasterByEntityId into StockWOTransTMByEntityIdDTO, a type whose date fields are
        /// strings. No paging or date filter is sent, so every row the procedure returns for the id
        /// is mapped.
        /// </summary>
        internal List<StockWOTransTMByEntityIdDTO> ListByEntityId(int EntityId)
        {
            List<StockWOTransTMByEntityIdDTO> objStockWOTransTM = null;
            DataCore.IDbConnection conn = null;
            DataCore.IDbCommand cmd = null;
            try
            {
                using (DataCore.IDbConnection conn1 = conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    // Same chained-using pattern as in List: cmd stays in scope for the rest of
                    // the method while cmd1 drives disposal.
                    using (DataCore.IDbCommand cmd1 = cmd = DataFactory.CreateCommand("ListStockWOTransTMByEntityId", conn))
                    {
                        cmd.CommandType = DataCore.CommandType.StoredProcedure;
                        
                        cmd.Parameters.Add(DataFactory.CreateParameter("EntityId", EntityId));
                        
                        DataCore.IDataReader reader = cmd.ExecuteReader();
                        // The result type differs from the other list methods, so callers get
                        // StockWOTransTMByEntityIdDTO objects with EntityId filled in, not
                        // StockWOTransTMDTO.
                        objStockWOTransTM = ListMasterByEntityId(reader);
                    }

                }
            }
            catch (DataCore.SqlClient.SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                if (conn.State != DataCore.ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return objStockWOTransTM;
        }
        /// <summary>
        /// Pages through ListPOByPIId for one RefId within a date range and DocType, passing the
        /// dates as DateTime values. It shares ListMaster with List, so this procedure must return
        /// the same required master columns, including rowscount and RowNumber. The returned DTOs
        /// carry the same fields as List's.
        /// </summary>
        internal List<StockWOTransTMDTO> ListPOByPIId(DateTime startDate, DateTime endDate, int pageSize, int pageNum, string DocType, int RefId)
        {
            List<StockWOTransTMDTO> objStockWOTransTM = null;
            DataCore.IDbConnection conn = null;
            DataCore.IDbCommand cmd = null;
            try
            {
                using (DataCore.IDbConnection conn1 = conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (DataCore.IDbCommand cmd1 = cmd = DataFactory.CreateCommand("ListPOByPIId", conn))
                    {
                        cmd.CommandType = DataCore.CommandType.StoredProcedure;
                        // DateTime values go through as typed parameters, so no string format is
                        // involved, unlike the string dates in List.
                        cmd.Parameters.Add(DataFactory.CreateParameter("startDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("endDate", endDate));                     
                        cmd.Parameters.Add(DataFactory.CreateParameter("DocType", DocType));
                        cmd.Parameters.Add(DataFactory.CreateParameter("pageSize", pageSize));
                        cmd.Parameters.Add(DataFactory.CreateParameter("pageNum", pageNum));
                        // RefId is the only record filter besides DocType and the dates. A RefId
                        // matching no record gives an empty list.
                        cmd.Parameters.Add(DataFactory.CreateParameter("RefId", RefId));       
                        DataCore.IDataReader reader = cmd.ExecuteReader();
                        objStockWOTransTM = ListMaster(reader);
                    }

                }
            }
            catch (DataCore.SqlClient.SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                if (conn.State != DataCore.ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return objStockWOTransTM;
        }

        /// <summary>
        /// Runs ListStockWOTransTMCustom with no parameters and maps the rows with the private
        /// List(reader) mapper. It does not use the ListCustom(reader) mapper, whose name matches
        /// this method.
        /// </summary>
        internal List<StockWOTransTMDTO> ListCustom()
        {
            List<StockWOTransTMDTO> objStockWOTransTM = null;
            DataCore.IDbConnection conn = null;
            DataCore.IDbCommand cmd = null;
            try
            {
                using (DataCore.IDbConnection conn1 = conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (DataCore.IDbCommand cmd1 = cmd = DataFactory.CreateCommand("ListStockWOTransTMCustom", conn))
                    {
                        cmd.CommandType = DataCore.CommandType.StoredProcedure;
                        DataCore.IDataReader reader = cmd.ExecuteReader();
                        // Overload resolution picks the private List(IDataReader) because it is
                        // the only List overload that takes a single argument; the public List
                        // takes fifteen.
                        objStockWOTransTM = List(reader);
                    }
                        
                }
            }
            catch (DataCore.SqlClient.SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                if (conn.State != DataCore.ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return objStockWOTransTM;
        }

        /// <summary>
        /// Returns the rows of GetStockWOTransTMByIdCustom for one id as a list mapped by
        /// ListCustom(reader). That mapper reads item-level columns such as ItemId, Rate and
        /// ItemQuantity alongside header columns. Each returned row becomes its own DTO, so one id
        /// can yield several elements.
        /// </summary>
        internal List<StockWOTransTMDTO> GetByStockWOTransIdCustom(int Id)
        {
            List<StockWOTransTMDTO> objStockWOTransTM = null;
            DataCore.IDbConnection conn = null;
            DataCore.IDbCommand cmd = null;
            try
            {
                using (DataCore.IDbConnection conn1 = conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (DataCore.IDbCommand cmd1 = cmd = DataFactory.CreateCommand("GetStockWOTransTMByIdCustom", conn))
                    {
                        cmd.CommandType = DataCore.CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("@Id", Id));
                        DataCore.IDataReader reader = cmd.ExecuteReader();
                        // The private ListCustom is chosen over the public, parameterless
                        // ListCustom because a reader argument is passed.
                        objStockWOTransTM = ListCustom(reader);
                    }
                      
                }
            }
            catch (DataCore.SqlClient.SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                if (conn.State != DataCore.ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return objStockWOTransTM;
        }

        /// <summary>
        /// Looks up records by document number within one store and DocType through
        /// ListStockWOTransTMByDocNo. It returns a list rather than a single DTO: an empty list
        /// means no match, and if the procedure yields several rows they all come back.
        /// </summary>
        internal List<StockWOTransTMDTO> GetListByDocNo(string DocNo, int StoreId, string DocType)
        {
            List<StockWOTransTMDTO> objStockWOTransTM = null;
            DataCore.IDbConnection conn = null;
            DataCore.IDbCommand cmd = null;
            try
            {
                using (DataCore.IDbConnection conn1 = conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (DataCore.IDbCommand cmd1 = cmd = DataFactory.CreateCommand("ListStockWOTransTMByDocNo", conn))
                    {
                        cmd.CommandType = DataCore.CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("DocNo", DocNo));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StoreId", StoreId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DocType", DocType));
                        DataCore.IDataReader reader = cmd.ExecuteReader();
                        // Maps through List(reader), so only the 30 header columns and IsApproved
                        // are filled in; store names and paging fields stay at their initial
                        // values.
                        objStockWOTransTM = List(reader);
                    }
                      
                }
            }
            catch (DataCore.SqlClient.SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                if (conn.State != DataCore.ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return objStockWOTransTM;
        }

        /// <summary>
        /// Lists records linked to one ID through ListStockWOTransTMByStoreMAS between two DateTime
        /// bounds. pageSize and pageNum default to 0, so callers that omit them send 0 for both,
        /// and the procedure decides what 0 means. Rows go through List(reader), which does not
        /// read rowscount, so the DTOs carry no total from this method.
        /// </summary>
        internal List<StockWOTransTMDTO> ListStockWOTransTMByStoreMASID(int ID, 
            DateTime startDate, DateTime endDate,
            int pageSize = 0, int pageNum = 0)
        {
            List<StockWOTransTMDTO> objStockWOTransTM = null;
            DataCore.IDbConnection conn = null;
            DataCore.IDbCommand cmd = null;
            try
            {
                using (DataCore.IDbConnection conn1 = conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (DataCore.IDbCommand cmd1 = cmd = DataFactory.CreateCommand("ListStockWOTransTMByStoreMAS", conn))
                    {
                        cmd.CommandType = DataCore.CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        // PageNum is added before PageSize here, the reverse of List and
                        // ListPOByPIId. Each value carries its own name, so the procedure receives
                        // both by name.
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));                        
                        DataCore.IDataReader reader = cmd.ExecuteReader();
                        objStockWOTransTM = List(reader);
                    }
                      
                }
            }
            catch (DataCore.SqlClient.SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                if (conn.State != DataCore.ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return objStockWOTransTM;
        }

        /// <summary>
        /// Same shape as the store variant but runs ListStockWOTransTMBySupplierMAS, so ID is
        /// matched against whatever that procedure filters on. The paging defaults of 0 are
        /// forwarded unchanged.
        /// </summary>
        internal List<StockWOTransTMDTO> ListStockWOTransTMBySupplierMASID(int ID, 
            DateTime startDate, DateTime endDate,
            int pageSize = 0, int pageNum = 0)
        {
            List<StockWOTransTMDTO> objStockWOTransTM = null;
            DataCore.IDbConnection conn = null;
            DataCore.IDbCommand cmd = null;
            try
            {
                using (DataCore.IDbConnection conn1 = conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (DataCore.IDbCommand cmd1 = cmd = DataFactory.CreateCommand("ListStockWOTransTMBySupplierMAS", conn))
                    {
                        cmd.CommandType = DataCore.CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));                       
                        DataCore.IDataReader reader = cmd.ExecuteReader();
                        // List(reader) returns an empty list when the supplier has no records in
                        // the range, so callers can iterate the result without a null check.
                        objStockWOTransTM = List(reader);
                    }
                     
                }
            }
            catch (DataCore.SqlClient.SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                if (conn.State != DataCore.ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return objStockWOTransTM;
        }
        /// <summary>
        /// Calls DELETEStockWOTransTMByID for one id and returns true only when the procedure's
        /// scalar result is a positive number. Whether the row is removed or only marked is up to
        /// the procedure; this method just reads the returned value.
        /// </summary>
        internal bool Delete(int id)
        {
            DataCore.IDbConnection conn = null;
            DataCore.IDbCommand cmd = null;
            // Stays false unless the scalar check below passes, so a procedure that returns
            // nothing reports false.
            bool flag = false;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    if (conn.State == DataCore.ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("DELETEStockWOTransTMByID", conn))
                    {
                        cmd.CommandType = DataCore.CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // If the procedure yields no row, ExecuteScalar gives null,
                        // Convert.ToInt32(null) is 0, and 0 > 0 is false. A returned 1 sets the
                        // flag. A DBNull result would throw instead, and the general catch would
                        // rewrap it.
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            flag = true;
                        }
                    }
                }
              
            }
            catch (DataCore.SqlClient.SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                
                if (conn.State != DataCore.ConnectionState.Closed)
                {
                    conn.Close();
                }
            }

            return flag;
        }



        /// <summary>
        /// Sends an Id and a Status string to the StockWOOutStatusChanged procedure and reports
        /// true when its scalar result is positive. The Status text is passed through unchanged,
        /// and which values are accepted is decided by the procedure.
        /// </summary>
        internal bool StockWOOutStatusChanged(int Id, string Status)
        {
            DataCore.IDbConnection conn = null;
            DataCore.IDbCommand cmd = null;
            bool flag = false;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    if (conn.State == DataCore.ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("StockWOOutStatusChanged", conn))
                    {
                        cmd.CommandType = DataCore.CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Status", Status));           
                        // Uses the same positive-scalar rule as Delete: 1 gives true, and 0 or no
                        // row gives false.
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            flag = true;
                        }
                    }
                }

            }
            catch (DataCore.SqlClient.SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {

                if (conn.State != DataCore.ConnectionState.Closed)
                {
                    conn.Close();
                }
            }

            return flag;
        }


        /// <summary>
        /// Runs GetStockWOTransTMByToStoreId with an Id, a flag string, a status string and a
        /// DocType, then maps the rows with List(reader). Here flag is a string sent to the
        /// procedure, unlike the local bool flags in Delete and StockWOOutStatusChanged.
        /// </summary>
        internal List<StockWOTransTMDTO> ListStockWOTransTMByToStoreId(int Id,string flag,string status,string DocType)
        {
            DataCore.IDbConnection conn = null;
            DataCore.IDbCommand cmd = null;
            DataCore.IDataReader reader = null;
            List<StockWOTransTMDTO> objStockWOTransTM = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    if (conn.State == DataCore.ConnectionState.Closed)
                    {
                        conn.Open();
                    }

                    using (cmd = DataFactory.CreateCommand("GetStockWOTransTMByToStoreId", conn))
                    {
                        cmd.CommandType = DataCore.CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("flag", flag));
                        cmd.Parameters.Add(DataFactory.CreateParameter("status", status));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DocType", DocType));

                        // The reader is assigned to the method-level variable, but it is used only
                        // inside this using block, while the connection is still open.
                        reader = cmd.ExecuteReader();
                        objStockWOTransTM = List(reader);
                    }
                }
            }
            catch (DataCore.SqlClient.SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                if (conn.State != DataCore.ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return objStockWOTransTM;
        }

        /// <summary>
        /// Passes a StoreId and an integer Type to GetAutoRequestIds and maps the result with
        /// List(reader). The procedure must therefore return the full set of header columns that
        /// the mapper reads unconditionally.
        /// </summary>
        internal List<StockWOTransTMDTO> GetAutoRequestIds(int StoreId, int Type)
        {
            DataCore.IDbConnection conn = null;
            DataCore.IDbCommand cmd = null;
            DataCore.IDataReader reader = null;
            List<StockWOTransTMDTO> objStockWOTransTM = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    if (conn.State == DataCore.ConnectionState.Closed)
                    {
                        conn.Open();
                    }

                    using (cmd = DataFactory.CreateCommand("GetAutoRequestIds", conn))
                    {
                        cmd.CommandType = DataCore.CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("StoreId", StoreId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Type", Type));
                        reader = cmd.ExecuteReader();
                        objStockWOTransTM = List(reader);
                    }
                }
            }
            catch (DataCore.SqlClient.SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                if (conn.State != DataCore.ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return objStockWOTransTM;
        }
        /// <summary>
        /// Reads item lines for a request through GetRequestedItemsById into StockRequestedItemsDTO
        /// objects. The id parameter is a string here, whereas the header methods take int ids, so
        /// the value is sent as text.
        /// </summary>
        internal List<StockRequestedItemsDTO> ListSRequestedItemsById(string id)
        {
            DataCore.IDbConnection conn = null;
            DataCore.IDbCommand cmd = null;
            DataCore.IDataReader reader = null;
            List<StockRequestedItemsDTO> objStockWOTransTM = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    if (conn.State == DataCore.ConnectionState.Closed)
                    {
                        conn.Open();
                    }

                    using (cmd = DataFactory.CreateCommand("GetRequestedItemsById", conn))
                    {
                        cmd.CommandType = DataCore.CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        reader = cmd.ExecuteReader();
                        // RequestedItemList fills optional fields only when this procedure's
                        // result includes those columns. Missing optional columns leave the DTO's
                        // initial values rather than failing.
                        objStockWOTransTM = RequestedItemList(reader);
                    }
                }
            }
            catch (DataCore.SqlClient.SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                if (conn.State != DataCore.ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return objStockWOTransTM;
        }

        /// <summary>
        /// Same mapping as ListSRequestedItemsById, but against GetItemsByRequstId. Both depend on
        /// RequestedItemList, so the procedure must return every column that mapper reads without a
        /// schema check.
        /// </summary>
        internal List<StockRequestedItemsDTO> GetItemsByRequstId(string id)
        {
            DataCore.IDbConnection conn = null;
            DataCore.IDbCommand cmd = null;
            DataCore.IDataReader reader = null;
            List<StockRequestedItemsDTO> objStockWOTransTM = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    if (conn.State == DataCore.ConnectionState.Closed)
                    {
                        conn.Open();
                    }

                    using (cmd = DataFactory.CreateCommand("GetItemsByRequstId", conn))
                    {
                        cmd.CommandType = DataCore.CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        reader = cmd.ExecuteReader();
                        objStockWOTransTM = RequestedItemList(reader);
                    }
                }
            }
            catch (DataCore.SqlClient.SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                if (conn.State != DataCore.ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return objStockWOTransTM;
        }

        /// <summary>
        /// Variant that calls GetItemsByRequstIdForPIPR. Optional columns such as RateContractCount
        /// or BatchNo are filled only when this procedure's result lists them.
        /// </summary>
        internal List<StockRequestedItemsDTO> GetItemsByRequstIdPIPR(string id)
        {
            DataCore.IDbConnection conn = null;
            DataCore.IDbCommand cmd = null;
            DataCore.IDataReader reader = null;
            List<StockRequestedItemsDTO> objStockWOTransTM = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    if (conn.State == DataCore.ConnectionState.Closed)
                    {
                        conn.Open();
                    }

                    using (cmd = DataFactory.CreateCommand("GetItemsByRequstIdForPIPR", conn))
                    {
                        cmd.CommandType = DataCore.CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        reader = cmd.ExecuteReader();
                        objStockWOTransTM = RequestedItemList(reader);
                    }
                }
            }
            catch (DataCore.SqlClient.SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                if (conn.State != DataCore.ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return objStockWOTransTM;
        }


        /// <summary>
        /// Sends an EntityTransactionId and an integer IsApproved to
        /// UpdateApprovalStatusStockWoTransTm and returns true when the scalar result is positive.
        /// The IsApproved value is forwarded as given; its meaning is decided by the procedure.
        /// </summary>
        internal bool UpdateApprovalStatus(int EntityTransactionId, int IsApproved)
        {
            DataCore.IDbConnection conn = null;
            DataCore.IDbCommand cmd = null;
            int result = 0;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {

                    conn.Open();
                    using (cmd = DataFactory.CreateCommand("UpdateApprovalStatusStockWoTransTm", conn))
                    {
                        cmd.CommandType = DataCore.CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("EntityTransactionId ", EntityTransactionId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsApproved", IsApproved));

                        // A missing row converts to 0 and so reports false, the same as an
                        // explicit 0 from the procedure.
                        result = Convert.ToInt32(cmd.ExecuteScalar());

                    }

                }
            }
            catch (DataCore.SqlClient.SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                if (conn.State != DataCore.ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            // Same rule as Update: a positive scalar means success, and anything else means
            // failure.
            if (result > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads auto-request item lines for one request id through GetAutoRequestItemByRequestId.
        /// The rows are mapped by the shared RequestedItemList, so the DTO shape matches the other
        /// requested-item methods.
        /// </summary>
        internal List<StockRequestedItemsDTO> GetAutoRequestItemByRequestId(string Id)
        {
            DataCore.IDbConnection conn = null;
            DataCore.IDbCommand cmd = null;
            DataCore.IDataReader reader = null;
            List<StockRequestedItemsDTO> objStockWOTransTM = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    if (conn.State == DataCore.ConnectionState.Closed)
                    {
                        conn.Open();
                    }

                    using (cmd = DataFactory.CreateCommand("GetAutoRequestItemByRequestId", conn))
                    {
                        cmd.CommandType = DataCore.CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        reader = cmd.ExecuteReader();
                        objStockWOTransTM = RequestedItemList(reader);
                    }
                }
            }
            catch (DataCore.SqlClient.SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                if (conn.State != DataCore.ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return objStockWOTransTM;
        }
        /// <summary>
        /// Counterpart of GetAutoRequestItemByRequestId that runs GetFreqRequestItemByRequestId.
        /// Only the procedure name differs, so any column a caller needs must come from that
        /// procedure's result.
        /// </summary>
        internal List<StockRequestedItemsDTO> GetFreqRequestItemByRequestId(string Id)
        {
            DataCore.IDbConnection conn = null;
            DataCore.IDbCommand cmd = null;
            DataCore.IDataReader reader = null;
            List<StockRequestedItemsDTO> objStockWOTransTM = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    if (conn.State == DataCore.ConnectionState.Closed)
                    {
                        conn.Open();
                    }

                    using (cmd = DataFactory.CreateCommand("GetFreqRequestItemByRequestId", conn))
                    {
                        cmd.CommandType = DataCore.CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        reader = cmd.ExecuteReader();
                        objStockWOTransTM = RequestedItemList(reader);
                    }
                }
            }
            catch (DataCore.SqlClient.SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                if (conn.State != DataCore.ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return objStockWOTransTM;
        }
        #endregion

        #region PrivateMethods

        /// <summary>
        /// Maps every row of a header result set into StockWOTransTMDTO objects and returns them in
        /// reader order. The 30 columns read directly must exist in the result, because the
        /// reader's indexer throws for an unknown column name with the standard providers. Each
        /// value is copied only when it is not DBNull, so a NULL leaves the property as a new DTO
        /// has it. IsApproved alone is optional and is looked up in the schema first. This method
        /// does not close the reader.
        /// </summary>
        private List<StockWOTransTMDTO> List(DataCore.IDataReader reader)
        {
            List<StockWOTransTMDTO> StockWOTransTMDTOLst = new List<StockWOTransTMDTO>();
            StockWOTransTMDTO StockWOTransTMDTOobj = null;
            // GetSchemaTable is read once, before the loop. It has one row per result column, with
            // the column name in the ColumnName field that the optional-column test searches.
            DataCore.DataTable dtSchema = reader.GetSchemaTable();
            try
            {
                // Read advances one row at a time and returns false after the last, so an empty
                // result gives an empty list, not null.
                while (reader.Read())
                {
                    StockWOTransTMDTOobj = new StockWOTransTMDTO();
                    // The DBNull test comes before the conversion because Convert.ToInt32 on
                    // DBNull throws. With the test, a NULL Id is skipped and the property keeps
                    // its initial value.
                    if (reader["Id"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.Id = Convert.ToInt32(reader["Id"]);
                    if (reader["DocType"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.DocType = Convert.ToString(reader["DocType"]);
                    if (reader["DocNo"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.DocNo = Convert.ToString(reader["DocNo"]);
                    if (reader["DocDate"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.DocDate = Convert.ToDateTime(reader["DocDate"]);
                    if (reader["StoreId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.StoreId = Convert.ToInt32(reader["StoreId"]);
                    if (reader["FromStore"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.FromStore = Convert.ToInt32(reader["FromStore"]);
                    if (reader["ToStore"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.ToStore = Convert.ToInt32(reader["ToStore"]);
                    if (reader["SupplierId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.SupplierId = Convert.ToInt32(reader["SupplierId"]);
                    if (reader["IndentType"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.IndentType = Convert.ToString(reader["IndentType"]);
                    if (reader["Status"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.Status = Convert.ToString(reader["Status"]);
                    // Boolean columns use Convert.ToBoolean: a bit value arrives as bool, while an
                    // integer value would give false for 0 and true otherwise.
                    if (reader["AuthorizedStatus"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.AuthorizedStatus = Convert.ToBoolean(reader["AuthorizedStatus"]);
                    if (reader["CancelReason"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.CancelReason = Convert.ToString(reader["CancelReason"]);
                    if (reader["Cancelled"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.Cancelled = Convert.ToBoolean(reader["Cancelled"]);
                    if (reader["RefId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.RefId = Convert.ToInt32(reader["RefId"]);
                    if (reader["RefNo"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.RefNo = Convert.ToString(reader["RefNo"]);
                    if (reader["CreatedBy"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    if (reader["CreatedAt"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    if (reader["ModifiedBy"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    if (reader["ModifiedAt"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    if (reader["Remarks"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.Remarks = Convert.ToString(reader["Remarks"]);
                    // Money fields use Convert.ToDecimal, which keeps the exact scale, so 99.95
                    // stays 99.95 instead of becoming a binary double.
                    if (reader["SubDetailsAmount"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.SubDetailsAmount = Convert.ToDecimal(reader["SubDetailsAmount"]);
                    if (reader["TaxAmount"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.TaxAmount = Convert.ToDecimal(reader["TaxAmount"]);
                    if (reader["DiscountAmount"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.DiscountAmount = Convert.ToDecimal(reader["DiscountAmount"]);
                    if (reader["Amount"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.Amount = Convert.ToDecimal(reader["Amount"]);
                    if (reader["ClosedReason"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.ClosedReason = Convert.ToString(reader["ClosedReason"]);
                    if (reader["Closed"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.Closed = Convert.ToBoolean(reader["Closed"]);
                    if (reader["Subject"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.Subject = Convert.ToString(reader["Subject"]);
                    if (reader["HospitalId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    if (reader["BranchId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.BranchId = Convert.ToInt32(reader["BranchId"]);
                    if (reader["IsActive"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    // Names are compared with ==, which is case-sensitive, so a result column
                    // named isapproved would not match and IsApproved would stay unset. The test
                    // runs on every row and scans the schema table each time.
                    if(dtSchema.AsEnumerable().Any(c=>c.Field<string>("ColumnName") == "IsApproved"))
                    { if (reader["IsApproved"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.IsApproved = Convert.ToInt32(reader["IsApproved"]);
                    }
                    // Each DTO is added even when every column was NULL, so the list length equals
                    // the number of rows read.
                    StockWOTransTMDTOLst.Add(StockWOTransTMDTOobj);
                }
            }
            catch (DataCore.SqlClient.SqlException)
            {
                // Because of this catch, an exception raised while mapping is wrapped twice. Here
                // a SqlException becomes Exception(DbException). The calling method's general
                // catch, which no longer sees a SqlException, then wraps it again in an Exception
                // with the same message.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return StockWOTransTMDTOLst;
        }

        /// <summary>
        /// Maps rows that combine header and item-detail columns into StockWOTransTMDTO, one DTO
        /// per row. Forty columns are read without a schema check and must be present. The rest,
        /// from AvgLandingCost onward except StoreId, are optional and are read only when the
        /// schema lists them. Used by GetByStockWOTransIdCustom.
        /// </summary>
        private List<StockWOTransTMDTO> ListCustom(DataCore.IDataReader reader)
        {
            List<StockWOTransTMDTO> StockWOTransTMDTOLst = new List<StockWOTransTMDTO>();
            StockWOTransTMDTO StockWOTransTMDTOobj = null;
            DataCore.DataTable dtSchema = reader.GetSchemaTable();
            try
            {
                while (reader.Read())
                {
                    StockWOTransTMDTOobj = new StockWOTransTMDTO();
                    // StockWOTransId is filled here instead of Id, so DTOs from this mapper leave
                    // Id at its initial value.
                    if (reader["StockWOTransId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.StockWOTransId = Convert.ToInt32(reader["StockWOTransId"]);
                    if (reader["DocType"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.DocType = Convert.ToString(reader["DocType"]);
                    if (reader["DocNo"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.DocNo = Convert.ToString(reader["DocNo"]);
                    if (reader["DocDate"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.DocDate = Convert.ToDateTime(reader["DocDate"]);
                    if (reader["CreatedAt"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.CreatedAt =Convert.ToDateTime(reader["CreatedAt"]);
                   
                    // StockDetailsId, ItemId and the item fields that follow are required columns.
                    // A procedure passed to this mapper has to return item-level data as well as
                    // header data.
                    if (reader["StockDetailsId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.StockDetailsId = Convert.ToInt32(reader["StockDetailsId"]);
                    if (reader["ItemId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.ItemId = Convert.ToInt32(reader["ItemId"]);
                    if (reader["RefId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.RefId = Convert.ToInt32(reader["RefId"]);
                    if (reader["RefNo"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.RefNo = Convert.ToString(reader["RefNo"]);                   
                    if (reader["CategoryId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.CategoryId = Convert.ToInt32(reader["CategoryId"]);
                    if (reader["Itemname1"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.Itemname1 = Convert.ToString(reader["Itemname1"]);
                    if (reader["ItemCategory1"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.ItemCategory1 = Convert.ToString(reader["ItemCategory1"]);
                    if (reader["HSNCode"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.HSNCode = Convert.ToString(reader["HSNCode"]);
                    if (reader["HSNId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.HSNId = Convert.ToInt32(reader["HSNId"]);
                    if (reader["PackSizeId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.PackSizeId = Convert.ToInt32(reader["PackSizeId"]);
                    // ItemQuantity uses Convert.ToInt32, so a fractional quantity is rounded to
                    // the nearest integer with halves going to the even neighbour: 2.5 becomes 2
                    // and 3.5 becomes 4.
                    if (reader["ItemQuantity"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.ItemQuantity = Convert.ToInt32(reader["ItemQuantity"]);
                    if (reader["Rate"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.Rate = Convert.ToDecimal(reader["Rate"]);
                    if (reader["UnitRate"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.UnitRate = Convert.ToDecimal(reader["UnitRate"]);
                    if (reader["MRP"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.MRP = Convert.ToDecimal(reader["MRP"]);
                    if (reader["ItemCode"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.ItemCode = Convert.ToString(reader["ItemCode"]);
                    if (reader["SupplierId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.SupplierId = Convert.ToInt32(reader["SupplierId"]);
                    if (reader["Remarks"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.Remarks = Convert.ToString(reader["Remarks"]);
                    if (reader["PackSizename1"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.PackSizename1 = Convert.ToString(reader["PackSizename1"]);
                    if (reader["FromStoreCode"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.FromStoreCode = Convert.ToString(reader["FromStoreCode"]);
                    if (reader["ToStoreCode"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.ToStoreCode = Convert.ToString(reader["ToStoreCode"]);
                    // FromStoreType and ToStoreType are integers read next to the store codes and
                    // names. All six store columns, plus FromStore and ToStore, are required.
                    if (reader["FromStoreType"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.FromStoreType = Convert.ToInt32(reader["FromStoreType"]);
                    if (reader["ToStoreType"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.ToStoreType = Convert.ToInt32(reader["ToStoreType"]);
                    if (reader["FromStore"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.FromStore = Convert.ToInt32(reader["FromStore"]);
                    if (reader["ToStore"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.ToStore = Convert.ToInt32(reader["ToStore"]);
                    if (reader["FromStoreName"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.FromStoreName = Convert.ToString(reader["FromStoreName"]);
                    if (reader["ToStoreName"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.ToStoreName = Convert.ToString(reader["ToStoreName"]);
                    if (reader["ReOrderLevel"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.ReOrderLevel = Convert.ToInt32(reader["ReOrderLevel"]);
                    if (reader["StockInHand"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.StockInHand = Convert.ToInt32(reader["StockInHand"]);


                    // The lowercase name grossamount must match the result column as written,
                    // because the reader looks columns up by the given name.
                    if (reader["grossamount"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.grossamount = Convert.ToDecimal(reader["grossamount"]);
                    if (reader["IssueQty"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.IssueQty = Convert.ToInt32(reader["IssueQty"]);
                    if (reader["RateContract"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.RateContract = Convert.ToString(reader["RateContract"]);
                    if (reader["IssueCode"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.IssueCode = Convert.ToString(reader["IssueCode"]);
                    if (reader["ReturnQty"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.ReturnQty = Convert.ToInt32(reader["ReturnQty"]);
                    if (reader["Description"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.Description = Convert.ToString(reader["Description"]);
                    // The schema lookup guards optional columns so that one mapper can serve
                    // result sets with fewer columns. When a column is absent, its property keeps
                    // its initial value.
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "AvgLandingCost"))
                    { 
                        if (reader["AvgLandingCost"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.AvgLandingCost = Convert.ToDecimal(reader["AvgLandingCost"]);
                    }

                    // StoreId sits among the optional columns but has no schema guard, so it is
                    // required like the earlier ones.
                    if (reader["StoreId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.StoreId = Convert.ToInt32(reader["StoreId"]);
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "DispensingName"))
                    { 
                    if (reader["DispensingName"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.DispensingName = Convert.ToString(reader["DispensingName"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "OrderingName"))
                    {
                        if (reader["OrderingName"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.OrderingName = Convert.ToString(reader["OrderingName"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "AvgLandingCost"))
                    {
                        if (reader["AvgLandingCost"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.AvgLandingCost = Convert.ToDecimal(reader["AvgLandingCost"]);
                    }
                    // salesTax, salesTaxValue, PurchasePercentage, PurchasePrice, SalesPrice and
                    // LastPurchasePrice are read with Convert.ToInt32. A numeric value with a
                    // fraction is therefore rounded to a whole number, halves to even: 12.5
                    // becomes 12 and 12.6 becomes 13.
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "salesTax"))
                    {
                        if (reader["salesTax"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.salesTax = Convert.ToInt32(reader["salesTax"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "salesTaxValue"))
                    {
                        if (reader["salesTaxValue"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.salesTaxValue = Convert.ToInt32(reader["salesTaxValue"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "PurchasePercentage"))
                    {
                        if (reader["PurchasePercentage"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.PurchasePercentage = Convert.ToInt32(reader["PurchasePercentage"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "PurchasePrice"))
                    {
                        if (reader["PurchasePrice"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.PurchasePrice = Convert.ToInt32(reader["PurchasePrice"]);
                    }
                    // BatchRequired and ExpiryDtRequired are booleans. When the column is absent
                    // or NULL, the property keeps the value a new DTO starts with.
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "BatchRequired"))
                    {
                        if (reader["BatchRequired"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.BatchRequired = Convert.ToBoolean(reader["BatchRequired"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "ExpiryDtRequired"))
                    {
                        if (reader["ExpiryDtRequired"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.ExpiryDtRequired = Convert.ToBoolean(reader["ExpiryDtRequired"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "SalesPrice"))
                    {
                        if (reader["SalesPrice"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.SalesPrice = Convert.ToInt32(reader["SalesPrice"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "POSupplierId"))
                    {
                        if (reader["POSupplierId"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.POSupplierId = Convert.ToInt32(reader["POSupplierId"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "POSupplierName"))
                    {
                        if (reader["POSupplierName"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.POSupplierName = Convert.ToString(reader["POSupplierName"]);
                    }
                    // PaymentTermsId and DeliveryTermsId are optional here, so the terms sent by
                    // Create and Update come back only from procedures that include them.
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "PaymentTermsId"))
                    {
                        if (reader["PaymentTermsId"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.PaymentTermsId = Convert.ToInt32(reader["PaymentTermsId"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "DeliveryTermsId"))
                    {
                        if (reader["DeliveryTermsId"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.DeliveryTermsId = Convert.ToInt32(reader["DeliveryTermsId"]);
                    }

                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "PurchaseType"))
                    {
                        if (reader["PurchaseType"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.PurchaseType = Convert.ToInt32(reader["PurchaseType"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "SalesType"))
                    {
                        if (reader["SalesType"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.SalesType = Convert.ToInt32(reader["SalesType"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "IsServiceLevel"))
                    {
                        if (reader["IsServiceLevel"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.IsServiceLevel = Convert.ToInt32(reader["IsServiceLevel"]);
                    }
                    // Status is optional in this mapper, although List(reader) and ListMaster read
                    // it unconditionally.
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "Status"))
                    {
                        if (reader["Status"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.Status = Convert.ToString(reader["Status"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "LastPurchasePrice"))
                    {
                        if (reader["LastPurchasePrice"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.LastPurchasePrice = Convert.ToInt32(reader["LastPurchasePrice"]);
                    }
                    if(dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "IsContractStatus"))
                    { 
                    if (reader["IsContractStatus"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.IsContractStatus = Convert.ToInt32(reader["IsContractStatus"]);
                    }
                    // The terms descriptions are text columns, copied as returned next to their
                    // ids when both are present.
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "PaymentTermsDesc"))
                    {
                        if (reader["PaymentTermsDesc"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.PaymentTermsDesc = Convert.ToString(reader["PaymentTermsDesc"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "DeliveryTermsDesc"))
                    {
                        if (reader["DeliveryTermsDesc"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.DeliveryTermsDesc = Convert.ToString(reader["DeliveryTermsDesc"]);
                    }
                    // DocDateHR is copied as text exactly as the procedure formats it; no date
                    // parsing happens here.
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "DocDateHR"))
                    {
                        if (reader["DocDateHR"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.DocDateHR = Convert.ToString(reader["DocDateHR"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "IsApproved"))
                    { if (reader["IsApproved"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.IsApproved = Convert.ToInt32(reader["IsApproved"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "PackSizeQty"))
                    { if (reader["PackSizeQty"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.PackSizeQty = Convert.ToInt32(reader["PackSizeQty"]);
                    }
                    // Brand, ModelNumber and Size are read as integers, and their display text
                    // comes from the separate BrandName, ModelNumberName and SizeName columns.
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "Brand"))
                    { if (reader["Brand"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.Brand = Convert.ToInt32(reader["Brand"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "ModelNumber"))
                    { if (reader["ModelNumber"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.ModelNumber = Convert.ToInt32(reader["ModelNumber"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "Size"))
                    { if (reader["Size"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.Size = Convert.ToInt32(reader["Size"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "BrandName"))
                    {
                        if (reader["BrandName"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.BrandName = Convert.ToString(reader["BrandName"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "ModelNumberName"))
                    {
                        if (reader["ModelNumberName"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.ModelNumberName = Convert.ToString(reader["ModelNumberName"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "SizeName"))
                    {
                        if (reader["SizeName"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.SizeName = Convert.ToString(reader["SizeName"]);
                    }
                    // ItemProductId is read as a string, so a numeric column value is stored in
                    // its text form.
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "ItemProductId"))
                    {
                        if (reader["ItemProductId"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.ItemProductId = Convert.ToString(reader["ItemProductId"]);
                    }
                    StockWOTransTMDTOLst.Add(StockWOTransTMDTOobj);
                }
            }
            catch (DataCore.SqlClient.SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return StockWOTransTMDTOLst;
        }
        /// <summary>
        /// Maps a paged header list into StockWOTransTMDTO and requires 44 columns. These are the
        /// 30 that List(reader) reads plus rowscount, StockTransId, StockOutId, StockOutCode,
        /// SupplierName, ItemCout, the store names and ids, two status names, IssueQty and
        /// RowNumber. CreatedAtHR, DocDateHR, IsApproved and POACycleCount are optional. Used by
        /// List and ListPOByPIId.
        /// </summary>
        private List<StockWOTransTMDTO> ListMaster(DataCore.IDataReader reader)
        {
            List<StockWOTransTMDTO> StockWOTransTMDTOLst = new List<StockWOTransTMDTO>();
            StockWOTransTMDTO StockWOTransTMDTOobj = null;
            DataCore.DataTable dtSchema = reader.GetSchemaTable();
            try
            {
                while (reader.Read())
                {
                    StockWOTransTMDTOobj = new StockWOTransTMDTO();
                    if (reader["Id"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.Id = Convert.ToInt32(reader["Id"]);
                    if (reader["DocType"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.DocType = Convert.ToString(reader["DocType"]);
                    if (reader["DocNo"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.DocNo = Convert.ToString(reader["DocNo"]);
                    if (reader["DocDate"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.DocDate = Convert.ToDateTime(reader["DocDate"]);
                    if (reader["StoreId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.StoreId = Convert.ToInt32(reader["StoreId"]);
                    if (reader["FromStore"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.FromStore = Convert.ToInt32(reader["FromStore"]);
                    if (reader["ToStore"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.ToStore = Convert.ToInt32(reader["ToStore"]);
                    if (reader["SupplierId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.SupplierId = Convert.ToInt32(reader["SupplierId"]);
                    if (reader["IndentType"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.IndentType = Convert.ToString(reader["IndentType"]);
                    if (reader["Status"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.Status = Convert.ToString(reader["Status"]);
                    if (reader["AuthorizedStatus"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.AuthorizedStatus = Convert.ToBoolean(reader["AuthorizedStatus"]);
                    if (reader["CancelReason"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.CancelReason = Convert.ToString(reader["CancelReason"]);
                    if (reader["Cancelled"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.Cancelled = Convert.ToBoolean(reader["Cancelled"]);
                    if (reader["RefId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.RefId = Convert.ToInt32(reader["RefId"]);
                    if (reader["RefNo"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.RefNo = Convert.ToString(reader["RefNo"]);
                    if (reader["CreatedBy"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    if (reader["CreatedAt"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    if (reader["ModifiedBy"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    if (reader["ModifiedAt"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    if (reader["Remarks"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.Remarks = Convert.ToString(reader["Remarks"]);
                    if (reader["SubDetailsAmount"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.SubDetailsAmount = Convert.ToDecimal(reader["SubDetailsAmount"]);
                    if (reader["TaxAmount"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.TaxAmount = Convert.ToDecimal(reader["TaxAmount"]);
                    if (reader["DiscountAmount"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.DiscountAmount = Convert.ToDecimal(reader["DiscountAmount"]);
                    if (reader["Amount"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.Amount = Convert.ToDecimal(reader["Amount"]);
                    if (reader["ClosedReason"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.ClosedReason = Convert.ToString(reader["ClosedReason"]);
                    if (reader["Closed"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.Closed = Convert.ToBoolean(reader["Closed"]);
                    if (reader["Subject"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.Subject = Convert.ToString(reader["Subject"]);
                    if (reader["HospitalId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    if (reader["BranchId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.BranchId = Convert.ToInt32(reader["BranchId"]);
                    if (reader["IsActive"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    // rowscount and RowNumber are copied for each row as the procedure supplies
                    // them. This mapper computes neither, so the paging figures come entirely from
                    // the procedure.
                    if (reader["rowscount"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.rowscount = Convert.ToInt32(reader["rowscount"]);
                    if (reader["StockTransId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.StockTransId = Convert.ToInt32(reader["StockTransId"]);
                    if (reader["StockOutId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.StockOutId = Convert.ToInt32(reader["StockOutId"]);
                    if (reader["StockOutCode"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.StockOutCode = Convert.ToString(reader["StockOutCode"]);
                    if (reader["SupplierName"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.SupplierName = Convert.ToString(reader["SupplierName"]);
                    // ItemCout must match the result column's spelling exactly, or the indexer
                    // fails for the whole call.
                    if (reader["ItemCout"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.ItemCout = Convert.ToInt32(reader["ItemCout"]);
                    if (reader["FromStoreName"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.FromStoreName = Convert.ToString(reader["FromStoreName"]);
                    if (reader["ToStoreName"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.ToStoreName = Convert.ToString(reader["ToStoreName"]);
                    // FromStoreId and ToStoreId are result columns separate from FromStore and
                    // ToStore and fill separate properties; both pairs must be present.
                    if (reader["FromStoreId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.FromStoreId = Convert.ToInt32(reader["FromStoreId"]);
                    if (reader["ToStoreId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.ToStoreId = Convert.ToInt32(reader["ToStoreId"]);
                    if (reader["RequestStatusName"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.RequestStatusName = Convert.ToString(reader["RequestStatusName"]);
                    if (reader["POStatusName"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.POStatusName = Convert.ToString(reader["POStatusName"]);
                    if (reader["IssueQty"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.IssueQty = Convert.ToInt32(reader["IssueQty"]);
                    if (reader["RowNumber"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.RowNumber = Convert.ToInt32(reader["RowNumber"]);
                    // CreatedAtHR and DocDateHR are text copies supplied by the procedure, so the
                    // DTO can carry both the DateTime values above and these strings.
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "CreatedAtHR"))
                    { if (reader["CreatedAtHR"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.CreatedAtHR = Convert.ToString(reader["CreatedAtHR"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "DocDateHR"))
                    { if (reader["DocDateHR"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.DocDateHR = Convert.ToString(reader["DocDateHR"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "IsApproved"))
                    { if (reader["IsApproved"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.IsApproved = Convert.ToInt32(reader["IsApproved"]);
                    }
                    // POACycleCount is filled only for procedures that return it; List and
                    // ListPOByPIId can differ here without failing.
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "POACycleCount"))
                    { if (reader["POACycleCount"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.POACycleCount = Convert.ToInt32(reader["POACycleCount"]);
                    }
                    StockWOTransTMDTOLst.Add(StockWOTransTMDTOobj);
                }
            }
            catch (DataCore.SqlClient.SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return StockWOTransTMDTOLst;
        }

        /// <summary>
        /// Maps item-line rows into StockRequestedItemsDTO. Fourteen columns are required: Id,
        /// DocType, DocNo, ToStore, the category, item and HSN fields, ItemQuantity and
        /// StockDetailsId. Everything else is optional and is read only when the schema lists it.
        /// Used by the five requested-item methods, whose procedures can return different optional
        /// sets.
        /// </summary>
        private List<StockRequestedItemsDTO> RequestedItemList(DataCore.IDataReader reader)
        {
            List<StockRequestedItemsDTO> StockRequestedItemsDTOLst = new List<StockRequestedItemsDTO>();
            StockRequestedItemsDTO StockRequestedItemsDTOobj = null;
            try
            {
                while (reader.Read())
                {
                    StockRequestedItemsDTOobj = new StockRequestedItemsDTO();
                    // Here the schema table is fetched inside the loop, once per row, unlike the
                    // other mappers. It is the same for every row of one result set, so the column
                    // tests give the same answers on each row.
                    DataCore.DataTable dtSchema = reader.GetSchemaTable();

                    if (reader["Id"] != System.DBNull.Value)
                        StockRequestedItemsDTOobj.Id = Convert.ToInt32(reader["Id"]);
                    if (reader["DocType"] != System.DBNull.Value)
                        StockRequestedItemsDTOobj.DocType = Convert.ToString(reader["DocType"]);
                    if (reader["DocNo"] != System.DBNull.Value)
                        StockRequestedItemsDTOobj.DocNo = Convert.ToString(reader["DocNo"]);
                    if (reader["ToStore"] != System.DBNull.Value)
                        StockRequestedItemsDTOobj.ToStore = Convert.ToInt32(reader["ToStore"]);
                    if (reader["CategoryId"] != System.DBNull.Value)
                        StockRequestedItemsDTOobj.CategoryId = Convert.ToInt32(reader["CategoryId"]);
                    if (reader["ItemCategory1"] != System.DBNull.Value)
                        StockRequestedItemsDTOobj.ItemCategory1 = Convert.ToString(reader["ItemCategory1"]);
                    if (reader["ItemId"] != System.DBNull.Value)
                        StockRequestedItemsDTOobj.ItemId = Convert.ToInt32(reader["ItemId"]);
                    if (reader["ItemCode"] != System.DBNull.Value)
                        StockRequestedItemsDTOobj.ItemCode = Convert.ToString(reader["ItemCode"]);
                    if (reader["Itemname1"] != System.DBNull.Value)
                        StockRequestedItemsDTOobj.Itemname1 = Convert.ToString(reader["Itemname1"]);
                    if (reader["HSNId"] != System.DBNull.Value)
                        StockRequestedItemsDTOobj.HSNId = Convert.ToInt32(reader["HSNId"]);
                    if (reader["HSNCode"] != System.DBNull.Value)
                        StockRequestedItemsDTOobj.HSNCode = Convert.ToString(reader["HSNCode"]);
                    if (reader["HSNName"] != System.DBNull.Value)
                        StockRequestedItemsDTOobj.HSNName = Convert.ToString(reader["HSNName"]);
                    if (reader["ItemQuantity"] != System.DBNull.Value)
                        StockRequestedItemsDTOobj.ItemQuantity = Convert.ToInt32(reader["ItemQuantity"]);
                    // PackSizeId and PackSizename1 are optional here while ListCustom requires
                    // them, so item procedures without pack data still map.
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "PackSizeId"))
                    { if (reader["PackSizeId"] != System.DBNull.Value)
                            StockRequestedItemsDTOobj.PackSizeId = Convert.ToInt32(reader["PackSizeId"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "PackSizename1"))
                    { if (reader["PackSizename1"] != System.DBNull.Value)
                            StockRequestedItemsDTOobj.PackSizename1 = Convert.ToString(reader["PackSizename1"]);
                    }
                    if (reader["StockDetailsId"] != System.DBNull.Value)
                        StockRequestedItemsDTOobj.StockDetailsId = Convert.ToInt32(reader["StockDetailsId"]);
                    // RequestedQty, RequiredQuantity and ReOrderLevel are separate integer
                    // columns, each filled only if that procedure returns it.
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "RequestedQty"))
                    { if (reader["RequestedQty"] != System.DBNull.Value)
                            StockRequestedItemsDTOobj.RequestedQty = Convert.ToInt32(reader["RequestedQty"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "RateContractCount"))
                    {if (reader["RateContractCount"] != System.DBNull.Value)
                            StockRequestedItemsDTOobj.RateContractCount = Convert.ToInt32(reader["RateContractCount"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "ReOrderLevel"))
                    {   if (reader["ReOrderLevel"] != System.DBNull.Value)
                            StockRequestedItemsDTOobj.ReOrderLevel = Convert.ToInt32(reader["ReOrderLevel"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "RequiredQuantity"))
                    {  if (reader["RequiredQuantity"] != System.DBNull.Value)
                            StockRequestedItemsDTOobj.RequiredQuantity = Convert.ToInt32(reader["RequiredQuantity"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "StockInHand"))
                    { if (reader["StockInHand"] != System.DBNull.Value)
                            StockRequestedItemsDTOobj.StockInHand = Convert.ToInt32(reader["StockInHand"]);
                    }
                    // StockInHand1 is a column distinct from StockInHand and fills its own
                    // property; either can be present without the other.
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "StockInHand1"))
                    {  if (reader["StockInHand1"] != System.DBNull.Value)
                            StockRequestedItemsDTOobj.StockInHand1 = Convert.ToInt32(reader["StockInHand1"]);
                    }
                    // Rate and UnitRate are decimals here, so values such as 12.75 keep their
                    // fraction, unlike the integer price fields in ListCustom.
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "Rate"))
                    { if (reader["Rate"] != System.DBNull.Value)
                            StockRequestedItemsDTOobj.Rate = Convert.ToDecimal(reader["Rate"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "UnitRate"))
                    { if (reader["UnitRate"] != System.DBNull.Value)
                            StockRequestedItemsDTOobj.UnitRate = Convert.ToDecimal(reader["UnitRate"]);
                    }
                    // ExpiryDate is converted to DateTime only when the column is present and not
                    // NULL, so a row without an expiry keeps the DTO's initial date.
                    if(dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "ExpiryDate"))
                    { 
                    if (reader["ExpiryDate"] != System.DBNull.Value)
                            StockRequestedItemsDTOobj.ExpiryDate = Convert.ToDateTime(reader["ExpiryDate"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "BatchNo"))
                    { if (reader["BatchNo"] != System.DBNull.Value)
                            StockRequestedItemsDTOobj.BatchNo = Convert.ToString(reader["BatchNo"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "BarCodeNo"))
                    { if (reader["BarCodeNo"] != System.DBNull.Value)
                            StockRequestedItemsDTOobj.BarCodeNo = Convert.ToString(reader["BarCodeNo"]);
                    }
                    // UOM is read as an integer, and UOMName supplies its text when the procedure
                    // includes it.
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "UOM"))
                    { if (reader["UOM"] != System.DBNull.Value)
                            StockRequestedItemsDTOobj.UOM = Convert.ToInt32(reader["UOM"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "UOMName"))
                    { if (reader["UOMName"] != System.DBNull.Value)
                            StockRequestedItemsDTOobj.UOMName = Convert.ToString(reader["UOMName"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "Brand"))
                    { if (reader["Brand"] != System.DBNull.Value)
                            StockRequestedItemsDTOobj.Brand = Convert.ToInt32(reader["Brand"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "ModelNumber"))
                    { if (reader["ModelNumber"] != System.DBNull.Value)
                            StockRequestedItemsDTOobj.ModelNumber = Convert.ToInt32(reader["ModelNumber"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "Size"))
                    { if (reader["Size"] != System.DBNull.Value)
                            StockRequestedItemsDTOobj.Size = Convert.ToInt32(reader["Size"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "BrandName"))
                    {
                        if (reader["BrandName"] != System.DBNull.Value)
                            StockRequestedItemsDTOobj.BrandName = Convert.ToString(reader["BrandName"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "ModelNumberName"))
                    {
                        if (reader["ModelNumberName"] != System.DBNull.Value)
                            StockRequestedItemsDTOobj.ModelNumberName = Convert.ToString(reader["ModelNumberName"]);
                    }
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "SizeName"))
                    {
                        if (reader["SizeName"] != System.DBNull.Value)
                            StockRequestedItemsDTOobj.SizeName = Convert.ToString(reader["SizeName"]);
                    }
                    StockRequestedItemsDTOLst.Add(StockRequestedItemsDTOobj);
                }
            }
            catch (DataCore.SqlClient.SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return StockRequestedItemsDTOLst;
        }
        /// <summary>
        /// Maps rows into StockWOTransTMByEntityIdDTO. It requires the columns ListMaster requires,
        /// except DocDate, CreatedAt and ModifiedAt, and it also requires EntityId. DocDate,
        /// CreatedAt1 and ModifiedAt1 are optional and are stored as strings. CreatedAtHR,
        /// DocDateHR, IsApproved and POACycleCount are not read.
        /// </summary>
        private List<StockWOTransTMByEntityIdDTO> ListMasterByEntityId(DataCore.IDataReader reader)
        {
            List<StockWOTransTMByEntityIdDTO> StockWOTransTMDTOLst = new List<StockWOTransTMByEntityIdDTO>();
            StockWOTransTMByEntityIdDTO StockWOTransTMDTOobj = null;
            DataCore.DataTable dtSchema = reader.GetSchemaTable();
            try
            {
                while (reader.Read())
                {
                    StockWOTransTMDTOobj = new StockWOTransTMByEntityIdDTO();
                    if (reader["Id"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.Id = Convert.ToInt32(reader["Id"]);
                    if (reader["DocType"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.DocType = Convert.ToString(reader["DocType"]);
                    if (reader["DocNo"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.DocNo = Convert.ToString(reader["DocNo"]);
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "DocDate"))
                    { if (reader["DocDate"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.DocDate = Convert.ToString(reader["DocDate"]);
                    }
                    if (reader["StoreId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.StoreId = Convert.ToInt32(reader["StoreId"]);
                    if (reader["FromStore"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.FromStore = Convert.ToInt32(reader["FromStore"]);
                    if (reader["ToStore"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.ToStore = Convert.ToInt32(reader["ToStore"]);
                    if (reader["SupplierId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.SupplierId = Convert.ToInt32(reader["SupplierId"]);
                    if (reader["IndentType"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.IndentType = Convert.ToString(reader["IndentType"]);
                    if (reader["Status"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.Status = Convert.ToString(reader["Status"]);
                    if (reader["AuthorizedStatus"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.AuthorizedStatus = Convert.ToBoolean(reader["AuthorizedStatus"]);
                    if (reader["CancelReason"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.CancelReason = Convert.ToString(reader["CancelReason"]);
                    if (reader["Cancelled"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.Cancelled = Convert.ToBoolean(reader["Cancelled"]);
                    if (reader["RefId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.RefId = Convert.ToInt32(reader["RefId"]);
                    if (reader["RefNo"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.RefNo = Convert.ToString(reader["RefNo"]);
                    if (reader["CreatedBy"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    // CreatedAt1 and ModifiedAt1 replace the DateTime CreatedAt and ModifiedAt of
                    // the other mappers and are copied as text when present.
                    if (dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "CreatedAt1"))
                    { if (reader["CreatedAt1"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.CreatedAt1 = Convert.ToString(reader["CreatedAt1"]);
                    }
                    if (reader["ModifiedBy"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    if(dtSchema.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "ModifiedAt1"))
                    { if (reader["ModifiedAt1"] != System.DBNull.Value)
                            StockWOTransTMDTOobj.ModifiedAt1 = Convert.ToString(reader["ModifiedAt1"]);
                    }
                    if (reader["Remarks"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.Remarks = Convert.ToString(reader["Remarks"]);
                    if (reader["SubDetailsAmount"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.SubDetailsAmount = Convert.ToDecimal(reader["SubDetailsAmount"]);
                    if (reader["TaxAmount"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.TaxAmount = Convert.ToDecimal(reader["TaxAmount"]);
                    if (reader["DiscountAmount"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.DiscountAmount = Convert.ToDecimal(reader["DiscountAmount"]);
                    if (reader["Amount"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.Amount = Convert.ToDecimal(reader["Amount"]);
                    if (reader["ClosedReason"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.ClosedReason = Convert.ToString(reader["ClosedReason"]);
                    if (reader["Closed"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.Closed = Convert.ToBoolean(reader["Closed"]);
                    if (reader["Subject"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.Subject = Convert.ToString(reader["Subject"]);
                    if (reader["HospitalId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    if (reader["BranchId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.BranchId = Convert.ToInt32(reader["BranchId"]);
                    if (reader["IsActive"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    // rowscount is required here too, so the entity-id procedure must return it
                    // even though ListByEntityId sends no paging parameters.
                    if (reader["rowscount"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.rowscount = Convert.ToInt32(reader["rowscount"]);
                    if (reader["StockTransId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.StockTransId = Convert.ToInt32(reader["StockTransId"]);
                    if (reader["StockOutId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.StockOutId = Convert.ToInt32(reader["StockOutId"]);
                    if (reader["StockOutCode"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.StockOutCode = Convert.ToString(reader["StockOutCode"]);
                    if (reader["SupplierName"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.SupplierName = Convert.ToString(reader["SupplierName"]);
                    if (reader["ItemCout"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.ItemCout = Convert.ToInt32(reader["ItemCout"]);
                    if (reader["FromStoreName"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.FromStoreName = Convert.ToString(reader["FromStoreName"]);
                    if (reader["ToStoreName"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.ToStoreName = Convert.ToString(reader["ToStoreName"]);
                    if (reader["FromStoreId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.FromStoreId = Convert.ToInt32(reader["FromStoreId"]);
                    if (reader["ToStoreId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.ToStoreId = Convert.ToInt32(reader["ToStoreId"]);
                    if (reader["RequestStatusName"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.RequestStatusName = Convert.ToString(reader["RequestStatusName"]);
                    if (reader["POStatusName"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.POStatusName = Convert.ToString(reader["POStatusName"]);
                    if (reader["IssueQty"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.IssueQty = Convert.ToInt32(reader["IssueQty"]);
                    if (reader["RowNumber"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.RowNumber = Convert.ToInt32(reader["RowNumber"]);
                    // EntityId is required and read last. A result without it fails the whole call
                    // instead of leaving the property unset.
                    if (reader["EntityId"] != System.DBNull.Value)
                        StockWOTransTMDTOobj.EntityId = Convert.ToInt32(reader["EntityId"]);
                    // One DTO per row is appended in reader order, so the list matches the
                    // procedure's row order and count.
                    StockWOTransTMDTOLst.Add(StockWOTransTMDTOobj);
                }
            }
            catch (DataCore.SqlClient.SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return StockWOTransTMDTOLst;
        }


        #endregion
    }

}
