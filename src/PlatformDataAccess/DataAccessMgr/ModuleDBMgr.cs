/*
 * Maps module records between ModuleDTO objects and a relational database, using stored procedures
 * for create, update, fetch-by-id, list and delete. Every public-facing method follows the same
 * pattern: it opens its own connection from DataFactory, builds a stored-procedure command, and
 * either reads a scalar or maps reader rows into DTOs. SqlExceptions are replaced by an exception
 * carrying ERPExceptionlog.DbException, and any other exception is rewrapped with its own message.
 * No connection or state is shared between calls, so the methods can be called in any order.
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
    /// Internal data-access class for module rows; callers outside the assembly go through some
    /// other layer, since every operation is internal.
    /// </summary>
    public class ModuleDBMgr
    {
        /// <summary>
        /// Inserts a module and returns the new key, which the stored procedure is expected to send
        /// back as the first column of its first row.
        /// </summary>
        internal int Create(ModuleDTO objModule)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;

            try
            {
                // The using block disposes the connection when it ends, so the finally check below
                // usually sees an already closed connection.
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("CREATEModule", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The same sixteen parameters, in the same order and with the same names,
                        // are sent by Update, so a column added to one procedure normally needs
                        // adding in both places.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objModule.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModuleName", objModule.ModuleName));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModuleHeadId", objModule.ModuleHeadId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsHead", objModule.IsHead));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ParentModuleId", objModule.ParentModuleId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModulePath", objModule.ModulePath));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IconPath", objModule.IconPath));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objModule.IsActive));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objModule.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objModule.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objModule.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objModule.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsMobileApp", objModule.IsMobileApp));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModuleMasterId", objModule.ModuleMasterId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ServiceTypeId", objModule.ServiceTypeId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsDelete", objModule.IsDelete));

                        // The scalar is written back into the caller's DTO as well as returned. If
                        // the procedure returns no row, ExecuteScalar gives null and
                        // Convert.ToInt32 turns it into 0; a DBNull value would throw instead.
                        objModule.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException)
            {
                // The database error is replaced by a plain Exception that carries only the shared
                // message and has no inner exception.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Non-SQL failures, such as conversion errors, keep their message and are attached
                // as the inner exception.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Runs on both success and failure and closes the connection if it is still open.
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }
            return objModule.Id;
        }


        /// <summary>
        /// Updates a module by Id and reports success through the scalar returned by the
        /// UPDATEModule procedure, not through the affected row count.
        /// </summary>
        internal bool Update(ModuleDTO objModule)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            int result = 0;

            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("UPDATEModule", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // CreatedAt and CreatedBy are sent on update too, so the DTO must still
                        // hold the original creation values unless the procedure ignores them.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objModule.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModuleName", objModule.ModuleName));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModuleHeadId", objModule.ModuleHeadId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsHead", objModule.IsHead));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ParentModuleId", objModule.ParentModuleId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModulePath", objModule.ModulePath));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IconPath", objModule.IconPath));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objModule.IsActive));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objModule.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objModule.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objModule.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objModule.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsMobileApp", objModule.IsMobileApp));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModuleMasterId", objModule.ModuleMasterId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ServiceTypeId", objModule.ServiceTypeId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsDelete", objModule.IsDelete));

                        // A null scalar becomes 0 here and leads to false below.
                        result = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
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
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }
            // Any positive scalar counts as success. For example, 1 returns true, while 0 or a
            // negative value returns false.
            if (result > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Loads one module by key, or returns null when the procedure yields no rows.
        /// </summary>
        internal ModuleDTO GetByID(int Id)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            ModuleDTO objModule = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    // The connection comes straight from the factory, so it is normally closed at
                    // this point; the check only skips Open if the factory hands back one already
                    // open.
                    if (con.State == ConnectionState.Closed)
                    {
                        con.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("GETModuleByID", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        // The reader is consumed inside the using blocks, while the connection is
                        // still open.
                        reader = cmd.ExecuteReader();

                        // Each row replaces objModule, so if the procedure returned several rows,
                        // the last one would win.
                        while (reader.Read())
                        {
                            objModule = new ModuleDTO();
                            // Unlike the private List mapper, there are no DBNull checks here. A
                            // NULL in an int, bool or date column makes Convert throw
                            // InvalidCastException, which is rewrapped by the second catch. A NULL
                            // in a string column becomes an empty string.
                            objModule.Id = Convert.ToInt32(reader["Id"]);
                            objModule.ModuleName = Convert.ToString(reader["ModuleName"]);
                            objModule.ModuleHeadId = Convert.ToInt32(reader["ModuleHeadId"]);
                            objModule.IsHead = Convert.ToInt32(reader["IsHead"]);
                            // ParentModuleId and ServiceTypeId are mapped as strings, while IsHead
                            // and IsMobileApp are ints, matching the ModuleDTO property types.
                            objModule.ParentModuleId = Convert.ToString(reader["ParentModuleId"]);
                            objModule.ModulePath = Convert.ToString(reader["ModulePath"]);
                            objModule.IconPath = Convert.ToString(reader["IconPath"]);
                            objModule.IsActive = Convert.ToBoolean(reader["IsActive"]);
                            objModule.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objModule.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objModule.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            objModule.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objModule.IsMobileApp = Convert.ToInt32(reader["IsMobileApp"]);
                            objModule.ModuleMasterId = Convert.ToInt32(reader["ModuleMasterId"]);
                            objModule.ServiceTypeId = Convert.ToString(reader["ServiceTypeId"]);
                            objModule.IsDelete = Convert.ToBoolean(reader["IsDelete"]);
                        }
                    }
                }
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
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }
            // Stays null when no row matched, so callers must check for null.
            return objModule;
        }

        /// <summary>
        /// Returns every module the ListModule procedure yields; row mapping is delegated to the
        /// private overload, which tolerates NULL columns.
        /// </summary>
        internal List<ModuleDTO> List()
        {
            List<ModuleDTO> objList = null;
            IDbConnection con = null;
            IDbCommand cmd = null;
            IDataReader reader = null;

            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("ListModule", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        reader = cmd.ExecuteReader();
                        // Mapping has to happen here, before the using blocks dispose the command
                        // and connection, because the reader cannot be read after the connection
                        // closes.
                        objList = List(reader);
                    }
                }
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
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }
            // An empty result gives an empty list rather than null; null is only possible if an
            // exception is thrown, and in that case this line is never reached.
            return objList;
        }

        /// <summary>
        /// Deletes a module by key and returns true only when the DELETEModuleByID procedure's
        /// scalar result is positive.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            bool Flag = false;

            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    if (con.State == ConnectionState.Closed)
                    {
                        con.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("DELETEModuleByID", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // The outcome depends on what the procedure selects, not on a
                        // rows-affected count. A missing or zero result returns false without
                        // raising an error.
                        int result = Convert.ToInt32(cmd.ExecuteScalar());

                        // For example, a scalar of 1 sets Flag to true, while a scalar of 0 leaves
                        // it false.
                        if (result > 0)
                        {
                            Flag = true;
                        }
                    }
                }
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
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }
            return Flag;
        }

        /// <summary>
        /// Turns every remaining row of an open reader into a ModuleDTO. The caller owns the reader
        /// and its connection and must keep them open until this returns.
        /// </summary>
        private List<ModuleDTO> List(IDataReader reader)
        {
            List<ModuleDTO> objList = new List<ModuleDTO>();
            ModuleDTO objModule = null;
            try
            {
                while (reader.Read())
                {
                    objModule = new ModuleDTO();
                    // Each column is read only when it is not DBNull. A NULL column leaves that
                    // property at whatever value a new ModuleDTO already holds, instead of
                    // throwing as GetByID does.
                    if (reader["Id"] != DBNull.Value)
                    {
                        objModule.Id = Convert.ToInt32(reader["Id"]);
                    }

                    if (reader["ModuleName"] != DBNull.Value)
                    {
                        objModule.ModuleName = Convert.ToString(reader["ModuleName"]);
                    }

                    if (reader["ModuleHeadId"] != DBNull.Value)
                    {
                        objModule.ModuleHeadId = Convert.ToInt32(reader["ModuleHeadId"]);
                    }

                    if (reader["IsHead"] != DBNull.Value)
                    {
                        objModule.IsHead = Convert.ToInt32(reader["IsHead"]);
                    }

                    if (reader["ParentModuleId"] != DBNull.Value)
                    {
                        objModule.ParentModuleId = Convert.ToString(reader["ParentModuleId"]);
                    }

                    if (reader["ModulePath"] != DBNull.Value)
                    {
                        objModule.ModulePath = Convert.ToString(reader["ModulePath"]);
                    }

                    if (reader["IconPath"] != DBNull.Value)
                    {
                        objModule.IconPath = Convert.ToString(reader["IconPath"]);
                    }

                    if (reader["IsActive"] != DBNull.Value)
                    {
                        objModule.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }

                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        objModule.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }

                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        objModule.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }

                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        objModule.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }

                    if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        objModule.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }

                    if (reader["IsMobileApp"] != DBNull.Value)
                    {
                        objModule.IsMobileApp = Convert.ToInt32(reader["IsMobileApp"]);
                    }

                    if (reader["ModuleMasterId"] != DBNull.Value)
                    {
                        objModule.ModuleMasterId = Convert.ToInt32(reader["ModuleMasterId"]);
                    }

                    if (reader["ServiceTypeId"] != DBNull.Value)
                    {
                        objModule.ServiceTypeId = Convert.ToString(reader["ServiceTypeId"]);
                    }

                    if (reader["IsDelete"] != DBNull.Value)
                    {
                        objModule.IsDelete = Convert.ToBoolean(reader["IsDelete"]);
                    }

                    // Rows are appended in the order the procedure returns them; no sorting or
                    // de-duplication is done here.
                    objList.Add(objModule);
                }
            }
            catch (SqlException)
            {
                // Reading can raise SqlException while rows stream from the server, so the same
                // database-error translation used elsewhere applies here too.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            // Zero rows give an empty list.
            return objList;
        }

    }
}
