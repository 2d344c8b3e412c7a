/*
 * Reads and writes supplier category master records through stored procedures, using a separate
 * connection for each call. Every public method opens a fresh connection from DataFactory and
 * builds a stored-procedure command whose named parameters come from a SupplierCategoryMASDTO or
 * an id. It runs the command and closes the connection again in finally. The full-list path hands
 * its open reader to the private List(IDataReader) mapper, while GetByID maps its row inline.
 * Failures leave as a plain Exception: SqlException becomes one carrying the
 * ERPExceptionlog.DbException message, and any other error is rewrapped with its message and kept
 * as the inner exception.
 */
using CoreDomain;
using PlatformBaseLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Holds no fields; each method creates and disposes its own connection and command, so calls
    /// share no state.
    /// </summary>
    public class SupplierCategoryMASDBMgr
    {
        /// <summary>
        /// Inserts a category by running CREATESupplierCategoryMAS with every DTO field, including
        /// Id, and takes the procedure's single scalar result as the new Id. A null scalar converts
        /// to 0, so a caller receiving 0 got no new id. A DBNull scalar makes Convert throw, which
        /// surfaces as the wrapped Exception.
        /// </summary>
        internal Int32 Create(SupplierCategoryMASDTO objSupplierCategoryMAS)
        {
            IDbConnection DBConnection = null;
            IDbCommand DBCommand = null;
            try
            {
                using (DBConnection = DataFactory.CreateConnection())
                {
                    // open connection
                    DBConnection.Open();
                    using (DBCommand = DataFactory.CreateCommand("CREATESupplierCategoryMAS", DBConnection))
                    {

                        DBCommand.CommandType = CommandType.StoredProcedure;
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("Id", objSupplierCategoryMAS.Id));
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("SupplierCatName", objSupplierCategoryMAS.SupplierCatName));
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("IsActive", objSupplierCategoryMAS.IsActive));
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objSupplierCategoryMAS.CreatedBy));
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objSupplierCategoryMAS.CreatedAt));
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objSupplierCategoryMAS.ModifiedBy));
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objSupplierCategoryMAS.ModifiedAt));

                        // Writing the result back into the DTO means the caller's object carries
                        // the new Id as well as the return value.
                        objSupplierCategoryMAS.Id = Convert.ToInt32(DBCommand.ExecuteScalar());

                    }
                }
            }
            catch (SqlException DbEx)
            {
                // Database errors are replaced by an Exception whose only content is the
                // ERPExceptionlog.DbException text, with no inner exception, so callers see that
                // message rather than a SqlException.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Any other failure keeps its message and travels on as the inner exception, so
                // the original type stays reachable through InnerException.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Close is guarded by the State check because the using block above normally
                // disposes and closes the connection first; Close is only needed when it is still
                // open.
                if (DBConnection.State != ConnectionState.Closed)
                {
                    DBConnection.Close();
                }
            }
            return objSupplierCategoryMAS.Id;
        }

        /// <summary>
        /// Sends all DTO fields to UPDATESupplierCategoryMAS and reads one scalar back. The method
        /// returns true only when that scalar is above zero: a procedure returning 1 gives true,
        /// while 0, a negative number or a null scalar (converted to 0) gives false.
        /// </summary>
        internal bool Update(SupplierCategoryMASDTO objSupplierCategoryMAS)
        {
            IDbConnection DBConnection = null;
            IDbCommand DBCommand = null;
            Int32 result = 0;
            try
            {
                using (DBConnection = DataFactory.CreateConnection())
                {
                    // open connection
                    DBConnection.Open();
                    using (DBCommand = DataFactory.CreateCommand("UPDATESupplierCategoryMAS", DBConnection))
                    {
                        DBCommand.CommandType = CommandType.StoredProcedure;
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("Id", objSupplierCategoryMAS.Id));
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("SupplierCatName", objSupplierCategoryMAS.SupplierCatName));
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("IsActive", objSupplierCategoryMAS.IsActive));
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objSupplierCategoryMAS.CreatedBy));
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objSupplierCategoryMAS.CreatedAt));
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objSupplierCategoryMAS.ModifiedBy));
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objSupplierCategoryMAS.ModifiedAt));
                        result = Convert.ToInt32(DBCommand.ExecuteScalar());
                    }
                }
            }
            catch (SqlException DbEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (DBConnection.State != ConnectionState.Closed)
                {
                    DBConnection.Close();
                }
            }
            // result keeps its initial 0 only if the command never ran, but that path rethrows, so
            // false here means the procedure itself reported 0 or less.
            if (result > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Looks up one category by Id through GETSupplierCategoryMASByID and returns null when no
        /// row comes back. Each row read replaces the DTO, so if several rows came back the last
        /// one wins. Unlike the private List mapper, columns are not checked for DBNull, so a null
        /// in an int, bool or date column makes Convert throw and the call fails with the wrapped
        /// Exception.
        /// </summary>
        internal SupplierCategoryMASDTO GetByID(int Id)
        {
            IDbConnection DBConnection = null;
            IDbCommand DBCommand = null;
            IDataReader Reader = null;
            SupplierCategoryMASDTO objSupplierCategoryMAS = null;
            try
            {
                using (DBConnection = DataFactory.CreateConnection())
                {
                    if (DBConnection.State == ConnectionState.Closed)
                        DBConnection.Open();
                    using (DBCommand = DataFactory.CreateCommand("GETSupplierCategoryMASByID", DBConnection))
                    {
                        DBCommand.CommandType = CommandType.StoredProcedure;
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        // The reader is drained inside the using blocks, while its connection is
                        // still open; the DTO must be fully built before the block disposes the
                        // connection.
                        Reader = DBCommand.ExecuteReader();
                        while (Reader.Read())
                        {
                            objSupplierCategoryMAS = new SupplierCategoryMASDTO();

                            objSupplierCategoryMAS.Id = Convert.ToInt32(Reader["Id"]);
                            objSupplierCategoryMAS.SupplierCatName = Convert.ToString(Reader["SupplierCatName"]);
                            objSupplierCategoryMAS.IsActive = Convert.ToBoolean(Reader["IsActive"]);
                            objSupplierCategoryMAS.CreatedBy = Convert.ToInt32(Reader["CreatedBy"]);
                            objSupplierCategoryMAS.CreatedAt = Convert.ToDateTime(Reader["CreatedAt"]);
                            objSupplierCategoryMAS.ModifiedBy = Convert.ToInt32(Reader["ModifiedBy"]);
                            objSupplierCategoryMAS.ModifiedAt = Convert.ToDateTime(Reader["ModifiedAt"]);
                        }
                    }
                }
            }
            catch (SqlException DBEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (DBConnection.State != ConnectionState.Closed)
                {
                    DBConnection.Close();
                }
            }
            return objSupplierCategoryMAS;
        }

        /// <summary>
        /// Returns every row from ListSupplierCategoryMAS, mapped by the private List(IDataReader)
        /// overload. The reader must be consumed inside the using blocks because the connection it
        /// reads from is disposed when they end, so only the finished list leaves. On success the
        /// result is never null; an empty result set gives an empty list.
        /// </summary>
        internal List<SupplierCategoryMASDTO> List()
        {
            List<SupplierCategoryMASDTO> lstSupplierCategoryMAS = null;
            IDbConnection DBConnection = null;
            IDbCommand DBCommand = null;
            try
            {
                using (DBConnection = DataFactory.CreateConnection())
                {
                    DBConnection.Open();
                    using (DBCommand = DataFactory.CreateCommand("ListSupplierCategoryMAS", DBConnection))
                    {
                        DBCommand.CommandType = CommandType.StoredProcedure;
                        IDataReader reader = DBCommand.ExecuteReader();
                        lstSupplierCategoryMAS = List(reader);
                    }
                }
                return lstSupplierCategoryMAS;
            }
            catch (SqlException DbEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (DBConnection.State != ConnectionState.Closed)
                {
                    DBConnection.Close();
                }
            }
        }

        /// <summary>
        /// Passes the id and a Status value to DELETESupplierCategoryMASByID and returns true only
        /// when its scalar result is above zero. A null scalar converts to 0 and gives false.
        /// Status is forwarded as given, and its effect is decided by the procedure.
        /// </summary>
        internal bool Delete(int id, Int32 Status)
        {
            IDbConnection DBConnection = null;
            IDbCommand DBCommand = null;
            bool Result = false;
            try
            {
                using (DBConnection = DataFactory.CreateConnection())
                {
                    if (DBConnection.State == ConnectionState.Closed)
                        DBConnection.Open();
                    using (DBCommand = DataFactory.CreateCommand("DELETESupplierCategoryMASByID", DBConnection))
                    {
                        DBCommand.CommandType = CommandType.StoredProcedure;
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("Status", Status));
                        if (Convert.ToInt32(DBCommand.ExecuteScalar()) > 0)
                        {
                            Result = true;
                        }
                    }
                }
            }
            catch (SqlException DBEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (DBConnection.State != ConnectionState.Closed)
                {
                    DBConnection.Close();
                }
            }
            return Result;
        }
        /// <summary>
        /// Maps each remaining row of an open reader to a new DTO and collects them in read order.
        /// Each column is checked against DBNull first, so a null column leaves that property at
        /// the value a new DTO starts with instead of making Convert throw. Every listed column
        /// must exist in the result set, since indexing a reader by a missing name fails. The
        /// caller owns the reader and its connection.
        /// </summary>
        private List<SupplierCategoryMASDTO> List(IDataReader reader)
        {
            List<SupplierCategoryMASDTO> lstSupplierCategoryMAS = new List<SupplierCategoryMASDTO>();
            SupplierCategoryMASDTO objSupplierCategoryMAS = null;
            try
            {
                while (reader.Read())
                {
                    objSupplierCategoryMAS = new SupplierCategoryMASDTO();

                    if (reader["Id"] != DBNull.Value)
                    {
                        objSupplierCategoryMAS.Id = Convert.ToInt32(reader["Id"]);
                    }
                    if (reader["SupplierCatName"] != DBNull.Value)
                    {
                        objSupplierCategoryMAS.SupplierCatName = Convert.ToString(reader["SupplierCatName"]);
                    }
                    if (reader["IsActive"] != DBNull.Value)
                    {
                        objSupplierCategoryMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        objSupplierCategoryMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        objSupplierCategoryMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        objSupplierCategoryMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }
                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        objSupplierCategoryMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }
                    lstSupplierCategoryMAS.Add(objSupplierCategoryMAS);
                }
            }
            catch (SqlException DbEx)
            {
                // Read can raise a SqlException mid-stream, and it is turned into the same
                // DbException-message Exception as in the public methods. When called from List(),
                // that new Exception is not a SqlException, so List's general catch wraps it once
                // more as the inner exception.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return lstSupplierCategoryMAS;
        }
    }
}
