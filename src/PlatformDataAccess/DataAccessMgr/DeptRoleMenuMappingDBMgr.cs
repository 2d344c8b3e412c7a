/*
 * Stores and reads records that link a department-role entry to a menu and a module, using stored
 * procedures and mapping rows into DeptRoleMenuMappingDTO objects. Create, Update and Delete each
 * send parameters and interpret one scalar. GetByID maps a single row directly, while List passes
 * its reader to the private List(IDataReader) helper, which skips NULL columns. Each method opens
 * and disposes its own connection, so no order of calls is required. Failures reach callers only
 * as System.Exception: a SqlException becomes ERPExceptionlog.DbException without the inner error,
 * and others are rewrapped with their message.
 */
using System;
using System.Collections.Generic;
using CoreDomain;
using System.Data;
using System.Data.SqlClient;
using PlatformBaseLibrary;
using PlatformDataAccess.DataAccessMgr;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Has no fields; nothing is shared or cached between method calls.
    /// </summary>
    public class DeptRoleMenuMappingDBMgr
    {
        /// <summary>
        /// Function to create DeptRoleMenuMapping details.
        /// </summary>  
        /// <returns>DeptRoleMenuMapping_ID</returns> 
        internal int Create(DeptRoleMenuMappingDTO objDeptRoleMenuMapping)
        {
            // Declared before the try so that the finally block can still reach the connection.
            IDbConnection mOPmsConn = null;
            IDbCommand cmd = null;

            try
            {
                using (mOPmsConn = DataFactory.CreateConnection())
                {
                    mOPmsConn.Open();
                    // Only creation audit fields are bound. Unlike the department-role mapping, no
                    // Description, ModifiedBy or ModifiedAt is sent.
                    using (cmd = DataFactory.CreateCommand("CREATEDeptRoleMenuMapping", mOPmsConn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", objDeptRoleMenuMapping.ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DeptRoleID", objDeptRoleMenuMapping.DeptRoleID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("MenuID", objDeptRoleMenuMapping.MenuID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModuleID", objDeptRoleMenuMapping.ModuleID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objDeptRoleMenuMapping.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objDeptRoleMenuMapping.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objDeptRoleMenuMapping.IsActive));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsDelete", objDeptRoleMenuMapping.IsDelete));

                        // The scalar becomes the new key and is written back into the caller's
                        // DTO. A null scalar is turned into 0 by Convert.ToInt32.
                        objDeptRoleMenuMapping.ID = Convert.ToInt32(cmd.ExecuteScalar());
                    }

                }
            }
            catch (SqlException) { throw new Exception(ERPExceptionlog.DbException); }
            catch (Exception ex) { throw new Exception(ex.Message, ex); }
            finally
            {
                if (mOPmsConn.State != ConnectionState.Closed) { mOPmsConn.Close(); }
            }
            // Returns the key read back from the procedure, or 0 when nothing was returned.
            return objDeptRoleMenuMapping.ID;
        }

        /// <summary>
        /// Function to update DeptRoleMenuMapping details.
        /// </summary>  
        /// <returns>Response TRUE or FALSE</returns> 
        internal bool Update(DeptRoleMenuMappingDTO objDeptRoleMenuMapping)
        {
            IDbConnection mOPmsConn = null;
            IDbCommand cmd = null;

            int id = 0;

            try
            {
                using (mOPmsConn = DataFactory.CreateConnection())
                {
                    mOPmsConn.Open();
                    // Sends the same eight values as Create, CreatedBy and CreatedAt included, so
                    // an update carries whatever creation data the DTO currently holds.
                    using (cmd = DataFactory.CreateCommand("UPDATEDeptRoleMenuMapping", mOPmsConn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", objDeptRoleMenuMapping.ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DeptRoleID", objDeptRoleMenuMapping.DeptRoleID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("MenuID", objDeptRoleMenuMapping.MenuID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModuleID", objDeptRoleMenuMapping.ModuleID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objDeptRoleMenuMapping.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objDeptRoleMenuMapping.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objDeptRoleMenuMapping.IsActive));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsDelete", objDeptRoleMenuMapping.IsDelete));

                        // Worked example: a scalar of 1 sets id to 1 and the method returns true;
                        // a null scalar becomes 0 and the method returns false.
                        id = Convert.ToInt32(cmd.ExecuteScalar());

                    }

                }
            }
            catch (SqlException) { throw new Exception(ERPExceptionlog.DbException); }
            catch (Exception ex) { throw new Exception(ex.Message, ex); }
            finally
            {
                if (mOPmsConn.State != ConnectionState.Closed) { mOPmsConn.Close(); }
            }
            // Any positive scalar counts as success.
            if (id > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// DeptRoleMenuMapping Details by ID.
        /// </summary> 
        /// <returns>DeptRoleMenuMapping Details</returns> 
        internal DeptRoleMenuMappingDTO GetByID(int Id)
        {
            IDbConnection mOPmsConn = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            DeptRoleMenuMappingDTO objDeptRoleMenuMapping = null;
            try
            {
                using (mOPmsConn = DataFactory.CreateConnection())
                {
                    if (mOPmsConn.State == ConnectionState.Closed) { mOPmsConn.Open(); }
                    using (cmd = DataFactory.CreateCommand("GETDeptRoleMenuMappingByID", mOPmsConn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        reader = cmd.ExecuteReader();
                        // Each row overwrites the result, so the last row wins; with no rows the
                        // method returns null.
                        while (reader.Read())
                        {
                            objDeptRoleMenuMapping = new DeptRoleMenuMappingDTO();
                            // There are no DBNull checks here: a NULL in any of these columns
                            // makes Convert throw InvalidCastException, which the general catch
                            // rewraps.
                            objDeptRoleMenuMapping.ID = Convert.ToInt32(reader["ID"]);
                            objDeptRoleMenuMapping.DeptRoleID = Convert.ToInt16(reader["DeptRoleID"]);
                            objDeptRoleMenuMapping.MenuID = Convert.ToInt32(reader["MenuID"]);
                            objDeptRoleMenuMapping.ModuleID = Convert.ToInt16(reader["ModuleID"]);
                            objDeptRoleMenuMapping.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objDeptRoleMenuMapping.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objDeptRoleMenuMapping.IsActive = Convert.ToBoolean(reader["IsActive"]);
                            objDeptRoleMenuMapping.IsDelete = Convert.ToBoolean(reader["IsDelete"]);
                        }
                    }
                }
            }
            catch (SqlException) { throw new Exception(ERPExceptionlog.DbException); }
            catch (Exception ex) { throw new Exception(ex.Message, ex); }
            finally
            {
                if (mOPmsConn.State != ConnectionState.Closed) { mOPmsConn.Close(); }
            }
            return objDeptRoleMenuMapping;
        }

        /// <summary>
        /// Lists all the DeptRoleMenuMapping Details.
        /// </summary> 
        /// <returns>List of DeptRoleMenuMapping Details</returns> 
        internal List<DeptRoleMenuMappingDTO> List()
        {
            // Stays null only when an exception is thrown; the helper always returns a list.
            List<DeptRoleMenuMappingDTO> ObjectList = null;
            IDbConnection mOPmsConn = null;
            IDbCommand cmd = null;
            try
            {
                using (mOPmsConn = DataFactory.CreateConnection())
                {
                    mOPmsConn.Open();
                    using (cmd = DataFactory.CreateCommand("ListDeptRoleMenuMapping", mOPmsConn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        var reader = cmd.ExecuteReader();
                        // Exceptions from the helper are already wrapped as plain Exception, so
                        // they are wrapped once more here with the same message.
                        ObjectList = List(reader);
                    }
                }
            }
            catch (SqlException) { throw new Exception(ERPExceptionlog.DbException); }
            catch (Exception ex) { throw new Exception(ex.Message, ex); }
            finally
            {
                if (mOPmsConn.State != ConnectionState.Closed) { mOPmsConn.Close(); }
            }
            return ObjectList;
        }

        /// <summary>
        /// Delete the DeptRoleMenuMapping Details.
        /// </summary> 
        /// <returns>Response TRUE or FALSE</returns>
        internal bool Delete(int id)
        {
            IDbConnection mOPmsConn = null;
            IDbCommand cmd = null;
            // Stays false unless the procedure returns a positive scalar.
            bool response = false;
            try
            {
                using (mOPmsConn = DataFactory.CreateConnection())
                {
                    if (mOPmsConn.State == ConnectionState.Closed) { mOPmsConn.Open(); }
                    using (cmd = DataFactory.CreateCommand("DELETEDeptRoleMenuMappingByID", mOPmsConn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));

                        // A result of 1 gives true; 0 or a null result (which becomes 0) gives
                        // false.
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                            response = true;

                    }
                }
            }
            catch (SqlException) { throw new Exception(ERPExceptionlog.DbException); }
            catch (Exception ex) { throw new Exception(ex.Message, ex); }
            finally
            {
                if (mOPmsConn.State != ConnectionState.Closed) { mOPmsConn.Close(); }
            }
            return response;
        }

        /// <summary>
        /// Maps each remaining row of an executed reader into a new DTO, skipping DBNull columns so
        /// that those properties keep their defaults. All eight columns are read by name, so a
        /// result set that lacks one of them throws, and the error is rewrapped.
        /// </summary>
        private List<DeptRoleMenuMappingDTO> List(IDataReader reader)
        {
            List<DeptRoleMenuMappingDTO> ObjectList = new List<DeptRoleMenuMappingDTO>();
            DeptRoleMenuMappingDTO objDeptRoleMenuMapping = null;
            try
            {
                while (reader.Read())
                {
                    // A fresh DTO is made per row so that list entries never share an instance.
                    objDeptRoleMenuMapping = new DeptRoleMenuMappingDTO();
                    if (reader["ID"] != DBNull.Value)
                        objDeptRoleMenuMapping.ID = Convert.ToInt32(reader["ID"]);

                    if (reader["DeptRoleID"] != DBNull.Value)
                        objDeptRoleMenuMapping.DeptRoleID = Convert.ToInt16(reader["DeptRoleID"]);

                    if (reader["MenuID"] != DBNull.Value)
                        objDeptRoleMenuMapping.MenuID = Convert.ToInt32(reader["MenuID"]);

                    if (reader["ModuleID"] != DBNull.Value)
                        objDeptRoleMenuMapping.ModuleID = Convert.ToInt16(reader["ModuleID"]);

                    if (reader["CreatedBy"] != DBNull.Value)
                        objDeptRoleMenuMapping.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);

                    if (reader["CreatedAt"] != DBNull.Value)
                        objDeptRoleMenuMapping.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);

                    if (reader["IsActive"] != DBNull.Value)
                        objDeptRoleMenuMapping.IsActive = Convert.ToBoolean(reader["IsActive"]);

                    if (reader["IsDelete"] != DBNull.Value)
                        objDeptRoleMenuMapping.IsDelete = Convert.ToBoolean(reader["IsDelete"]);

                    // Rows are added in the order the procedure returns them.
                    ObjectList.Add(objDeptRoleMenuMapping);
                }
            }
            catch (SqlException) { throw new Exception(ERPExceptionlog.DbException); }
            catch (Exception ex) { throw new Exception(ex.Message, ex); }
            // Empty, not null, when the reader has no rows.
            return ObjectList;
        }
    }
}
