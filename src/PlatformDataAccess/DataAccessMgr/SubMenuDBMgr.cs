/*
 * Reads and writes sub-menu records by calling named stored procedures through DataFactory, which
 * supplies the connection, command and parameter objects. Each internal method opens its own
 * connection, runs one procedure and maps the result back into a SubMenuDTO, a list of them, an ID
 * or a success flag. Create and Update send the same sixteen DTO fields. GetByID maps its row
 * inline, while List hands its reader to a private overload that maps every row with null checks.
 * Every method turns a SqlException into a plain Exception carrying ERPExceptionlog.DbException
 * and rewraps any other failure with its own message.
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
    /// Holds no fields; every call builds and disposes its own connection and command, so calls
    /// share no state and need no particular order.
    /// </summary>
    public class SubMenuDBMgr
    {
        /// <summary>
        /// Inserts a sub-menu through CREATESubMenu and returns the ID the procedure hands back;
        /// that ID is also written into objSubMenu, so the caller's DTO is changed as a side
        /// effect.
        /// </summary>
        internal int Create(SubMenuDTO objSubMenu)
        {
            IDbConnection con = null;
            IDbCommand command = null;

            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();

                    using (command = DataFactory.CreateCommand("CREATESubMenu", con))
                    {
                        command.CommandType = CommandType.StoredProcedure;

                        // ID is sent even on insert, but the value the caller ends up with is
                        // whatever the procedure returns as its scalar result.
                        command.Parameters.Add(DataFactory.CreateParameter("ID", objSubMenu.ID));
                        command.Parameters.Add(DataFactory.CreateParameter("Name", objSubMenu.Name));
                        command.Parameters.Add(DataFactory.CreateParameter("PageId", objSubMenu.PageId));
                        command.Parameters.Add(DataFactory.CreateParameter("MenuId", objSubMenu.MenuId));
                        command.Parameters.Add(DataFactory.CreateParameter("Blank", objSubMenu.Blank));
                        command.Parameters.Add(DataFactory.CreateParameter("FixedHref", objSubMenu.FixedHref));
                        command.Parameters.Add(DataFactory.CreateParameter("StateRef", objSubMenu.StateRef));

                        command.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objSubMenu.CreatedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objSubMenu.CreatedAt));
                        command.Parameters.Add(DataFactory.CreateParameter("IsActive", objSubMenu.IsActive));
                        command.Parameters.Add(DataFactory.CreateParameter("Priority", objSubMenu.Priority));
                        command.Parameters.Add(DataFactory.CreateParameter("OrganizationId", objSubMenu.OrganizationId));
                        command.Parameters.Add(DataFactory.CreateParameter("EntityId", objSubMenu.EntityId));
                        command.Parameters.Add(DataFactory.CreateParameter("Image", objSubMenu.Image));
                        command.Parameters.Add(DataFactory.CreateParameter("Content", objSubMenu.Content));
                        command.Parameters.Add(DataFactory.CreateParameter("StoreRights", objSubMenu.StoreRights));
                        // ExecuteScalar gives the first column of the first row; when the
                        // procedure selects no row it yields null and Convert.ToInt32 turns that
                        // into 0, while a DBNull value makes the conversion throw, which the
                        // generic catch below wraps.
                        objSubMenu.ID = Convert.ToInt32(command.ExecuteScalar());
                    }
                }
            }
            catch (SqlException)
            {
                // The SqlException is not attached as an inner exception, so callers see only the
                // fixed ERPExceptionlog.DbException message.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exc)
            {
                // Any other failure, such as a conversion error, is rethrown with its own message
                // and kept as the inner exception.
                throw new Exception(exc.Message, exc);
            }
            finally
            {
                // Runs after the using block has already disposed the connection and calls Close
                // only when the state is anything other than Closed.
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }
            return objSubMenu.ID;
        }

        /// <summary>
        /// Sends the same sixteen fields to UPDATESubMenu and reports success from the procedure's
        /// scalar result rather than from a rows-affected count.
        /// </summary>
        internal bool Update(SubMenuDTO objSubMenu)
        {
            IDbConnection con = null;
            IDbCommand command = null;
            int result = 0;

            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();

                    using (command = DataFactory.CreateCommand("UPDATESubMenu", con))
                    {
                        command.CommandType = CommandType.StoredProcedure;

                        command.Parameters.Add(DataFactory.CreateParameter("ID", objSubMenu.ID));
                        command.Parameters.Add(DataFactory.CreateParameter("Name", objSubMenu.Name));
                        command.Parameters.Add(DataFactory.CreateParameter("PageId", objSubMenu.PageId));
                        command.Parameters.Add(DataFactory.CreateParameter("MenuId", objSubMenu.MenuId));
                        command.Parameters.Add(DataFactory.CreateParameter("Blank", objSubMenu.Blank));
                        command.Parameters.Add(DataFactory.CreateParameter("FixedHref", objSubMenu.FixedHref));
                        command.Parameters.Add(DataFactory.CreateParameter("StateRef", objSubMenu.StateRef));

                        // The DTO's CreatedBy and CreatedAt are passed on update too, so whatever
                        // the caller holds in them reaches the procedure.
                        command.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objSubMenu.CreatedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objSubMenu.CreatedAt));
                        command.Parameters.Add(DataFactory.CreateParameter("IsActive", objSubMenu.IsActive));
                        command.Parameters.Add(DataFactory.CreateParameter("Priority", objSubMenu.Priority));
                        command.Parameters.Add(DataFactory.CreateParameter("OrganizationId", objSubMenu.OrganizationId));
                        command.Parameters.Add(DataFactory.CreateParameter("EntityId", objSubMenu.EntityId));
                        command.Parameters.Add(DataFactory.CreateParameter("Image", objSubMenu.Image));
                        command.Parameters.Add(DataFactory.CreateParameter("Content", objSubMenu.Content));
                        command.Parameters.Add(DataFactory.CreateParameter("StoreRights", objSubMenu.StoreRights));
                        // Because ExecuteScalar is used, success depends on what the procedure
                        // selects: a returned 1 gives true, while 0, a negative number or no row
                        // (null converted to 0) gives false.
                        result = Convert.ToInt32(command.ExecuteScalar());
                    }
                }
            }
            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message, exc);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }

            if (result > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Loads one sub-menu through GETSubMenuByID and returns null when the procedure yields no
        /// rows.
        /// </summary>
        internal SubMenuDTO GetByID(int Id)
        {
            IDbConnection con = null;
            IDbCommand command = null;
            IDataReader reader = null;
            SubMenuDTO objSubMenu = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    if (con.State != ConnectionState.Open)
                    {
                        con.Open();
                    }
                    using (command = DataFactory.CreateCommand("GETSubMenuByID", con))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("Id", Convert.ToInt32(Id)));
                        reader = command.ExecuteReader();
                        // Each row creates a fresh DTO and replaces the previous one, so if
                        // several rows came back only the last is returned.
                        while (reader.Read())
                        {
                            objSubMenu = new SubMenuDTO();

                            // Unlike the private List overload, these columns are read without
                            // DBNull checks: a NULL in an integer, date or boolean column makes
                            // Convert throw InvalidCastException, which the generic catch wraps.
                            objSubMenu.ID = Convert.ToInt32(reader["ID"]);
                            objSubMenu.Name = Convert.ToString(reader["Name"]);
                            objSubMenu.PageId = Convert.ToInt32(reader["PageId"]);
                            objSubMenu.MenuId = Convert.ToInt32(reader["MenuId"]);
                            objSubMenu.Blank = Convert.ToString(reader["Blank"]);
                            objSubMenu.FixedHref = Convert.ToString(reader["FixedHref"]);
                            objSubMenu.StateRef = Convert.ToString(reader["StateRef"]);

                            objSubMenu.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objSubMenu.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objSubMenu.IsActive = Convert.ToBoolean(reader["IsActive"]);
                            objSubMenu.Priority = Convert.ToInt32(reader["Priority"]);
                            objSubMenu.OrganizationId = Convert.ToInt32(reader["OrganizationId"]);
                            // Only these last four columns are treated as optional; a NULL leaves
                            // the property at the value a new SubMenuDTO starts with.
                            if (reader["EntityId"] != DBNull.Value)
                            {
                                objSubMenu.EntityId = Convert.ToInt32(reader["EntityId"]);
                            }
                            if (reader["Image"] != DBNull.Value)
                            {
                                objSubMenu.Image = reader["Image"].ToString();
                            }
                            if (reader["Content"] != DBNull.Value)
                            {
                                objSubMenu.Content = reader["Content"].ToString();
                            }
                            if (reader["StoreRights"] != DBNull.Value)
                            {
                                objSubMenu.StoreRights = reader["StoreRights"].ToString();
                            }
                        }
                    }
                }
            }
            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message, exc);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
            // Still null here when the reader returned no row, so callers must handle a missing
            // sub-menu.
            return objSubMenu;
        }

        /// <summary>
        /// Returns every sub-menu that ListSubMenu yields, mapped by the private List(IDataReader)
        /// overload; an empty result set gives an empty list.
        /// </summary>
        internal List<SubMenuDTO> List()
        {
            List<SubMenuDTO> result = null;
            IDbConnection con = null;
            IDbCommand command = null;

            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();

                    using (command = DataFactory.CreateCommand("ListSubMenu", con))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        IDataReader reader = command.ExecuteReader();
                        // The reader is consumed completely here, inside both using blocks,
                        // because reading must finish while the connection is still open.
                        result = List(reader);
                    }
                }
            }
            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message, exc);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Deletes one sub-menu through DELETESubMenuByID.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection con = null;
            IDbCommand command = null;
            // Stays false unless the procedure's scalar result is positive.
            bool isSubMenuDelete = false;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    if (con.State != ConnectionState.Open)
                    {
                        con.Open();
                    }
                    using (command = DataFactory.CreateCommand("DELETESubMenuByID", con))
                    {
                        command.CommandType = CommandType.StoredProcedure;

                        command.Parameters.Add(DataFactory.CreateParameter("Id", Convert.ToInt32(id)));
                        // A returned 1 sets the flag; 0, a negative value or no row at all (null
                        // converted to 0) leaves it false.
                        int result=Convert.ToInt32(command.ExecuteScalar());
                        if (result >0)
                        {
                            isSubMenuDelete = true;
                        }
                    }
                }
            }
            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message, exc);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
            return isSubMenuDelete;
        }

        /// <summary>
        /// Sets the active flag of one sub-menu to Status through ActiveSubMenuByID. The returned
        /// bool reports whether the procedure returned a positive scalar, not the new state:
        /// Active(5, false) returns true when the procedure answers 1.
        /// </summary>
        internal bool Active(int Id, bool Status)
        {
            IDbConnection con = null;
            IDbCommand command = null;
            bool isActive = false;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    if (con.State != ConnectionState.Open)
                    {
                        con.Open();
                    }
                    using (command = DataFactory.CreateCommand("ActiveSubMenuByID", con))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("Id", Convert.ToInt32(Id)));
                        command.Parameters.Add(DataFactory.CreateParameter("Status", Status));
                        // As in Delete, a missing row converts to 0 and reads as failure, while a
                        // DBNull value throws and is wrapped below.
                        int result = Convert.ToInt32(command.ExecuteScalar());
                        if (result > 0)
                        {
                            isActive = true;
                        }
                    }
                }
            }
            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message, exc);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
            return isActive;
        }

        /// <summary>
        /// Maps each remaining row of the reader into a new SubMenuDTO and appends it in reader
        /// order. Every column is null-checked, so NULL values keep the DTO's initial values
        /// instead of throwing. A column name absent from the result set still makes the reader's
        /// indexer throw, which is wrapped below. The reader is only advanced here; disposal of
        /// command and connection is left to the caller's using blocks.
        /// </summary>
        private List<SubMenuDTO> List(IDataReader reader)
        {
            List<SubMenuDTO> result = new List<SubMenuDTO>();
            // Reassigned for each row, so every list entry is a distinct object.
            SubMenuDTO objSubMenu = null;

            try
            {
                while (reader.Read())
                {
                    objSubMenu = new SubMenuDTO();

                    // Even ID is optional here; a row with NULL ID produces a DTO with the default
                    // ID rather than an error.
                    if (reader["ID"] != DBNull.Value)
                    {
                        objSubMenu.ID = Convert.ToInt32(reader["ID"]);
                    }
                    if (reader["Name"] != DBNull.Value)
                    {
                        objSubMenu.Name = Convert.ToString(reader["Name"]);
                    }
                    if (reader["PageId"] != DBNull.Value)
                    {
                        objSubMenu.PageId = Convert.ToInt32(reader["PageId"]);
                    }
                    if (reader["MenuId"] != DBNull.Value)
                    {
                        objSubMenu.MenuId = Convert.ToInt32(reader["MenuId"]);
                    }
                    if (reader["Blank"] != DBNull.Value)
                    {
                        objSubMenu.Blank = Convert.ToString(reader["Blank"]);
                    }
                    if (reader["FixedHref"] != DBNull.Value)
                    {
                        objSubMenu.FixedHref = Convert.ToString(reader["FixedHref"]);
                    }
                    if (reader["StateRef"] != DBNull.Value)
                    {
                        objSubMenu.StateRef = Convert.ToString(reader["StateRef"]);
                    }

                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        objSubMenu.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        objSubMenu.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    if (reader["IsActive"] != DBNull.Value)
                    {
                        objSubMenu.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    if (reader["Priority"] != DBNull.Value)
                    {
                        objSubMenu.Priority = Convert.ToInt32(reader["Priority"]);
                    }
                    if (reader["OrganizationId"] != DBNull.Value)
                    {
                        objSubMenu.OrganizationId = Convert.ToInt32(reader["OrganizationId"]);
                    }
                    if (reader["EntityId"] != DBNull.Value)
                    {
                        objSubMenu.EntityId = Convert.ToInt32(reader["EntityId"]);
                    }
                    if (reader["Image"] != DBNull.Value)
                    {
                        objSubMenu.Image = reader["Image"].ToString();
                    }
                    if (reader["Content"]!=DBNull.Value)
                    {
                        objSubMenu.Content = reader["Content"].ToString();                        
                    }
                    if (reader["StoreRights"] != DBNull.Value)
                    {
                        objSubMenu.StoreRights = reader["StoreRights"].ToString();
                    }

                    // Added even when every column was NULL, so each row read yields exactly one
                    // entry.
                    result.Add(objSubMenu);
                }
            }
            catch (SqlException )
            {
                // The caller List() also catches, so this DbException is caught there by its
                // generic catch and wrapped once more with the same message.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message, exc);
            }
            // Never null once the loop ends; no rows gives an empty list.
            return result;
        }
    }
}
