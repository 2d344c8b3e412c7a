/*
 * Moves menu records between CoreDomain.MenuDTO objects and a set of stored procedures, one method
 * per operation: create, update, fetch by id, list, delete and set active status. Each operation
 * opens its own connection from DataFactory, runs a single stored procedure, and turns the scalar
 * result or the reader rows into its return value, so no state is shared between calls. The
 * parameterless List hands its open reader to the private List overload, which does the row-to-DTO
 * mapping. Errors are handled the same way everywhere: a SqlException becomes a plain Exception
 * carrying ERPExceptionlog.DbException, and any other exception is rewrapped with its message and
 * kept as the inner exception.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using PlatformBaseLibrary;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Has no fields, so every call is independent and instances are interchangeable.
    /// </summary>
    public class MenuDBMgr
    {
        /// <summary>
        /// Inserts objMenu through CREATEMenu and writes the procedure's scalar result back into
        /// objMenu.ID, so the caller's object is changed as well as the id being returned.
        /// CreatedBy, CreatedAt and IsActive come from the DTO as given and are not filled in here.
        /// </summary>
        internal int Create(CoreDomain.MenuDTO objMenu)
        {
            // Declared outside the try so the finally block can reach the connection after the
            // using block ends.
            IDbConnection objConnection = null;
            IDbCommand objCommand = null;


            try
            {
                using (objConnection = DataFactory.CreateConnection())
                {

                    objConnection.Open();

                    using (objCommand = DataFactory.CreateCommand("CREATEMenu", objConnection))
                    {
                        objCommand.CommandType = CommandType.StoredProcedure;
                        // The DTO's current ID is sent, but the scalar result below overwrites
                        // objMenu.ID whatever value was passed in.
                        objCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ID", objMenu.ID));
                        objCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Name", objMenu.Name));
                        objCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("EntityId", objMenu.EntityId));
                        objCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("PageId", objMenu.PageId));
                        objCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Blank", objMenu.Blank));
                        objCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("FixedHref", objMenu.FixedHref));
                        objCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("StateRef", objMenu.StateRef));
                        objCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("CreatedBy", objMenu.CreatedBy));
                        objCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("CreatedAt", objMenu.CreatedAt));
                        objCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("IsActive", objMenu.IsActive));
                        objCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("OrganizationId", objMenu.OrganizationId));
                        objCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Priority", objMenu.Priority));
                        objCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Type", objMenu.Type));
                        

                        // ExecuteScalar returns the first column of the first row. If there is no
                        // row it gives null, which Convert.ToInt32 turns into 0, so both ID and
                        // the return value become 0. A DBNull value throws InvalidCastException,
                        // which the general catch rewraps.
                        objMenu.ID = Convert.ToInt32(objCommand.ExecuteScalar());
                    }

                }
            }

            catch (SqlException ExpSQL)
            {
                // The caller gets only the fixed ERPExceptionlog.DbException message, because the
                // SqlException is not attached as an inner exception.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Keeps the original message and passes the exception on as InnerException. The
                // SqlException catch comes first, so SQL errors never reach this handler.
                throw new Exception(ex.Message, ex);
            }

            finally
            {
                // Runs on both success and failure, and closes the connection only if it is not
                // already closed.
                if (objConnection.State != ConnectionState.Closed)
                {
                    objConnection.Close();
                }
            }
            // Reached only when no exception was thrown.
            return objMenu.ID;
        }

        /// <summary>
        /// Sends all thirteen DTO fields to UPDATEMenu, including CreatedBy and CreatedAt, so the
        /// procedure receives whatever those hold in objMenu. Returns true only when the scalar
        /// result is positive.
        /// </summary>
        internal bool Update(CoreDomain.MenuDTO objMenu)
        {

            IDbConnection objConnection = null;
            IDbCommand objCommand = null;
            int retValue = 0;

            try
            {
                using (objConnection = DataFactory.CreateConnection())
                {

                    objConnection.Open();

                    using (objCommand = DataFactory.CreateCommand("UPDATEMenu", objConnection))
                    {
                        objCommand.CommandType = CommandType.StoredProcedure;
                        objCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ID", objMenu.ID));
                        objCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Name", objMenu.Name));
                        objCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("EntityId", objMenu.EntityId));
                        objCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("PageId", objMenu.PageId));
                        objCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Blank", objMenu.Blank));
                        objCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("FixedHref", objMenu.FixedHref));
                        objCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("StateRef", objMenu.StateRef));
                        objCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("CreatedBy", objMenu.CreatedBy));
                        objCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("CreatedAt", objMenu.CreatedAt));
                        objCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("IsActive", objMenu.IsActive));
                        objCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("OrganizationId", objMenu.OrganizationId));
                        objCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Priority", objMenu.Priority));
                        objCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Type", objMenu.Type));
                        
                        // A null result (no row) becomes 0 here, and a DBNull result throws and is
                        // rewrapped.
                        retValue = Convert.ToInt32(objCommand.ExecuteScalar());
                    }

                }
            }

            catch (SqlException ExpSQL)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            finally
            {
                if (objConnection.State != ConnectionState.Closed)
                {
                    objConnection.Close();
                }
            }
            // For example, a scalar of 1 gives true, while 0, a negative number or a missing row
            // (null converted to 0) gives false.
            if (retValue > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns null when GETMenuByID yields no row, so callers must check for null before using
        /// the result.
        /// </summary>
        internal CoreDomain.MenuDTO GetByID(int Id)
        {

            IDbConnection objConnection = null;
            IDbCommand objCommand = null;
            IDataReader objReader;
            CoreDomain.MenuDTO objDataObj = null;

            try
            {
                using (objConnection = DataFactory.CreateConnection())
                {
                    // A connection fresh from the factory is expected to be closed; it is opened
                    // only in that state.
                    if (objConnection.State == ConnectionState.Closed)
                    {
                        objConnection.Open();
                    }
                    using (objCommand = DataFactory.CreateCommand("GETMenuByID", objConnection))
                    {
                        objCommand.CommandType = CommandType.StoredProcedure;
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        objReader = objCommand.ExecuteReader();
                        // Each row creates a new DTO that replaces the previous one, so with
                        // several rows the last is returned and with none objDataObj stays null.
                        while (objReader.Read())
                        {
                            objDataObj = new CoreDomain.MenuDTO();
                            // Unlike the private List mapper, this mapping has no DBNull checks. A
                            // DBNull in an integer, date or boolean column throws
                            // InvalidCastException, which is rewrapped, while the string columns
                            // come back empty.
                            objDataObj.ID = Convert.ToInt32(objReader["ID"]);
                            objDataObj.Name = Convert.ToString(objReader["Name"]);
                            objDataObj.EntityId = Convert.ToInt32(objReader["EntityId"]);
                            objDataObj.PageId = Convert.ToInt32(objReader["PageId"]);
                            objDataObj.Blank = Convert.ToString(objReader["Blank"]);
                            objDataObj.FixedHref = Convert.ToString(objReader["FixedHref"]);
                            objDataObj.StateRef = Convert.ToString(objReader["StateRef"]);
                            objDataObj.CreatedBy = Convert.ToInt32(objReader["CreatedBy"]);
                            objDataObj.CreatedAt = Convert.ToDateTime(objReader["CreatedAt"]);
                            objDataObj.IsActive = Convert.ToBoolean(objReader["IsActive"]);
                            objDataObj.OrganizationId = Convert.ToInt32(objReader["OrganizationId"]);
                            objDataObj.Priority = Convert.ToInt32(objReader["Priority"]);
                            objDataObj.Type = Convert.ToInt32(objReader["Type"]); 
                        }
                    }
                }
            }

            catch (SqlException ExpSQL)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (objConnection.State != ConnectionState.Closed)
                {
                    objConnection.Close();
                }
            }
            return objDataObj;
        }

        /// <summary>
        /// Returns every row ListMenu produces, mapped by the private List overload. An empty
        /// result gives an empty list, not null.
        /// </summary>
        internal List<CoreDomain.MenuDTO> List()
        {
            List<CoreDomain.MenuDTO> objMenuList = null;
            IDbConnection objConnection = null;
            IDbCommand objCommand = null;
            try
            {
                // open connection
                using (objConnection = DataFactory.CreateConnection())
                {
                    objConnection.Open();
                    using (objCommand = DataFactory.CreateCommand("ListMenu", objConnection))
                    {
                        objCommand.CommandType = CommandType.StoredProcedure;
                        IDataReader objReader = objCommand.ExecuteReader();
                        // Must stay inside both using blocks, because the mapper reads from a
                        // reader that needs the open connection and command.
                        objMenuList = List(objReader);
                    }
                }
                // The return sits inside the try, so the finally block still runs before the list
                // reaches the caller.
                return objMenuList;
            }
            catch (SqlException ExpSQL)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (objConnection.State != ConnectionState.Closed)
                {
                    objConnection.Close();
                }
            }
        }

        /// <summary>
        /// Calls DELETEMenuByID and reports success only when the procedure's scalar result is
        /// positive.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection objConnection = null;
            IDbCommand objCommand = null;
            bool flag = false;
            try
            {

                using (objConnection = DataFactory.CreateConnection())
                {
                    if (objConnection.State == ConnectionState.Closed)
                    {
                        objConnection.Open();
                    }
                    using (objCommand = DataFactory.CreateCommand("DELETEMenuByID", objConnection))
                    {
                        objCommand.CommandType = CommandType.StoredProcedure;
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // For example, a result of 1 sets flag to true. A result of 0, or no row
                        // (null converted to 0), leaves it false. A DBNull result throws instead.
                        if (Convert.ToInt32(objCommand.ExecuteScalar()) > 0)
                        {
                            flag = true;
                        }
                    }
                }
            }

            catch (SqlException ExpSQL)
            {
                throw new Exception(ERPExceptionlog.DbException);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (objConnection.State != ConnectionState.Closed)
                {
                    objConnection.Close();
                }
            }
            return flag;
        }

        /// <summary>
        /// Passes the id and the requested status to ActiveMenuByID. The return value says whether
        /// the scalar result was positive, not which status the row now has.
        /// </summary>
        internal bool Active(int Id, bool Status)
        {
            IDbConnection objConnection = null;
            IDbCommand objCommand = null;
            bool flag = false;
            try
            {

                using (objConnection = DataFactory.CreateConnection())
                {
                    if (objConnection.State == ConnectionState.Closed)
                    {
                        objConnection.Open();
                    }
                    using (objCommand = DataFactory.CreateCommand("ActiveMenuByID", objConnection))
                    {
                        objCommand.CommandType = CommandType.StoredProcedure;
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Status", Status));
                        // The same rule as Delete applies: only a positive scalar sets flag to
                        // true.
                        if (Convert.ToInt32(objCommand.ExecuteScalar()) > 0)
                        {
                            flag = true;
                        }
                    }
                }
            }

            catch (SqlException ExpSQL)
            {
                throw new Exception(ERPExceptionlog.DbException);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (objConnection.State != ConnectionState.Closed)
                {
                    objConnection.Close();
                }
            }
            return flag;
        }

        /// <summary>
        /// Reads the reader to its end and builds one new DTO per row. The caller owns the reader
        /// and its connection, and this method closes neither.
        /// </summary>
        private List<CoreDomain.MenuDTO> List(IDataReader reader)
        {
            List<CoreDomain.MenuDTO> objMenuList = new List<CoreDomain.MenuDTO>();
            CoreDomain.MenuDTO objMenu = null;

            try
            {
                // Each Read moves to the next row, and the loop ends once the reader is exhausted,
                // leaving it unusable for a second pass.
                while (reader.Read())
                {
                    objMenu = new CoreDomain.MenuDTO();


                    // Every column is checked against DBNull before conversion. A null column is
                    // skipped, so that field keeps the default of a freshly constructed MenuDTO.
                    if (reader["ID"] != DBNull.Value)
                    {
                        objMenu.ID = Convert.ToInt32(reader["ID"]);
                    }
                    if (reader["Name"] != DBNull.Value)
                    {
                        objMenu.Name = Convert.ToString(reader["Name"]);
                    }
                    if (reader["EntityId"] != DBNull.Value)
                    {
                        objMenu.EntityId = Convert.ToInt32(reader["EntityId"]);
                    }
                    if (reader["PageId"] != DBNull.Value)
                    {
                        objMenu.PageId = Convert.ToInt32(reader["PageId"]);
                    }
                    if (reader["Blank"] != DBNull.Value)
                    {
                        objMenu.Blank = Convert.ToString(reader["Blank"]);
                    }
                    if (reader["FixedHref"] != DBNull.Value)
                    {
                        objMenu.FixedHref = Convert.ToString(reader["FixedHref"]);
                    }
                    if (reader["StateRef"] != DBNull.Value)
                    {
                        objMenu.StateRef = Convert.ToString(reader["StateRef"]);
                    }
                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        objMenu.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        objMenu.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    if (reader["IsActive"] != DBNull.Value)
                    {
                        objMenu.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    if (reader["OrganizationId"] != DBNull.Value)
                    {
                        objMenu.OrganizationId = Convert.ToInt32(reader["OrganizationId"]);
                    }
                    if (reader["Priority"] != DBNull.Value)
                    {
                        objMenu.Priority = Convert.ToInt32(reader["Priority"]);
                    }
                    if (reader["Type"] != DBNull.Value)
                    {
                        objMenu.Type = Convert.ToInt32(reader["Type"]);
                    }

                    // A row is added even when every column was DBNull, in which case the DTO
                    // holds only default values.
                    objMenuList.Add(objMenu);

                }


            }
            catch (SqlException ExpSQL)
            {
                // A SqlException raised partway through reading discards the rows already mapped,
                // because the partial list is never returned.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            // An empty list is returned when the reader has no rows.
            return objMenuList;
        }
    }
}
