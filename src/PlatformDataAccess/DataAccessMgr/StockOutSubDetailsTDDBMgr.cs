/*
 * Maps stock-out sub-detail records between StockOutSubDetailsTDDTO objects and the database,
 * calling one stored procedure per operation. Each method except the private reader helper opens
 * its own connection from DataFactory, builds a stored-procedure command with named parameters,
 * runs it, and closes the connection in a finally block. No connection or command is shared
 * between calls, so there is no required call order. Multi-row reads hand their open reader to the
 * private List(IDataReader) helper, which turns each row into a DTO and skips null columns.
 * Database errors surface as a plain Exception carrying ERPExceptionlog.DbException, and any other
 * error is rewrapped with its original message and inner exception.
 */
using PlatformBaseLibrary;
using CoreDomain;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Holds no fields, so one instance can serve any number of calls, each of which owns its
    /// connection for its whole duration.
    /// </summary>
    public class StockOutSubDetailsTDDBMgr
    {
        /// <summary>
        /// Inserts the DTO through CREATEStockOutSubDetailsTD and writes the first column of the
        /// first result row back into objStockOutSubDetailsTD.Id, so the caller's object is changed
        /// as well as the new Id returned. All twelve DTO fields, Id included, are sent as
        /// parameters. If the procedure returns no rows, ExecuteScalar yields null, Convert.ToInt32
        /// turns that into 0, and 0 becomes the Id.
        /// </summary>
        internal int Create(StockOutSubDetailsTDDTO objStockOutSubDetailsTD)
        {
            // Declared outside the try so the finally block can still reach the connection after
            // the using block ends.
            IDbConnection objConnection = null;
            IDbCommand cmd = null;

            try
            {
                // The using disposes the connection when the block ends, even when the command
                // throws.
                using (objConnection = DataFactory.CreateConnection())
                {
                    objConnection.Open();
                    using (cmd = DataFactory.CreateCommand("CREATEStockOutSubDetailsTD", objConnection))
                    {
                        // Marks the command text as a stored procedure name so the named
                        // parameters below bind to that procedure's parameters.
                        cmd.CommandType = CommandType.StoredProcedure;
                        
                        // Id is sent along with the other fields even though the stored Id is read
                        // back from the result below.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objStockOutSubDetailsTD.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("MasterId", objStockOutSubDetailsTD.MasterId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DetailId", objStockOutSubDetailsTD.DetailId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SubMasterId", objStockOutSubDetailsTD.SubMasterId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Percentage", objStockOutSubDetailsTD.Percentage));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Amount", objStockOutSubDetailsTD.Amount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Type", objStockOutSubDetailsTD.Type));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStockOutSubDetailsTD.CreatedBy));
                        // CreatedAt and ModifiedAt go out exactly as the DTO holds them; no
                        // timestamp is filled in here.
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStockOutSubDetailsTD.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStockOutSubDetailsTD.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStockOutSubDetailsTD.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objStockOutSubDetailsTD.IsActive));                        
                        
                        // A DBNull scalar would make Convert.ToInt32 throw InvalidCastException,
                        // which the general catch below rewraps.
                        objStockOutSubDetailsTD.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }

            }
            catch (SqlException excp)
            {
                // Only the fixed ERPExceptionlog.DbException message is kept; the SqlException is
                // not attached as an inner exception, so its number and text do not reach the
                // caller.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception excp)
            {
                // Rewraps any non-SQL failure, such as a failed conversion, keeping its message
                // and attaching it as the inner exception.
                throw new Exception(excp.Message, excp);
            }
            finally
            {

                // Runs after success or failure and closes the connection whenever its state is
                // anything other than Closed.
                if (objConnection.State != ConnectionState.Closed)
                {
                    objConnection.Close();
                }
            }

            // Reached only when no exception escaped, so this is the Id just assigned from the
            // procedure's result.
            return objStockOutSubDetailsTD.Id;
        }

        /// <summary>
        /// Sends every DTO field to UPDATEStockOutSubDetailsTD and judges success from the
        /// procedure's scalar result, not from an affected-row count. The result is true only when
        /// the first column of the first row converts to a value above 0. For example, 1 gives
        /// true, while 0, a negative value, or no rows at all (null, converted to 0) gives false.
        /// </summary>
        internal bool Update(StockOutSubDetailsTDDTO objStockOutSubDetailsTD)
        {
            IDbConnection objConnection = null;
            IDbCommand cmd = null;
            // Stays 0 unless the procedure returns a value, which makes the result false by
            // default.
            int nr = 0;

            try
            {
                using (objConnection = DataFactory.CreateConnection())
                {
                    objConnection.Open();
                    using (cmd = DataFactory.CreateCommand("UPDATEStockOutSubDetailsTD", objConnection))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objStockOutSubDetailsTD.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("MasterId", objStockOutSubDetailsTD.MasterId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DetailId", objStockOutSubDetailsTD.DetailId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SubMasterId", objStockOutSubDetailsTD.SubMasterId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Percentage", objStockOutSubDetailsTD.Percentage));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Amount", objStockOutSubDetailsTD.Amount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Type", objStockOutSubDetailsTD.Type));
                        // CreatedBy and CreatedAt are sent on update as well, taken from the DTO
                        // as the caller left them.
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStockOutSubDetailsTD.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStockOutSubDetailsTD.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStockOutSubDetailsTD.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStockOutSubDetailsTD.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objStockOutSubDetailsTD.IsActive));
                        
                        
                        nr = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }

            }
            catch (SqlException excp)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception excp)
            {
                throw new Exception(excp.Message, excp);
            }
            finally
            {

                if (objConnection.State != ConnectionState.Closed)
                {
                    objConnection.Close();
                }
            }

            if (nr > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Reads rows from GETStockOutSubDetailsTDByID for the given Id and returns null when no
        /// row comes back. Each row builds a fresh DTO that replaces the previous one, so if
        /// several rows arrive only the last is returned. Unlike the private List helper, columns
        /// are converted without DBNull checks. A null in an integer, decimal, date or boolean
        /// column therefore makes Convert throw InvalidCastException, which surfaces rewrapped by
        /// the general catch.
        /// </summary>
        internal StockOutSubDetailsTDDTO GetByID(int Id)
        {
            IDbConnection objConnection = null;
            IDbCommand cmd = null;
            IDataReader objReader = null;
            StockOutSubDetailsTDDTO objStockOutSubDetailsTD = null;
            try
            {
                using (objConnection = DataFactory.CreateConnection())
                {
                    // The connection from CreateConnection is opened only when it reports Closed;
                    // otherwise it is used as it is.
                    if (objConnection.State == ConnectionState.Closed)
                    {
                        objConnection.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("GETStockOutSubDetailsTDByID", objConnection))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;

                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        objReader = cmd.ExecuteReader();

                        while (objReader.Read())
                        {
                            objStockOutSubDetailsTD = new StockOutSubDetailsTDDTO();


                            objStockOutSubDetailsTD.Id = Convert.ToInt32(objReader["Id"]);
                            objStockOutSubDetailsTD.MasterId = Convert.ToInt32(objReader["MasterId"]);
                            objStockOutSubDetailsTD.DetailId = Convert.ToInt32(objReader["DetailId"]);
                            objStockOutSubDetailsTD.SubMasterId = Convert.ToInt32(objReader["SubMasterId"]);
                            objStockOutSubDetailsTD.Percentage = Convert.ToDecimal(objReader["Percentage"]);
                            objStockOutSubDetailsTD.Amount = Convert.ToDecimal(objReader["Amount"]);
                            objStockOutSubDetailsTD.Type = Convert.ToString(objReader["Type"]);
                            objStockOutSubDetailsTD.CreatedBy =Convert.ToInt32(objReader["CreatedBy"]);
                            objStockOutSubDetailsTD.CreatedAt = Convert.ToDateTime(objReader["CreatedAt"]);
                            objStockOutSubDetailsTD.ModifiedBy = Convert.ToInt32(objReader["ModifiedBy"]);
                            objStockOutSubDetailsTD.ModifiedAt = Convert.ToDateTime(objReader["ModifiedAt"]);
                            objStockOutSubDetailsTD.IsActive = Convert.ToBoolean(objReader["IsActive"]);
                            
                            
                        }
                    }
                }

            }
            catch (SqlException excp)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception excp)
            {
                throw new Exception(excp.Message, excp);
            }
            finally
            {

                if (objConnection.State != ConnectionState.Closed)
                {
                    objConnection.Close();
                }
            }

            // Null when the procedure returned no rows, so callers need to check before use.
            return objStockOutSubDetailsTD;
        }

        /// <summary>
        /// Returns every row of ListStockOutSubDetailsTD, which takes no parameters, converted by
        /// the private List(IDataReader) overload. An empty result gives an empty list, not null,
        /// because the helper creates the list before reading.
        /// </summary>
        internal List<StockOutSubDetailsTDDTO> List()
        {
            List<StockOutSubDetailsTDDTO> objStockOutSubDetailsTDList = null;
            IDbConnection objConnection = null;
            IDbCommand cmd = null;

            try
            {
                using (objConnection = DataFactory.CreateConnection())
                {
                    objConnection.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockOutSubDetailsTD", objConnection))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The reader is consumed by the helper inside both using blocks, while the
                        // command and connection are still open.
                        IDataReader objReader = cmd.ExecuteReader();
                        objStockOutSubDetailsTDList = List(objReader);
                    }
                }

            }
            catch (SqlException excp)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception excp)
            {
                throw new Exception(excp.Message, excp);
            }
            finally
            {

                if (objConnection.State != ConnectionState.Closed)
                {
                    objConnection.Close();
                }
            }

            return objStockOutSubDetailsTDList;
        }

        /// <summary>
        /// Lists sub-detail rows through ListStockOutSubDetailsTDByStockOutMasterTM, passing the
        /// ID, the start and end dates and the paging values unchanged; this method does no
        /// filtering or paging itself. pageNum and pageSize default to 0 and are not checked here,
        /// so what they mean, including 0, is set by the procedure. Rows go through the same
        /// null-tolerant helper as List().
        /// </summary>
        internal List<StockOutSubDetailsTDDTO> ListStockOutSubDetailsTDByStockOutMasterTMID(int ID, DateTime startDate, DateTime endDate, int pageNum = 0, int pageSize = 0)
        {
            List<StockOutSubDetailsTDDTO> objStockOutSubDetailsTDList = null;
            IDbConnection objConnection = null;
            IDbCommand cmd = null;

            try
            {
                using (objConnection = DataFactory.CreateConnection())
                {
                    objConnection.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockOutSubDetailsTDByStockOutMasterTM", objConnection))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Named ID here rather than Id as in the single-row methods; these names
                        // must match the procedure's parameter names.
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader objReader = cmd.ExecuteReader();
                        objStockOutSubDetailsTDList = List(objReader);
                    }
                }

            }
            catch (SqlException excp)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception excp)
            {
                throw new Exception(excp.Message, excp);
            }
            finally
            {

                if (objConnection.State != ConnectionState.Closed)
                {
                    objConnection.Close();
                }
            }

            return objStockOutSubDetailsTDList;
        }

        /// <summary>
        /// Same flow as the master-based listing, but the ID goes to
        /// ListStockOutSubDetailsTDByStockOutDetailsTD with the same date range and paging
        /// parameters.
        /// </summary>
        internal List<StockOutSubDetailsTDDTO> ListStockOutSubDetailsTDByStockOutDetailsTDID(int ID, DateTime startDate, DateTime endDate, int pageNum = 0, int pageSize = 0)
        {
            List<StockOutSubDetailsTDDTO> objStockOutSubDetailsTDList = null;
            IDbConnection objConnection = null;
            IDbCommand cmd = null;

            try
            {
                using (objConnection = DataFactory.CreateConnection())
                {
                    objConnection.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockOutSubDetailsTDByStockOutDetailsTD", objConnection))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader objReader = cmd.ExecuteReader();
                        objStockOutSubDetailsTDList = List(objReader);
                    }
                }

            }
            catch (SqlException excp)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception excp)
            {
                throw new Exception(excp.Message, excp);
            }
            finally
            {

                if (objConnection.State != ConnectionState.Closed)
                {
                    objConnection.Close();
                }
            }

            return objStockOutSubDetailsTDList;
        }

        /// <summary>
        /// Third listing variant: the ID goes to ListStockOutSubDetailsTDBySubTaxMasterMAS with the
        /// same date range and paging values, and rows are converted by the shared helper.
        /// </summary>
        internal List<StockOutSubDetailsTDDTO> ListStockOutSubDetailsTDBySubTaxMasterMASID(int ID, DateTime startDate, DateTime endDate, int pageNum = 0, int pageSize = 0)
        {
            List<StockOutSubDetailsTDDTO> objStockOutSubDetailsTDList = null;
            IDbConnection objConnection = null;
            IDbCommand cmd = null;

            try
            {
                using (objConnection = DataFactory.CreateConnection())
                {
                    objConnection.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockOutSubDetailsTDBySubTaxMasterMAS", objConnection))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader objReader = cmd.ExecuteReader();
                        objStockOutSubDetailsTDList = List(objReader);
                    }
                }

            }
            catch (SqlException excp)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception excp)
            {
                throw new Exception(excp.Message, excp);
            }
            finally
            {

                if (objConnection.State != ConnectionState.Closed)
                {
                    objConnection.Close();
                }
            }

            return objStockOutSubDetailsTDList;
        }
        /// <summary>
        /// Calls DELETEStockOutSubDetailsTDByID and returns true only when the procedure's first
        /// returned value converts to a number above 0. A result of 0, or no rows, leaves result
        /// false. A DBNull result would make Convert.ToInt32 throw, which surfaces as a rewrapped
        /// Exception rather than false.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection objConnection = null;
            IDbCommand cmd = null;
            bool result = false;
            try
            {
                using (objConnection = DataFactory.CreateConnection())
                {
                    if (objConnection.State == ConnectionState.Closed)
                    {
                        objConnection.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("DELETEStockOutSubDetailsTDByID", objConnection))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;

                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));

                        // ExecuteScalar reads only the first column of the first row and ignores
                        // any further rows or columns.
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            result = true;
                        }

                    }
                }

            }
            catch (SqlException excp)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception excp)
            {
                throw new Exception(excp.Message, excp);
            }
            finally
            {
                 // Same closing rule as the other methods: the connection is closed unless it
                 // already reports Closed.
                 if (objConnection.State != ConnectionState.Closed)
                {
                    objConnection.Close();
                }
            }
            // Still false here if the scalar was 0 or below.
            return result;
        }
        /// <summary>
        /// Turns every remaining row of an already open reader into a DTO, in reader order, and
        /// returns them in a new list. A DBNull column is skipped, so that property keeps whatever
        /// value the new DTO starts with. The helper neither opens nor closes the reader or
        /// connection, so the caller must keep both open until it returns.
        /// </summary>
        private List<StockOutSubDetailsTDDTO> List(IDataReader reader)
        {
            List<StockOutSubDetailsTDDTO> objStockOutSubDetailsTDList = new List<StockOutSubDetailsTDDTO>();
            StockOutSubDetailsTDDTO objStockOutSubDetailsTD = null;
            try
            {
                // Read advances one row per pass and returns false after the last row, so an empty
                // result set yields an empty list.
                while (reader.Read())
                {
                    // A new DTO per row keeps each list entry a separate object; reusing one
                    // instance would make every entry the same object holding the last row.
                    objStockOutSubDetailsTD = new StockOutSubDetailsTDDTO();

					
					
					// Columns are looked up by name, so the result set must contain all twelve
					// names; an absent name makes the indexer throw, and the general catch rewraps
					// it.
					if (reader["Id"] != DBNull.Value)
						{
							objStockOutSubDetailsTD.Id = Convert.ToInt32(reader["Id"]);
						}
					
						if (reader["MasterId"] != DBNull.Value)
						{
							objStockOutSubDetailsTD.MasterId = Convert.ToInt32(reader["MasterId"]);
						}
					
						if (reader["DetailId"] != DBNull.Value)
						{
							objStockOutSubDetailsTD.DetailId = Convert.ToInt32(reader["DetailId"]);
						}
					
						if (reader["SubMasterId"] != DBNull.Value)
						{
							objStockOutSubDetailsTD.SubMasterId = Convert.ToInt32(reader["SubMasterId"]);
						}
					
						// Percentage and Amount go through Convert.ToDecimal, so numeric columns
						// of other types are converted as well; for example, an integer 15 becomes
						// 15m.
						if (reader["Percentage"] != DBNull.Value)
						{
							objStockOutSubDetailsTD.Percentage = Convert.ToDecimal(reader["Percentage"]);
						}

						if (reader["Amount"] != DBNull.Value)
						{
							objStockOutSubDetailsTD.Amount = Convert.ToDecimal(reader["Amount"]);
						}

						if (reader["Type"] != DBNull.Value)
						{
							objStockOutSubDetailsTD.Type = Convert.ToString(reader["Type"]);
						}
					
						if (reader["CreatedBy"] != DBNull.Value)
						{
							objStockOutSubDetailsTD.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
						}
					
						if (reader["CreatedAt"] != DBNull.Value)
						{
							objStockOutSubDetailsTD.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
						}
					
						if (reader["ModifiedBy"] != DBNull.Value)
						{
							objStockOutSubDetailsTD.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
						}
					
						if (reader["ModifiedAt"] != DBNull.Value)
						{
							objStockOutSubDetailsTD.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
						}
					
						if (reader["IsActive"] != DBNull.Value)
						{
							// Convert.ToBoolean takes a bit column's bool directly, and for a
							// numeric value any nonzero number gives true.
							objStockOutSubDetailsTD.IsActive = Convert.ToBoolean(reader["IsActive"]);
						}
					
					

                    // Added only after every column is handled, so a conversion failure partway
                    // through a row adds nothing for that row; the exception leaves the method and
                    // no partial list is returned.
                    objStockOutSubDetailsTDList.Add(objStockOutSubDetailsTD);
                }

            }
            catch (SqlException excp)
            {
                // Read can raise SqlException while fetching rows, and it is replaced by the fixed
                // DbException message as in the other methods.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception excp)
            {
                throw new Exception(excp.Message, excp);
            }

            // Reached only when the loop finished every row; otherwise an exception has already
            // left the method.
            return objStockOutSubDetailsTDList;
        }
    }
}
