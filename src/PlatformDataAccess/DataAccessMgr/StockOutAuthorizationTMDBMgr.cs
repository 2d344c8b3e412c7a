/*
 * Moves stock-out authorization records between CoreDomain.StockOutAuthorizationTMDTO objects and
 * the database. Each operation calls one named stored procedure through DataFactory on a
 * connection it opens for itself. Create, Update and Delete read a single scalar back from their
 * procedure. GetByID maps one row by hand, and the three list queries pass their open reader to
 * the private List(IDataReader) mapper. No state is kept between calls, so the methods can be
 * called in any order, and each one turns a SqlException into a plain Exception carrying only
 * ERPExceptionlog.DbException.
 */
using System;
using System.Collections.Generic;
using System.Data;

using System.Data.SqlClient;
using PlatformBaseLibrary;
using System.Data.Common;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Holds no fields. Each method builds its own connection and command, and every member is
    /// internal or private, so only code in this assembly can call them.
    /// </summary>
    public class StockOutAuthorizationTMDBMgr
    {
        #region CRUD Methods

        /// <summary>
		/// ADD New StockOutAuthorizationTM detail
		/// </summary>
		/// <param name="objStockOutAuthorizationTM"></param>
		internal int Create(CoreDomain.StockOutAuthorizationTMDTO objStockOutAuthorizationTM)
        {
            // Sends every DTO field as a procedure parameter, including the current Id. It then
            // overwrites the DTO's Id with the first column of the first row the procedure
            // returns, so the caller's object changes as well as the returned value.
            IDbConnection conn = null;
            IDbCommand dbCmd = null;
            try
            {
                // Assigning to the outer conn variable inside the using statement lets the finally
                // block still reach the connection after the using block has disposed it.
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    // The procedure name is passed as command text, so CommandType has to be set
                    // to StoredProcedure below before the command runs.
                    using (dbCmd = DataFactory.CreateCommand("CREATEStockOutAuthorizationTM", conn))
                    {
                        dbCmd.CommandType = CommandType.StoredProcedure;
                        dbCmd.Parameters.Add(DataFactory.CreateParameter("Id", objStockOutAuthorizationTM.Id));
						dbCmd.Parameters.Add(DataFactory.CreateParameter("RefId", objStockOutAuthorizationTM.RefId));
						dbCmd.Parameters.Add(DataFactory.CreateParameter("ApprovedBy",objStockOutAuthorizationTM.ApprovedBy));
						dbCmd.Parameters.Add(DataFactory.CreateParameter("ApprovedAt", objStockOutAuthorizationTM.ApprovedAt));
						dbCmd.Parameters.Add(DataFactory.CreateParameter("ApprovedLevel", objStockOutAuthorizationTM.ApprovedLevel));
						dbCmd.Parameters.Add(DataFactory.CreateParameter("Type",objStockOutAuthorizationTM.Type));
						dbCmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStockOutAuthorizationTM.CreatedBy));
						dbCmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStockOutAuthorizationTM.CreatedAt));
						dbCmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStockOutAuthorizationTM.ModifiedBy));
						dbCmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStockOutAuthorizationTM.ModifiedAt));
						dbCmd.Parameters.Add(DataFactory.CreateParameter("AuthId", objStockOutAuthorizationTM.AuthId));
						dbCmd.Parameters.Add(DataFactory.CreateParameter("Status",objStockOutAuthorizationTM.Status));
						dbCmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objStockOutAuthorizationTM.IsActive));
						// If the procedure returns no row, Convert.ToInt32(null) yields 0, so both
						// the DTO Id and the return value become 0. If the procedure selects a new
						// key of 57, the Id becomes 57. A DBNull result throws
						// InvalidCastException, and the general catch below handles it.
						objStockOutAuthorizationTM.Id = Convert.ToInt32(dbCmd.ExecuteScalar());
					}
                }
            }
            catch (SqlException ex)
            {
                // The SqlException's own message and stack are not kept. The new exception holds
                // only the shared ERPExceptionlog.DbException text and has no inner exception.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Any other failure, such as a conversion error, is rewrapped with the same
                // message, and the original is kept as InnerException.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Runs on success and on failure alike, after the using blocks have already ended;
                // the connection is closed only if its state is not Closed.
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            // Read after finally has run, so this returns the Id that ExecuteScalar set, or 0 as
            // traced above.
            return objStockOutAuthorizationTM.Id;
        }

        /// <summary>
        /// Update StockOutAuthorizationTM detail
        /// </summary>
        /// <param name="objStockOutAuthorizationTM"></param>
		internal bool Update(CoreDomain.StockOutAuthorizationTMDTO objStockOutAuthorizationTM)
        {
            IDbConnection conn = null;
            IDbCommand dbCmd = null;
            // result stays 0 unless the procedure returns a positive scalar, so a procedure that
            // selects nothing makes Update report false.
            int result = 0;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (dbCmd = DataFactory.CreateCommand("UPDATEStockOutAuthorizationTM", conn))
                    {
                        dbCmd.CommandType = CommandType.StoredProcedure;
                        // Update sends the same thirteen parameters as Create, including CreatedBy
                        // and CreatedAt, so the DTO's current values for those fields are passed
                        // to the procedure as they are.
                        dbCmd.Parameters.Add(DataFactory.CreateParameter("Id", objStockOutAuthorizationTM.Id));
						dbCmd.Parameters.Add(DataFactory.CreateParameter("RefId", objStockOutAuthorizationTM.RefId));
						dbCmd.Parameters.Add(DataFactory.CreateParameter("ApprovedBy",objStockOutAuthorizationTM.ApprovedBy));
						dbCmd.Parameters.Add(DataFactory.CreateParameter("ApprovedAt",objStockOutAuthorizationTM.ApprovedAt));
						dbCmd.Parameters.Add(DataFactory.CreateParameter("ApprovedLevel", objStockOutAuthorizationTM.ApprovedLevel));
						dbCmd.Parameters.Add(DataFactory.CreateParameter("Type",objStockOutAuthorizationTM.Type));
						dbCmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStockOutAuthorizationTM.CreatedBy));
						dbCmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStockOutAuthorizationTM.CreatedAt));
						dbCmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStockOutAuthorizationTM.ModifiedBy));
						dbCmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStockOutAuthorizationTM.ModifiedAt));
						dbCmd.Parameters.Add(DataFactory.CreateParameter("AuthId", objStockOutAuthorizationTM.AuthId));
						dbCmd.Parameters.Add(DataFactory.CreateParameter("Status",objStockOutAuthorizationTM.Status));
						dbCmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objStockOutAuthorizationTM.IsActive));
						// The success flag comes from the procedure's returned scalar, not from a
						// rows-affected count. A returned 1 gives true, while 0, a negative number
						// or no row at all gives false.
						result = Convert.ToInt32(dbCmd.ExecuteScalar());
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
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            if(result > 0)
            {
	            return true;
            }
            else
            {
	            return false;
            }
        }

        /// <summary>
        /// Get StockOutAuthorizationTM detail by ID
        /// </summary>
		/// <param name="Id"></param>
        internal CoreDomain.StockOutAuthorizationTMDTO GetByID(int Id)
        {
            // Returns null when the procedure yields no rows. If it yields several rows, the loop
            // builds a new DTO for each one and only the last row is returned.
            IDbConnection conn = null;
            IDbCommand dbCmd = null;
			IDataReader reader = null;
			CoreDomain.StockOutAuthorizationTMDTO objStockOutAuthorizationTM = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    // Opens the connection only when it reports Closed, so a connection that is
                    // already open is used as it is.
                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    using (dbCmd = DataFactory.CreateCommand("GETStockOutAuthorizationTMByID", conn))
                    {
                        dbCmd.CommandType = CommandType.StoredProcedure;
                        dbCmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        // The reader is not closed here explicitly; it is read inside the command
                        // and connection using blocks, before they are disposed.
                        reader = dbCmd.ExecuteReader();
                        while (reader.Read())
                        {
							objStockOutAuthorizationTM = new CoreDomain.StockOutAuthorizationTMDTO();
							// Id, RefId, ApprovedBy, ApprovedAt, ApprovedLevel, CreatedBy,
							// CreatedAt and IsActive are converted without a DBNull check, so a
							// NULL in any of them throws InvalidCastException, which the general
							// catch rewraps. Type and Status go through Convert.ToString, which
							// does not throw on DBNull.
							objStockOutAuthorizationTM.Id = Convert.ToInt32(reader["Id"]);
							objStockOutAuthorizationTM.RefId = Convert.ToInt32(reader["RefId"]);
							objStockOutAuthorizationTM.ApprovedBy = Convert.ToInt32(reader["ApprovedBy"]);
							objStockOutAuthorizationTM.ApprovedAt = Convert.ToDateTime(reader["ApprovedAt"]);
							objStockOutAuthorizationTM.ApprovedLevel = Convert.ToInt32(reader["ApprovedLevel"]);
							objStockOutAuthorizationTM.Type = Convert.ToString(reader["Type"]);
							objStockOutAuthorizationTM.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
							objStockOutAuthorizationTM.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
							// Only ModifiedBy, ModifiedAt and AuthId are checked for NULL here;
							// when one is NULL, that property keeps whatever value a new DTO
							// starts with.
							if(reader["ModifiedBy"]!=DBNull.Value) {objStockOutAuthorizationTM.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);}
							if(reader["ModifiedAt"]!=DBNull.Value) {objStockOutAuthorizationTM.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);}
							if(reader["AuthId"]!=DBNull.Value) {objStockOutAuthorizationTM.AuthId = Convert.ToInt32(reader["AuthId"]);}
							objStockOutAuthorizationTM.Status = Convert.ToString(reader["Status"]);
							objStockOutAuthorizationTM.IsActive = Convert.ToBoolean(reader["IsActive"]);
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
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return objStockOutAuthorizationTM;
        }

        /// <summary>
        /// Passes the date range and paging values through unchanged, with defaults of 0 sent as 0.
        /// It leaves row mapping to the private List(IDataReader) overload, which is chosen because
        /// the argument is a reader.
        /// </summary>
        internal List<CoreDomain.StockOutAuthorizationTMDTO> List(DateTime startDate, DateTime endDate, int pageNum = 0, int pageSize = 0)
        {

            List<CoreDomain.StockOutAuthorizationTMDTO> objList = null;
            IDbConnection conn = null;
            IDbCommand dbCmd = null;
            try
            {
                // con and conn refer to the same connection. The using statement disposes it
                // through con, while the finally block inspects it through conn.
                using (IDbConnection con = conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (IDbCommand command = dbCmd = DataFactory.CreateCommand("ListStockOutAuthorizationTM", conn))
                    {
                        dbCmd.CommandType = CommandType.StoredProcedure;
                        dbCmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        dbCmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        dbCmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        dbCmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        // List(reader) reads the reader to its end before the command and
                        // connection are disposed, so the mapping has to stay inside these blocks.
                        IDataReader reader = dbCmd.ExecuteReader();
                        objList = List(reader);
                    }
                }
                // Returning from inside try still runs finally before the caller receives the
                // list. The list is empty, not null, when no row matches.
                return objList;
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
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Get StockOutAuthorizationTM list which is filtered by input values
        /// </summary>
        /// <param name="ID"></param>
        internal List<CoreDomain.StockOutAuthorizationTMDTO> ListStockOutAuthorizationTMByStockOutMasterTMID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {

            // Follows the same flow as List(DateTime, DateTime, ...), with ID sent as an extra
            // parameter. The optional arguments are declared pageSize before pageNum, the reverse
            // of List, so callers passing them by position must use that order.
            List<CoreDomain.StockOutAuthorizationTMDTO> objList = null;
            IDbConnection conn = null;
            IDbCommand dbCmd = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (dbCmd = DataFactory.CreateCommand("ListStockOutAuthorizationTMByStockOutMasterTM", conn))
                    {
                        dbCmd.CommandType = CommandType.StoredProcedure;
                        dbCmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        dbCmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        dbCmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        dbCmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        dbCmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = dbCmd.ExecuteReader();
                        objList = List(reader);
                    }
                }
                return objList;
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
                {
                    conn.Close();
                }
            }
        }



		/// <summary>
		/// Get StockOutAuthorizationTM list which is filtered by input values
		/// </summary>
		/// <param name="ID"></param>
		internal List<CoreDomain.StockOutAuthorizationTMDTO> ListStockOutAuthorizationTMByAuthorizeMASID(int ID,DateTime startDate,DateTime endDate,  int pageSize = 0,int pageNum = 0)
		{

			// Mirrors ListStockOutAuthorizationTMByStockOutMasterTMID except for the procedure
			// name, and keeps the same pageSize-then-pageNum order of optional arguments.
			List<CoreDomain.StockOutAuthorizationTMDTO> objList = null;
			IDbConnection conn = null;
			IDbCommand dbCmd = null;
			try
			{
				using(conn = DataFactory.CreateConnection())
				{    
					conn.Open();
					using (dbCmd = DataFactory.CreateCommand("ListStockOutAuthorizationTMByAuthorizeMAS", conn))
					{
						dbCmd.CommandType = CommandType.StoredProcedure;
						dbCmd.Parameters.Add(DataFactory.CreateParameter("ID",ID));
						dbCmd.Parameters.Add(DataFactory.CreateParameter("StartDate",startDate));
						dbCmd.Parameters.Add(DataFactory.CreateParameter("EndDate",endDate));
						dbCmd.Parameters.Add(DataFactory.CreateParameter("PageNum",pageNum));
						dbCmd.Parameters.Add(DataFactory.CreateParameter("PageSize",pageSize));
						IDataReader reader = dbCmd.ExecuteReader();
						objList = List(reader);
						}
				}
				return objList;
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
				{
				conn.Close();
				}
			}
		}



        /// <summary>
        /// Delete StockOutAuthorizationTM detail
        /// </summary>
		/// <param name="id"></param>
        internal bool Delete(int id)
        {
            IDbConnection conn = null;
            IDbCommand dbCmd = null;
			// Check stays false unless the procedure's scalar is above 0. For example, a returned
			// 1 gives true, while no row gives Convert.ToInt32(null) = 0 and therefore false.
			bool Check=false;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    using (dbCmd = DataFactory.CreateCommand("DELETEStockOutAuthorizationTMByID", conn))
                    {
                        dbCmd.CommandType = CommandType.StoredProcedure;
                        dbCmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // Like Update, this judges success by the value the procedure selects, not
                        // by how many rows it affected.
                        if(Convert.ToInt32(dbCmd.ExecuteScalar())>0)
						{
						Check=true;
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
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
			// Read after finally, so the result is returned only once the connection has been
			// closed.
			return Check;
        }

        /// <summary>
        /// Maps each row of an already executed reader into a new DTO until Read returns false. The
        /// reader is not closed or disposed here, so the calling method's using blocks end its
        /// life.
        /// </summary>
        private List<CoreDomain.StockOutAuthorizationTMDTO> List(IDataReader reader)
        {
			List<CoreDomain.StockOutAuthorizationTMDTO> objList = new List<CoreDomain.StockOutAuthorizationTMDTO>();
			CoreDomain.StockOutAuthorizationTMDTO objStockOutAuthorizationTM;
            try
            {
                while (reader.Read())
                {
                    objStockOutAuthorizationTM = new CoreDomain.StockOutAuthorizationTMDTO();
    			    // Unlike GetByID, every column is guarded, so a NULL anywhere leaves that
    			    // property at its default instead of throwing. A column missing from the
    			    // result set still throws, because the indexer looks columns up by name.
    			    if(reader["Id"]!=DBNull.Value) {objStockOutAuthorizationTM.Id = Convert.ToInt32(reader["Id"]);}
					if(reader["RefId"]!=DBNull.Value) {objStockOutAuthorizationTM.RefId = Convert.ToInt32(reader["RefId"]);}
					if(reader["ApprovedBy"]!=DBNull.Value) {objStockOutAuthorizationTM.ApprovedBy = Convert.ToInt32(reader["ApprovedBy"]);}
					if(reader["ApprovedAt"]!=DBNull.Value) {objStockOutAuthorizationTM.ApprovedAt = Convert.ToDateTime(reader["ApprovedAt"]);}
					if(reader["ApprovedLevel"]!=DBNull.Value) {objStockOutAuthorizationTM.ApprovedLevel = Convert.ToInt32(reader["ApprovedLevel"]);}
					if(reader["Type"]!=DBNull.Value) {objStockOutAuthorizationTM.Type = Convert.ToString(reader["Type"]);}
					if(reader["CreatedBy"]!=DBNull.Value) {objStockOutAuthorizationTM.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);}
					if(reader["CreatedAt"]!=DBNull.Value) {objStockOutAuthorizationTM.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);}
					if(reader["ModifiedBy"]!=DBNull.Value) {objStockOutAuthorizationTM.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);}
					if(reader["ModifiedAt"]!=DBNull.Value) {objStockOutAuthorizationTM.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);}
					if(reader["AuthId"]!=DBNull.Value) {objStockOutAuthorizationTM.AuthId = Convert.ToInt32(reader["AuthId"]);}
					if(reader["Status"]!=DBNull.Value) {objStockOutAuthorizationTM.Status = Convert.ToString(reader["Status"]);}
					if(reader["IsActive"]!=DBNull.Value) {objStockOutAuthorizationTM.IsActive = Convert.ToBoolean(reader["IsActive"]);}
					objList.Add(objStockOutAuthorizationTM);
                }
            }
            catch (SqlException)
            {
                // A SqlException raised while reading is reduced to the shared message here. The
                // calling list method then sees a plain Exception, so its general catch wraps it
                // once more and keeps that message.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            // Returns an empty list, not null, when the reader has no rows.
            return objList;
        }
        #endregion

    }
}
