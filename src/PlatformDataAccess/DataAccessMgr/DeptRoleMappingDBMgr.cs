/*
 * Stores and reads department-to-role mapping records through stored procedures, turning result
 * rows into DeptRoleMappingDTO objects. Each data operation opens its own connection from
 * DataFactory, builds a stored-procedure command, binds named parameters, and then reads either
 * one scalar or a row set. The three list queries pass their open reader to the private
 * List(IDataReader) helper, which maps each row and tolerates NULL columns. Every operation turns
 * a SqlException into a plain Exception carrying ERPExceptionlog.DbException, and rewraps any
 * other exception with its message, so callers only ever catch System.Exception. The class keeps
 * no state between calls, so its methods can be called in any order.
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
    /// Has no fields, and every method creates and disposes its own connection and command, so an
    /// instance carries nothing from one call to the next.
    /// </summary>
    public class DeptRoleMappingDBMgr
    {
        /// <summary>
        /// Function to create DeptRoleMapping details.
        /// </summary>  
        /// <returns>DeptRoleMapping_ID</returns> 
        internal int Create(DeptRoleMappingDTO objDeptRoleMapping)
        {
            // Declared before the try so that the finally block can still reach the connection.
            IDbConnection mOPmsConn = null;
            IDbCommand cmd = null;

            // The SqlException catch must stay ahead of the general catch, or the general one
            // would take it. It replaces the provider's detail with ERPExceptionlog.DbException
            // and keeps no inner exception, while any other failure is rewrapped with the original
            // kept as InnerException.
            try
            {
                using (mOPmsConn = DataFactory.CreateConnection())
                {
                    mOPmsConn.Open();
                    // Every DTO property is sent as it stands, including ID and the
                    // Created/Modified audit fields, so any property the caller leaves unset
                    // reaches the procedure as its default value.
                    using (cmd = DataFactory.CreateCommand("CREATEDeptRoleMapping", mOPmsConn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", objDeptRoleMapping.ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DepartmentID", objDeptRoleMapping.DepartmentID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RoleID", objDeptRoleMapping.RoleID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Description", objDeptRoleMapping.Description));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objDeptRoleMapping.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objDeptRoleMapping.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objDeptRoleMapping.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objDeptRoleMapping.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objDeptRoleMapping.IsActive));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsDelete", objDeptRoleMapping.IsDelete));

                        // The procedure's scalar becomes the new key and is written back into the
                        // caller's DTO, so the object passed in is changed. If the procedure
                        // returns no row, ExecuteScalar gives null and Convert.ToInt32 turns it
                        // into 0.
                        objDeptRoleMapping.ID = Convert.ToInt32(cmd.ExecuteScalar());
                    }

                }
            }
            catch (SqlException) { throw new Exception(ERPExceptionlog.DbException); }
            catch (Exception ex) { throw new Exception(ex.Message, ex); }
            finally
            {
                // Closes only if the connection is still open; the using block has normally
                // released it by this point.
                if (mOPmsConn.State != ConnectionState.Closed) { mOPmsConn.Close(); }
            }
            // Returns the key read back from the procedure, or 0 when the procedure returned
            // nothing.
            return objDeptRoleMapping.ID;
        }

        /// <summary>
        /// Function to update DeptRoleMapping details.
        /// </summary>  
        /// <returns>Response TRUE or FALSE</returns> 
        internal bool Update(DeptRoleMappingDTO objDeptRoleMapping)
        {
            // Binds the same ten values as Create, but uses the scalar result only as a success
            // flag and does not write it back into the DTO.
            IDbConnection mOPmsConn = null;
            IDbCommand cmd = null;

            // Holds the procedure's scalar result; it stays 0 if the command fails before
            // returning a value.
            int id = 0;

            try
            {
                using (mOPmsConn = DataFactory.CreateConnection())
                {
                    mOPmsConn.Open();
                    using (cmd = DataFactory.CreateCommand("UPDATEDeptRoleMapping", mOPmsConn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", objDeptRoleMapping.ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DepartmentID", objDeptRoleMapping.DepartmentID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RoleID", objDeptRoleMapping.RoleID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Description", objDeptRoleMapping.Description));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objDeptRoleMapping.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objDeptRoleMapping.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objDeptRoleMapping.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objDeptRoleMapping.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objDeptRoleMapping.IsActive));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsDelete", objDeptRoleMapping.IsDelete));

                        // Worked example: a scalar of 1 gives id 1 and the method returns true; a
                        // null scalar becomes 0 and the method returns false.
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
            // Any positive scalar counts as success; zero or a negative value means false.
            if (id > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// DeptRoleMapping Details by ID.
        /// </summary> 
        /// <returns>DeptRoleMapping Details</returns> 
        internal DeptRoleMappingDTO GetByID(int Id)
        {
            // The reader is declared outside the using blocks so that it lives for the whole row
            // loop below.
            IDbConnection mOPmsConn = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            DeptRoleMappingDTO objDeptRoleMapping = null;
            try
            {
                using (mOPmsConn = DataFactory.CreateConnection())
                {
                    if (mOPmsConn.State == ConnectionState.Closed) { mOPmsConn.Open(); }
                    using (cmd = DataFactory.CreateCommand("GETDeptRoleMappingByID", mOPmsConn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        reader = cmd.ExecuteReader();
                        // Each row replaces objDeptRoleMapping, so if several rows come back the
                        // last one is returned, and if none come back the method returns null.
                        while (reader.Read())
                        {
                            objDeptRoleMapping = new DeptRoleMappingDTO();
                            // Unlike List(IDataReader), these conversions do not check for DBNull.
                            // A NULL in a numeric, date or flag column makes Convert throw
                            // InvalidCastException, which the general catch rewraps.
                            objDeptRoleMapping.ID = Convert.ToInt16(reader["ID"]);
                            objDeptRoleMapping.DepartmentID = Convert.ToInt32(reader["DepartmentID"]);
                            objDeptRoleMapping.RoleID = Convert.ToInt16(reader["RoleID"]);
                            objDeptRoleMapping.Description = Convert.ToString(reader["Description"]);
                            objDeptRoleMapping.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objDeptRoleMapping.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objDeptRoleMapping.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objDeptRoleMapping.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            objDeptRoleMapping.IsActive = Convert.ToBoolean(reader["IsActive"]);
                            objDeptRoleMapping.IsDelete = Convert.ToBoolean(reader["IsDelete"]);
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
            // Null when no row matched the Id.
            return objDeptRoleMapping;
        }

        /// <summary>
        /// Lists all the DeptRoleMapping Details.
        /// </summary> 
        /// <returns>List of DeptRoleMapping Details</returns> 
        internal List<DeptRoleMappingDTO> List()
        {
            // Stays null only if an exception is thrown; the helper always returns a list, so an
            // empty table gives an empty list.
            List<DeptRoleMappingDTO> ObjectList = null;
            IDbConnection mOPmsConn = null;
            IDbCommand cmd = null;
            try
            {
                using (mOPmsConn = DataFactory.CreateConnection())
                {
                    mOPmsConn.Open();
                    using (cmd = DataFactory.CreateCommand("ListDeptRoleMapping", mOPmsConn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        var reader = cmd.ExecuteReader();
                        // Exceptions from the helper arrive already wrapped as plain Exception, so
                        // the general catch here wraps them a second time with the same message.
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
        /// Lists all DeptRoleMapping Details.
        /// </summary> 
        /// <returns>List of DeptRoleMapping Details</returns> 
        internal List<DeptRoleMappingDTO> ListDeptRoleMappingByDepartmentID(int ID, DateTime startDate, DateTime endDate, int pageSize = 00, int pageNum = 00)
        {
            // Filters by department ID and a start/end date pair, and passes paging values
            // straight through. The defaults of 0 for pageSize and pageNum are sent as 0, and how
            // they are read is left to the procedure.
            List<DeptRoleMappingDTO> ObjectList = null;
            IDbConnection mOPmsConn = null;
            IDbCommand cmd = null;
            try
            {
                using (mOPmsConn = DataFactory.CreateConnection())
                {
                    mOPmsConn.Open();
                    using (cmd = DataFactory.CreateCommand("ListDeptRoleMappingByDepartment", mOPmsConn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The department ID is bound under the parameter name ID.
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        var reader = cmd.ExecuteReader();
                        // Uses the same NULL-tolerant mapping as List(), so any missing column
                        // values keep the DTO defaults.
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
        /// Mirrors the department query but calls ListDeptRoleMappingByRole, so ID here is a role
        /// ID. The dates and the paging values, whose defaults are 0, are forwarded unchanged.
        /// </summary>
        internal List<DeptRoleMappingDTO> ListDeptRoleMappingByRoleID(int ID, DateTime startDate, DateTime endDate, int pageSize = 00, int pageNum = 00)
        {
            List<DeptRoleMappingDTO> ObjectList = null;
            IDbConnection mOPmsConn = null;
            IDbCommand cmd = null;
            try
            {
                using (mOPmsConn = DataFactory.CreateConnection())
                {
                    mOPmsConn.Open();
                    using (cmd = DataFactory.CreateCommand("ListDeptRoleMappingByRole", mOPmsConn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        var reader = cmd.ExecuteReader();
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
        /// Delete the DeptRoleMapping Details.
        /// </summary> 
        /// <returns>Response TRUE or FALSE</returns>
        internal bool Delete(int id)
        {
            IDbConnection mOPmsConn = null;
            IDbCommand cmd = null;
            // Stays false unless the procedure reports a positive result.
            bool response = false;
            try
            {
                using (mOPmsConn = DataFactory.CreateConnection())
                {
                    if (mOPmsConn.State == ConnectionState.Closed) { mOPmsConn.Open(); }
                    using (cmd = DataFactory.CreateCommand("DELETEDeptRoleMappingByID", mOPmsConn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));

                        // The procedure's scalar decides the outcome: 1 gives true, while 0 or a
                        // null result (which Convert.ToInt32 turns into 0) gives false.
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
        /// Reads every remaining row of a reader that has already been executed and maps each one
        /// into a new DTO. Each column holding DBNull is skipped, so that property keeps whatever
        /// value the DTO constructor gives it. All ten columns are read by name, so a result set
        /// that lacks one of them throws, and the error is rewrapped.
        /// </summary>
        private List<DeptRoleMappingDTO> List(IDataReader reader)
        {
            List<DeptRoleMappingDTO> ObjectList = new List<DeptRoleMappingDTO>();
            DeptRoleMappingDTO objDeptRoleMapping = null;
            try
            {
                while (reader.Read())
                {
                    // A new DTO is made for each row so that list entries never share an instance.
                    objDeptRoleMapping = new DeptRoleMappingDTO();
                    if (reader["ID"] != DBNull.Value)
                        objDeptRoleMapping.ID = Convert.ToInt16(reader["ID"]);

                    if (reader["DepartmentID"] != DBNull.Value)
                        objDeptRoleMapping.DepartmentID = Convert.ToInt32(reader["DepartmentID"]);

                    if (reader["RoleID"] != DBNull.Value)
                        objDeptRoleMapping.RoleID = Convert.ToInt16(reader["RoleID"]);

                    if (reader["Description"] != DBNull.Value)
                        objDeptRoleMapping.Description = Convert.ToString(reader["Description"]);

                    if (reader["CreatedBy"] != DBNull.Value)
                        objDeptRoleMapping.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);

                    if (reader["CreatedAt"] != DBNull.Value)
                        objDeptRoleMapping.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);

                    if (reader["ModifiedBy"] != DBNull.Value)
                        objDeptRoleMapping.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);

                    if (reader["ModifiedAt"] != DBNull.Value)
                        objDeptRoleMapping.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);

                    if (reader["IsActive"] != DBNull.Value)
                        objDeptRoleMapping.IsActive = Convert.ToBoolean(reader["IsActive"]);

                    if (reader["IsDelete"] != DBNull.Value)
                        objDeptRoleMapping.IsDelete = Convert.ToBoolean(reader["IsDelete"]);

                    // Rows are added in the order the procedure returns them.
                    ObjectList.Add(objDeptRoleMapping);
                }
            }
            catch (SqlException) { throw new Exception(ERPExceptionlog.DbException); }
            catch (Exception ex) { throw new Exception(ex.Message, ex); }
            // Empty, not null, when the reader has no rows.
            return ObjectList;
        }
    }
}
