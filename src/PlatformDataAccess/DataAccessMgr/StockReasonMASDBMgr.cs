/*
 * Reads and writes stock reason master records by calling one stored procedure per operation, each
 * on a connection created by DataFactory and opened inside the call. Create, Update, Delete and
 * Active read a single scalar back from their procedure, while GetByID and List read result rows.
 * List passes its open reader to the private List(IDataReader) overload, which does the row-to-DTO
 * mapping. Every method catches SqlException and throws a plain Exception carrying only
 * ERPExceptionlog.DbException; other exceptions are rethrown with their message and the original
 * as inner exception. No state is held between calls, so methods can be called in any order.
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
    /// Holds no fields, so each call is independent; all operations are internal and reachable only
    /// from within this assembly.
    /// </summary>
    public class StockReasonMASDBMgr
    {
        #region Public Methods

        /// <summary>
        /// Sends every DTO field, including Id and EntityId, to CREATEStockReasonMAS, then writes
        /// the scalar the procedure returns into objStockReasonMAS.Id. The caller's object is
        /// therefore changed as well as its Id returned: if the procedure returns 42, both the
        /// DTO's Id and the return value are 42.
        /// </summary>
        internal int Create(StockReasonMASDTO objStockReasonMAS)
        {
            IDbConnection DbConnection = null;
            IDbCommand DbCommand = null;
            try
            {
                using (DbConnection = DataFactory.CreateConnection())
                {
                    DbConnection.Open();

                    using (DbCommand = DataFactory.CreateCommand("CREATEStockReasonMAS", DbConnection))
                    {

                        // Marks the command text as a procedure name rather than SQL text, so the
                        // parameters are bound by name to the procedure's arguments.
                        DbCommand.CommandType = CommandType.StoredProcedure;

                        DbCommand.Parameters.Add(DataFactory.CreateParameter("Id", objStockReasonMAS.Id));
                        DbCommand.Parameters.Add(DataFactory.CreateParameter("Code", objStockReasonMAS.Code));
                        DbCommand.Parameters.Add(DataFactory.CreateParameter("ReasonName", objStockReasonMAS.ReasonName));
                        DbCommand.Parameters.Add(DataFactory.CreateParameter("Remarks", objStockReasonMAS.Remarks));
                        DbCommand.Parameters.Add(DataFactory.CreateParameter("IsActive", objStockReasonMAS.IsActive));
                        DbCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStockReasonMAS.ModifiedBy));
                        DbCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStockReasonMAS.ModifiedAt));
                        DbCommand.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStockReasonMAS.CreatedBy));
                        DbCommand.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStockReasonMAS.CreatedAt));
                        DbCommand.Parameters.Add(DataFactory.CreateParameter("HospitalId", objStockReasonMAS.HospitalId));
                        DbCommand.Parameters.Add(DataFactory.CreateParameter("BranchId", objStockReasonMAS.BranchId));
                        DbCommand.Parameters.Add(DataFactory.CreateParameter("EntityId", objStockReasonMAS.EntityId));

                        // ExecuteScalar yields the first column of the first row; if the procedure
                        // returns no rows it gives null, which Convert.ToInt32 turns into 0.
                        objStockReasonMAS.Id = Convert.ToInt32(DbCommand.ExecuteScalar());
                    }
                }
            }
            catch (SqlException ex)
            {
                // The SqlException is not attached, so callers get only the fixed database error
                // text and no server detail.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception excp)
            {
                // Keeps the original message and passes the exception on as InnerException, so the
                // stack trace stays reachable.
                throw new Exception(excp.Message, excp);
            }
            finally { if (DbConnection.State != ConnectionState.Closed) { DbConnection.Close(); } }
            return objStockReasonMAS.Id;
        }

        /// <summary>
        /// Runs UPDATEStockReasonMAS with the same fields as Create except EntityId, and reports
        /// success from the scalar the procedure returns rather than from a reader.
        /// </summary>
        internal bool Update(StockReasonMASDTO objStockReasonMAS)
        {
            IDbConnection DbConnection = null;
            IDbCommand DbCommand = null;
            int NoOfRowUpdated = 0;

            try
            {
                using (DbConnection = DataFactory.CreateConnection())
                {
                    DbConnection.Open();

                    using (DbCommand = DataFactory.CreateCommand("UPDATEStockReasonMAS", DbConnection))
                    {
                        DbCommand.CommandType = CommandType.StoredProcedure;

                        DbCommand.Parameters.Add(DataFactory.CreateParameter("Id", objStockReasonMAS.Id));
                        DbCommand.Parameters.Add(DataFactory.CreateParameter("Code", objStockReasonMAS.Code));
                        DbCommand.Parameters.Add(DataFactory.CreateParameter("ReasonName", objStockReasonMAS.ReasonName));
                        DbCommand.Parameters.Add(DataFactory.CreateParameter("Remarks", objStockReasonMAS.Remarks));
                        DbCommand.Parameters.Add(DataFactory.CreateParameter("IsActive", objStockReasonMAS.IsActive));
                        DbCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStockReasonMAS.ModifiedBy));
                        DbCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStockReasonMAS.ModifiedAt));
                        DbCommand.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStockReasonMAS.CreatedBy));
                        DbCommand.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStockReasonMAS.CreatedAt));
                        DbCommand.Parameters.Add(DataFactory.CreateParameter("HospitalId", objStockReasonMAS.HospitalId));
                        DbCommand.Parameters.Add(DataFactory.CreateParameter("BranchId", objStockReasonMAS.BranchId));

                        // The scalar is read as a count: 1 gives true below, while 0, a negative
                        // value or no row (null converted to 0) gives false.
                        NoOfRowUpdated = Convert.ToInt32(DbCommand.ExecuteScalar());
                    }
                }
            }
            catch (SqlException ex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception excp)
            {
                throw new Exception(excp.Message, excp);
            }
            finally { if (DbConnection.State != ConnectionState.Closed) { DbConnection.Close(); } }
            if (NoOfRowUpdated > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns null when GETStockReasonMASByID yields no rows; if it yields several, each pass
        /// replaces the object, so the last row wins.
        /// </summary>
        internal StockReasonMASDTO GetByID(int Id)
        {
            IDbConnection DbConnection = null;
            IDbCommand DbCommand = null;
            IDataReader DataReader = null;
            StockReasonMASDTO objStockReasonMAS = null;
            try
            {
                using (DbConnection = DataFactory.CreateConnection())
                {
                    // The connection has just been created, so this check normally passes and Open
                    // is called exactly once.
                    if (DbConnection.State == ConnectionState.Closed)
                        DbConnection.Open();

                    using (DbCommand = DataFactory.CreateCommand("GETStockReasonMASByID", DbConnection))
                    {
                        DbCommand.CommandType = CommandType.StoredProcedure;

                        DbCommand.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        DataReader = DbCommand.ExecuteReader();

                        while (DataReader.Read())
                        {
                            // Unlike the private List mapper, these reads have no DBNull checks: a
                            // null in an integer, boolean or date column makes Convert throw,
                            // which is rethrown by the general catch, while a null string column
                            // becomes an empty string. IsDeleted and EntityId are not read here.
                            objStockReasonMAS = new StockReasonMASDTO();
                            objStockReasonMAS.Id = Convert.ToInt32(DataReader["Id"]);
                            objStockReasonMAS.Code = Convert.ToString(DataReader["Code"]);
                            objStockReasonMAS.ReasonName = Convert.ToString(DataReader["ReasonName"]);
                            objStockReasonMAS.Remarks = Convert.ToString(DataReader["Remarks"]);
                            objStockReasonMAS.IsActive = Convert.ToBoolean(DataReader["IsActive"]);
                            objStockReasonMAS.ModifiedBy = Convert.ToInt32(DataReader["ModifiedBy"]);
                            objStockReasonMAS.ModifiedAt = Convert.ToDateTime(DataReader["ModifiedAt"]);
                            objStockReasonMAS.CreatedBy = Convert.ToInt32(DataReader["CreatedBy"]);
                            objStockReasonMAS.CreatedAt = Convert.ToDateTime(DataReader["CreatedAt"]);
                            objStockReasonMAS.HospitalId = Convert.ToInt32(DataReader["HospitalId"]);
                            objStockReasonMAS.BranchId = Convert.ToInt32(DataReader["BranchId"]);
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception excp)
            {
                throw new Exception(excp.Message, excp);
            }
            finally { if (DbConnection.State != ConnectionState.Closed) { DbConnection.Close(); } }
            return objStockReasonMAS;
        }

        /// <summary>
        /// Returns every row from ListStockReasonMAS as a list; the list is empty rather than null
        /// when the procedure returns no rows.
        /// </summary>
        internal List<StockReasonMASDTO> List()
        {
            List<StockReasonMASDTO> List = null;
            IDbConnection DbConnection = null;
            IDbCommand DbCommand = null;

            try
            {
                using (DbConnection = DataFactory.CreateConnection())
                {
                    DbConnection.Open();

                    using (DbCommand = DataFactory.CreateCommand("ListStockReasonMAS", DbConnection))
                    {
                        DbCommand.CommandType = CommandType.StoredProcedure;

                        // The reader is consumed inside the using blocks because it needs the
                        // connection to stay open; moving the mapping after the blocks would read
                        // from a disposed connection.
                        IDataReader DataReader = DbCommand.ExecuteReader();
                        // The this.List(DataReader) call resolves to the private overload by its
                        // IDataReader parameter, not to this method.
                        List = this.List(DataReader);
                    }
                }

                // Returning inside try still runs the finally block before control leaves the
                // method.
                return List;
            }
            catch (SqlException ex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception excp)
            {
                throw new Exception(excp.Message, excp);
            }
            finally { if (DbConnection.State != ConnectionState.Closed) { DbConnection.Close(); } }
        }

        /// <summary>
        /// Runs DELETEStockReasonMASByID and treats any positive scalar as a successful delete;
        /// zero, a negative value or no result leaves false.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection DbConnection = null;
            IDbCommand DbCommand = null;
            bool blnDeleted = false;
            try
            {
                using (DbConnection = DataFactory.CreateConnection())
                {
                    // Opens only when closed, as in GetByID; the fresh connection makes this the
                    // usual path.
                    if (DbConnection.State == ConnectionState.Closed)
                        DbConnection.Open();

                    using (DbCommand = DataFactory.CreateCommand("DELETEStockReasonMASByID", DbConnection))
                    {
                        DbCommand.CommandType = CommandType.StoredProcedure;
                        DbCommand.Parameters.Add(DataFactory.CreateParameter("Id", id));

                        if (Convert.ToInt32(DbCommand.ExecuteScalar()) > 0)
                        {
                            blnDeleted = true;
                        }
                    }

                }
            }
            catch (SqlException ex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception excp)
            {
                throw new Exception(excp.Message, excp);
            }
            finally { if (DbConnection.State != ConnectionState.Closed) { DbConnection.Close(); } }
            return blnDeleted;
        }

        /// <summary>
        /// Runs ActiveStockReasonMASByID with the record id and the Status flag, returning true
        /// only when the procedure's scalar is greater than zero.
        /// </summary>
        internal bool Active(int id, bool Status)
        {
            IDbConnection DbConnection = null;
            IDbCommand DbCommand = null;
            bool blnActive = false;
            try
            {
                using (DbConnection = DataFactory.CreateConnection())
                {
                    if (DbConnection.State == ConnectionState.Closed)
                        DbConnection.Open();

                    using (DbCommand = DataFactory.CreateCommand("ActiveStockReasonMASByID", DbConnection))
                    {
                        DbCommand.CommandType = CommandType.StoredProcedure;
                        DbCommand.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // Status is passed as given, so the same call serves both setting and
                        // clearing the flag.
                        DbCommand.Parameters.Add(DataFactory.CreateParameter("Status", Status));

                        if (Convert.ToInt32(DbCommand.ExecuteScalar()) > 0)
                        {
                            blnActive = true;
                        }
                    }

                }
            }
            catch (SqlException ex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception excp)
            {
                throw new Exception(excp.Message, excp);
            }
            finally { if (DbConnection.State != ConnectionState.Closed) { DbConnection.Close(); } }
            return blnActive;
        }
        #endregion
        #region Private Method
        /// <summary>
        /// Maps every remaining row of an already executed reader into a new DTO. Each column is
        /// checked for DBNull first, so a null column leaves that property at its default instead
        /// of throwing. The reader must expose all the named columns, including IsDeleted and
        /// RowNumber, which GetByID does not read; the indexer throws on a missing column.
        /// </summary>
        private List<StockReasonMASDTO> List(IDataReader reader)
        {
            // Starts as an empty list, so a reader with no rows yields an empty list rather than
            // null.
            List<StockReasonMASDTO> objStockReasonMAS = new List<StockReasonMASDTO>();
            StockReasonMASDTO model = null;
            try
            {
                while (reader.Read())
                {
                    // A new DTO per row keeps each list entry a separate object; reusing one
                    // instance would fill the list with references to the last row.
                    model = new StockReasonMASDTO();
                    // Each column is read twice, once for the DBNull test and once for the
                    // conversion, which is safe because the reader stays on the same row until the
                    // next Read.
                    if (reader["Id"] != DBNull.Value)
                        model.Id = Convert.ToInt32(reader["Id"]);
                    if (reader["Code"] != DBNull.Value)
                        model.Code = Convert.ToString(reader["Code"]);
                    if (reader["ReasonName"] != DBNull.Value)
                        model.ReasonName = Convert.ToString(reader["ReasonName"]);
                    if (reader["Remarks"] != DBNull.Value)
                        model.Remarks = Convert.ToString(reader["Remarks"]);
                    if (reader["IsActive"] != DBNull.Value)
                        model.IsActive = Convert.ToBoolean(reader["IsActive"]);
					 if (reader["IsDeleted"] != DBNull.Value)
                        model.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                    if (reader["ModifiedBy"] != DBNull.Value)
                        model.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    if (reader["ModifiedAt"] != DBNull.Value)
                        model.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    if (reader["CreatedBy"] != DBNull.Value)
                        model.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    if (reader["CreatedAt"] != DBNull.Value)
                        model.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    if (reader["HospitalId"] != DBNull.Value)
                        model.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    if (reader["BranchId"] != DBNull.Value)
                        model.BranchId = Convert.ToInt32(reader["BranchId"]);
					// RowNumber comes only from the list result set and is copied when present,
					// for example a value of 3 becomes model.RowNumber = 3.
					if (reader["RowNumber"] != DBNull.Value)
                        model.RowNumber = Convert.ToInt32(reader["RowNumber"]);
                    objStockReasonMAS.Add(model);
                }
            }
            catch (SqlException ex)
            {
                // Advancing the reader can raise SqlException, which is turned into the same fixed
                // database error as in the public methods.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception excp)
            {
                throw new Exception(excp.Message, excp);
            }
            // Reached only when every row mapped without error; a failure part-way discards the
            // rows already built.
            return objStockReasonMAS;
        }
        #endregion
    }
}
