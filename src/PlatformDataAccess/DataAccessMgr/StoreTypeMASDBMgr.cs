/*
 * Wraps five stored procedures that insert, update, fetch one, list and delete store type rows,
 * copying values between StoreTypeMASDTO objects and command parameters or reader columns. Each of
 * these five methods opens its own connection from DataFactory, runs one procedure and closes the
 * connection before returning, so nothing is shared between calls. The parameterless List passes
 * its open reader to the private List(IDataReader) overload, which turns each row into a DTO. SQL
 * errors come back as a new Exception carrying the ERPExceptionlog.DbException message, and any
 * other error is rewrapped with its original message and inner exception.
 */
using CoreDomain;
using PlatformBaseLibrary;
using System.Data;
using System.Data.SqlClient;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Has no fields; every method builds its own connection and command, so an instance carries no
    /// state from one call to the next.
    /// </summary>
    public class StoreTypeMASDBMgr
    {
        /// <summary>
        /// Inserts a new StoreTypeMAS into the database.
        /// </summary>
        internal int Create(StoreTypeMASDTO objStoreTypeMAS)
        {
            // Declared outside the try so the finally block can still reach the connection after
            // the using block has ended.
            IDbConnection con = null;
            IDbCommand cmd = null;
            try
            {

                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("CREATEStoreTypeMAS", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        {
                            // Id is sent along with the other six fields, even though the value
                            // the procedure returns replaces it below.
                            cmd.Parameters.Add(DataFactory.CreateParameter("Id", objStoreTypeMAS.Id));
                            cmd.Parameters.Add(DataFactory.CreateParameter("StoreTypeName", objStoreTypeMAS.StoreTypeName));
                            cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objStoreTypeMAS.IsActive));
                            cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStoreTypeMAS.CreatedBy));
                            cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStoreTypeMAS.CreatedAt));
                            cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStoreTypeMAS.ModifiedBy));
                            cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStoreTypeMAS.ModifiedAt));
                        }
                        // The first column of the procedure's first row becomes the new Id and is
                        // written back onto the caller's DTO, so the passed object changes as a
                        // side effect. If the procedure returns no row, ExecuteScalar yields null
                        // and Convert.ToInt32 turns it into 0.
                        objStoreTypeMAS.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException)
            {
                // The new Exception holds only the shared database message; the SqlException is
                // not attached as its inner exception, so its details do not reach the caller.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Keeps the original message and attaches the caught exception as InnerException.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // By this point the using block has already disposed the connection; Close is
                // called only when the state is not Closed.
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }
            return objStoreTypeMAS.Id;
        }

        /// <summary>
        /// Updates a StoreTypeMAS in the database.
        /// </summary>
        internal bool Update(StoreTypeMASDTO objStoreTypeMAS)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            // Starts at 0, so Update reports false unless the procedure returns a positive number.
            int flag = 0;
            try
            {

                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("UPDATEStoreTypeMAS", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        {
                            cmd.Parameters.Add(DataFactory.CreateParameter("Id", objStoreTypeMAS.Id));
                            cmd.Parameters.Add(DataFactory.CreateParameter("StoreTypeName", objStoreTypeMAS.StoreTypeName));
                            cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objStoreTypeMAS.IsActive));
                            cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStoreTypeMAS.CreatedBy));
                            cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStoreTypeMAS.CreatedAt));
                            cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStoreTypeMAS.ModifiedBy));
                            cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStoreTypeMAS.ModifiedAt));
                        }
                        // Example: a procedure that selects 1 gives flag 1 and Update returns
                        // true; selecting 0, or returning no row (null, which converts to 0),
                        // gives false.
                        flag = Convert.ToInt32(cmd.ExecuteScalar());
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
            if (0 < flag) return true;
            return false;
        }

        /// <summary>
        /// Gets StoreTypeMAS by id.
        /// </summary>
        internal StoreTypeMASDTO GetByID(int Id)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            // Stays null when the procedure returns no row, so the caller gets null for an Id that
            // is not found.
            StoreTypeMASDTO dtoStoreTypeMAS = null;
            try
            {

                using (con = DataFactory.CreateConnection())
                {
                    // Open is called only when the new connection reports Closed.
                    if (con.State == ConnectionState.Closed)
                    {
                        con.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("GETStoreTypeMASByID", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        {
                            cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        }
                        reader = cmd.ExecuteReader();
                        // Each row read builds a fresh DTO, so if the procedure returns several
                        // rows, only the last one is returned.
                        while (reader.Read())
                        {
                            dtoStoreTypeMAS = new StoreTypeMASDTO();
                            // Columns are converted without DBNull checks, unlike in
                            // List(IDataReader); IsDeleted is not read here, so it keeps its
                            // default value.
                            dtoStoreTypeMAS.Id = Convert.ToInt32(reader["Id"]);
                            dtoStoreTypeMAS.StoreTypeName = Convert.ToString(reader["StoreTypeName"]);
                            dtoStoreTypeMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                            dtoStoreTypeMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            dtoStoreTypeMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            dtoStoreTypeMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            dtoStoreTypeMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);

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
            return dtoStoreTypeMAS;
        }

        /// <summary>
        /// Gets List of StoreTypeMAS.
        /// </summary>

        internal List<StoreTypeMASDTO> List()
        {
            List<StoreTypeMASDTO> objStoreTypeMAS = null;
            IDbConnection con = null;
            IDbCommand cmd = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("ListStoreTypeMAS", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The reader is consumed by the private overload while the command and
                        // connection are still open, before the using blocks dispose them.
                        IDataReader reader = cmd.ExecuteReader();
                        objStoreTypeMAS = List(reader);
                    }
                }

                // Returned from inside the try; the finally block still runs before control leaves
                // the method.
                return objStoreTypeMAS;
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
        }
        /// <summary>
        /// Deletes StoreTypeMAS by id.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            bool blnDelete = false;
            try
            {

                using (con = DataFactory.CreateConnection())
                {
                    if (con.State == ConnectionState.Closed)
                    {
                        con.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("DELETEStoreTypeMASByID", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        {
                            cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        }
                        // Any positive scalar counts as a successful delete; zero, or no result
                        // row (null converts to 0), leaves blnDelete false.
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            blnDelete = true;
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
            return blnDelete;
        }



        /// <summary>
        /// Lists StoreTypeMAS into DTO.
        /// </summary>
        private List<StoreTypeMASDTO> List(IDataReader reader)
        {
            // Created before reading, so a result set with no rows yields an empty list rather
            // than null.
            List<StoreTypeMASDTO> objStoreTypeMASList = new List<StoreTypeMASDTO>();
            StoreTypeMASDTO objStoreTypeMAS = null;
            try
            {
                while (reader.Read())
                {
                    objStoreTypeMAS = new StoreTypeMASDTO();
                    // Each column is copied only when it is not DBNull, so NULL columns leave the
                    // DTO's default values in place.
                    if (reader["Id"] != DBNull.Value)
                    {
                        objStoreTypeMAS.Id = Convert.ToInt32(reader["Id"]);
                    }

                    if (reader["StoreTypeName"] != DBNull.Value)
                    {
                        objStoreTypeMAS.StoreTypeName = Convert.ToString(reader["StoreTypeName"]);
                    }

                    if (reader["IsActive"] != DBNull.Value)
                    {
                        objStoreTypeMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }

                    // IsDeleted is read here although Create and Update never send it, so the list
                    // procedure's result set must include that column.
                    if (reader["IsDeleted"] != DBNull.Value)
                    {
                        objStoreTypeMAS.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                    }

                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        objStoreTypeMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }

                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        objStoreTypeMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }

                    if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        objStoreTypeMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }

                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        objStoreTypeMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }




                    objStoreTypeMASList.Add(objStoreTypeMAS);
                }
            }
            catch (SqlException)
            {
                // Errors raised while reading rows are translated here; the calling List() then
                // catches this Exception and wraps it once more with the same message.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objStoreTypeMASList;
        }
    }
}
