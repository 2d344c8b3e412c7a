/*
 * Reads and writes pack-size records through stored procedures. Each method except the private
 * reader overload opens its own connection from DataFactory, builds a stored-procedure command,
 * and binds values from or into a PackSizeMASDTO. Create, Update, Delete and Active judge their
 * outcome from the single scalar returned by ExecuteScalar. GetByID maps rows by hand, while List
 * passes its reader to the private List(IDataReader) overload, which skips NULL columns. Every
 * method turns a SqlException into a plain Exception carrying only the ERPExceptionlog.DbException
 * text, and wraps any other exception with its message and inner exception kept.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PlatformBaseLibrary;
using CoreDomain;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Holds no fields, so its methods share no state and can be called in any order, each opening
    /// and closing its own connection.
    /// </summary>
    public class PackSizeMASDBMgr
    {
        /// <summary>
        /// Sends every DTO field, including Id and EntityId, to CREATEPackSizeMAS. It writes the
        /// scalar the procedure returns into objPackSizeMAS.Id, so the caller's object is changed
        /// as well as the value being returned.
        /// </summary>
        internal int Create(PackSizeMASDTO objPackSizeMAS)
        {
            // Declared outside the try so the finally block can reach it after the using block
            // ends.
            IDbConnection conn = null;
            IDbCommand sqlCommand = null;

            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    // The connection must be open before ExecuteScalar runs. The using block
                    // disposes it on exit, including when an exception escapes.
                    conn.Open();
                    using (sqlCommand = DataFactory.CreateCommand("CREATEPackSizeMAS", conn))
                    {
                        // Without StoredProcedure, the command text would be sent as a SQL batch
                        // rather than treated as a procedure name.
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("Id", objPackSizeMAS.Id));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("Code", objPackSizeMAS.Code));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("Name", objPackSizeMAS.Name));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("Qty", objPackSizeMAS.Qty));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("IsActive", objPackSizeMAS.IsActive));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objPackSizeMAS.ModifiedBy));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objPackSizeMAS.ModifiedAt));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objPackSizeMAS.CreatedBy));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objPackSizeMAS.CreatedAt));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("HospitalId", objPackSizeMAS.HospitalId));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("BranchId", objPackSizeMAS.BranchId));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("EntityId", objPackSizeMAS.EntityId));

                        // ExecuteScalar returns the first column of the first row. Convert.ToInt32
                        // turns a null result (no rows) into 0, turns a numeric such as decimal 15
                        // into 15, and throws on DBNull. For example, if the procedure selects 15
                        // as the key, Id becomes 15 and Create returns 15.
                        objPackSizeMAS.Id = System.Convert.ToInt32(sqlCommand.ExecuteScalar());
                    }
                }
                // Reached only after both using blocks have disposed the command and the
                // connection.
                return objPackSizeMAS.Id;
            }
            catch (SqlException sqlException)
            {
                // The SqlException's message and stack are not carried forward. Callers see only
                // the shared DbException text, with no inner exception.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exception)
            {
                // Any other failure, such as a conversion error, is rethrown with the same message
                // and the original as InnerException, so its details survive.
                throw new Exception(exception.Message, exception);
            }
            finally
            {
                // Runs on success and on failure. By this point the using block has already
                // disposed the connection, so this check usually finds it closed.
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Sends the DTO fields to UPDATEPackSizeMAS and judges success from the scalar the
        /// procedure returns, not from a rows-affected count. The true/false decision is made after
        /// the finally block, so the connection is closed before the result is returned.
        /// </summary>
        internal bool Update(PackSizeMASDTO objPackSizeMAS)
        {
            IDbConnection conn = null;
            IDbCommand sqlCommand = null;
            // Stays 0 if the procedure returns no row, which makes Update return false.
            int id = 0;

            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (sqlCommand = DataFactory.CreateCommand("UPDATEPackSizeMAS", conn))
                    {
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("Id", objPackSizeMAS.Id));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("Code", objPackSizeMAS.Code));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("Name", objPackSizeMAS.Name));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("Qty", objPackSizeMAS.Qty));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("IsActive", objPackSizeMAS.IsActive));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objPackSizeMAS.ModifiedBy));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objPackSizeMAS.ModifiedAt));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objPackSizeMAS.CreatedBy));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objPackSizeMAS.CreatedAt));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("HospitalId", objPackSizeMAS.HospitalId));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("BranchId", objPackSizeMAS.BranchId));

                        // A returned 1 gives id = 1 and Update returns true. A returned 0, a
                        // negative value or an empty result gives false. A DBNull scalar throws
                        // and is wrapped below.
                        id = System.Convert.ToInt32(sqlCommand.ExecuteScalar());
                    }
                }


            }
            catch (SqlException sqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message, exception);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            if (id > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Looks up a record through GETPackSizeMASByID and maps it column by column. Returns null
        /// when the procedure yields no rows. If several rows come back, each replaces the previous
        /// object, so the last row wins.
        /// </summary>
        internal PackSizeMASDTO GetByID(int Id)
        {
            IDbConnection conn = null;
            IDbCommand sqlCommand = null;
            IDataReader reader = null;

            PackSizeMASDTO objPackSizeMAS = null;

            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    // Opens the connection only when it is Closed, so a connection handed back
                    // already open is used as it is.
                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    using (sqlCommand = DataFactory.CreateCommand("GETPackSizeMASByID", conn))
                    {
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        reader = sqlCommand.ExecuteReader();

                        while (reader.Read())
                        {
                            objPackSizeMAS = new PackSizeMASDTO();
                            // Unlike the private List(IDataReader) mapper, nothing here checks for
                            // DBNull. A NULL in a numeric, boolean or date column makes Convert
                            // throw InvalidCastException, which surfaces as the wrapped Exception.
                            // A NULL Code or Name becomes an empty string instead.
                            objPackSizeMAS.Id = System.Convert.ToInt32(reader["Id"]);
                            objPackSizeMAS.Code = System.Convert.ToString(reader["Code"]);
                            objPackSizeMAS.Name = System.Convert.ToString(reader["Name"]);
                            // Qty is held as a double, so a SQL decimal such as 2.50 becomes 2.5.
                            objPackSizeMAS.Qty = System.Convert.ToDouble(reader["Qty"]);
                            objPackSizeMAS.IsActive = System.Convert.ToBoolean(reader["IsActive"]);
                            objPackSizeMAS.ModifiedBy = System.Convert.ToInt32(reader["ModifiedBy"]);
                            objPackSizeMAS.ModifiedAt = System.Convert.ToDateTime(reader["ModifiedAt"]);
                            objPackSizeMAS.CreatedBy = System.Convert.ToInt32(reader["CreatedBy"]);
                            objPackSizeMAS.CreatedAt = System.Convert.ToDateTime(reader["CreatedAt"]);
                            objPackSizeMAS.HospitalId = System.Convert.ToInt32(reader["HospitalId"]);
                            // IsDeleted, RowNumber and EntityId are not read here, so they keep
                            // whatever value a new PackSizeMASDTO starts with.
                            objPackSizeMAS.BranchId = System.Convert.ToInt32(reader["BranchId"]);

                        }
                    }
                }
            }
            catch (SqlException sqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message, exception);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            // Null means no matching row was found, so callers must check before using the result.
            return objPackSizeMAS;
        }

        /// <summary>
        /// Runs ListPackSizeMAS with no parameters and hands row mapping to the private overload.
        /// The whole list is built before the using blocks close the connection.
        /// </summary>
        internal List<PackSizeMASDTO> List()
        {
            List<PackSizeMASDTO> objPackSizeMASList = null;
            IDbConnection conn = null;
            IDbCommand sqlCommand = null;

            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();

                    using (sqlCommand = DataFactory.CreateCommand("ListPackSizeMAS", conn))
                    {
                        sqlCommand.CommandType = CommandType.StoredProcedure;

                        IDataReader reader = sqlCommand.ExecuteReader();

                        // Must stay inside the command's using block, because the reader can only
                        // be read while its connection is open. Moving this call after the block
                        // would leave nothing readable.
                        objPackSizeMASList = List(reader);
                    }
                }
                // Returns an empty list, not null, when no rows come back, because the overload
                // creates its list before reading.
                return objPackSizeMASList;
            }
            catch (SqlException sqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message, exception);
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
        /// Calls DELETEPackSizeMASByID with the given id and returns true only when the procedure's
        /// scalar is greater than 0. What the row-level effect is depends on the procedure.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection conn = null;
            IDbCommand sqlCommand = null;
            // Starts false, so a missing result, 0 or a negative scalar all report failure.
            bool IsRes = false;

            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    using (sqlCommand = DataFactory.CreateCommand("DELETEPackSizeMASByID", conn))
                    {
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // A null scalar (no result row) converts to 0 and gives false. A DBNull
                        // scalar throws instead and comes back as the wrapped Exception.
                        if (System.Convert.ToInt32(sqlCommand.ExecuteScalar()) > 0)
                        {
                            IsRes = true;
                        }
                    }
                }
            }
            catch (SqlException sqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message, exception);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return IsRes;
        }

        /// <summary>
        /// Passes Id and Status unchanged to ActivePackSizeMASByID, so one call serves both true
        /// and false. Success follows the same positive-scalar rule as Delete: a returned 1 gives
        /// true, and 0 gives false.
        /// </summary>
        internal bool Active(int id, bool Status)
        {
            IDbConnection conn = null;
            IDbCommand sqlCommand = null;
            bool IsRes = false;

            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    using (sqlCommand = DataFactory.CreateCommand("ActivePackSizeMASByID", conn))
                    {
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // Status goes to the procedure as given; this method does not compare it
                        // with the record's current IsActive value.
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("Status", Status));
                        if (System.Convert.ToInt32(sqlCommand.ExecuteScalar()) > 0)
                        {
                            IsRes = true;
                        }
                    }
                }
            }
            catch (SqlException sqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message, exception);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return IsRes;
        }

        /// <summary>
        /// Turns the reader into new DTOs, one per row in the order returned. A property is
        /// assigned only when its column is not DBNull, so NULLs leave the DTO's starting value in
        /// place. Every column named here must exist in the result set, or the indexer throws and
        /// the error is wrapped. This method neither closes nor disposes the reader.
        /// </summary>
        private List<PackSizeMASDTO> List(IDataReader reader)
        {
            List<PackSizeMASDTO> objPackSizeMASList = new List<PackSizeMASDTO>();
            PackSizeMASDTO objPackSizeMAS = null;

            try
            {
                while (reader.Read())
                {
                    // A fresh object per row is required. Reusing one instance would make every
                    // list entry refer to the same data.
                    objPackSizeMAS = new PackSizeMASDTO();

                    if (reader["Id"] != System.DBNull.Value)
                    {
                        objPackSizeMAS.Id = System.Convert.ToInt32(reader["Id"]);
                    }
                    if (reader["Code"] != System.DBNull.Value)
                    {
                        objPackSizeMAS.Code = System.Convert.ToString(reader["Code"]);
                    }
                    if (reader["Name"] != System.DBNull.Value)
                    {
                        objPackSizeMAS.Name = System.Convert.ToString(reader["Name"]);
                    }
                    if (reader["Qty"] != System.DBNull.Value)
                    {
                        objPackSizeMAS.Qty = System.Convert.ToDouble(reader["Qty"]);
                    }
                    if (reader["IsActive"] != System.DBNull.Value)
                    {
                        objPackSizeMAS.IsActive = System.Convert.ToBoolean(reader["IsActive"]);
                    }
                    // IsDeleted and RowNumber are read only by this mapper, so ListPackSizeMAS
                    // must return these columns while GETPackSizeMASByID does not need to.
                    if (reader["IsDeleted"] != System.DBNull.Value)
                    {
                        objPackSizeMAS.IsDeleted = System.Convert.ToBoolean(reader["IsDeleted"]);
                    }
                    if (reader["ModifiedBy"] != System.DBNull.Value)
                    {
                        objPackSizeMAS.ModifiedBy = System.Convert.ToInt32(reader["ModifiedBy"]);
                    }
                    if (reader["ModifiedAt"] != System.DBNull.Value)
                    {
                        objPackSizeMAS.ModifiedAt = System.Convert.ToDateTime(reader["ModifiedAt"]);
                    }
                    if (reader["CreatedBy"] != System.DBNull.Value)
                    {
                        objPackSizeMAS.CreatedBy = System.Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (reader["CreatedAt"] != System.DBNull.Value)
                    {
                        objPackSizeMAS.CreatedAt = System.Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    if (reader["HospitalId"] != System.DBNull.Value)
                    {
                        objPackSizeMAS.HospitalId = System.Convert.ToInt32(reader["HospitalId"]);
                    }
                    if (reader["BranchId"] != System.DBNull.Value)
                    {
                        objPackSizeMAS.BranchId = System.Convert.ToInt32(reader["BranchId"]);
                    }
                    if (reader["RowNumber"] != System.DBNull.Value)
                    {
                        objPackSizeMAS.RowNumber = System.Convert.ToInt32(reader["RowNumber"]);
                    }

                    // Added after all columns are mapped, so each entry is complete when it joins
                    // the list.
                    objPackSizeMASList.Add(objPackSizeMAS);
                }
            }
            catch (SqlException sqlException)
            {
                // Reading rows can also raise SqlException, for example when a later result batch
                // fails. It gets the same message-only translation as the public methods.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message, exception);
            }
            return objPackSizeMASList;
        }


    }
}
