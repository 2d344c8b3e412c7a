/*
 * Creates, updates, reads, lists and deletes role records through one stored procedure per
 * operation, each call opening its own connection from DataFactory. Create and Update send all ten
 * RoleDTO properties as parameters. Create, Update and Delete each read a single scalar back:
 * Create stores it as the new ID, while Update and Delete treat any value above zero as success.
 * GetByID maps columns directly, while List hands the reader to a private overload that skips
 * DBNull columns. Every operation turns a SqlException into an exception carrying
 * ERPExceptionlog.DbException and rewraps other errors with the original as inner exception.
 */
using CoreDomain;
using PlatformBaseLibrary;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Keeps no fields, so calls share no state beyond what the stored procedures keep in the
    /// database.
    /// </summary>
    public class RoleDBMgr
    {

        /// <summary>
        /// Returns the scalar from CREATERole converted to int and also writes it into objRole.ID,
        /// so the caller's DTO is changed in place; if the procedure returns no row, ExecuteScalar
        /// yields null, which Convert.ToInt32 turns into 0.
        /// </summary>
        internal int Create(RoleDTO objRole)
        {
            IDbConnection connection = null;
            IDbCommand command = null;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    connection.Open();

                    using (command = DataFactory.CreateCommand("CREATERole", connection))
                    {

                        command.CommandType = CommandType.StoredProcedure;
                        // ID is sent on create as well, with whatever value the DTO holds at this
                        // point.
                        command.Parameters.Add(DataFactory.CreateParameter("ID", objRole.ID));
                        command.Parameters.Add(DataFactory.CreateParameter("Name", objRole.Name));
                        command.Parameters.Add(DataFactory.CreateParameter("Description", objRole.Description));
                        command.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objRole.CreatedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objRole.CreatedAt));
                        command.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objRole.ModifiedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objRole.ModifiedAt));
                        command.Parameters.Add(DataFactory.CreateParameter("IsActive", objRole.IsActive));
                        command.Parameters.Add(DataFactory.CreateParameter("CustomerID", objRole.CustomerID));
                        command.Parameters.Add(DataFactory.CreateParameter("IsDelete", objRole.IsDelete));
                        // The conversion finishes before the assignment, so if the call or the
                        // conversion throws, objRole.ID keeps its earlier value.
                        objRole.ID = Convert.ToInt32(command.ExecuteScalar());
                    }

                }

            }
            catch (SqlException)
            {
                // Only the fixed DbException text reaches the caller; the SqlException itself is
                // not kept as inner exception.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed) connection.Close();
            }


            return objRole.ID;
        }


        /// <summary>
        /// Decides success from the scalar that UPDATERole returns, not from a rows-affected count:
        /// a returned 1 gives true, while 0, a negative number or no row at all (null, converted to
        /// 0) gives false.
        /// </summary>
        internal bool Update(RoleDTO objRole)
        {
            IDbConnection connection = null;
            IDbCommand command = null;
            int count = 0;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    connection.Open();

                    using (command = DataFactory.CreateCommand("UPDATERole", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("ID", objRole.ID));
                        command.Parameters.Add(DataFactory.CreateParameter("Name", objRole.Name));
                        command.Parameters.Add(DataFactory.CreateParameter("Description", objRole.Description));
                        command.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objRole.CreatedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objRole.CreatedAt));
                        command.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objRole.ModifiedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objRole.ModifiedAt));
                        command.Parameters.Add(DataFactory.CreateParameter("IsActive", objRole.IsActive));
                        command.Parameters.Add(DataFactory.CreateParameter("CustomerID", objRole.CustomerID));
                        command.Parameters.Add(DataFactory.CreateParameter("IsDelete", objRole.IsDelete));

                        count = Convert.ToInt32(command.ExecuteScalar());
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
                if (connection.State != ConnectionState.Closed) connection.Close();
            }

            if (count > 0) return true;
            return false;

        }



        /// <summary>
        /// Returns null when GETRoleByID yields no rows; with several rows each one replaces
        /// objRole, so the last row read is the one returned.
        /// </summary>
        internal RoleDTO GetByID(int Id)
        {
            IDbConnection connection = null;
            IDbCommand command = null;
            IDataReader reader = null;
            RoleDTO objRole = null;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    if (connection.State == ConnectionState.Closed)
                    {
                        connection.Open();
                    }

                    using (command = DataFactory.CreateCommand("GETRoleByID", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        reader = command.ExecuteReader();
                        while (reader.Read())
                        {
                            objRole = new RoleDTO();
                            // Unlike the private List mapper, these reads have no DBNull checks,
                            // so a null in a numeric, date or bit column makes its Convert call
                            // throw and the whole lookup fails. ID goes through Convert.ToInt16,
                            // so a stored ID above 32767 throws OverflowException, which is
                            // rewrapped below.
                            objRole.ID = Convert.ToInt16(reader["ID"]);
                            objRole.Name = Convert.ToString(reader["Name"]);
                            objRole.Description = Convert.ToString(reader["Description"]);
                            objRole.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objRole.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objRole.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objRole.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            objRole.IsActive = Convert.ToBoolean(reader["IsActive"]);
                            objRole.CustomerID = Convert.ToInt32(reader["CustomerID"]);
                            objRole.IsDelete = Convert.ToBoolean(reader["IsDelete"]);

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
                if (connection.State != ConnectionState.Closed) connection.Close();
            }
            return objRole;
        }
        /// <summary>
        /// Runs ListRole and delegates row mapping to the private List(IDataReader) overload, which
        /// is chosen by its parameter; the mapping happens inside the using blocks while the
        /// reader's connection is still open.
        /// </summary>
        internal List<RoleDTO> List()
        {
            List<RoleDTO> objRoleList = null;

            IDbConnection connection = null;
            IDbCommand command = null;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    connection.Open();

                    using (command = DataFactory.CreateCommand("ListRole", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        IDataReader dataReader = command.ExecuteReader();
                        objRoleList = List(dataReader);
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
                if (connection.State != ConnectionState.Closed) connection.Close();
            }

            return objRoleList;

        }
        /// <summary>
        /// Passes id under the parameter name Id to DELETERoleByID and returns true only when the
        /// procedure's scalar is above zero; a returned 0, or no row (null, converted to 0), leaves
        /// Flag false.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection connection = null;
            IDbCommand command = null;
            bool Flag = false;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    if (connection.State == ConnectionState.Closed)
                    {
                        connection.Open();
                    }

                    using (command = DataFactory.CreateCommand("DELETERoleByID", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        int retVal = Convert.ToInt32(command.ExecuteScalar());
                        if (retVal > 0)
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
                if (connection.State != ConnectionState.Closed) connection.Close();
            }
            return Flag;

        }
        #region Private methods
        /// <summary>
        /// Builds one RoleDTO per row; each DBNull column is skipped and its property keeps the DTO
        /// default, so this mapper accepts nulls that make GetByID throw.
        /// </summary>
        private List<RoleDTO> List(IDataReader reader)
        {
            List<RoleDTO> objlist = new List<RoleDTO>();

            RoleDTO objrole = null;

            try
            {
                while (reader.Read())
                {
                    objrole = new RoleDTO();

                    if (reader["ID"] != System.DBNull.Value)
                        objrole.ID = Convert.ToInt16(reader["ID"]);

                    if (reader["Name"] != System.DBNull.Value)
                        objrole.Name = Convert.ToString(reader["Name"]);

                    if (reader["Description"] != System.DBNull.Value)
                        objrole.Description = Convert.ToString(reader["Description"]);


                    if (reader["CreatedBy"] != System.DBNull.Value)
                        objrole.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);

                    if (reader["CreatedAt"] != System.DBNull.Value)
                        objrole.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);

                    if (reader["ModifiedBy"] != System.DBNull.Value)
                        objrole.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);

                    if (reader["ModifiedAt"] != System.DBNull.Value)
                        objrole.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);

                    if (reader["IsActive"] != System.DBNull.Value)
                        objrole.IsActive = Convert.ToBoolean(reader["IsActive"]);

                    if (reader["CustomerID"] != System.DBNull.Value)
                        objrole.CustomerID = Convert.ToInt32(reader["CustomerID"]);

                    if (reader["IsDelete"] != System.DBNull.Value)
                        objrole.IsDelete = Convert.ToBoolean(reader["IsDelete"]);


                    objlist.Add(objrole);
                }
            }
            catch (SqlException)
            {
                // When called from List(), a SqlException rewrapped here reaches the caller as an
                // ordinary Exception, so the caller's general catch wraps it again with the same
                // DbException message.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            // An empty result set returns an empty list, never null.
            return objlist;
        }
        #endregion
    }
}
