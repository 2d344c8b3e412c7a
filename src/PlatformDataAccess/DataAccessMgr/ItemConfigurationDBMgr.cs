/*
 * Writes and reads item configuration records through stored procedures, using one connection per
 * call. Create, Update, Delete and Active each build a stored-procedure command from a DTO or an
 * id, run ExecuteScalar, and read the first returned value either as the new id or as a number
 * tested against zero. GetByID maps result rows straight into a DTO, while List hands its open
 * reader to the private List(reader) overload, which maps every row and skips database nulls. The
 * class has no fields, so no call depends on an earlier one or on call order. A SqlException is
 * replaced by a plain Exception carrying the shared DbException message; any other exception is
 * rewrapped with its own message and kept as the inner exception.
 */
using System;

namespace PlatformDataAccess.DataAccessMgr
{
    public class ItemConfigurationDBMgr
    {
        /// <summary>
        /// Inserts a configuration and returns the id that CreateItemConfiguration selects back;
        /// that id is also written into objItemConfiguration.Id, so the caller's DTO changes as
        /// well.
        /// </summary>
        internal int Create(CoreDomain.ItemConfigurationDTO objItemConfiguration)
        {
            System.Data.IDbConnection objCon = null;
            System.Data.IDbCommand objCmd = null;
            try
            {
                using (objCon = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    objCon.Open();
                    using (objCmd = PlatformBaseLibrary.DataFactory.CreateCommand("CreateItemConfiguration", objCon))
                    {
                        objCmd.CommandType = System.Data.CommandType.StoredProcedure;
                        // The current Id goes out with the other fields even for a new record; the
                        // scalar the procedure returns overwrites it after execution.
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Id", objItemConfiguration.Id));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ICTypeId", objItemConfiguration.ICTypeId));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Name", objItemConfiguration.Name));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Description", objItemConfiguration.Description));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("CreatedAt", objItemConfiguration.CreatedAt));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("CreatedBy", objItemConfiguration.CreatedBy));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("HospitalId", objItemConfiguration.HospitalId));
                        
                        // ExecuteScalar returns the first column of the first row. Convert.ToInt32
                        // turns a null result (no row) into 0, while a DBNull value makes Convert
                        // throw. For example, a selected 57 becomes Id 57 and is also the return
                        // value.
                        objItemConfiguration.Id = Convert.ToInt32(objCmd.ExecuteScalar());
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex) { throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException); }
            catch (Exception ex) { throw new Exception(ex.Message, ex); }
            finally { if (objCon.State != System.Data.ConnectionState.Closed) objCon.Close(); }
            return objItemConfiguration.Id;
        }

        /// <summary>
        /// Sends the edited fields with the ModifiedAt/ModifiedBy pair instead of the Created pair,
        /// and decides success from the procedure's scalar result rather than from a provider row
        /// count.
        /// </summary>
        internal bool Update(CoreDomain.ItemConfigurationDTO objItemConfiguration)
        {
            System.Data.IDbConnection objCon = null;
            System.Data.IDbCommand objCmd = null;
            int rowAffected = 0;
            try
            {
                using (objCon = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    objCon.Open();
                    using (objCmd = PlatformBaseLibrary.DataFactory.CreateCommand("UpdateItemConfiguration", objCon))
                    {
                        objCmd.CommandType = System.Data.CommandType.StoredProcedure;
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Id", objItemConfiguration.Id));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ICTypeId", objItemConfiguration.ICTypeId));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Name", objItemConfiguration.Name));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Description", objItemConfiguration.Description));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ModifiedAt", objItemConfiguration.ModifiedAt));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ModifiedBy", objItemConfiguration.ModifiedBy));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("HospitalId", objItemConfiguration.HospitalId));

                        // The number the procedure selects is treated as the affected-row count;
                        // if the procedure returns no row at all, the conversion gives 0.
                        rowAffected = Convert.ToInt32(objCmd.ExecuteScalar());
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex) { throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException); }
            catch (Exception ex) { throw new Exception(ex.Message, ex); }
            finally { if (objCon.State != System.Data.ConnectionState.Closed) objCon.Close(); }
            // Only a positive value counts as success: a selected 1 gives true, while 0, a
            // negative number or an empty result gives false.
            if (rowAffected > 0)
            { return true; }
            return false;
        }

        /// <summary>
        /// Loads one configuration by id and returns null when the procedure yields no rows; if it
        /// yields several, each row replaces the previous DTO, so the last one is returned.
        /// </summary>
        internal CoreDomain.ItemConfigurationDTO GetByID(int Id)
        {
            System.Data.IDbConnection objCon = null;
            System.Data.IDbCommand objCmd = null;
            System.Data.IDataReader reader = null;
            CoreDomain.ItemConfigurationDTO objItemConfiguration = null;
            try
            {
                using (objCon = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    // Opens the connection only when it is in the Closed state; a connection that
                    // is already open is used as it is.
                    if (objCon.State == System.Data.ConnectionState.Closed)
                        objCon.Open();
                    using (objCmd = PlatformBaseLibrary.DataFactory.CreateCommand("GetItemConfigurationById", objCon))
                    {
                        objCmd.CommandType = System.Data.CommandType.StoredProcedure;
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Id", Id));

                        reader = objCmd.ExecuteReader();
                        while (reader.Read())
                        {
                            objItemConfiguration = new CoreDomain.ItemConfigurationDTO();
                            // Unlike the List(reader) mapper, these reads have no DBNull check. A
                            // null Name or Description becomes an empty string, but a null Id,
                            // ICTypeId, flag or HospitalId makes Convert throw, and the caller
                            // receives that rewrapped by the general catch.
                            objItemConfiguration.Id = Convert.ToInt32(reader["Id"]);
                            objItemConfiguration.ICTypeId = Convert.ToInt32(reader["ICTypeId"]);
                            objItemConfiguration.Name = Convert.ToString(reader["Name"]);
                            objItemConfiguration.Description = Convert.ToString(reader["Description"]);
                            objItemConfiguration.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                            objItemConfiguration.IsActive = Convert.ToBoolean(reader["IsActive"]);
                            // CreatedAt, CreatedBy and the Modified fields are not read here, so
                            // they stay as the new DTO holds them.
                            objItemConfiguration.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                        }
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex) { throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException); }
            catch (Exception ex) { throw new Exception(ex.Message, ex); }
            finally { if (objCon.State != System.Data.ConnectionState.Closed) objCon.Close(); }
            return objItemConfiguration;
        }

        /// <summary>
        /// Runs ListItemConfiguration with no parameters and hands row mapping to the private
        /// overload while the connection is still open. Returns an empty list, not null, when there
        /// are no rows.
        /// </summary>
        internal System.Collections.Generic.List<CoreDomain.ItemConfigurationDTO> List()
        {
            System.Collections.Generic.List<CoreDomain.ItemConfigurationDTO> objItemConfigurationLst = null;
            System.Data.IDbConnection objCon = null;
            System.Data.IDbCommand objCmd = null;
            try
            {
                using (objCon = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    objCon.Open();
                    using (objCmd = PlatformBaseLibrary.DataFactory.CreateCommand("ListItemConfiguration", objCon))
                    {
                        objCmd.CommandType = System.Data.CommandType.StoredProcedure;
                        System.Data.IDataReader reader = objCmd.ExecuteReader();
                        // Mapping must happen inside both using blocks, because the reader can no
                        // longer be read once the command and connection are disposed.
                        objItemConfigurationLst = List(reader);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex) { throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException); }
            catch (Exception ex) { throw new Exception(ex.Message, ex); }
            finally { if (objCon.State != System.Data.ConnectionState.Closed) objCon.Close(); }
            return objItemConfigurationLst;
        }

        /// <summary>
        /// Calls DeleteItemConfigurationByID and returns true only when the procedure's scalar is
        /// above zero; 0 or an empty result gives false, and database errors surface as exceptions
        /// rather than as false.
        /// </summary>
        internal bool Delete(int id)
        {
            System.Data.IDbConnection objCon = null;
            System.Data.IDbCommand objCmd = null;
            bool i = false;
            try
            {
                using (objCon = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    if (objCon.State == System.Data.ConnectionState.Closed)
                        objCon.Open();
                    using (objCmd = PlatformBaseLibrary.DataFactory.CreateCommand("DeleteItemConfigurationByID", objCon))
                    {
                        objCmd.CommandType = System.Data.CommandType.StoredProcedure;
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Id", id));
                        if (Convert.ToInt32(objCmd.ExecuteScalar()) > 0)
                        {
                            i = true;
                        }
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex) { throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException); }
            catch (Exception ex) { throw new Exception(ex.Message, ex); }
            finally { if (objCon.State != System.Data.ConnectionState.Closed) objCon.Close(); }
            return i;
        }

        /// <summary>
        /// Forwards the id and the requested Status flag to ActiveItemConfigurationByID, whether
        /// Status is true or false. The result follows the same positive-scalar rule as Delete: 1
        /// gives true, 0 gives false.
        /// </summary>
        internal bool Active(int id, bool Status)
        {
            System.Data.IDbConnection objCon = null;
            System.Data.IDbCommand objCmd = null;
            bool i = false;
            try
            {
                using (objCon = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    if (objCon.State == System.Data.ConnectionState.Closed)
                        objCon.Open();
                    using (objCmd = PlatformBaseLibrary.DataFactory.CreateCommand("ActiveItemConfigurationByID", objCon))
                    {
                        objCmd.CommandType = System.Data.CommandType.StoredProcedure;
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Id", id));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Status", Status));
                        if (Convert.ToInt32(objCmd.ExecuteScalar()) > 0)
                        {
                            i = true;
                        }
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex) { throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException); }
            catch (Exception ex) { throw new Exception(ex.Message, ex); }
            finally { if (objCon.State != System.Data.ConnectionState.Closed) objCon.Close(); }
            return i;
        }

        /// <summary>
        /// Reads the reader to its end and builds one DTO per row. Each column is copied only when
        /// it is not DBNull, so a null column leaves that property untouched instead of making
        /// Convert throw. It does not close the reader; the caller's using blocks dispose the
        /// command and connection.
        /// </summary>
        private System.Collections.Generic.List<CoreDomain.ItemConfigurationDTO> List(System.Data.IDataReader reader)
        {
            System.Collections.Generic.List<CoreDomain.ItemConfigurationDTO> objItemConfigurationLstDTO = new System.Collections.Generic.List<CoreDomain.ItemConfigurationDTO>();
            CoreDomain.ItemConfigurationDTO objItemConfigurationDTO = null;
            try
            {
                // Example: three rows where the second has a null Description produce three DTOs,
                // and only the second one's Description is left unset.
                while (reader.Read())
                {
                    objItemConfigurationDTO = new CoreDomain.ItemConfigurationDTO();
                    if (reader["Id"] != System.DBNull.Value)
                        objItemConfigurationDTO.Id = Convert.ToInt32(reader["Id"]);
                    if (reader["ICTypeId"] != System.DBNull.Value)
                        objItemConfigurationDTO.ICTypeId = Convert.ToInt32(reader["ICTypeId"]);
                    if (reader["Name"] != System.DBNull.Value)
                        objItemConfigurationDTO.Name = Convert.ToString(reader["Name"]);
                    if (reader["Description"] != System.DBNull.Value)
                        objItemConfigurationDTO.Description = Convert.ToString(reader["Description"]);
                    if (reader["IsActive"] != System.DBNull.Value)
                        objItemConfigurationDTO.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    if (reader["IsDeleted"] != System.DBNull.Value)
                        objItemConfigurationDTO.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                    if (reader["HospitalId"] != System.DBNull.Value)
                        objItemConfigurationDTO.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    // Rows are added in the order the reader returns them, with no filtering on
                    // IsDeleted or IsActive, so every row the procedure returns reaches the
                    // caller.
                    objItemConfigurationLstDTO.Add(objItemConfigurationDTO);
                }
            }
            catch (System.Data.SqlClient.SqlException ex) { throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException); }
            catch (Exception ex) { throw new Exception(ex.Message, ex); }
            return objItemConfigurationLstDTO;
        }
    }
}
