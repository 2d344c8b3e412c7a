/*
 * Reads and writes stock movement authorization records by running named stored procedures through
 * DataFactory, copying values between StockMovementAuthorizationTMDTO objects and command
 * parameters or reader columns. Each internal method opens its own connection, runs one procedure
 * and closes the connection before returning, so no connection or reader outlives a call. Create,
 * Update and Delete read a single scalar result. GetByID maps columns inline, while the three list
 * methods pass their open reader to the private List(IDataReader) helper before the connection
 * closes. Every method turns a SqlException into a plain Exception carrying
 * ERPExceptionlog.DbException, and wraps any other exception with its message kept.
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
    /// Holds no fields, so instances keep no state between calls and one instance can serve any
    /// number of calls in sequence.
    /// </summary>
    public class StockMovementAuthorizationTMDBMgr
    {
        /// <summary>
        /// Inserts a record from the DTO and writes the new key back into the DTO's Id, so the
        /// caller's object and the return value agree afterwards.
        /// </summary>
        internal int Create(StockMovementAuthorizationTMDTO objStockMovementAuthorizationTM)
        {

            // Declared outside the using statements so the finally block can still reach the
            // connection.
            IDbConnection con = null;
            IDbCommand cmd = null;

            try
            {
                using (con = DataFactory.CreateConnection())
                {

                    con.Open();

                    using (cmd = DataFactory.CreateCommand("CREATEStockMovementAuthorizationTM", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;

                        // Id is sent on insert as well, with whatever value the DTO currently
                        // holds; the procedure's returned value then replaces it.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objStockMovementAuthorizationTM.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RefId", objStockMovementAuthorizationTM.RefId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ApprovedBy", objStockMovementAuthorizationTM.ApprovedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ApprovedAt", objStockMovementAuthorizationTM.ApprovedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ApprovedLevel", objStockMovementAuthorizationTM.ApprovedLevel));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Type", objStockMovementAuthorizationTM.Type));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStockMovementAuthorizationTM.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStockMovementAuthorizationTM.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStockMovementAuthorizationTM.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStockMovementAuthorizationTM.ModifiedAt));

                        cmd.Parameters.Add(DataFactory.CreateParameter("AuthId", objStockMovementAuthorizationTM.AuthId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Status", objStockMovementAuthorizationTM.Status));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objStockMovementAuthorizationTM.IsActive));

                        // The procedure's first column of the first row becomes the new Id; if the
                        // procedure returns no rows, ExecuteScalar yields null and Convert.ToInt32
                        // turns that into 0.
                        objStockMovementAuthorizationTM.Id = Convert.ToInt32(cmd.ExecuteScalar());


                    }


                }
            }

            catch (SqlException )
            {
                // The original SqlException is not attached as an inner exception, so callers see
                // only the fixed message and none of the SQL details.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exc)
            {
                // Non-SQL failures keep their message and carry the original as InnerException, so
                // the stack trace can still be found.
                throw new Exception(exc.Message, exc);
            }

            finally
            {
                // Runs after the using blocks have ended, on both success and failure, and closes
                // the connection only if it is still open.
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }


            // Reached only when no exception was thrown, so a returned Id always comes from a
            // completed ExecuteScalar.
            return objStockMovementAuthorizationTM.Id;
        }  

        /// <summary>
        /// Sends the full DTO, including CreatedBy and CreatedAt, so the caller must supply every
        /// field and not only the changed ones.
        /// </summary>
        internal bool Update(StockMovementAuthorizationTMDTO objStockMovementAuthorizationTM)
        {

            IDbConnection con = null;
            IDbCommand cmd = null;
            int rs = 0;
            try
            {
                using (con = DataFactory.CreateConnection())
                {

                    con.Open();

                    using (cmd = DataFactory.CreateCommand("UPDATEStockMovementAuthorizationTM", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;

                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objStockMovementAuthorizationTM.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RefId", objStockMovementAuthorizationTM.RefId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ApprovedBy", objStockMovementAuthorizationTM.ApprovedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ApprovedAt", objStockMovementAuthorizationTM.ApprovedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ApprovedLevel", objStockMovementAuthorizationTM.ApprovedLevel));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Type", objStockMovementAuthorizationTM.Type));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStockMovementAuthorizationTM.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStockMovementAuthorizationTM.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStockMovementAuthorizationTM.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStockMovementAuthorizationTM.ModifiedAt));

                        cmd.Parameters.Add(DataFactory.CreateParameter("AuthId", objStockMovementAuthorizationTM.AuthId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Status", objStockMovementAuthorizationTM.Status));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objStockMovementAuthorizationTM.IsActive));

                        // The result depends entirely on what the procedure selects: a procedure
                        // that returns nothing gives null, which converts to 0 and makes the
                        // method report false.
                        rs = Convert.ToInt32(cmd.ExecuteScalar());


                    }
                }
            }

            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message, exc);
            }

            finally
            {
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }

            // Any positive scalar counts as success, for example 1 for one updated row; 0 and
            // negative values both give false.
            if (rs > 0)
            {
                return true;

            }

            return false;
        }

        /// <summary>
        /// Loads one record by key, or returns null when the procedure yields no rows.
        /// </summary>
        internal StockMovementAuthorizationTMDTO GetByID(int Id)
        {

            IDbConnection con = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            StockMovementAuthorizationTMDTO objStockMovementAuthorizationTM = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {

                    // A newly created connection is expected to be closed, so this check normally
                    // leads straight to Open.
                    if (con.State == ConnectionState.Closed)
                    {
                        con.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("GETStockMovementAuthorizationTMByID", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;

                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));

                        // The reader is read inside the command's using block, while the
                        // connection is still open.
                        reader = cmd.ExecuteReader();
                        // Each row builds a new DTO that replaces the previous one, so if the
                        // procedure returns several rows, only the last is returned.
                        while (reader.Read())
                        {

                            objStockMovementAuthorizationTM = new StockMovementAuthorizationTMDTO();
                            // Unlike the List helper, this mapping has no DBNull checks: a NULL in
                            // any column makes Convert throw InvalidCastException, which reaches
                            // the caller wrapped by the general catch.
                            objStockMovementAuthorizationTM.Id = Convert.ToInt32(reader["Id"]);
                            objStockMovementAuthorizationTM.RefId = Convert.ToInt32(reader["RefId"]);
                            objStockMovementAuthorizationTM.ApprovedBy = Convert.ToInt32(reader["ApprovedBy"]);
                            objStockMovementAuthorizationTM.ApprovedAt = Convert.ToDateTime(reader["ApprovedAt"]);
                            objStockMovementAuthorizationTM.ApprovedLevel = Convert.ToInt32(reader["ApprovedLevel"]);
                            objStockMovementAuthorizationTM.Type = Convert.ToString(reader["Type"]);
                            objStockMovementAuthorizationTM.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objStockMovementAuthorizationTM.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objStockMovementAuthorizationTM.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objStockMovementAuthorizationTM.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);

                            objStockMovementAuthorizationTM.AuthId = Convert.ToInt32(reader["AuthId"]);
                            objStockMovementAuthorizationTM.Status = Convert.ToString(reader["Status"]);
                            objStockMovementAuthorizationTM.IsActive = Convert.ToBoolean(reader["IsActive"]);
                        }
                    }
                }
            }
            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message, exc);
            }
            finally
            {

                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }

            }

            // Stays null when the loop never ran, so callers must handle a null result for a
            // missing Id.
            return objStockMovementAuthorizationTM;

        }

        /// <summary>
        /// Fetches records in a date range, with paging values forwarded unchanged; pageNum comes
        /// before pageSize here, which is the reverse of the two filtered list methods.
        /// </summary>
        internal List<StockMovementAuthorizationTMDTO> List(DateTime startDate, DateTime endDate, int pageNum = 0, int pageSize = 0)
        {

            List<StockMovementAuthorizationTMDTO> records = null;


            // Here the connection's using wraps the try block, so the connection is always
            // assigned before the finally runs.
            using (var con = DataFactory.CreateConnection())
            {
                try
                {
                    con.Open();
                    using (var cmd = DataFactory.CreateCommand("ListStockMovementAuthorizationTM", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        // Both default to 0; what 0 means for paging is decided by the stored
                        // procedure, not by this code.
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));

                        IDataReader reader = cmd.ExecuteReader();

                        // Mapping happens before the using block ends, because the reader needs
                        // the open connection.
                        records = List(reader);
                            
                    }
                }
                catch (SqlException)
                {
                    throw new Exception(ERPExceptionlog.DbException);
                }
                catch (Exception exc)
                {
                    throw new Exception(exc.Message, exc);
                }
                finally
                {

                    if (con.State != ConnectionState.Closed)
                    {
                        con.Close();
                    }

                }

            }


            // On failure an exception has already been thrown, so a returned list is never null;
            // it may be empty.
            return records;
        }
        
        /// <summary>
        /// Lists the records linked to one stock-in master record within the date range; note the
        /// parameter order pageSize, pageNum, so positional calls must not follow List's order.
        /// </summary>
        internal List<StockMovementAuthorizationTMDTO> ListStockMovementAuthorizationTMByStockInMasterTMID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {

            List<StockMovementAuthorizationTMDTO> records = null;


            using (var con = DataFactory.CreateConnection())
            {
                try
                {
                    con.Open();
                    using (var cmd = DataFactory.CreateCommand("ListStockMovementAuthorizationTMByStockInMasterTM", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The key is sent as "ID", in contrast to the "Id" used by GetByID and
                        // Delete.
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = cmd.ExecuteReader();

                        records = List(reader);
                            
                    }
                }
                catch (SqlException)
                {
                    throw new Exception(ERPExceptionlog.DbException);
                }
                catch (Exception exc)
                {
                    throw new Exception(exc.Message, exc);
                }
                finally
                {

                    if (con.State != ConnectionState.Closed)
                    {
                        con.Close();
                    }

                }

            }


            return records;
        }
        
        /// <summary>
        /// Same flow as the stock-in master variant, but filters by the authorize master key and
        /// calls a different procedure.
        /// </summary>
        internal List<StockMovementAuthorizationTMDTO> ListStockMovementAuthorizationTMByAuthorizeMASID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {

            List<StockMovementAuthorizationTMDTO> records = null;


            using (var con = DataFactory.CreateConnection())
            {
                try
                {
                    con.Open();
                    using (var cmd = DataFactory.CreateCommand("ListStockMovementAuthorizationTMByAuthorizeMAS", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = cmd.ExecuteReader();

                        // The rows go through the same NULL-tolerant mapping as the other list
                        // methods.
                        records = List(reader);
                            
                    }
                }
                catch (SqlException)
                {
                    throw new Exception(ERPExceptionlog.DbException);
                }
                catch (Exception exc)
                {
                    throw new Exception(exc.Message, exc);
                }
                finally
                {

                    if (con.State != ConnectionState.Closed)
                    {
                        con.Close();
                    }

                }

            }


            return records;
        }
        

        /// <summary>
        /// Removes a record by key and reports whether the procedure signalled success.
        /// </summary>
        internal bool Delete(int id)
        {

            IDbConnection con = null;
            IDbCommand cmd = null;

            bool rs = false;

            try
            {

                using (con = DataFactory.CreateConnection())
                {

                    if (con.State == ConnectionState.Closed)
                    {
                        con.Open();
                    }

                    using (cmd = DataFactory.CreateCommand("DELETEStockMovementAuthorizationTMByID", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));

                        // True only when the first scalar value is above 0; a procedure that
                        // returns no result set converts from null to 0 and gives false.
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            rs = true;
                        }

                    }
                }


            }
            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message, exc);
            }

            finally
            {
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }


            // False here means the procedure returned 0 or nothing, not that an error occurred,
            // because errors are thrown instead.
            return rs;
        }


        /// <summary>
        /// Turns every remaining row of an open reader into a DTO; it neither opens nor closes the
        /// connection, so callers must keep theirs open until it returns.
        /// </summary>
        private List<StockMovementAuthorizationTMDTO> List(IDataReader reader)
        {

            List<StockMovementAuthorizationTMDTO> ObjList = new List<StockMovementAuthorizationTMDTO>();
            StockMovementAuthorizationTMDTO objStockMovementAuthorizationTM = null;

            try
            {
                while (reader.Read())
                {
                    // A new DTO per row, so list entries never share one object.
                    objStockMovementAuthorizationTM = new StockMovementAuthorizationTMDTO();
                    // A NULL column is skipped and leaves the DTO property at its default value,
                    // for example 0 for an int field or false for IsActive.
                    if (reader["Id"] != System.DBNull.Value)
                    {
                        objStockMovementAuthorizationTM.Id = Convert.ToInt32(reader["Id"]);
                    }
                    if (reader["RefId"] != System.DBNull.Value)
                    {
                        objStockMovementAuthorizationTM.RefId = Convert.ToInt32(reader["RefId"]);
                    }
                    if (reader["ApprovedBy"] != System.DBNull.Value)
                    {
                        objStockMovementAuthorizationTM.ApprovedBy = Convert.ToInt32(reader["ApprovedBy"]);
                    }
                    if (reader["ApprovedAt"] != System.DBNull.Value)
                    {
                        objStockMovementAuthorizationTM.ApprovedAt = Convert.ToDateTime(reader["ApprovedAt"]);
                    }
                    if (reader["ApprovedLevel"] != System.DBNull.Value)
                    {
                        objStockMovementAuthorizationTM.ApprovedLevel = Convert.ToInt32(reader["ApprovedLevel"]);
                    }
                    if (reader["Type"] != System.DBNull.Value)
                    {
                        objStockMovementAuthorizationTM.Type = Convert.ToString(reader["Type"]);
                    }
                    if (reader["CreatedBy"] != System.DBNull.Value)
                    {
                        objStockMovementAuthorizationTM.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (reader["CreatedAt"] != System.DBNull.Value)
                    {
                        objStockMovementAuthorizationTM.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    if (reader["ModifiedBy"] != System.DBNull.Value)
                    {
                        objStockMovementAuthorizationTM.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }
                    if (reader["ModifiedAt"] != System.DBNull.Value)
                    {
                        objStockMovementAuthorizationTM.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }
                    if (reader["AuthId"] != System.DBNull.Value)
                    {
                        objStockMovementAuthorizationTM.AuthId = Convert.ToInt32(reader["AuthId"]);
                    }
                    if (reader["Status"] != System.DBNull.Value)
                    {
                        objStockMovementAuthorizationTM.Status = Convert.ToString(reader["Status"]);
                    }
                    if (reader["IsActive"] != System.DBNull.Value)
                    {
                        objStockMovementAuthorizationTM.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }

                    // Rows are added in the order the procedure returns them; no sorting or
                    // de-duplication happens here.
                    ObjList.Add(objStockMovementAuthorizationTM);
                }
            }
            catch (SqlException)
            {
                // Errors raised while fetching rows surface here and get the same fixed message as
                // in the calling methods, which then wrap the result again in their general catch.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message, exc);
            }
            // With no rows this returns an empty list, not null.
            return ObjList;
        }


    }
}
