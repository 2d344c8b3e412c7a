/*
 * Moves StockWOTermsTransTMDTO records between the application and the database, using only stored
 * procedures reached through DataFactory. Create and Update send all ten DTO fields as parameters
 * and read one scalar back. GetByID and Delete act on a single Id. The three list methods send a
 * date range and paging values and pass their open reader to the private List(IDataReader) mapper.
 * Each internal method opens its own connection, builds a StoredProcedure command, executes it and
 * rethrows failures as a plain Exception, with SqlException reduced to the
 * ERPExceptionlog.DbException message.
 */
using CoreDomain;
using PlatformBaseLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Has no fields, so calls share no state and can run in any order; each one creates, opens and
    /// disposes its own connection and command.
    /// </summary>
    public class StockWOTermsTransTMDBMgr
    {
        /// <summary>
        /// Inserts a row via CREATEStockWOTermsTransTM and returns the scalar the procedure
        /// selects, which is also written back into the caller's DTO as its new Id.
        /// </summary>
        internal Int32 Create(StockWOTermsTransTMDTO objStockWOTermsTransTM)
        {
            IDbConnection Connection = null;
            IDbCommand command = null;
            try
            {
                using (Connection = DataFactory.CreateConnection())
                {
                    Connection.Open();
                    using (command = DataFactory.CreateCommand("CREATEStockWOTermsTransTM", Connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        // The current Id is sent even on insert; whether the procedure uses it is
                        // decided on the database side, not here.
                        command.Parameters.Add(DataFactory.CreateParameter("Id", objStockWOTermsTransTM.Id));
                        command.Parameters.Add(DataFactory.CreateParameter("RefId", objStockWOTermsTransTM.RefId));
                        command.Parameters.Add(DataFactory.CreateParameter("TermsId", objStockWOTermsTransTM.TermsId));
                        command.Parameters.Add(DataFactory.CreateParameter("TermsType", objStockWOTermsTransTM.TermsType));
                        command.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStockWOTermsTransTM.CreatedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStockWOTermsTransTM.CreatedAt));
                        command.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStockWOTermsTransTM.ModifiedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStockWOTermsTransTM.ModifiedAt));
                        command.Parameters.Add(DataFactory.CreateParameter("Status", objStockWOTermsTransTM.Status));
                        command.Parameters.Add(DataFactory.CreateParameter("IsActive", objStockWOTermsTransTM.IsActive));
                        // Overwrites the DTO's Id in place, so the caller's object reflects the
                        // stored row after this call; a null scalar converts to 0 through
                        // Convert.ToInt32.
                        objStockWOTermsTransTM.Id = Convert.ToInt32(command.ExecuteScalar());
                    }
                }
            }
            catch (SqlException ex)
            {
                // The replacement Exception carries only the ERPExceptionlog.DbException text and
                // no inner exception, so the SQL error number and message do not reach the caller.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Other failures, including conversion errors on the scalar, are rewrapped with
                // their message kept and the original attached as the inner exception.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Runs on both success and failure paths after the using block has ended, closing
                // the connection only when its state is not already Closed.
                if (Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return objStockWOTermsTransTM.Id;
        }

        /// <summary>
        /// Sends every DTO field to UPDATEStockWOTermsTransTM and reports success from the scalar
        /// the procedure returns rather than from an affected-row count on the command.
        /// </summary>
        internal Boolean Update(StockWOTermsTransTMDTO objStockWOTermsTransTM)
        {
            IDbConnection Connection = null;
            IDbCommand command = null;
            // Stays 0 if execution fails before the scalar is read, but failures rethrow, so the
            // false result comes only from a returned value of 0 or less.
            int LiIndex = 0;
            try
            {
                using (Connection = DataFactory.CreateConnection())
                {
                    Connection.Open();
                    using (command = DataFactory.CreateCommand("UPDATEStockWOTermsTransTM", Connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("Id", objStockWOTermsTransTM.Id));
                        command.Parameters.Add(DataFactory.CreateParameter("RefId", objStockWOTermsTransTM.RefId));
                        command.Parameters.Add(DataFactory.CreateParameter("TermsId", objStockWOTermsTransTM.TermsId));
                        command.Parameters.Add(DataFactory.CreateParameter("TermsType", objStockWOTermsTransTM.TermsType));
                        command.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStockWOTermsTransTM.CreatedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStockWOTermsTransTM.CreatedAt));
                        command.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStockWOTermsTransTM.ModifiedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStockWOTermsTransTM.ModifiedAt));
                        command.Parameters.Add(DataFactory.CreateParameter("Status", objStockWOTermsTransTM.Status));
                        command.Parameters.Add(DataFactory.CreateParameter("IsActive", objStockWOTermsTransTM.IsActive));
                        // A null scalar converts to 0 here and therefore yields false.
                        LiIndex = Convert.ToInt32(command.ExecuteScalar());
                    }
                }
            }
            catch (SqlException ex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            // For example, a scalar of 1 returns true, while 0 or -1 returns false.
            if (LiIndex > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Reads one record by Id through GETStockWOTermsTransTMByID; returns null when the
        /// procedure yields no rows.
        /// </summary>
        internal StockWOTermsTransTMDTO GetByID(Int32 Id)
        {

            IDbConnection Connection = null;
            IDbCommand command = null;
            IDataReader reader = null;
            StockWOTermsTransTMDTO objStockWOTermsTransTM = null;
            try
            {
                using (Connection = DataFactory.CreateConnection())
                {
                    // Opens only if the freshly created connection is closed, unlike the other
                    // methods that call Open unconditionally.
                    if (Connection.State == ConnectionState.Closed) Connection.Open();
                    using (command = DataFactory.CreateCommand("GETStockWOTermsTransTMByID", Connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        reader = command.ExecuteReader();
                        // A new DTO is built for every row, so if the procedure returns several
                        // rows the last one is what the method returns.
                        while (reader.Read())
                        {
                            objStockWOTermsTransTM = new StockWOTermsTransTMDTO();
                            // Unlike List(IDataReader), these conversions do not check for DBNull;
                            // a null column makes Convert throw, and the catch below rewraps that
                            // exception.
                            objStockWOTermsTransTM.Id = Convert.ToInt32(reader["Id"]);
                            objStockWOTermsTransTM.RefId = Convert.ToInt32(reader["RefId"]);
                            objStockWOTermsTransTM.TermsId = Convert.ToInt32(reader["TermsId"]);
                            objStockWOTermsTransTM.TermsType = Convert.ToString(reader["TermsType"]);
                            objStockWOTermsTransTM.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objStockWOTermsTransTM.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objStockWOTermsTransTM.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objStockWOTermsTransTM.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            objStockWOTermsTransTM.Status = Convert.ToString(reader["Status"]);
                            objStockWOTermsTransTM.IsActive = Convert.ToBoolean(reader["IsActive"]);
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return objStockWOTermsTransTM;
        }

        /// <summary>
        /// Returns rows from ListStockWOTermsTransTM for a date range; pageNum and pageSize default
        /// to 0 and are passed to the procedure unchanged.
        /// </summary>
        internal List<StockWOTermsTransTMDTO> List(DateTime startDate, DateTime endDate, int pageNum = 0, int pageSize = 0)
        {
            // Stays null only if an exception is thrown, and that path rethrows, so a normal
            // return always carries a list, possibly empty.
            List<StockWOTermsTransTMDTO> lstStockWOTermsTransTM = null;
            IDbConnection Connection = null;
            IDbCommand command = null;
            try
            {
                using (Connection = DataFactory.CreateConnection())
                {
                    Connection.Open();
                    using (command = DataFactory.CreateCommand("ListStockWOTermsTransTM", Connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        command.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        command.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        command.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        // The reader is fully consumed by the mapper while the command and
                        // connection are still open inside the using blocks; moving this read
                        // outside them would leave nothing to read from.
                        IDataReader reader = command.ExecuteReader();
                        lstStockWOTermsTransTM = List(reader);
                    }
                }
            }
            catch (SqlException ex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return lstStockWOTermsTransTM;
        }
        /// <summary>
        /// Filters by one ID plus the date range. Note that pageSize comes before pageNum in this
        /// signature, the reverse of List, so positional callers must order them accordingly.
        /// </summary>
        internal List<StockWOTermsTransTMDTO> ListStockWOTermsTransTMByStockWOTransTMID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            List<StockWOTermsTransTMDTO> lstStockWOTermsTransTM = null;
            IDbConnection Connection = null;
            IDbCommand command = null;
            try
            {
                using (Connection = DataFactory.CreateConnection())
                {
                    Connection.Open();
                    using (command = DataFactory.CreateCommand("ListStockWOTermsTransTMByStockWOTransTM", Connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        // The filter is sent under the parameter name ID, not Id as in the
                        // single-row methods.
                        command.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        command.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        command.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        // Parameters are added by name, so their order here does not need to match
                        // the method signature.
                        command.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        command.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = command.ExecuteReader();
                        lstStockWOTermsTransTM = List(reader);
                    }
                }
            }
            catch (SqlException ex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return lstStockWOTermsTransTM;
        }
        /// <summary>
        /// Same flow as the previous method, differing only in the stored procedure used to filter
        /// by ID; the paging arguments are again ordered pageSize then pageNum.
        /// </summary>
        internal List<StockWOTermsTransTMDTO> ListStockWOTermsTransTMByDeliveryTermsMASID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            List<StockWOTermsTransTMDTO> lstStockWOTermsTransTM = null;
            IDbConnection Connection = null;
            IDbCommand command = null;
            try
            {
                using (Connection = DataFactory.CreateConnection())
                {
                    Connection.Open();
                    using (command = DataFactory.CreateCommand("ListStockWOTermsTransTMByDeliveryTermsMAS", Connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        command.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        command.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        command.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        command.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = command.ExecuteReader();
                        lstStockWOTermsTransTM = List(reader);
                    }
                }
            }
            catch (SqlException ex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return lstStockWOTermsTransTM;
        }

        /// <summary>
        /// Removes a row by Id via DELETEStockWOTermsTransTMByID and returns true only when the
        /// procedure's scalar is greater than 0.
        /// </summary>
        internal Boolean Delete(int id)
        {

            IDbConnection Connection = null;
            IDbCommand command = null;
            // Starts false, so a scalar of 0, a negative value or null (converted to 0) all report
            // that nothing was deleted.
            Boolean isDeleted = false;
            try
            {
                using (Connection = DataFactory.CreateConnection())
                {
                    // Same guarded open as GetByID; a new connection from the factory is expected
                    // to be closed here.
                    if (Connection.State == ConnectionState.Closed) Connection.Open();
                    using (command = DataFactory.CreateCommand("DELETEStockWOTermsTransTMByID", Connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // The result comes from the value the procedure selects, not from
                        // ExecuteNonQuery's affected-row count; for example, a scalar of 1 gives
                        // true.
                        var isdeletedCount = Convert.ToInt32(command.ExecuteScalar());
                        if (isdeletedCount > 0)
                        {
                            isDeleted = true;
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            return isDeleted;
        }

        /// <summary>
        /// Turns every remaining row of an open reader into a DTO and collects them in order; it
        /// neither opens nor closes the reader or connection, so callers must invoke it while both
        /// are still live.
        /// </summary>
        private List<StockWOTermsTransTMDTO> List(IDataReader reader)
        {
            // Created before reading, so a reader with no rows yields an empty list rather than
            // null.
            List<StockWOTermsTransTMDTO> lstStockWOTermsTransTM = new List<StockWOTermsTransTMDTO>();
            StockWOTermsTransTMDTO objStockWOTermsTransTM = null;
            try
            {
                while (reader.Read())
                {
                    objStockWOTermsTransTM = new StockWOTermsTransTMDTO();
                    // Each column is checked for DBNull first, so a null column leaves the DTO
                    // property at its default value instead of throwing during conversion.
                    if (reader["Id"] != System.DBNull.Value) objStockWOTermsTransTM.Id = Convert.ToInt32(reader["Id"]);
                    if (reader["RefId"] != System.DBNull.Value) objStockWOTermsTransTM.RefId = Convert.ToInt32(reader["RefId"]);
                    if (reader["TermsId"] != System.DBNull.Value) objStockWOTermsTransTM.TermsId = Convert.ToInt32(reader["TermsId"]);
                    if (reader["TermsType"] != System.DBNull.Value) objStockWOTermsTransTM.TermsType = Convert.ToString(reader["TermsType"]);
                    if (reader["CreatedBy"] != System.DBNull.Value) objStockWOTermsTransTM.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    if (reader["CreatedAt"] != System.DBNull.Value) objStockWOTermsTransTM.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    if (reader["ModifiedBy"] != System.DBNull.Value) objStockWOTermsTransTM.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    if (reader["ModifiedAt"] != System.DBNull.Value) objStockWOTermsTransTM.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    if (reader["Status"] != System.DBNull.Value) objStockWOTermsTransTM.Status = Convert.ToString(reader["Status"]);
                    if (reader["IsActive"] != System.DBNull.Value) objStockWOTermsTransTM.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    // Each row gets its own DTO instance, so the list entries do not share state.
                    lstStockWOTermsTransTM.Add(objStockWOTermsTransTM);
                }
            }
            catch (SqlException ex)
            {
                // Same translation as the callers use: a SqlException raised while reading becomes
                // an Exception carrying only the DbException message; the calling method then
                // wraps it again through its general catch.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return lstStockWOTermsTransTM;
        }
    }
}
