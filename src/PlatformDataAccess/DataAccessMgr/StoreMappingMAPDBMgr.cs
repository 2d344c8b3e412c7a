/*
 * Persists store mapping rows, each holding store, store mapping, department and sub-department
 * ids, by calling named stored procedures through DataFactory. Each internal method opens its own
 * connection, builds one command with named parameters taken from a StoreMappingMAPDTO or from its
 * arguments, runs it, and closes the connection in finally. Create, Update and Delete judge the
 * outcome from a single scalar. GetByID maps the reader inline, while List and the filtered, paged
 * ListStoreMappingMAPByStoreMASID pass their reader to the private List(IDataReader) overload. SQL
 * errors are replaced by the ERPExceptionlog.DbException message, and other errors are rewrapped
 * with their own message.
 */
using CoreDomain;
using PlatformBaseLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace PlatformDataAccess.DataAccessMgr
{
    public class StoreMappingMAPDBMgr
    {
        #region
        /// <summary>
        /// CREATEStoreMappingMAP 
        /// </summary>
        internal int Create(StoreMappingMAPDTO objStoreMappingMAP)
        {
            // Declared outside the using block so that the finally block below can still reach the
            // connection.
            IDbConnection conn = null;
            IDbCommand cmd = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    // The connection is opened before the command is built on it; running the
                    // command on an unopened connection would fail.
                    conn.Open();
                    using (cmd = DataFactory.CreateCommand("CREATEStoreMappingMAP", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Id goes in with whatever value the caller set; the scalar read below
                        // replaces it on the same DTO object.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objStoreMappingMAP.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StoreId", objStoreMappingMAP.StoreId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StoreMappingId", objStoreMappingMAP.StoreMappingId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SubDepartmentId", objStoreMappingMAP.SubDepartmentId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DepartmentId", objStoreMappingMAP.DepartmentId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStoreMappingMAP.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStoreMappingMAP.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStoreMappingMAP.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStoreMappingMAP.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objStoreMappingMAP.IsActive));

                        // Convert.ToInt32 maps a null scalar to 0, so if the procedure returns no
                        // row, Id becomes 0 and Create returns 0. A DBNull scalar instead throws
                        // InvalidCastException and leaves through the general catch.
                        objStoreMappingMAP.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException sqlexception)
            {
                // The SqlException is not chained: the caller sees only the fixed
                // ERPExceptionlog.DbException text. This clause must precede catch (Exception),
                // because the general clause would also match a SqlException.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exception)
            {
                // Non-SQL errors keep their message and are chained as InnerException, so the
                // original stack trace stays reachable.
                throw new Exception(exception.Message, exception);
            }
            finally
            {
                //close the connection
                if (conn.State != ConnectionState.Closed)
                {
                    // The finally block runs on success and after either catch rethrows; Close is
                    // called only when the state reports anything other than Closed.
                    conn.Close();
                }
            }
            // Returns the Id just stored on the DTO, which is the converted scalar.
            return objStoreMappingMAP.Id;
        }

        /// <summary>
        /// UPDATEStoreMappingMAP 
        /// </summary>
        internal bool Update(StoreMappingMAPDTO objStoreMappingMAP)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
            int result = 0;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (cmd = DataFactory.CreateCommand("UPDATEStoreMappingMAP", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The same ten named parameters as Create are sent, in the same order.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objStoreMappingMAP.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StoreId", objStoreMappingMAP.StoreId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StoreMappingId", objStoreMappingMAP.StoreMappingId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SubDepartmentId", objStoreMappingMAP.SubDepartmentId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DepartmentId", objStoreMappingMAP.DepartmentId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStoreMappingMAP.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStoreMappingMAP.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStoreMappingMAP.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStoreMappingMAP.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objStoreMappingMAP.IsActive));

                        // Only the first column of the first row counts; a null scalar becomes 0.
                        result = Convert.ToInt32(cmd.ExecuteScalar());
                    }

                }
            }
            catch (SqlException sqlexception)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message, exception);
            }
            finally
            {
                //close the connection
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }

            // For example, a scalar of 1 yields true, while 0, a negative number or no result row
            // (null, converted to 0) yields false.
            if (result > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// GETStoreMappingMAPByID 
        /// </summary>
        internal StoreMappingMAPDTO GetByID(int Id)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            StoreMappingMAPDTO objStoreMappingMAP = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    // The Closed check only matters if CreateConnection hands back a connection
                    // that is already open; a freshly closed one always reaches Open.
                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("GETStoreMappingMAPByID", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        reader = cmd.ExecuteReader();
                        // Each row replaces the variable with a fresh DTO, so with several rows
                        // the last one wins, and with none the method returns null.
                        while (reader.Read())
                        {
                            objStoreMappingMAP = new StoreMappingMAPDTO();
                            // Columns are converted without DBNull checks, unlike in
                            // List(IDataReader). A null in any of these columns throws
                            // InvalidCastException, which reaches the caller wrapped as a plain
                            // Exception. IsDeleted is not read on this path.
                            objStoreMappingMAP.Id = Convert.ToInt32(reader["Id"]);
                            objStoreMappingMAP.StoreId = Convert.ToInt32(reader["StoreId"]);
                            objStoreMappingMAP.StoreMappingId = Convert.ToInt32(reader["StoreMappingId"]);
                            objStoreMappingMAP.SubDepartmentId = Convert.ToInt32(reader["SubDepartmentId"]);
                            objStoreMappingMAP.DepartmentId = Convert.ToInt32(reader["DepartmentId"]);
                            objStoreMappingMAP.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objStoreMappingMAP.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objStoreMappingMAP.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objStoreMappingMAP.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            objStoreMappingMAP.IsActive = Convert.ToBoolean(reader["IsActive"]);

                        }
                    }
                }
            }
            catch (SqlException sqlexception)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message, exception);
            }
            finally
            {
                //close the connection
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            // This is null when no row matched the Id.
            return objStoreMappingMAP;
        }

        /// <summary>
        /// ListStoreMappingMAP 
        /// </summary>
        internal List<StoreMappingMAPDTO> List()
        {
            List<StoreMappingMAPDTO> objList = null;
            IDbConnection conn = null;
            IDbCommand cmd = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (cmd = DataFactory.CreateCommand("ListStoreMappingMAP", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        IDataReader reader = cmd.ExecuteReader();
                        // The helper reads the reader to the end before the using blocks dispose
                        // the command and connection.
                        objList = List(reader);
                    }
                }
            }
            catch (SqlException sqlexception)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message, exception);
            }
            finally
            {
                //close the connection
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return objList;
        }

        /// <summary>
        /// ListStoreMappingMAPByStoreMAS
        /// </summary>
        internal List<StoreMappingMAPDTO> ListStoreMappingMAPByStoreMASID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            List<StoreMappingMAPDTO> objList = null;
            IDbConnection conn = null;
            IDbCommand cmd = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (cmd = DataFactory.CreateCommand("ListStoreMappingMAPByStoreMAS", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // ID is the filter key passed to ListStoreMappingMAPByStoreMAS; the start
                        // and end dates are forwarded unchanged.
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        // pageNum and pageSize default to 0 and are sent unchanged; the procedure
                        // alone decides how 0 is treated.
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = cmd.ExecuteReader();
                        // Rows are mapped by the same helper as List(), so this procedure's result
                        // must carry the same columns, IsDeleted included. No rows gives an empty
                        // list.
                        objList = List(reader);
                    }
                }
            }
            catch (SqlException sqlexception)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message, exception);
            }
            finally
            {
                //close the connection
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            // The helper always returns a list, and any exception is rethrown before this line, so
            // a normal return never yields null.
            return objList;
        }

        /// <summary>
        /// DELETEStoreMappingMAPByID 
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
            bool deleted = false;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("DELETEStoreMappingMAPByID", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // A positive scalar, such as 1, marks the row as deleted; 0, a negative
                        // value or a null scalar leaves deleted false.
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            deleted = true;
                        }
                    }
                }
            }
            catch (SqlException sqlexception)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message, exception);
            }
            finally
            {
                //close the connection
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return deleted;
        }

        /// <summary>
        /// Maps all remaining rows of an already executed reader into DTOs. It does not open, close
        /// or dispose anything; the caller keeps ownership of the reader and the connection it
        /// depends on.
        /// </summary>
        private List<StoreMappingMAPDTO> List(IDataReader reader)
        {
            List<StoreMappingMAPDTO> objList = new List<StoreMappingMAPDTO>();
            StoreMappingMAPDTO objStoreMappingMAP = null;
            try
            {
                while (reader.Read())
                {
                    objStoreMappingMAP = new StoreMappingMAPDTO();
                    // Each column is assigned only when it is not DBNull. A null therefore leaves
                    // the property as a new StoreMappingMAPDTO has it, and one null column does
                    // not abort the whole list.
                    if (reader["Id"] != DBNull.Value)
                    {
                        objStoreMappingMAP.Id = Convert.ToInt32(reader["Id"]);
                    }
                    if (reader["StoreId"] != DBNull.Value)
                    {
                        objStoreMappingMAP.StoreId = Convert.ToInt32(reader["StoreId"]);
                    }
                    if (reader["StoreMappingId"] != DBNull.Value)
                    {
                        objStoreMappingMAP.StoreMappingId = Convert.ToInt32(reader["StoreMappingId"]);
                    }
                    if (reader["SubDepartmentId"] != DBNull.Value)
                    {
                        objStoreMappingMAP.SubDepartmentId = Convert.ToInt32(reader["SubDepartmentId"]);
                    }
                    if (reader["DepartmentId"] != DBNull.Value)
                    {
                        objStoreMappingMAP.DepartmentId = Convert.ToInt32(reader["DepartmentId"]);
                    }
                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        objStoreMappingMAP.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        objStoreMappingMAP.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        objStoreMappingMAP.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }
                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        objStoreMappingMAP.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }
                    if (reader["IsActive"] != DBNull.Value)
                    {
                        objStoreMappingMAP.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    // IsDeleted is mapped only on this path; GetByID never sets it.
                    if (reader["IsDeleted"] != DBNull.Value)
                    {
                        objStoreMappingMAP.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                    }

                    // Rows are added in the order the reader returns them; no sorting or
                    // de-duplication happens here.
                    objList.Add(objStoreMappingMAP);
                }
            }
            catch (SqlException sqlexception)
            {
                // A SqlException raised by reader.Read becomes an Exception with the DbException
                // message. The calling method then catches that as a general Exception and wraps
                // it once more with the same message, so the caller sees two nested Exception
                // layers.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message, exception);
            }
            // An empty result set gives an empty list, never null.
            return objList;
        }
        #endregion
    }
}
