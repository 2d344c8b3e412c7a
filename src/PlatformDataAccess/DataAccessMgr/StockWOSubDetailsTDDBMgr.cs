/*
 * Maps StockWOSubDetailsTDDTO objects to and from a database through stored procedures: create,
 * update, fetch by Id, list all, three filtered and paged lists, and delete. Each public method
 * opens its own connection from DataFactory, builds a stored-procedure command with named
 * parameters, runs it and closes the connection in a finally block, so no connection or command is
 * shared between calls. Row results go through the private List(reader), which turns each row into
 * a DTO and skips NULL columns; GetByID maps its row inline instead. A SqlException surfaces as a
 * plain Exception carrying ERPExceptionlog.DbException's message, and other errors are rewrapped
 * with their message and the original as inner exception.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using PlatformBaseLibrary;
using CoreDomain;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Holds no fields, so every method stands alone and the methods can be called in any order on
    /// one instance.
    /// </summary>
    public class StockWOSubDetailsTDDBMgr
    {
        /// <summary>
        /// Sends every DTO field, Id included, to CREATEStockWOSubDetailsTD and takes the first
        /// column of the first result row as the new key. The DTO is changed in place: its Id is
        /// overwritten with that value, which is also the return value. If the procedure returns no
        /// row, Convert.ToInt32 turns the null into 0, so a result of 0 means no key came back; a
        /// DBNull result makes Convert throw, and the generic catch rewraps that error.
        /// </summary>
        internal int Create(StockWOSubDetailsTDDTO objStockWOSubDetailsTD)
        {
            // Declared outside the try so the finally block can still reach the connection after
            // the using block ends.
            IDbConnection conn = null;
            IDbCommand cmd = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (cmd = DataFactory.CreateCommand("CREATEStockWOSubDetailsTD", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objStockWOSubDetailsTD.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("MasterId", objStockWOSubDetailsTD.MasterId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DetailId", objStockWOSubDetailsTD.DetailId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SubMasterId", objStockWOSubDetailsTD.SubMasterId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Percentage", objStockWOSubDetailsTD.Percentage));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Amount", objStockWOSubDetailsTD.Amount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Type", objStockWOSubDetailsTD.Type));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStockWOSubDetailsTD.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStockWOSubDetailsTD.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStockWOSubDetailsTD.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStockWOSubDetailsTD.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objStockWOSubDetailsTD.IsActive));
                        objStockWOSubDetailsTD.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException)
            {
                // The new exception carries only the shared ERPExceptionlog.DbException message
                // and no inner exception, so callers get no SQL error details.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Any other failure, such as a conversion error on the scalar, is rewrapped with
                // the same message and the original as InnerException.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Runs on success and on failure alike; Close is called only when the state is not
                // already Closed.
                if (conn.State != ConnectionState.Closed)
                    conn.Close();
            }
            return objStockWOSubDetailsTD.Id;
        }
        /// <summary>
        /// Sends the full DTO, CreatedBy and CreatedAt included, to UPDATEStockWOSubDetailsTD and
        /// reads the scalar the procedure returns: any value above 0 gives true, while 0, a
        /// negative number or no row at all gives false. For example a returned 1 yields true, and
        /// an empty result (null, converted to 0) yields false. The DTO itself is not changed.
        /// </summary>
        internal bool Update(StockWOSubDetailsTDDTO objStockWOSubDetailsTD)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
            // Stays 0 unless the scalar is read; the check after the finally block is reached only
            // when no exception was thrown.
            int returnVal = 0;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (cmd = DataFactory.CreateCommand("UPDATEStockWOSubDetailsTD", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objStockWOSubDetailsTD.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("MasterId", objStockWOSubDetailsTD.MasterId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DetailId", objStockWOSubDetailsTD.DetailId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SubMasterId", objStockWOSubDetailsTD.SubMasterId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Percentage", objStockWOSubDetailsTD.Percentage));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Amount", objStockWOSubDetailsTD.Amount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Type", objStockWOSubDetailsTD.Type));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStockWOSubDetailsTD.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStockWOSubDetailsTD.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStockWOSubDetailsTD.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStockWOSubDetailsTD.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objStockWOSubDetailsTD.IsActive));
                        returnVal = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException)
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
                    conn.Close();
            }
            if (returnVal > 0)
                return true;
            return false;
        }
        /// <summary>
        /// Runs GETStockWOSubDetailsTDByID with the given Id and maps the row inline, returning
        /// null when no row comes back. Unlike List(reader), no column is checked for DBNull, so a
        /// NULL in a numeric, date or flag column makes Convert throw and the call fails with a
        /// rewrapped exception. If several rows come back, each replaces the previous object and
        /// the last one is returned.
        /// </summary>
        internal StockWOSubDetailsTDDTO GetByID(int Id)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            StockWOSubDetailsTDDTO objStockWOSubDetailsTD = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    if (conn.State != ConnectionState.Open)
                        conn.Open();
                    using (cmd = DataFactory.CreateCommand("GETStockWOSubDetailsTDByID", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;

                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        // The reader is read to the end inside the command's using block, while
                        // the connection is still open.
                        reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            objStockWOSubDetailsTD = new StockWOSubDetailsTDDTO();
                            objStockWOSubDetailsTD.Id = Convert.ToInt32(reader["Id"]);
                            objStockWOSubDetailsTD.MasterId = Convert.ToInt32(reader["MasterId"]);
                            objStockWOSubDetailsTD.DetailId = Convert.ToInt32(reader["DetailId"]);
                            objStockWOSubDetailsTD.SubMasterId = Convert.ToInt32(reader["SubMasterId"]);
                            objStockWOSubDetailsTD.Percentage = Convert.ToDecimal(reader["Percentage"]);
                            objStockWOSubDetailsTD.Amount = Convert.ToDecimal(reader["Amount"]);
                            objStockWOSubDetailsTD.Type = Convert.ToString(reader["Type"]);
                            objStockWOSubDetailsTD.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objStockWOSubDetailsTD.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objStockWOSubDetailsTD.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objStockWOSubDetailsTD.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            objStockWOSubDetailsTD.IsActive = Convert.ToBoolean(reader["IsActive"]);
                        }
                    }
                }
            }
            catch (SqlException)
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
                    conn.Close();
            }
            return objStockWOSubDetailsTD;
        }
        /// <summary>
        /// Lists every row returned by ListStockWOSubDetailsTD, which takes no parameters, through
        /// the private mapper. Returns an empty list, not null, when no rows come back.
        /// </summary>
        internal List<StockWOSubDetailsTDDTO> List()
        {
            List<StockWOSubDetailsTDDTO> objStockWOSubDetailsTDDTOList = null;
            IDbConnection conn = null;
            IDbCommand cmd = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockWOSubDetailsTD", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The reader has to be consumed by List(reader) here, while conn is still
                        // open; the using blocks release the command and connection only
                        // afterwards.
                        IDataReader reader = cmd.ExecuteReader();
                        objStockWOSubDetailsTDDTOList = List(reader);
                    }
                }
            }
            catch (SqlException)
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
                    conn.Close();
            }
            return objStockWOSubDetailsTDDTOList;
        }
        /// <summary>
        /// Lists rows for one Id within a date range through
        /// ListStockWOSubDetailsTDByStockWOTransTM. ID, StartDate, EndDate, PageNum and PageSize
        /// are passed unchanged as named parameters; pageSize and pageNum default to 0, and the
        /// procedure decides what 0 means. The signature takes pageSize before pageNum, so callers
        /// using positional arguments must keep that order.
        /// </summary>
        internal List<StockWOSubDetailsTDDTO> ListStockWOSubDetailsTDByStockWOTransTMID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            List<StockWOSubDetailsTDDTO> objStockWOSubDetailsTDDTOList = null;
            IDbConnection conn = null;
            IDbCommand cmd = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockWOSubDetailsTDByStockWOTransTM", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = cmd.ExecuteReader();
                        objStockWOSubDetailsTDDTOList = List(reader);
                    }
                }
            }
            catch (SqlException)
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
                    conn.Close();
            }
            return objStockWOSubDetailsTDDTOList;
        }
        /// <summary>
        /// Works the same way as ListStockWOSubDetailsTDByStockWOTransTMID, including the paging
        /// defaults and argument order, but runs ListStockWOSubDetailsTDByStockWODetailsTD, so that
        /// procedure decides which rows the ID selects.
        /// </summary>
        internal List<StockWOSubDetailsTDDTO> ListStockWOSubDetailsTDByStockWODetailsTDID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            List<StockWOSubDetailsTDDTO> objStockWOSubDetailsTDDTOList = null;
            IDbConnection conn = null;
            IDbCommand cmd = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockWOSubDetailsTDByStockWODetailsTD", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = cmd.ExecuteReader();
                        objStockWOSubDetailsTDDTOList = List(reader);
                    }
                }
            }
            catch (SqlException)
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
                    conn.Close();
            }
            return objStockWOSubDetailsTDDTOList;
        }
        /// <summary>
        /// Works the same way as the other filtered lists, with the same date and paging arguments,
        /// but runs ListStockWOSubDetailsTDBySubTaxMasterMAS, so that procedure decides which rows
        /// the ID selects.
        /// </summary>
        internal List<StockWOSubDetailsTDDTO> ListStockWOSubDetailsTDBySubTaxMasterMASID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            List<StockWOSubDetailsTDDTO> objStockWOSubDetailsTDDTOList = null;
            IDbConnection conn = null;
            IDbCommand cmd = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockWOSubDetailsTDBySubTaxMasterMAS", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = cmd.ExecuteReader();
                        objStockWOSubDetailsTDDTOList = List(reader);
                    }
                }
            }
            catch (SqlException)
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
                    conn.Close();
            }
            return objStockWOSubDetailsTDDTOList;
        }
        /// <summary>
        /// Runs DELETEStockWOSubDetailsTDByID and reports success only when the procedure's scalar
        /// converts to a number above 0. An empty result converts to 0 and gives false. Errors are
        /// thrown, not returned as false.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
            // Starts false, so a scalar of 0 or below leaves the method returning false.
            bool result = false;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    if (conn.State != ConnectionState.Open)
                        conn.Open();
                    using (cmd = DataFactory.CreateCommand("DELETEStockWOSubDetailsTDByID", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                            result = true;
                    }
                }
            }
            catch (SqlException)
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
                    conn.Close();
            }
            return result;
        }
        /// <summary>
        /// Turns every remaining row of an already open reader into a DTO, in reader order, and
        /// returns them in a new list that is empty when there are no rows. Each column is compared
        /// to DBNull first, so a NULL leaves that property at the value the DTO starts with instead
        /// of throwing. The reader is not closed here; the calling method's using blocks and
        /// finally release the command and connection afterwards.
        /// </summary>
        List<StockWOSubDetailsTDDTO> List(IDataReader reader)
        {
            List<StockWOSubDetailsTDDTO> objStockWOSubDetailsTDDTOList = new List<StockWOSubDetailsTDDTO>();
            StockWOSubDetailsTDDTO objStockWOSubDetailsTD = null;
            try
            {
                while (reader.Read())
                {
                    objStockWOSubDetailsTD = new StockWOSubDetailsTDDTO();

                    // Columns are looked up by name, so the procedure's result set must contain
                    // all twelve column names or the lookup fails.
                    if (reader["Id"] != DBNull.Value)
                        objStockWOSubDetailsTD.Id = Convert.ToInt32(reader["Id"]);
                    if (reader["MasterId"] != DBNull.Value)
                        objStockWOSubDetailsTD.MasterId = Convert.ToInt32(reader["MasterId"]);
                    if (reader["DetailId"] != DBNull.Value)
                        objStockWOSubDetailsTD.DetailId = Convert.ToInt32(reader["DetailId"]);
                    if (reader["SubMasterId"] != DBNull.Value)
                        objStockWOSubDetailsTD.SubMasterId = Convert.ToInt32(reader["SubMasterId"]);
                    if (reader["Percentage"] != DBNull.Value)
                        objStockWOSubDetailsTD.Percentage = Convert.ToDecimal(reader["Percentage"]);
                    if (reader["Amount"] != DBNull.Value)
                        objStockWOSubDetailsTD.Amount = Convert.ToDecimal(reader["Amount"]);
                    if (reader["Type"] != DBNull.Value)
                        objStockWOSubDetailsTD.Type = Convert.ToString(reader["Type"]);
                    if (reader["CreatedBy"] != DBNull.Value)
                        objStockWOSubDetailsTD.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    if (reader["CreatedAt"] != DBNull.Value)
                        objStockWOSubDetailsTD.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    if (reader["ModifiedBy"] != DBNull.Value)
                        objStockWOSubDetailsTD.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    if (reader["ModifiedAt"] != DBNull.Value)
                        objStockWOSubDetailsTD.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    if (reader["IsActive"] != DBNull.Value)
                        objStockWOSubDetailsTD.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    // Each row gets a fresh DTO before it is added, so list entries never share
                    // one object.
                    objStockWOSubDetailsTDDTOList.Add(objStockWOSubDetailsTD);
                }
            }
            catch (SqlException)
            {
                // A SqlException raised while reading is turned into the shared database message
                // here. The calling method's generic catch then wraps that exception once more, so
                // the caller still sees the same message.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objStockWOSubDetailsTDDTOList;
        }
    }
}
