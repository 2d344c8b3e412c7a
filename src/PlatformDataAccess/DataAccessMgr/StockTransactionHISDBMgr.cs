/*
 * Reads and writes stock transaction history rows by calling stored procedures through
 * DataFactory, with one method per procedure and a separate connection opened and closed inside
 * each call, so the class keeps no state between calls. Create and Update copy every field of a
 * StockTransactionHISDTO into named parameters. GetByID maps its result row inline. The three list
 * methods pass their open reader to the private List(IDataReader) overload, which turns each row
 * into a DTO and skips NULL columns. Database errors come out as a plain Exception whose message
 * is ERPExceptionlog.DbException, and any other error is rethrown with its own message and the
 * original as inner exception.
 */
using CoreDomain;
using PlatformBaseLibrary;
using System;
using System.Collections.Generic;
using System.Data;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Has no fields: each method gets its connection, command and reader from DataFactory and
    /// releases the connection before returning, so one instance can serve calls one after another
    /// without setup or ordering.
    /// </summary>
    public class StockTransactionHISDBMgr
    {
        /// <summary>
        /// Inserts one history row and returns the key that the CREATEStockTransactionHIS procedure
        /// reports; the same value is also written back into the DTO that was passed in.
        /// </summary>
        internal int Create(StockTransactionHISDTO objStockTransactionHIS)
        {
            // Declared outside the try and set to null so the finally block can still name the
            // connection.
            IDbConnection SQLCon = null;
            IDbCommand insProc = null;
            try
            {
                // The using statement disposes the connection when the block ends, even when the
                // command throws.
                using (SQLCon = DataFactory.CreateConnection())
                {
                    SQLCon.Open();
                    using (insProc = DataFactory.CreateCommand("CREATEStockTransactionHIS", SQLCon))
                    {
                        insProc.CommandType = CommandType.StoredProcedure;
                        // Id is sent along with the other fields even on insert; the value the
                        // caller set is later overwritten by the procedure's result.
                        insProc.Parameters.Add(DataFactory.CreateParameter("Id", objStockTransactionHIS.Id));
                        insProc.Parameters.Add(DataFactory.CreateParameter("DocType", objStockTransactionHIS.DocType));
                        insProc.Parameters.Add(DataFactory.CreateParameter("DocNo", objStockTransactionHIS.DocNo));
                        insProc.Parameters.Add(DataFactory.CreateParameter("DocDate", objStockTransactionHIS.DocDate));
                        insProc.Parameters.Add(DataFactory.CreateParameter("LotNo", objStockTransactionHIS.LotNo));
                        insProc.Parameters.Add(DataFactory.CreateParameter("ItemId", objStockTransactionHIS.ItemId));
                        insProc.Parameters.Add(DataFactory.CreateParameter("Qty", objStockTransactionHIS.Qty));
                        insProc.Parameters.Add(DataFactory.CreateParameter("InOut", objStockTransactionHIS.InOut));
                        insProc.Parameters.Add(DataFactory.CreateParameter("StoreId", objStockTransactionHIS.StoreId));
                        insProc.Parameters.Add(DataFactory.CreateParameter("HospitalId", objStockTransactionHIS.HospitalId));
                        insProc.Parameters.Add(DataFactory.CreateParameter("BranchId", objStockTransactionHIS.BranchId));
                        insProc.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStockTransactionHIS.CreatedBy));
                        insProc.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStockTransactionHIS.CreatedAt));
                        insProc.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStockTransactionHIS.ModifiedBy));
                        insProc.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStockTransactionHIS.ModifiedAt));
                        insProc.Parameters.Add(DataFactory.CreateParameter("IsActive", objStockTransactionHIS.IsActive));
                        // ExecuteScalar returns the first column of the first row the procedure
                        // selects; if it selects nothing the result is null and Convert.ToInt32
                        // turns it into 0, so the returned Id is 0 rather than an exception.
                        objStockTransactionHIS.Id = Convert.ToInt32(insProc.ExecuteScalar());
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // SqlException must be caught before the general Exception clause, since C#
                // rejects a general catch placed ahead of a more specific one; the original error
                // is dropped and only the shared DbException message reaches the caller.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Any other failure, such as a conversion error, is rethrown as a new Exception
                // with the same message and the original kept as InnerException.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Runs on both success and failure paths after the using blocks have ended.
                if (SQLCon.State != System.Data.ConnectionState.Closed)
                    SQLCon.Close();
            }
            // Reached only when no exception escaped, so the value is the one assigned from
            // ExecuteScalar.
            return objStockTransactionHIS.Id;
        }

        /// <summary>
        /// Sends every DTO field, Id included, to UPDATEStockTransactionHIS and reports success as
        /// true or false rather than returning a count.
        /// </summary>
        internal bool Update(StockTransactionHISDTO objStockTransactionHIS)
        {
            IDbConnection SQLCon = null;
            IDbCommand updProc = null;
            // Stays 0 unless the procedure returns a value, so a procedure that selects nothing
            // makes the method return false.
            int retStatus = 0;

            try
            {
                using (SQLCon = DataFactory.CreateConnection())
                {
                    SQLCon.Open();
                    using (updProc = DataFactory.CreateCommand("UPDATEStockTransactionHIS", SQLCon))
                    {
                        updProc.CommandType = CommandType.StoredProcedure;
                        updProc.Parameters.Add(DataFactory.CreateParameter("Id", objStockTransactionHIS.Id));
                        updProc.Parameters.Add(DataFactory.CreateParameter("DocType", objStockTransactionHIS.DocType));
                        updProc.Parameters.Add(DataFactory.CreateParameter("DocNo", objStockTransactionHIS.DocNo));
                        updProc.Parameters.Add(DataFactory.CreateParameter("DocDate", objStockTransactionHIS.DocDate));
                        updProc.Parameters.Add(DataFactory.CreateParameter("LotNo", objStockTransactionHIS.LotNo));
                        updProc.Parameters.Add(DataFactory.CreateParameter("ItemId", objStockTransactionHIS.ItemId));
                        updProc.Parameters.Add(DataFactory.CreateParameter("Qty", objStockTransactionHIS.Qty));
                        updProc.Parameters.Add(DataFactory.CreateParameter("InOut", objStockTransactionHIS.InOut));
                        updProc.Parameters.Add(DataFactory.CreateParameter("StoreId", objStockTransactionHIS.StoreId));
                        updProc.Parameters.Add(DataFactory.CreateParameter("HospitalId", objStockTransactionHIS.HospitalId));
                        updProc.Parameters.Add(DataFactory.CreateParameter("BranchId", objStockTransactionHIS.BranchId));
                        updProc.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStockTransactionHIS.CreatedBy));
                        updProc.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStockTransactionHIS.CreatedAt));
                        updProc.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStockTransactionHIS.ModifiedBy));
                        updProc.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStockTransactionHIS.ModifiedAt));
                        updProc.Parameters.Add(DataFactory.CreateParameter("IsActive", objStockTransactionHIS.IsActive));
                        // The procedure's scalar result decides success; for example a result of 1
                        // gives retStatus 1 and true, while 0 or no row gives false.
                        retStatus = Convert.ToInt32(updProc.ExecuteScalar());
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (SQLCon.State != System.Data.ConnectionState.Closed)
                    SQLCon.Close();
            }
            // Only a positive value counts as success; a negative value returned by the procedure
            // also yields false.
            if (retStatus > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Loads one history row by key, or returns null when the procedure returns no rows.
        /// </summary>
        internal StockTransactionHISDTO GetByID(Int32 Id)
        {
            IDbConnection SQLCon = null;
            IDataReader reader = null;
            IDbCommand cmd = null;
            StockTransactionHISDTO objStockTransactionHIS = null;

            try
            {
                using (SQLCon = DataFactory.CreateConnection())
                {
                    // Opens the connection only when it is closed; a connection fresh from
                    // CreateConnection would normally be closed, so this opens it in practice.
                    if (SQLCon.State == System.Data.ConnectionState.Closed)
                        SQLCon.Open();
                    using (cmd = DataFactory.CreateCommand("GETStockTransactionHISByID", SQLCon))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        // The reader is not wrapped in a using block here; it is read to the end
                        // inside the command's scope.
                        reader = cmd.ExecuteReader();
                        // A new DTO is built for each row read, so if the procedure returns
                        // several rows the last one wins and the earlier ones are discarded.
                        while (reader.Read())
                        {
                            objStockTransactionHIS = new StockTransactionHISDTO();
                            // Unlike the private List mapper, these conversions do no DBNull
                            // check: a NULL in any column makes Convert throw
                            // InvalidCastException, which the general catch rewraps and rethrows.
                            objStockTransactionHIS.Id = Convert.ToInt32(reader["Id"]);
                            objStockTransactionHIS.DocType = Convert.ToString(reader["DocType"]);
                            objStockTransactionHIS.DocNo = Convert.ToString(reader["DocNo"]);
                            objStockTransactionHIS.DocDate = Convert.ToDateTime(reader["DocDate"]);
                            objStockTransactionHIS.LotNo = Convert.ToInt32(reader["LotNo"]);
                            objStockTransactionHIS.ItemId = Convert.ToInt32(reader["ItemId"]);
                            objStockTransactionHIS.Qty = Convert.ToInt32(reader["Qty"]);
                            objStockTransactionHIS.InOut = Convert.ToString(reader["InOut"]);
                            objStockTransactionHIS.StoreId = Convert.ToInt32(reader["StoreId"]);
                            objStockTransactionHIS.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                            objStockTransactionHIS.BranchId = Convert.ToInt32(reader["BranchId"]);
                            objStockTransactionHIS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objStockTransactionHIS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objStockTransactionHIS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objStockTransactionHIS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            // Convert.ToBoolean accepts a bit column as bool and also a numeric
                            // value, where any non-zero number becomes true.
                            objStockTransactionHIS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                        }
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (SQLCon.State != System.Data.ConnectionState.Closed)
                    SQLCon.Close();
            }
            // Null when no row matched, so callers must check before using the result.
            return objStockTransactionHIS;
        }

        /// <summary>
        /// Returns every row that ListStockTransactionHIS selects, with no filter or paging
        /// parameters sent.
        /// </summary>
        internal List<StockTransactionHISDTO> List()
        {
            List<StockTransactionHISDTO> objList = null;
            IDbConnection SQLCon = null;
            IDbCommand cmd = null;
            try
            {
                using (SQLCon = DataFactory.CreateConnection())
                {
                    SQLCon.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockTransactionHIS", SQLCon))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The reader is handed straight to the private overload while the
                        // connection is still open; the mapping must finish before the using
                        // blocks close the connection.
                        IDataReader reader = cmd.ExecuteReader();
                        // Calls List(IDataReader), not this method, because the argument picks the
                        // overload; the result is an empty list, never null, when the procedure
                        // returns no rows.
                        objList = List(reader);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (SQLCon.State != System.Data.ConnectionState.Closed)
                    SQLCon.Close();
            }
            return (objList);
        }

        /// <summary>
        /// Lists the history rows for one item ID between startDate and endDate; pageSize and
        /// pageNum default to 0 and are passed to the procedure unchanged, so any paging or date
        /// filtering is done there.
        /// </summary>
        internal List<StockTransactionHISDTO> ListStockTransactionHISByItemMASID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            List<StockTransactionHISDTO> objList = null;
            IDbConnection SQLCon = null;
            IDbCommand cmd = null;
            try
            {
                using (SQLCon = DataFactory.CreateConnection())
                {
                    SQLCon.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockTransactionHISByItemMAS", SQLCon))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Parameters are added by name, so their order here (PageNum before
                        // PageSize, unlike the method signature) does not decide which value each
                        // procedure argument receives, as long as the provider binds by name.
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        // Mapping shares the NULL-tolerant rules of the private overload, so a
                        // NULL column leaves that DTO property at its default instead of failing.
                        IDataReader reader = cmd.ExecuteReader();
                        objList = List(reader);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (SQLCon.State != System.Data.ConnectionState.Closed)
                    SQLCon.Close();
            }
            return (objList);
        }

        /// <summary>
        /// Same flow as the item query, with the same five parameters, but it calls
        /// ListStockTransactionHISByStoreMAS so the ID is the store key rather than the item key.
        /// </summary>
        internal List<StockTransactionHISDTO> ListStockTransactionHISByStoreMASID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            List<StockTransactionHISDTO> objList = null;
            IDbConnection SQLCon = null;
            IDbCommand cmd = null;
            try
            {
                using (SQLCon = DataFactory.CreateConnection())
                {
                    SQLCon.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockTransactionHISByStoreMAS", SQLCon))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        // The reader stays on the open connection until List(reader) has consumed
                        // every row.
                        IDataReader reader = cmd.ExecuteReader();
                        objList = List(reader);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (SQLCon.State != System.Data.ConnectionState.Closed)
                    SQLCon.Close();
            }
            // Null only if an exception was thrown, and that exception propagates, so a normal
            // return is always a list.
            return (objList);
        }

        /// <summary>
        /// Deletes the row with the given key via DELETEStockTransactionHISByID and returns true
        /// only when the procedure reports a positive number.
        /// </summary>
        internal bool Delete(Int32 id)
        {
            IDbConnection SQLCon = null;
            IDbCommand Delproc = null;
            // Starts false so that a zero, negative or missing scalar result yields false without
            // an explicit else branch.
            bool retStatus = false;
            try
            {
                using (SQLCon = DataFactory.CreateConnection())
                {
                    if (SQLCon.State == System.Data.ConnectionState.Closed)
                        SQLCon.Open();
                    using (Delproc = DataFactory.CreateCommand("DELETEStockTransactionHISByID", SQLCon))
                    {
                        Delproc.CommandType = CommandType.StoredProcedure;
                        Delproc.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // A procedure that selects nothing gives null, which Convert.ToInt32 turns
                        // into 0 and so false; for example a result of 1 for one removed row gives
                        // true.
                        int retVal = Convert.ToInt32(Delproc.ExecuteScalar());
                        if (retVal > 0)
                            retStatus = true;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (SQLCon.State != System.Data.ConnectionState.Closed)
                    SQLCon.Close();
            }
            return retStatus;
        }

        /// <summary>
        /// Turns each row of an already executed reader into a DTO and adds it to a new list; it
        /// does not open, close or dispose the reader or connection, which stay the caller's
        /// responsibility.
        /// </summary>
        private List<StockTransactionHISDTO> List(IDataReader reader)
        {
            // Created before reading so that a result with no rows returns an empty list rather
            // than null.
            List<StockTransactionHISDTO> objList = new List<StockTransactionHISDTO>();
            StockTransactionHISDTO objStockTransactionHIS = null;
            try
            {
                // Read advances one row per pass and returns false after the last row, ending the
                // loop.
                while (reader.Read())
                {
                    // A new DTO per row keeps each list entry separate; reusing one object would
                    // make every entry point at the same data.
                    objStockTransactionHIS = new StockTransactionHISDTO();
                    // Each column is checked against DBNull before conversion; a NULL leaves the
                    // property at the DTO's default value instead of throwing as GetByID does. A
                    // column name missing from the result set still throws when it is looked up,
                    // and is rewrapped below.
                    if (reader["Id"] != DBNull.Value)
                    {
                        objStockTransactionHIS.Id = Convert.ToInt32(reader["Id"]);
                    }
                    if (reader["DocType"] != DBNull.Value)
                    {
                        objStockTransactionHIS.DocType = Convert.ToString(reader["DocType"]);
                    }
                    if (reader["DocNo"] != DBNull.Value)
                    {
                        objStockTransactionHIS.DocNo = Convert.ToString(reader["DocNo"]);
                    }
                    if (reader["DocDate"] != DBNull.Value)
                    {
                        objStockTransactionHIS.DocDate = Convert.ToDateTime(reader["DocDate"]);
                    }
                    if (reader["LotNo"] != DBNull.Value)
                    {
                        objStockTransactionHIS.LotNo = Convert.ToInt32(reader["LotNo"]);
                    }
                    if (reader["ItemId"] != DBNull.Value)
                    {
                        objStockTransactionHIS.ItemId = Convert.ToInt32(reader["ItemId"]);
                    }
                    if (reader["Qty"] != DBNull.Value)
                    {
                        objStockTransactionHIS.Qty = Convert.ToInt32(reader["Qty"]);
                    }
                    if (reader["InOut"] != DBNull.Value)
                    {
                        objStockTransactionHIS.InOut = Convert.ToString(reader["InOut"]);
                    }
                    if (reader["StoreId"] != DBNull.Value)
                    {
                        objStockTransactionHIS.StoreId = Convert.ToInt32(reader["StoreId"]);
                    }
                    if (reader["HospitalId"] != DBNull.Value)
                    {
                        objStockTransactionHIS.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    }
                    if (reader["BranchId"] != DBNull.Value)
                    {
                        objStockTransactionHIS.BranchId = Convert.ToInt32(reader["BranchId"]);
                    }
                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        objStockTransactionHIS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        objStockTransactionHIS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        objStockTransactionHIS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }
                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        objStockTransactionHIS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }
                    if (reader["IsActive"] != DBNull.Value)
                    {
                        objStockTransactionHIS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    // Added only after all sixteen columns have been mapped, so a conversion error
                    // on one row stops the loop and no partial list is returned.
                    objList.Add(objStockTransactionHIS);
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Catching SqlException here covers errors raised while the provider fetches
                // further rows during Read, and turns them into the same shared DbException
                // message the calling methods use.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // The rethrown Exception is caught again by the calling method's general catch and
                // wrapped a second time, so the original error ends up two InnerException levels
                // down.
                throw new Exception(ex.Message, ex);
            }
            // Returned only after the reader reports no more rows.
            return objList;
        }
    }
}
