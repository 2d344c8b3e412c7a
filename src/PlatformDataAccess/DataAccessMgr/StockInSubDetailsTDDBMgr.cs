/*
 * Stores, changes, deletes and reads StockInSubDetailsTDDTO records by running named stored
 * procedures through DataFactory, with a new connection opened for every call and closed before it
 * returns. Create, Update and Delete send values and read a single scalar back, while GetByID maps
 * at most one row inline. The three filtered lists and List() run a procedure and hand the open
 * reader to the private List(IDataReader), which maps every row to a DTO. Every public method
 * turns an SqlException into a plain Exception carrying only ERPExceptionlog.DbException and
 * rewraps any other exception with its message, so callers see System.Exception rather than
 * provider types.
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
    /// Holds no fields or shared state, so each call is independent and the methods can be called
    /// in any order; the internal methods are reachable only from this assembly.
    /// </summary>
    public class StockInSubDetailsTDDBMgr
    {
        /// <summary>
        /// Inserts one record through CREATEStockInSubDetailsTD and returns the Id the procedure
        /// reports, also writing it back into the passed DTO so the caller's object carries the new
        /// key.
        /// </summary>
        internal int Create(StockInSubDetailsTDDTO objStockInSubDetailsTD)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            try
            {
                // The using block disposes the connection and the command when it ends, including
                // on an exception, before the finally block runs.
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("CREATEStockInSubDetailsTD", con))
                    {
                        // Without StoredProcedure the text would be run as a SQL batch and the
                        // procedure's named parameters would not bind.
                        cmd.CommandType = CommandType.StoredProcedure;

                        // The incoming Id is sent as well, even though the result of ExecuteScalar
                        // replaces it below, so the procedure's parameter list must accept all
                        // twelve names used here.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objStockInSubDetailsTD.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("MasterId", objStockInSubDetailsTD.MasterId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DetailId", objStockInSubDetailsTD.DetailId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SubMasterId", objStockInSubDetailsTD.SubMasterId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Percentage", objStockInSubDetailsTD.Percentage));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Amount", objStockInSubDetailsTD.Amount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Type", objStockInSubDetailsTD.Type));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStockInSubDetailsTD.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStockInSubDetailsTD.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStockInSubDetailsTD.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStockInSubDetailsTD.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objStockInSubDetailsTD.IsActive));

                        // ExecuteScalar yields the first column of the first row the procedure
                        // selects; if it selects no row the result is null and
                        // Convert.ToInt32(null) gives 0, so the DTO's Id becomes 0.
                        objStockInSubDetailsTD.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException ex)
            {
                // The SqlException's message and stack are not kept; only the fixed DbException
                // text reaches the caller, and no inner exception is attached.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Rewraps with the same message and keeps the original as InnerException, so the
                // original exception type is still reachable through it.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // This closes the connection only if it is still open; the using block has
                // normally disposed it already by this point.
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
            // Reached only when no exception was thrown, so the value is always the one read back
            // from the procedure.
            return objStockInSubDetailsTD.Id;
        }

        /// <summary>
        /// Sends the full record to UPDATEStockInSubDetailsTD and reports success only when the
        /// procedure returns a positive number, for example 1 gives true while 0 or no row gives
        /// false.
        /// </summary>
        internal bool Update(StockInSubDetailsTDDTO objStockInSubDetailsTD)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            int count = 0;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("UPDATEStockInSubDetailsTD", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;

                        // Id is the key the procedure is expected to match on; the creation audit
                        // fields are sent again unchanged from the DTO, so a caller must load them
                        // first or they are overwritten with whatever the DTO holds.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objStockInSubDetailsTD.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("MasterId", objStockInSubDetailsTD.MasterId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DetailId", objStockInSubDetailsTD.DetailId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SubMasterId", objStockInSubDetailsTD.SubMasterId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Percentage", objStockInSubDetailsTD.Percentage));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Amount", objStockInSubDetailsTD.Amount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Type", objStockInSubDetailsTD.Type));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStockInSubDetailsTD.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStockInSubDetailsTD.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStockInSubDetailsTD.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStockInSubDetailsTD.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objStockInSubDetailsTD.IsActive));
                        // Reads the procedure's first selected value rather than the driver's
                        // affected-row count, so the result depends on what the procedure selects.
                        count = Convert.ToInt32(cmd.ExecuteScalar());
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
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
            // A count of 0 or below, including the 0 from a null scalar, makes the method return
            // false without throwing.
            if (count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Reads one record by key through GETStockInSubDetailsTDByID and returns null when the
        /// procedure yields no row.
        /// </summary>
        internal StockInSubDetailsTDDTO GetByID(int Id)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            IDataReader reader = null;

            StockInSubDetailsTDDTO objStockInSubDetailsTD = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    // A freshly created connection is expected to be Closed, so this check
                    // normally just opens it.
                    if (con.State == ConnectionState.Closed)
                        con.Open();

                    using (cmd = DataFactory.CreateCommand("GETStockInSubDetailsTDByID", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        reader = cmd.ExecuteReader();
                        // Each row builds a new DTO and replaces the previous one, so if several
                        // rows come back only the last one is returned.
                        while (reader.Read())
                        {
                            objStockInSubDetailsTD = new StockInSubDetailsTDDTO();
                            // Unlike the List(IDataReader) mapper, this code has no DBNull checks;
                            // a null column makes Convert throw InvalidCastException, which the
                            // catch below rewraps as a plain Exception.
                            objStockInSubDetailsTD.Id = Convert.ToInt32(reader["Id"]);
                            objStockInSubDetailsTD.MasterId = Convert.ToInt32(reader["MasterId"]);
                            objStockInSubDetailsTD.DetailId = Convert.ToInt32(reader["DetailId"]);
                            objStockInSubDetailsTD.SubMasterId = Convert.ToInt32(reader["SubMasterId"]);
                            objStockInSubDetailsTD.Percentage = Convert.ToDecimal(reader["Percentage"]);
                            objStockInSubDetailsTD.Amount = Convert.ToDecimal(reader["Amount"]);
                            objStockInSubDetailsTD.Type = Convert.ToString(reader["Type"]);
                            objStockInSubDetailsTD.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objStockInSubDetailsTD.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objStockInSubDetailsTD.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objStockInSubDetailsTD.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            objStockInSubDetailsTD.IsActive = Convert.ToBoolean(reader["IsActive"]);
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
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
            // Stays null when the reader yields no rows, so callers must handle a null result.
            return objStockInSubDetailsTD;
        }

        /// <summary>
        /// Returns every record from ListStockInSubDetailsTD, passing no parameters; the list is
        /// empty but not null when the procedure yields no rows.
        /// </summary>
        internal List<StockInSubDetailsTDDTO> List()
        {
            List<StockInSubDetailsTDDTO> objList = null;
            IDbConnection con = null;
            IDbCommand cmd = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockInSubDetailsTD", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        IDataReader reader = cmd.ExecuteReader();
                        // The reader is consumed fully by the private mapper while the connection
                        // is still open; it must be read here, since leaving the using blocks
                        // closes the connection and the reader with it.
                        objList = List(reader);
                    }
                }
                // Returning from inside try still runs the finally block before control leaves the
                // method.
                return objList;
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
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
        }
        /// <summary>
        /// Lists records linked to one StockInMasterTM ID within a date range, passing paging
        /// values the procedure interprets; pageSize and pageNum default to 0 when omitted.
        /// </summary>
        internal List<StockInSubDetailsTDDTO> ListStockInSubDetailsTDByStockInMasterTMID(int ID,DateTime startDate,DateTime endDate,int pageSize=0,int pageNum=0)
        {
            List<StockInSubDetailsTDDTO> objList = null;
            IDbConnection con = null;
            IDbCommand cmd = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockInSubDetailsTDByStockInMasterTM", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The key is sent as "ID" here, unlike the "Id" used by the single-record
                        // procedures, so the name must match what this procedure declares.
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        // PageNum is added before PageSize even though the method takes pageSize
                        // first, so the values are matched to the procedure by their names.
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = cmd.ExecuteReader();
                        objList = List(reader);
                    }
                }
                return objList;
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
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
        }
        /// <summary>
        /// Does the same as the StockInMasterTM lookup but filters by a StockInDetailsTD ID through
        /// ListStockInSubDetailsTDByStockInDetailsTD, with the same date and paging parameters.
        /// </summary>
        internal List<StockInSubDetailsTDDTO> ListStockInSubDetailsTDByStockInDetailsTDID(int ID,DateTime startDate,DateTime endDate,int pageSize=0,int pageNum=0)
        {
            List<StockInSubDetailsTDDTO> objList = null;
            IDbConnection con = null;
            IDbCommand cmd = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockInSubDetailsTDByStockInDetailsTD", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = cmd.ExecuteReader();
                        objList = List(reader);
                    }
                }
                return objList;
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
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
        }
        /// <summary>
        /// Does the same as the other filtered lookups but filters by a SubTaxMasterMAS ID through
        /// ListStockInSubDetailsTDBySubTaxMasterMAS, with the same date and paging parameters.
        /// </summary>
        internal List<StockInSubDetailsTDDTO> ListStockInSubDetailsTDBySubTaxMasterMASID(int ID,DateTime startDate,DateTime endDate,int pageSize=0,int pageNum=0)
        {
            List<StockInSubDetailsTDDTO> objList = null;
            IDbConnection con = null;
            IDbCommand cmd = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockInSubDetailsTDBySubTaxMasterMAS", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = cmd.ExecuteReader();
                        objList = List(reader);
                    }
                }
                return objList;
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
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
        }
        /// <summary>
        /// Deletes by key through DELETEStockInSubDetailsTDByID and returns true only when the
        /// procedure's first selected value is above 0.
        /// </summary>
        internal bool Delete(int id)
        {

            IDbConnection con = null;
            IDbCommand cmd = null;
            bool result = false;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    if (con.State == ConnectionState.Closed)
                        con.Open();
                    using (cmd = DataFactory.CreateCommand("DELETEStockInSubDetailsTDByID", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // A null scalar converts to 0, so a procedure that selects nothing makes
                        // the method report false rather than throw.
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            result = true;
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
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
            return result;
        }

        /// <summary>
        /// Maps every remaining row of an open reader to a DTO, and skips any column that holds
        /// DBNull, so that property keeps the DTO's default value.
        /// </summary>
        private List<StockInSubDetailsTDDTO> List(IDataReader reader)
        {
            List<StockInSubDetailsTDDTO> objStockInSubDetailsTDDTOList = new List<StockInSubDetailsTDDTO>();
            StockInSubDetailsTDDTO objStockInSubDetailsTD = null;
            try
            {
                // Read returns false once rows run out, so an empty result leaves the new list
                // empty rather than null.
                while (reader.Read())
                {
                    objStockInSubDetailsTD = new StockInSubDetailsTDDTO();
                    // Each column is looked up by name, so the calling procedures must return all
                    // twelve of these names, or the indexer throws even for columns that are null.
                    if (reader["Id"] != DBNull.Value)
                        objStockInSubDetailsTD.Id = Convert.ToInt32(reader["Id"]);
                    if (reader["MasterId"] != DBNull.Value)
                        objStockInSubDetailsTD.MasterId = Convert.ToInt32(reader["MasterId"]);
                    if (reader["DetailId"] != DBNull.Value)
                        objStockInSubDetailsTD.DetailId = Convert.ToInt32(reader["DetailId"]);
                    if (reader["SubMasterId"] != DBNull.Value)
                        objStockInSubDetailsTD.SubMasterId = Convert.ToInt32(reader["SubMasterId"]);
                    if (reader["Percentage"] != DBNull.Value)
                        objStockInSubDetailsTD.Percentage = Convert.ToDecimal(reader["Percentage"]);
                    if (reader["Amount"] != DBNull.Value)
                        objStockInSubDetailsTD.Amount = Convert.ToDecimal(reader["Amount"]);
                    if (reader["Type"] != DBNull.Value)
                        objStockInSubDetailsTD.Type = Convert.ToString(reader["Type"]);
                    if (reader["CreatedBy"] != DBNull.Value)
                        objStockInSubDetailsTD.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    if (reader["CreatedAt"] != DBNull.Value)
                        objStockInSubDetailsTD.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    if (reader["ModifiedBy"] != DBNull.Value)
                        objStockInSubDetailsTD.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    if (reader["ModifiedAt"] != DBNull.Value)
                        objStockInSubDetailsTD.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    if (reader["IsActive"] != DBNull.Value)
                        objStockInSubDetailsTD.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    // A new DTO is created per row before being added, so list entries never share
                    // one object.
                    objStockInSubDetailsTDDTOList.Add(objStockInSubDetailsTD);
                }
            }
            catch (SqlException ex)
            {
                // When called from the list methods, this exception is caught again by their catch
                // (Exception) and wrapped a second time; for example, a failing Read ends up as
                // Exception("DbException text") inside another Exception with the same message.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return objStockInSubDetailsTDDTOList;
        }
    }
}
