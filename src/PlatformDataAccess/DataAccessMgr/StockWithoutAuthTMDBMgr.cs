/*
 * Stores, updates, fetches, lists and deletes one kind of stock record by calling stored
 * procedures, moving data between StockWithoutAuthTMDTO objects and command parameters or reader
 * columns. Every public-facing method runs its own sequence: get a connection from DataFactory,
 * open it, build a stored-procedure command with named parameters, execute it, then close the
 * connection in a finally block. The three list methods hand their open reader to a private mapper
 * that turns each row into a DTO, while GetByID maps its row inline. Database errors are swapped
 * for a generic exception carrying ERPExceptionlog.DbException, and any other error is rewrapped
 * with its message kept.
 */
#region references

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PlatformBaseLibrary;
using CoreDomain;

#endregion

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// The class has no fields, so an instance carries no state between calls and each method is
    /// independent of call order; all members are internal and reachable only inside this assembly.
    /// </summary>
    public class StockWithoutAuthTMDBMgr
    {
        /// <summary>
        /// Inserts a record through CREATEStockWithoutAuthTM and returns the id produced by the
        /// procedure's scalar result. The same value is also written back into the passed DTO, so
        /// the caller's object changes as a side effect.
        /// </summary>
        internal int Create(StockWithoutAuthTMDTO objStockWithoutAuthTM)
        {
            // Declared outside the try so the finally block can reach the connection after the
            // using block has ended.
            IDbConnection connection = null;
            IDbCommand command = null;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (command = DataFactory.CreateCommand("CREATEStockWithoutAuthTM", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        // Id is sent even on create; whether the procedure uses or ignores it is
                        // decided on the database side.
                        command.Parameters.Add(DataFactory.CreateParameter("Id", objStockWithoutAuthTM.Id));
                        command.Parameters.Add(DataFactory.CreateParameter("RefId", objStockWithoutAuthTM.RefId));
                        command.Parameters.Add(DataFactory.CreateParameter("ApprovedBy", objStockWithoutAuthTM.ApprovedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("ApprovedAt", objStockWithoutAuthTM.ApprovedAt));
                        command.Parameters.Add(DataFactory.CreateParameter("ApprovedLevel", objStockWithoutAuthTM.ApprovedLevel));
                        command.Parameters.Add(DataFactory.CreateParameter("Type", objStockWithoutAuthTM.Type));                
                        command.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStockWithoutAuthTM.CreatedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStockWithoutAuthTM.CreatedAt));
                        command.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStockWithoutAuthTM.ModifiedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStockWithoutAuthTM.ModifiedAt));
                        command.Parameters.Add(DataFactory.CreateParameter("AuthId", objStockWithoutAuthTM.AuthId));
                        command.Parameters.Add(DataFactory.CreateParameter("Status", objStockWithoutAuthTM.Status));
                        command.Parameters.Add(DataFactory.CreateParameter("IsActive", objStockWithoutAuthTM.IsActive));
                        // ExecuteScalar returns the first column of the first row; if it returns
                        // null, Convert.ToInt32 yields 0, so a procedure that selects nothing
                        // leaves Id as 0.
                        objStockWithoutAuthTM.Id = Convert.ToInt32(command.ExecuteScalar());
                    }
                }
            }
            catch (SqlException)
            {
                // SQL errors are replaced by a fixed message with no inner exception, so server
                // details such as error numbers are not passed up to the caller.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Any non-SQL error is rethrown as a plain Exception with the same message and the
                // original kept as InnerException. It does not catch the exception thrown by the
                // SqlException handler above, because sibling catch clauses never see each other's
                // throws.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Runs on both success and failure, closing the connection if anything left it
                // open.
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            // Only reached when no exception escaped, so the caller never gets an id from a failed
            // insert.
            return objStockWithoutAuthTM.Id;
        }

        /// <summary>
        /// Sends every DTO field to UPDATEStockWithoutAuthTM, keyed by Id, and reports success from
        /// the procedure's scalar result rather than from the affected-row count of
        /// ExecuteNonQuery.
        /// </summary>
        internal bool Update(StockWithoutAuthTMDTO objStockWithoutAuthTM)
        {
            IDbConnection connection = null;
            IDbCommand command = null;
            // Starts at 0 so that a failed or empty result counts as not updated.
            int queryResult = 0;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (command = DataFactory.CreateCommand("UPDATEStockWithoutAuthTM", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("Id", objStockWithoutAuthTM.Id));
                        command.Parameters.Add(DataFactory.CreateParameter("RefId", objStockWithoutAuthTM.RefId));
                        command.Parameters.Add(DataFactory.CreateParameter("ApprovedBy", objStockWithoutAuthTM.ApprovedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("ApprovedAt", objStockWithoutAuthTM.ApprovedAt));
                        command.Parameters.Add(DataFactory.CreateParameter("ApprovedLevel", objStockWithoutAuthTM.ApprovedLevel));
                        command.Parameters.Add(DataFactory.CreateParameter("Type", objStockWithoutAuthTM.Type));                 
                        command.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStockWithoutAuthTM.CreatedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStockWithoutAuthTM.CreatedAt));
                        command.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStockWithoutAuthTM.ModifiedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStockWithoutAuthTM.ModifiedAt));
                        command.Parameters.Add(DataFactory.CreateParameter("AuthId", objStockWithoutAuthTM.AuthId));
                        command.Parameters.Add(DataFactory.CreateParameter("Status", objStockWithoutAuthTM.Status));
                        command.Parameters.Add(DataFactory.CreateParameter("IsActive", objStockWithoutAuthTM.IsActive));
                        // A null scalar becomes 0 here; for example a procedure that selects 1
                        // gives true below, while one that selects 0 or nothing gives false.
                        queryResult = Convert.ToInt32(command.ExecuteScalar());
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
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            // Any positive value counts as success, so a result of 3 also returns true.
            if (queryResult > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Fetches one record by id through GETStockWithoutAuthTMByID and returns null when the
        /// procedure yields no rows.
        /// </summary>
        internal StockWithoutAuthTMDTO GetByID(int Id)
        {
            IDbConnection connection = null;
            IDbCommand command = null;
            IDataReader reader = null;
            StockWithoutAuthTMDTO data = null;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    // The connection is new at this point, so this check always finds it closed
                    // and opens it.
                    if (connection.State == ConnectionState.Closed)
                    {
                        connection.Open();
                    }
                    using (command = DataFactory.CreateCommand("GETStockWithoutAuthTMByID", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        reader = command.ExecuteReader();
                        // Each row read replaces data with a fresh object, so if the procedure
                        // returns several rows the last one read is what gets returned.
                        while (reader.Read())
                        {
                            data = new StockWithoutAuthTMDTO();
                            // Unlike the private list mapper, there is no DBNull check here; a
                            // NULL in an integer, date or boolean column makes the Convert call
                            // throw, and that error reaches the caller through the generic
                            // Exception handler below.
                            data.Id = Convert.ToInt32(reader["Id"]);
                            data.RefId = Convert.ToInt32(reader["RefId"]);
                            data.ApprovedBy = Convert.ToInt32(reader["ApprovedBy"]);
                            data.ApprovedAt = Convert.ToDateTime(reader["ApprovedAt"]);
                            data.ApprovedLevel = Convert.ToInt32(reader["ApprovedLevel"]);
                            data.Type = Convert.ToString(reader["Type"]);
                            data.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            data.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            data.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            data.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            data.AuthId = Convert.ToInt32(reader["AuthId"]);
                            data.Status = Convert.ToString(reader["Status"]);
                            data.IsActive = Convert.ToBoolean(reader["IsActive"]);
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
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            // Stays null when the reader returned no rows, so callers must null-check the result.
            return data;
        }
        /// <summary>
        /// Lists records in a date range through ListStockWithoutAuthTM. Page number and page size
        /// default to 0 and are passed through unchanged; how 0 is treated is decided by the
        /// procedure.
        /// </summary>
        internal List<StockWithoutAuthTMDTO> List(DateTime startDate, DateTime endDate, int pageNum = 0, int pageSize = 0)
        {
            // Stays null only if an exception is thrown, and in that case the method never
            // returns, so a normal return always gives a list.
            List<StockWithoutAuthTMDTO> objList = null;
            IDbConnection connection = null;
            IDbCommand command = null;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (command = DataFactory.CreateCommand("ListStockWithoutAuthTM", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        command.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        command.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        command.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = command.ExecuteReader();
                        // The reader is consumed fully by the private mapper while the connection
                        // is still open, which is needed because the reader cannot be read after
                        // the using block disposes the connection.
                        objList = this.List(reader);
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
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            return objList;
        }

        /// <summary>
        /// Same as List but filtered by an ID sent to ListStockWithoutAuthTMByStockWOTransTM. Note
        /// that pageSize comes before pageNum in this signature, the reverse of List, so positional
        /// callers must pass them in this order.
        /// </summary>
        internal List<StockWithoutAuthTMDTO> ListStockWithoutAuthTMByStockWOTransTMID(int ID,DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            List<StockWithoutAuthTMDTO> objList = null;
            IDbConnection connection = null;
            IDbCommand command = null;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (command = DataFactory.CreateCommand("ListStockWithoutAuthTMByStockWOTransTM", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        // The parameter is named ID here, while GetByID and Delete name theirs Id;
                        // each name must match what its own procedure expects.
                        command.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        command.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        command.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        command.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        command.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = command.ExecuteReader();
                        // Mapped by the same private helper as List, so NULL columns are skipped
                        // and an empty result gives an empty list.
                        objList = this.List(reader);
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
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            return objList;
        }

        /// <summary>
        /// Same pattern again, filtered by an ID sent to ListStockWithoutAuthTMByAuthorizeMAS;
        /// pageSize again precedes pageNum in the signature.
        /// </summary>
        internal List<StockWithoutAuthTMDTO> ListStockWithoutAuthTMByAuthorizeMASID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            List<StockWithoutAuthTMDTO> objList = null;
            IDbConnection connection = null;
            IDbCommand command = null;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (command = DataFactory.CreateCommand("ListStockWithoutAuthTMByAuthorizeMAS", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        command.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        command.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        command.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        command.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = command.ExecuteReader();
                        // Any mapping error raised in the helper is already wrapped once there,
                        // and the generic handler below wraps it a second time, keeping the same
                        // message.
                        objList = this.List(reader);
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
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            return objList;
        }

        /// <summary>
        /// Deletes by id through DELETEStockWithoutAuthTMByID and returns true only when the
        /// procedure's scalar result is a positive number.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection connection = null;
            IDbCommand command = null;
            // Stays false when the scalar is 0 or null, for example when no row has that id, if
            // the procedure reports it that way.
            bool result = false;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    if (connection.State == ConnectionState.Closed)
                    {
                        connection.Open();
                    }
                    using (command = DataFactory.CreateCommand("DELETEStockWithoutAuthTMByID", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // Convert.ToInt32 turns a null scalar into 0, which fails this test and
                        // leaves result false.
                        if (Convert.ToInt32(command.ExecuteScalar()) > 0)
                        {
                            result = true;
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
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            // Returned after the finally block, so a database error surfaces as an exception
            // rather than as false.
            return result;
        }

        /// <summary>
        /// Turns every row of an open reader into a DTO, in reader order. Does not open, close or
        /// dispose the reader or its connection; the caller owns both.
        /// </summary>
        private List<StockWithoutAuthTMDTO> List(IDataReader reader)
        {
            // Created before reading, so a reader with no rows gives an empty list, not null.
            List<StockWithoutAuthTMDTO> objList = new List<StockWithoutAuthTMDTO>();
            StockWithoutAuthTMDTO objData = null;
            try
            {
                while (reader.Read())
                {
                    // A new object per row keeps the list entries independent of each other.
                    objData = new StockWithoutAuthTMDTO();
                    // Columns holding DBNull are skipped, so those DTO properties keep whatever
                    // default the DTO gives them instead of causing a conversion error.
                    if (reader["Id"] != DBNull.Value)
                    {
                        objData.Id = Convert.ToInt32(reader["Id"]);
                    }
                    if (reader["RefId"] != DBNull.Value)
                    {
                        objData.RefId = Convert.ToInt32(reader["RefId"]);
                    }
                    if (reader["ApprovedBy"] != DBNull.Value)
                    {
                        objData.ApprovedBy = Convert.ToInt32(reader["ApprovedBy"]);
                    }
                    if (reader["ApprovedAt"] != DBNull.Value)
                    {
                        objData.ApprovedAt = Convert.ToDateTime(reader["ApprovedAt"]);
                    }
                    if (reader["ApprovedLevel"] != DBNull.Value)
                    {
                        objData.ApprovedLevel = Convert.ToInt32(reader["ApprovedLevel"]);
                    }
                    if (reader["Type"] != DBNull.Value)
                    {
                        objData.Type = Convert.ToString(reader["Type"]);
                    }                  
                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        objData.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        objData.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        objData.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }
                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        objData.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }
                    if (reader["AuthId"] != DBNull.Value)
                    {
                        objData.AuthId = Convert.ToInt32(reader["AuthId"]);
                    }
                    if (reader["Status"] != DBNull.Value)
                    {
                        objData.Status = Convert.ToString(reader["Status"]);
                    }
                    if (reader["IsActive"] != DBNull.Value)
                    {
                        objData.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    // Every row read is added, including one whose columns were all NULL.
                    objList.Add(objData);
                }
            }
            catch (SqlException)
            {
                // Reading from a SqlClient reader can throw SqlException mid-stream; it is swapped
                // for the same fixed message used by the public methods.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Any other error, such as a missing column name or a value that will not convert,
                // is rewrapped with its message kept and the original as InnerException.
                throw new Exception(ex.Message, ex);
            }
            return objList;
        }
    }
}
