/*
 * Runs create, update, fetch-by-id, list and delete operations for AuthorizeMAS records by calling
 * stored procedures through the DataFactory helpers, one new connection per call. Each public
 * method opens a connection, builds a stored-procedure command, binds parameters from an
 * AuthorizeMASDTO or an id, and reads a single scalar or a result set. The list path hands its
 * open reader to a private overload that turns rows into DTOs, skipping NULL columns.
 * SqlExceptions become a generic Exception carrying only the ERPExceptionlog.DbException message.
 * Any other exception is rewrapped with its own message and kept as the inner exception.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CoreDomain;
using PlatformBaseLibrary;
using System.Collections.Generic;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Holds no fields, so calls share no state and can come in any order; every connection and
    /// command lives only inside a single method call.
    /// </summary>
    public class AuthorizeMASDBMgr
    {
        /// <summary>
        /// This method is used to Create AuthorizeMAS in SSMS
        /// </summary>
        /// <param name="objAuthorizeMAS"></param>
        /// <returns></returns>
        internal int Create(AuthorizeMASDTO objAuthorizeMAS)
        {
            // Declared before the try so that the finally block can reach it after the using block
            // has ended.
            IDbConnection conn = null;
            IDbCommand cmd = null;

            try
            {
                // The using block disposes the connection when it ends, before the finally block
                // runs.
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    // The stored procedure name is passed as command text; the CommandType set
                    // below makes the provider treat it as a procedure name and not as SQL.
                    using (cmd = DataFactory.CreateCommand("CREATEAuthorizeMAS", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;

                        // Parameter names carry no prefix here, so any prefixing is left to
                        // DataFactory.CreateParameter. Id is sent too, even though the call below
                        // overwrites it.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objAuthorizeMAS.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DocType", objAuthorizeMAS.DocType));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Category", objAuthorizeMAS.Category));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Condition", objAuthorizeMAS.Condition));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Condition1", objAuthorizeMAS.Condition1));
                        cmd.Parameters.Add(DataFactory.CreateParameter("MinAmount", objAuthorizeMAS.MinAmount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("MaxAmount", objAuthorizeMAS.MaxAmount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RoleId", objAuthorizeMAS.RoleId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Level", objAuthorizeMAS.Level));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SLA", objAuthorizeMAS.SLA));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SLAType", objAuthorizeMAS.SLAType));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objAuthorizeMAS.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objAuthorizeMAS.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objAuthorizeMAS.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objAuthorizeMAS.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("HospitalId", objAuthorizeMAS.HospitalId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("BranchId", objAuthorizeMAS.BranchId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objAuthorizeMAS.IsActive));
                        // Overwrites the caller's DTO Id with the first column of the first row
                        // the procedure returns. If no row comes back, ExecuteScalar gives null
                        // and Convert.ToInt32(null) gives 0, so Id becomes 0. A DBNull value makes
                        // Convert.ToInt32 throw InvalidCastException instead.
                        objAuthorizeMAS.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }          
                }
            }
            catch (SqlException)
            {
                // Replaces the SqlException with a new Exception carrying only the shared
                // DbException message; the SQL error text and inner exception are not kept.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                // This catch must follow the SqlException catch, because C# rejects a specific
                // catch placed after a general one. Here the original exception is kept as the
                // inner exception under its own message.
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                // Runs after the using block has already disposed the connection, so Close is only
                // called when the connection still reports a state other than Closed.
                if (conn.State != ConnectionState.Closed) conn.Close();
            }
            // Returns the Id set from the scalar result, which is the same value now stored on the
            // caller's DTO.
            return objAuthorizeMAS.Id;
        }

        /// <summary>
        /// This method is used to update AuthorizeMAS in SSMS
        /// </summary>
        /// <param name="objAuthorizeMAS"></param>
        /// <returns></returns>
        internal bool Update(AuthorizeMASDTO objAuthorizeMAS)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
            // Stays 0 unless the procedure returns a positive number, so the method returns false
            // in that case.
            int affectedRows = 0;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (cmd = DataFactory.CreateCommand("UPDATEAuthorizeMAS", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Binds the same eighteen parameters as Create, including CreatedBy and
                        // CreatedAt. Which columns the procedure actually writes is decided by
                        // UPDATEAuthorizeMAS itself.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objAuthorizeMAS.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DocType", objAuthorizeMAS.DocType));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Category", objAuthorizeMAS.Category));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Condition", objAuthorizeMAS.Condition));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Condition1", objAuthorizeMAS.Condition1));
                        cmd.Parameters.Add(DataFactory.CreateParameter("MinAmount", objAuthorizeMAS.MinAmount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("MaxAmount", objAuthorizeMAS.MaxAmount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RoleId", objAuthorizeMAS.RoleId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Level", objAuthorizeMAS.Level));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SLA", objAuthorizeMAS.SLA));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SLAType", objAuthorizeMAS.SLAType));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objAuthorizeMAS.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objAuthorizeMAS.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objAuthorizeMAS.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objAuthorizeMAS.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("HospitalId", objAuthorizeMAS.HospitalId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("BranchId", objAuthorizeMAS.BranchId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objAuthorizeMAS.IsActive));
                        // Reads the count from the procedure's first result value, not from
                        // ExecuteNonQuery. For example, a returned 1 gives true, while a null
                        // result becomes 0 and gives false.
                        affectedRows = Convert.ToInt32(cmd.ExecuteScalar());
                    }                    
                }
            }
            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed) conn.Close();
            }
            // Zero and negative counts both map to false.
            if (affectedRows > 0)
                return true;
            return false;
        }

        /// <summary>
        /// This method is used to get AuthorizeMAS record from SSMS on the basis of Id No
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        internal AuthorizeMASDTO GetByID(int Id)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            // Stays null when the procedure returns no rows, so callers get null for an id that is
            // not found.
            AuthorizeMASDTO authorizeMASDTO = null;

            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    // A newly created connection is expected to be Closed, so Open runs here just
                    // as it does in the other methods.
                    if (conn.State == ConnectionState.Closed)
                        conn.Open();
                    using (cmd = DataFactory.CreateCommand("GETAuthorizeMASByID", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        // The reader is not wrapped in a using block; it is used only while the
                        // connection is open inside this block.
                        reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            // A new DTO is made for each row, so if several rows come back, the
                            // last one read is returned.
                            authorizeMASDTO = new AuthorizeMASDTO();
                            // Unlike the private List overload, these conversions do not check for
                            // DBNull. A NULL in a numeric, date or bool column throws
                            // InvalidCastException, which the general catch then wraps.
                            authorizeMASDTO.Id = Convert.ToInt32(reader["Id"]);
                            authorizeMASDTO.DocType = Convert.ToString(reader["DocType"]);
                            authorizeMASDTO.Category = Convert.ToInt32(reader["Category"]);
                            authorizeMASDTO.Condition = Convert.ToString(reader["Condition"]);
                            authorizeMASDTO.Condition1 = Convert.ToString(reader["Condition1"]);
                            authorizeMASDTO.MinAmount = Convert.ToDecimal(reader["MinAmount"]);
                            authorizeMASDTO.MaxAmount = Convert.ToDecimal(reader["MaxAmount"]);
                            authorizeMASDTO.RoleId = Convert.ToInt32(reader["RoleId"]);
                            authorizeMASDTO.Level = Convert.ToInt32(reader["Level"]);
                            authorizeMASDTO.SLA = Convert.ToInt32(reader["SLA"]);
                            authorizeMASDTO.SLAType = Convert.ToString(reader["SLAType"]);
                            authorizeMASDTO.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            authorizeMASDTO.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            authorizeMASDTO.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            authorizeMASDTO.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            authorizeMASDTO.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                            authorizeMASDTO.BranchId = Convert.ToInt32(reader["BranchId"]);
                            authorizeMASDTO.IsActive = Convert.ToBoolean(reader["IsActive"]);
                        }                      
                    }
                }
            }
            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed) conn.Close();
            }
            // Holds either null or the DTO filled from the last row read.
            return authorizeMASDTO;
        }

        /// <summary>
        /// This method is used to get List of AuthorizeMAS records from SSMS
        /// </summary>
        /// <returns></returns>
        internal List<AuthorizeMASDTO> List()
        {
            // Set only when the private overload returns; if an exception is thrown, the method
            // exits by throwing and this value is never returned.
            List<AuthorizeMASDTO> authorizeMASDTO = null;
            IDbConnection conn = null;
            IDbCommand cmd = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (cmd = DataFactory.CreateCommand("ListAuthorizeMAS", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Takes no parameters, so the procedure decides which rows are listed.
                        IDataReader reader = cmd.ExecuteReader();
                        // Calls the private List(IDataReader) overload, chosen by argument type.
                        // It reads every row while the connection is still open, then returns.
                        authorizeMASDTO = List(reader);                        
                    }
                }
            }
            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed) conn.Close();
            }

            return authorizeMASDTO;
        }

        /// <summary>
        /// This method is used to delete AuthorizeMAS record from SSMS
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        internal bool Delete(int id)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
            // Becomes true only when the procedure reports a positive result.
            bool isDeleted = false;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    if (conn.State == ConnectionState.Closed)
                        conn.Open();
                    using (cmd = DataFactory.CreateCommand("DELETEAuthorizeMASByID", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));

                        // A null result (no row returned) converts to 0, while DBNull throws
                        // InvalidCastException and is wrapped by the general catch.
                        var result = Convert.ToInt32(cmd.ExecuteScalar());

                        // For example, a result of 1 marks the record deleted, while 0 or any
                        // negative value leaves false.
                        if (result > 0)
                        {
                            isDeleted = true;
                        }                        
                    }
                }
            }
            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed) conn.Close();
            }
            return isDeleted;
        }

        /// <summary>
        /// Used to List GetAllAuthorizeMAS
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private List<AuthorizeMASDTO> List(IDataReader reader)
        {
            // Created before reading, so a result set with no rows returns an empty list and not
            // null.
            List<AuthorizeMASDTO> listAuthorizeMAS = new List<AuthorizeMASDTO>();
            AuthorizeMASDTO authorizeMASDTO = null;
            try
            {
                while (reader.Read())
                {
                    // A new DTO is made for each row, so list entries never share an instance.
                    authorizeMASDTO = new AuthorizeMASDTO();
                    // Each column is converted only when it is not DBNull. NULL columns keep the
                    // DTO's default values, so a NULL row does not throw as it would in GetByID.
                    if (reader["Id"] != DBNull.Value)
                    {
                        authorizeMASDTO.Id = Convert.ToInt32(reader["Id"]);
                    }
                    if (reader["DocType"] != DBNull.Value)
                    {
                        authorizeMASDTO.DocType = Convert.ToString(reader["DocType"]);
                    }
                    if (reader["Category"] != DBNull.Value)
                    {
                        authorizeMASDTO.Category = Convert.ToInt32(reader["Category"]);
                    }
                    if (reader["Condition"] != DBNull.Value)
                    {
                        authorizeMASDTO.Condition = Convert.ToString(reader["Condition"]);
                    }
                    if (reader["Condition1"] != DBNull.Value)
                    {
                        authorizeMASDTO.Condition1 = Convert.ToString(reader["Condition1"]);
                    }
                    if (reader["MinAmount"] != DBNull.Value)
                    {
                        authorizeMASDTO.MinAmount = Convert.ToDecimal(reader["MinAmount"]);
                    }
                    if (reader["MaxAmount"] != DBNull.Value)
                    {
                        authorizeMASDTO.MaxAmount = Convert.ToDecimal(reader["MaxAmount"]);
                    }
                    if (reader["RoleId"] != DBNull.Value)
                    {
                        authorizeMASDTO.RoleId = Convert.ToInt32(reader["RoleId"]);
                    }
                    if (reader["Level"] != DBNull.Value)
                    {
                        authorizeMASDTO.Level = Convert.ToInt32(reader["Level"]);
                    }
                    if (reader["SLA"] != DBNull.Value)
                    {
                        authorizeMASDTO.SLA = Convert.ToInt32(reader["SLA"]);
                    }
                    if (reader["SLAType"] != DBNull.Value)
                    {
                        authorizeMASDTO.SLAType = Convert.ToString(reader["SLAType"]);
                    }
                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        authorizeMASDTO.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        authorizeMASDTO.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        authorizeMASDTO.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }
                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        authorizeMASDTO.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }
                    if (reader["HospitalId"] != DBNull.Value)
                    {
                        authorizeMASDTO.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    }
                    if (reader["BranchId"] != DBNull.Value)
                    {
                        authorizeMASDTO.BranchId = Convert.ToInt32(reader["BranchId"]);
                    }
                    if (reader["IsActive"] != DBNull.Value)
                    {
                        authorizeMASDTO.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    // Added after all columns are mapped, so rows keep the order the reader
                    // returned them in.
                    listAuthorizeMAS.Add(authorizeMASDTO);
                }
            }
            catch (SqlException)
            {
                // Catches SqlExceptions raised while reading rows. The caller's general catch then
                // wraps this Exception again with the same DbException message.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                // Conversion errors, such as a value that cannot be turned into the target type,
                // are wrapped here. The List() caller then wraps them once more, so the message
                // stays the same.
                throw new Exception(exp.Message, exp);
            }
            return listAuthorizeMAS;
        }
    }
}
