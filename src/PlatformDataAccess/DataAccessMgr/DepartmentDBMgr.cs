/*
 * Creates, updates, reads, lists and deletes department records through stored procedures, opening
 * a new connection from DataFactory for each call. Create, Update and Delete bind DTO fields or an
 * id as named parameters and read one scalar back. Create stores that scalar as the new ID, and
 * Update and Delete count any value above zero as success. GetByID maps its rows into a single
 * DTO. The parameterless List passes its reader to the private List(IDataReader) overload, which
 * builds one DTO per row with NULL checks. A SqlException becomes an Exception carrying
 * ERPExceptionlog.DbException, and any other error is rewrapped with its message and inner
 * exception.
 */
using CoreDomain;
using PlatformBaseLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Has no fields, so each call opens and closes its own connection and nothing carries over
    /// between calls.
    /// </summary>
    public class DepartmentDBMgr
    {
        #region Creation
        /// <summary>
        /// Inserts through CREATEDepartment, sending the current ID along with every other field.
        /// It then stores the returned scalar in objDepartment.ID before returning it. A procedure
        /// that returns no row gives null, which Convert.ToInt32 maps to 0.
        /// </summary>
        internal int Create(DepartmentDTO objDepartment)
        {
            // Kept outside the try so that the finally block can check the connection's state.
            IDbConnection con = null;
            IDbCommand com = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (com = DataFactory.CreateCommand("CREATEDepartment", con))
                    {
                        // Required so the provider calls CREATEDepartment by name instead of
                        // running it as text.
                        com.CommandType = CommandType.StoredProcedure;

                        #region Parameters

                        com.Parameters.Add(DataFactory.CreateParameter("ID", objDepartment.ID));
                        com.Parameters.Add(DataFactory.CreateParameter("Name", objDepartment.Name));
                        com.Parameters.Add(DataFactory.CreateParameter("Description", objDepartment.Description));
                        com.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objDepartment.CreatedBy));
                        com.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objDepartment.CreatedAt));
                        com.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objDepartment.ModifiedBy));
                        com.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objDepartment.ModifiedAt));
                        com.Parameters.Add(DataFactory.CreateParameter("IsActive", objDepartment.IsActive));
                        // CustomerID, Priority and IsDelete are bound on both create and update,
                        // so the two procedures take the same eleven parameters.
                        com.Parameters.Add(DataFactory.CreateParameter("CustomerID", objDepartment.CustomerID));
                        com.Parameters.Add(DataFactory.CreateParameter("Priority", objDepartment.Priority));
                        com.Parameters.Add(DataFactory.CreateParameter("IsDelete", objDepartment.IsDelete));
                        objDepartment.ID = Convert.ToInt32(com.ExecuteScalar());
                    #endregion
                }


                }
            }
            catch (SqlException extst)
            {
                // The SqlException is swapped for a new Exception with only the
                // ERPExceptionlog.DbException message and no inner exception.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception errorobj)
            {
                // Other errors keep their message and travel on as InnerException of a new plain
                // Exception.
                throw new Exception(errorobj.Message, errorobj);
            }
            finally
            {
                // Executes after the using block has already disposed the connection, and closes
                // it only if its state is not Closed.
                if (con.State != ConnectionState.Closed)
                { con.Close(); }
            }

            return objDepartment.ID;
        }
        #endregion
        #region Updation

        /// <summary>
        /// Sends the same eleven fields as Create to UPDATEDepartment and returns true only when
        /// the scalar is above zero. For example, a returned 1 gives true, while 0 or an empty
        /// result (null, converted to 0) gives false.
        /// </summary>
        internal bool Update(DepartmentDTO objDepartment)
        {
            IDbConnection con = null;
            IDbCommand com = null;
            int result = 0;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (com = DataFactory.CreateCommand("UPDATEDepartment", con))
                    {
                        com.CommandType = CommandType.StoredProcedure;
                        #region Parameters

                        com.Parameters.Add(DataFactory.CreateParameter("ID", objDepartment.ID));
                        com.Parameters.Add(DataFactory.CreateParameter("Name", objDepartment.Name));
                        com.Parameters.Add(DataFactory.CreateParameter("Description", objDepartment.Description));
                        com.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objDepartment.CreatedBy));
                        com.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objDepartment.CreatedAt));
                        com.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objDepartment.ModifiedBy));
                        com.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objDepartment.ModifiedAt));
                        com.Parameters.Add(DataFactory.CreateParameter("IsActive", objDepartment.IsActive));
                        com.Parameters.Add(DataFactory.CreateParameter("CustomerID", objDepartment.CustomerID));
                        com.Parameters.Add(DataFactory.CreateParameter("Priority", objDepartment.Priority));
                        com.Parameters.Add(DataFactory.CreateParameter("IsDelete", objDepartment.IsDelete));

                        #endregion
                        result = Convert.ToInt32(com.ExecuteScalar());
                    }
                }

            }
            catch (SqlException extst)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception errorobj)
            {
                throw new Exception(errorobj.Message, errorobj);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                { con.Close(); }
            }
            if (result > 0)
            {
                return true;
            }
            else { return false; }


        }

        #endregion
        #region Search

        /// <summary>
        /// Calls GETDepartmentByID and returns null when no row comes back. When several rows come
        /// back, it returns the last one, since each row replaces objDepartment with a new DTO.
        /// </summary>
        internal DepartmentDTO GetByID(int Id)
        {
            IDbConnection con = null;
            IDbCommand com = null;
            IDataReader reader = null;
            DepartmentDTO objDepartment = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    // Opens only if the connection from the factory is still Closed.
                    if (con.State == ConnectionState.Closed)
                    {
                        con.Open();
                    }
                    using (com = DataFactory.CreateCommand("GETDepartmentByID", con))
                    {
                        com.CommandType = CommandType.StoredProcedure;
                        // The key is bound under the name "Id", while Create and Update use "ID"
                        // for the same field.
                        com.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        reader = com.ExecuteReader();
                        while (reader.Read())
                        {
                            objDepartment = new DepartmentDTO();
                            // Unlike List(IDataReader), these reads have no DBNull checks. A NULL
                            // in an integer, date or boolean column makes Convert throw
                            // InvalidCastException, which the general catch rewraps.
                            objDepartment.ID = Convert.ToInt32(reader["ID"]);
                            objDepartment.Name = Convert.ToString(reader["Name"]);
                            objDepartment.Description = Convert.ToString(reader["Description"]);
                            objDepartment.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objDepartment.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objDepartment.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objDepartment.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            objDepartment.IsActive = Convert.ToBoolean(reader["IsActive"]);
                            objDepartment.CustomerID = Convert.ToInt32(reader["CustomerID"]);
                            objDepartment.Priority = Convert.ToInt32(reader["Priority"]);
                            objDepartment.IsDelete = Convert.ToBoolean(reader["IsDelete"]);

                        }
                    }

                }
            }
            catch (SqlException extst)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception errorobj)
            {
                throw new Exception(errorobj.Message, errorobj);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                { con.Close(); }
            }


            return objDepartment;
        }
        #endregion
        #region        List
        /// <summary>
        /// Runs ListDepartment and returns the list built by the private List(IDataReader)
        /// overload. The finally block runs even though the return sits inside the try.
        /// </summary>
        internal List<DepartmentDTO> List()
        {
            List<DepartmentDTO> listDepartment = null;
            IDbConnection con = null;
            IDbCommand com = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (com = DataFactory.CreateCommand("ListDepartment", con))
                    {
                        com.CommandType = CommandType.StoredProcedure;
                        IDataReader reader = com.ExecuteReader();
                        // Rows are mapped here, inside both using blocks, because the reader needs
                        // the command and connection open until the last Read.
                        listDepartment = List(reader);
                    }

                }
                return listDepartment;
            }
            catch (SqlException extst)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception errorobj)
            {
                throw new Exception(errorobj.Message, errorobj);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                { con.Close(); }
            }
        }
        #endregion

        #region Deletion

        /// <summary>
        /// Calls DELETEDepartmentByID and returns true only when its scalar is above zero. A
        /// returned 0 or an empty result leaves result false.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection con = null;
            IDbCommand com = null;
            bool result = false;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    if (con.State == ConnectionState.Closed)
                    {
                        con.Open();
                    }
                    using (com = DataFactory.CreateCommand("DELETEDepartmentByID", con))
                    {
                        com.CommandType = CommandType.StoredProcedure;
                        com.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        if (Convert.ToInt32(com.ExecuteScalar()) > 0)
                        {
                            result = true;
                        }
                    }

                }
            }
            catch (SqlException extst)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception errorobj)
            {
                throw new Exception(errorobj.Message, errorobj);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                { con.Close(); }
            }

            return result;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Builds one new DTO per row in reader order and returns an empty list when the reader has
        /// no rows. Each of the eleven columns is assigned only when not DBNull, otherwise the
        /// property keeps the DTO's initial value. All eleven names must still be present in the
        /// result set, because the indexer throws for a missing one.
        /// </summary>
        private List<DepartmentDTO> List(IDataReader reader)
        {
            List<DepartmentDTO> listDepartment = new List<DepartmentDTO>();
            DepartmentDTO objDepartment = null;
            try
            {
                while (reader.Read())
                {
                    objDepartment = new DepartmentDTO();
                    if (reader["ID"] != DBNull.Value)
                    { objDepartment.ID = Convert.ToInt32(reader["ID"]); }
                    if (reader["Name"] != DBNull.Value)
                    { objDepartment.Name = Convert.ToString(reader["Name"]); }
                    if (reader["Description"] != DBNull.Value)
                    { objDepartment.Description = Convert.ToString(reader["Description"]); }
                    if (reader["CreatedBy"] != DBNull.Value)
                    { objDepartment.CreatedBy = Convert.ToInt32(reader["CreatedBy"]); }
                    if (reader["CreatedAt"] != DBNull.Value)
                    { objDepartment.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]); }
                    if (reader["ModifiedBy"] != DBNull.Value)
                    { objDepartment.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]); }
                    if (reader["ModifiedAt"] != DBNull.Value)
                    { objDepartment.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]); }
                    if (reader["IsActive"] != DBNull.Value)
                    { objDepartment.IsActive = Convert.ToBoolean(reader["IsActive"]); }
                    if (reader["CustomerID"] != DBNull.Value)
                    { objDepartment.CustomerID = Convert.ToInt32(reader["CustomerID"]); }
                    if (reader["Priority"] != DBNull.Value)
                    { objDepartment.Priority = Convert.ToInt32(reader["Priority"]); }
                    if (reader["IsDelete"] != DBNull.Value)
                    { objDepartment.IsDelete = Convert.ToBoolean(reader["IsDelete"]); }
                    // Added whatever the NULL checks skipped, so the list has exactly one entry
                    // per row.
                    listDepartment.Add(objDepartment);
                }
            }
            catch (SqlException extst)
            {
                // Reading further rows can raise a SqlException, which is mapped to the same
                // generic message as in the callers.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception errorobj)
            {
                throw new Exception(errorobj.Message, errorobj);
            }
            return listDepartment;
        }
        
        #endregion
    }
   
}
