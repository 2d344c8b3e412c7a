/*
 * Reads and writes other-terms master records through stored procedures, using connections,
 * commands and parameters obtained from DataFactory. Each method that reaches the database opens
 * its own connection, builds a stored-procedure command, binds values from an OtherTermsMASDTO or
 * an id, and runs it, so no state is shared between calls. Create, Update, Delete and Active read
 * one scalar result, while GetByID and List read rows through a data reader; List passes its
 * reader to a private overload that maps each row. A SqlException becomes a new exception carrying
 * a fixed database message, other exceptions are rewrapped with their own message, and a finally
 * block closes the connection if it is still open.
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
    /// Has no fields, so one instance can serve any number of calls; the methods are internal and
    /// can be called only from within this assembly.
    /// </summary>
    public class OtherTermsMASDBMgr
    {
        #region Method without UserContext
        /// <summary>
        /// Inserts a record and returns its key, taken from the procedure's scalar result, which is
        /// also written back into the DTO's Id.
        /// </summary>
        internal int Create(OtherTermsMASDTO objOtherTermsMAS)
        {
            // Declared outside the try so the finally block can read the connection's state after
            // the using block ends.
            IDbConnection con = null;
            IDbCommand cmd = null;

            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("CREATEOtherTermsMAS", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;

                        // Id is sent as whatever the caller set before the insert; the key
                        // actually used is the one the procedure returns.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objOtherTermsMAS.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("OtherTermDesc", objOtherTermsMAS.OtherTermDesc));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objOtherTermsMAS.IsActive));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objOtherTermsMAS.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objOtherTermsMAS.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objOtherTermsMAS.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objOtherTermsMAS.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("HospitalId", objOtherTermsMAS.HospitalId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("BranchId", objOtherTermsMAS.BranchId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("OtherTermCode", objOtherTermsMAS.OtherTermCode));
                        // EntityId is bound only on create; Update does not send it.
                        cmd.Parameters.Add(DataFactory.CreateParameter("EntityId", objOtherTermsMAS.EntityId));
                        // Convert.ToInt32 turns a null scalar (no result set) into 0, so Id
                        // becomes 0 in that case; a DBNull value throws InvalidCastException,
                        // which the general catch rewraps.
                        objOtherTermsMAS.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException sqlException)
            {
                // Callers get only the fixed ERPExceptionlog.DbException text; the SqlException is
                // not attached as an inner exception.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Keeps the original message and attaches the original exception as
                // InnerException.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Runs after the using block has disposed the connection, and closes it only when
                // its state is not Closed.
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }
            return objOtherTermsMAS.Id;
        }
        /// <summary>
        /// Sends the same fields as Create, except EntityId, to UPDATEOtherTermsMAS and reports
        /// success from the procedure's scalar result.
        /// </summary>
        internal bool Update(OtherTermsMASDTO objOtherTermsMAS)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            // Holds the scalar result; it stays 0 if execution never reaches the assignment.
            int i = 0;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("UPDATEOtherTermsMAS", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objOtherTermsMAS.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("OtherTermDesc", objOtherTermsMAS.OtherTermDesc));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objOtherTermsMAS.IsActive));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objOtherTermsMAS.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objOtherTermsMAS.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objOtherTermsMAS.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objOtherTermsMAS.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("HospitalId", objOtherTermsMAS.HospitalId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("BranchId", objOtherTermsMAS.BranchId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("OtherTermCode", objOtherTermsMAS.OtherTermCode));
                        // A first column of 1 gives i = 1 and a true result, while a null scalar
                        // converts to 0 and gives false.
                        i = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException sqlException)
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
            // Any positive value counts as success; 0 or a negative value returns false.
            if (i > 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Returns null when no row matches, because objOtherTermsMAS is assigned only inside the
        /// read loop.
        /// </summary>
        internal OtherTermsMASDTO GetByID(int Id)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            IDataReader idr = null;
            OtherTermsMASDTO objOtherTermsMAS = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    if (con.State == ConnectionState.Closed)
                    {
                        con.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("GETOtherTermsMASByID", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        idr = cmd.ExecuteReader();
                        // If the procedure returns several rows, each one replaces the previous
                        // object, so the last row is the one returned.
                        while (idr.Read())
                        {
                            objOtherTermsMAS = new OtherTermsMASDTO();
                            // No DBNull checks are made here: a NULL in an int, bool or DateTime
                            // column makes Convert throw InvalidCastException, while a NULL string
                            // column becomes an empty string; IsDeleted and RowNumber are not
                            // read.
                            objOtherTermsMAS.Id = Convert.ToInt32(idr["Id"]);
                            objOtherTermsMAS.OtherTermDesc = Convert.ToString(idr["OtherTermDesc"]);
                            objOtherTermsMAS.IsActive = Convert.ToBoolean(idr["IsActive"]);
                            objOtherTermsMAS.ModifiedBy = Convert.ToInt32(idr["ModifiedBy"]);
                            objOtherTermsMAS.ModifiedAt = Convert.ToDateTime(idr["ModifiedAt"]);
                            objOtherTermsMAS.CreatedBy = Convert.ToInt32(idr["CreatedBy"]);
                            objOtherTermsMAS.CreatedAt = Convert.ToDateTime(idr["CreatedAt"]);
                            objOtherTermsMAS.HospitalId = Convert.ToInt32(idr["HospitalId"]);
                            objOtherTermsMAS.BranchId = Convert.ToInt32(idr["BranchId"]);
                            objOtherTermsMAS.OtherTermCode = Convert.ToString(idr["OtherTermCode"]);
                        }
                    }
                }
            }
            catch (SqlException sqlException)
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
            return objOtherTermsMAS;
        }
        /// <summary>
        /// Returns every row from ListOtherTermsMAS as DTOs.
        /// </summary>
        internal List<OtherTermsMASDTO> List()
        {
            List<OtherTermsMASDTO> lstOtherTermsMAS = null;
            IDbConnection con = null;
            IDbCommand cmd = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("ListOtherTermsMAS", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The private overload reads the whole result set while the command and
                        // connection are still open inside the using blocks.
                        IDataReader idr = cmd.ExecuteReader();
                        lstOtherTermsMAS = List(idr);
                    }
                }
                // The helper always creates a list, so a query with no rows gives an empty list
                // rather than null.
                return lstOtherTermsMAS;
            }
            catch (SqlException sqlException)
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
        /// Calls DELETEOtherTermsMASByID and treats a positive scalar result as success.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            bool retvalue = false;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    if (con.State == ConnectionState.Closed)
                    {
                        con.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("DELETEOtherTermsMASByID", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // A null or zero scalar converts to 0 and leaves retvalue false; for
                        // example, a result of 1 sets it to true.
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            retvalue = true;
                        }
                    }
                }
            }
            catch (SqlException sqlException)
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
            return retvalue;
        }
        /// <summary>
        /// Sends the id and the requested Status flag to ActiveOtherTermsMASByID; the result
        /// follows the same positive-scalar rule as Delete.
        /// </summary>
        internal bool Active(int id, bool Status)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            bool retvalue = false;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    if (con.State == ConnectionState.Closed)
                    {
                        con.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("ActiveOtherTermsMASByID", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // Status is passed through unchanged, so the same procedure call handles
                        // both true and false.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Status", Status));
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            retvalue = true;
                        }
                    }
                }
            }
            catch (SqlException sqlException)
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
            return retvalue;
        }
        /// <summary>
        /// Maps every remaining row of the reader to a new DTO, and it expects the result set to
        /// include IsDeleted and RowNumber as well as the columns GetByID reads.
        /// </summary>
        private List<OtherTermsMASDTO> List(IDataReader reader)
        {
            List<OtherTermsMASDTO> OtherTermsMASs = new List<OtherTermsMASDTO>();
            OtherTermsMASDTO OtherTermsMAS = null;
            try
            {
                // The reader is consumed to its end; closing and disposing it is left to the
                // caller's using blocks.
                while (reader.Read())
                {
                    OtherTermsMAS = new OtherTermsMASDTO();
                    // Each column is checked against DBNull first, so a NULL leaves that property
                    // at the DTO's default instead of throwing, which differs from GetByID.
                    if (reader["Id"] != DBNull.Value)
                        OtherTermsMAS.Id = Convert.ToInt32(reader["Id"]);
                    if (reader["OtherTermDesc"] != DBNull.Value)
                        OtherTermsMAS.OtherTermDesc = Convert.ToString(reader["OtherTermDesc"]);
                    if (reader["IsActive"] != DBNull.Value)
                        OtherTermsMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    if (reader["IsDeleted"] != DBNull.Value)
                        OtherTermsMAS.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                    if (reader["ModifiedBy"] != DBNull.Value)
                        OtherTermsMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    if (reader["ModifiedAt"] != DBNull.Value)
                        OtherTermsMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    if (reader["CreatedBy"] != DBNull.Value)
                        OtherTermsMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    if (reader["CreatedAt"] != DBNull.Value)
                        OtherTermsMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    if (reader["HospitalId"] != DBNull.Value)
                        OtherTermsMAS.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    if (reader["BranchId"] != DBNull.Value)
                        OtherTermsMAS.BranchId = Convert.ToInt32(reader["BranchId"]);
                    if (reader["OtherTermCode"] != DBNull.Value)
                        OtherTermsMAS.OtherTermCode = Convert.ToString(reader["OtherTermCode"]);


                    // RowNumber is copied as an int when present; its value comes from the
                    // procedure's result set.
                    if (reader["RowNumber"] != DBNull.Value)
                        OtherTermsMAS.RowNumber = Convert.ToInt32(reader["RowNumber"]);
                    // A fresh DTO is created for each row, so entries in the list never share one
                    // instance.
                    OtherTermsMASs.Add(OtherTermsMAS);
                }
            }
            catch (SqlException sqlException)
            {
                // Within this loop, database errors raised during Read are replaced by the same
                // fixed message that the public methods use.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            // Contains one entry per row read, in the reader's order, and is empty when the reader
            // had no rows.
            return OtherTermsMASs;
        }
        #endregion
    }
}
