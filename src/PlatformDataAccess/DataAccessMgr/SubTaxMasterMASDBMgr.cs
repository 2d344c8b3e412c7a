/*
 * Stores and reads sub-tax master records through stored procedures: insert, update, fetch one by
 * Id, list all, delete, and set active status. Each internal method opens its own connection from
 * DataFactory and builds a stored-procedure command whose named parameters come from a
 * SubTaxMasterMASDTO or an id. It runs the command and closes the connection in a finally block,
 * so no connection or other state is shared and the calls can be made in any order. The write
 * methods read back a single scalar, while the list path hands its open reader to a private helper
 * that maps each row with null checks. A SqlException becomes an exception carrying only
 * ERPExceptionlog.DbException, and any other exception is rewrapped with its message, keeping the
 * original as the inner exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PlatformBaseLibrary;
using CoreDomain;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Holds no fields, so an instance carries no state between calls and each method gets
    /// everything it needs from its arguments.
    /// </summary>
    public class SubTaxMasterMASDBMgr
    {
        #region "Create"

        /// <summary>
        /// Inserts a record and returns the Id the procedure hands back; that Id is also written
        /// into the passed DTO, so the caller's object changes as a side effect.
        /// </summary>
        internal int Create(SubTaxMasterMASDTO objSubTaxMasterMAS)
        {
            // Declared outside the try so the finally block can still reach them after the using
            // blocks end.
            IDbConnection cnnSubTaxMasterMAS = null;
            IDbCommand cmdSubTaxMasterMAS = null;

            try
            {
                using (cnnSubTaxMasterMAS = DataFactory.CreateConnection())
                {
                    cnnSubTaxMasterMAS.Open();
                    // Each operation maps to one stored procedure by name, so renaming a procedure
                    // in the database means changing the string here.
                    using (cmdSubTaxMasterMAS = DataFactory.CreateCommand("CREATESubTaxMasterMAS", cnnSubTaxMasterMAS))
                    {
                        cmdSubTaxMasterMAS.CommandType = CommandType.StoredProcedure;
                        // Add input paramter:

                        cmdSubTaxMasterMAS.Parameters.Add(DataFactory.CreateParameter("Id", objSubTaxMasterMAS.Id));
                        // Parameters are matched by name, so each name has to equal the
                        // procedure's parameter name; the Id sent on insert is whatever the DTO
                        // currently holds.
                        cmdSubTaxMasterMAS.Parameters.Add(DataFactory.CreateParameter("Name", objSubTaxMasterMAS.Name));
                        cmdSubTaxMasterMAS.Parameters.Add(DataFactory.CreateParameter("SubTaxType", objSubTaxMasterMAS.SubTaxType));
                        cmdSubTaxMasterMAS.Parameters.Add(DataFactory.CreateParameter("Percentage", objSubTaxMasterMAS.Percentage));
                        cmdSubTaxMasterMAS.Parameters.Add(DataFactory.CreateParameter("Amount", objSubTaxMasterMAS.Amount));
                        cmdSubTaxMasterMAS.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objSubTaxMasterMAS.CreatedBy));
                        cmdSubTaxMasterMAS.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objSubTaxMasterMAS.CreatedAt));
                        cmdSubTaxMasterMAS.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objSubTaxMasterMAS.ModifiedBy));
                        cmdSubTaxMasterMAS.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objSubTaxMasterMAS.ModifiedAt));
                        cmdSubTaxMasterMAS.Parameters.Add(DataFactory.CreateParameter("IsActive", objSubTaxMasterMAS.IsActive));
                        cmdSubTaxMasterMAS.Parameters.Add(DataFactory.CreateParameter("HospitalId", objSubTaxMasterMAS.HospitalId));
                        cmdSubTaxMasterMAS.Parameters.Add(DataFactory.CreateParameter("BranchId", objSubTaxMasterMAS.BranchId));
                        // EntityId is passed only on insert; the update parameter list below does
                        // not include it.
                        cmdSubTaxMasterMAS.Parameters.Add(DataFactory.CreateParameter("EntityId", objSubTaxMasterMAS.EntityId)); // ENTITY

                        // ExecuteScalar returns the first column of the first row, so the
                        // procedure must select the new Id. Convert.ToInt32 turns a null result
                        // (no rows) into 0, while a DBNull value throws and is rewrapped by the
                        // general catch.
                        objSubTaxMasterMAS.Id = Convert.ToInt32(cmdSubTaxMasterMAS.ExecuteScalar());
                    }
                }
            }
            catch (SqlException)
            {
                // The SqlException is dropped rather than kept as an inner exception, so callers
                // see only the fixed message, not the server error text.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // The sibling catch above does not catch the exception thrown here; rewrapping
                // keeps the message and attaches the original as InnerException.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // This runs after the using block has already disposed the connection, so it only
                // matters if the connection is still open at that point.
                if (cnnSubTaxMasterMAS.State != System.Data.ConnectionState.Closed)
                {
                    cnnSubTaxMasterMAS.Close();
                }
            }
            // Reached only when no exception was thrown, so the value is the one set from the
            // scalar.
            return objSubTaxMasterMAS.Id;
        }

        #endregion

        #region "Update"
        /// <summary>
        /// Overwrites an existing record by Id with every field of the DTO, including the Created
        /// fields, and reports success through the scalar the procedure returns.
        /// </summary>
        internal bool Update(SubTaxMasterMASDTO objSubTaxMasterMAS)
        {
            IDbConnection cnnSubTaxMasterMAS = null;
            IDbCommand cmdSubTaxMasterMAS = null;
            int rowAffected = 0;
            try
            {
                using (cnnSubTaxMasterMAS = DataFactory.CreateConnection())
                {
                    cnnSubTaxMasterMAS.Open();

                    // Uses the same parameter names as Create except EntityId, so the procedure's
                    // signature must match that shorter list.
                    using (cmdSubTaxMasterMAS = DataFactory.CreateCommand("UPDATESubTaxMasterMAS", cnnSubTaxMasterMAS))
                    {
                        cmdSubTaxMasterMAS.CommandType = CommandType.StoredProcedure;
                        // Add input paramter:

                        cmdSubTaxMasterMAS.Parameters.Add(DataFactory.CreateParameter("Id", objSubTaxMasterMAS.Id));
                        cmdSubTaxMasterMAS.Parameters.Add(DataFactory.CreateParameter("Name", objSubTaxMasterMAS.Name));
                        cmdSubTaxMasterMAS.Parameters.Add(DataFactory.CreateParameter("SubTaxType", objSubTaxMasterMAS.SubTaxType));
                        cmdSubTaxMasterMAS.Parameters.Add(DataFactory.CreateParameter("Percentage", objSubTaxMasterMAS.Percentage));
                        cmdSubTaxMasterMAS.Parameters.Add(DataFactory.CreateParameter("Amount", objSubTaxMasterMAS.Amount));
                        cmdSubTaxMasterMAS.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objSubTaxMasterMAS.CreatedBy));
                        cmdSubTaxMasterMAS.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objSubTaxMasterMAS.CreatedAt));
                        cmdSubTaxMasterMAS.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objSubTaxMasterMAS.ModifiedBy));
                        cmdSubTaxMasterMAS.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objSubTaxMasterMAS.ModifiedAt));
                        cmdSubTaxMasterMAS.Parameters.Add(DataFactory.CreateParameter("IsActive", objSubTaxMasterMAS.IsActive));
                        cmdSubTaxMasterMAS.Parameters.Add(DataFactory.CreateParameter("HospitalId", objSubTaxMasterMAS.HospitalId));
                        cmdSubTaxMasterMAS.Parameters.Add(DataFactory.CreateParameter("BranchId", objSubTaxMasterMAS.BranchId));
                        // The scalar is read as a row count: a procedure that selects nothing
                        // gives null, which Convert.ToInt32 turns into 0 and so into a false
                        // result.
                        rowAffected = Convert.ToInt32(cmdSubTaxMasterMAS.ExecuteScalar());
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
                if (cnnSubTaxMasterMAS.State != System.Data.ConnectionState.Closed)
                {
                    cnnSubTaxMasterMAS.Close();
                }
            }
            // Any positive value counts as success, for example 1 gives true, while 0 or a
            // negative number gives false.
            if (rowAffected > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region "GetByID"

        /// <summary>
        /// Returns null when no row matches the Id; if several rows come back, each one replaces
        /// the previous DTO and the last one wins.
        /// </summary>
        internal SubTaxMasterMASDTO GetByID(Int32 Id)
        {
            IDbConnection connection = null;
            IDbCommand command = null;
            IDataReader reader = null;

            SubTaxMasterMASDTO SubTaxMasterMASDTO = null;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    // A newly created connection is normally closed, so this check just guards the
                    // Open call.
                    if (connection.State == System.Data.ConnectionState.Closed)
                    {
                        connection.Open();
                    }

                    using (command = DataFactory.CreateCommand("GETSubTaxMasterMASByID", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        // The reader is not placed in its own using block and is left to close
                        // when its command and connection are disposed.
                        reader = command.ExecuteReader();
                        // Unlike the list helper, columns are converted without DBNull checks, so
                        // a NULL in any of them makes Convert throw InvalidCastException, which
                        // reaches the caller rewrapped. IsDeleted and RowNumber are not read here.
                        while (reader.Read())
                        {
                            SubTaxMasterMASDTO = new SubTaxMasterMASDTO();
                            SubTaxMasterMASDTO.Id = Convert.ToInt32(reader["Id"]);
                            SubTaxMasterMASDTO.Name = Convert.ToString(reader["Name"]);
                            SubTaxMasterMASDTO.SubTaxType = Convert.ToInt32(reader["SubTaxType"]);
                            SubTaxMasterMASDTO.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            SubTaxMasterMASDTO.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            SubTaxMasterMASDTO.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            SubTaxMasterMASDTO.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            SubTaxMasterMASDTO.IsActive = Convert.ToBoolean(reader["IsActive"]);
                            SubTaxMasterMASDTO.Percentage = Convert.ToDecimal(reader["Percentage"]);
                            SubTaxMasterMASDTO.Amount = Convert.ToDecimal(reader["Amount"]);
                            SubTaxMasterMASDTO.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                            SubTaxMasterMASDTO.BranchId = Convert.ToInt32(reader["BranchId"]);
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
                if (connection.State != System.Data.ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            // Still null at this point when the reader produced no rows.
            return SubTaxMasterMASDTO;
        }

        #endregion

        #region "List"
        /// <summary>
        /// Runs the list procedure without parameters and maps the rows through the private
        /// List(IDataReader) overload, giving an empty list when the procedure returns no rows.
        /// </summary>
        internal List<SubTaxMasterMASDTO> List()
        {
            List<SubTaxMasterMASDTO> ListSubTaxMasterMAS = null;
            IDbConnection cnnSubTaxMasterMAS = null;
            IDbCommand cmdSubTaxMasterMAS = null;

            try
            {

                using (cnnSubTaxMasterMAS = DataFactory.CreateConnection())
                {
                    cnnSubTaxMasterMAS.Open();
                    using (cmdSubTaxMasterMAS = DataFactory.CreateCommand("ListSubTaxMasterMAS", cnnSubTaxMasterMAS))
                    {
                        cmdSubTaxMasterMAS.CommandType = CommandType.StoredProcedure;
                        // The reader must be fully read before the using blocks below dispose the
                        // command and connection, which is why mapping happens inside this scope.
                        IDataReader reader = cmdSubTaxMasterMAS.ExecuteReader();
                        ListSubTaxMasterMAS = List(reader);
                    }
                }
                // Returning from inside the try still runs the finally block before control leaves
                // the method.
                return ListSubTaxMasterMAS;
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
                if (cnnSubTaxMasterMAS.State != System.Data.ConnectionState.Closed)
                {
                    cnnSubTaxMasterMAS.Close();
                }
            }
        }
        #endregion

        #region "Delete"
        /// <summary>
        /// Deletes the record with the given id and returns true only when the procedure's scalar
        /// is a positive number.
        /// </summary>
        internal bool Delete(Int32 id)
        {
            IDbConnection connection = null;
            IDbCommand command = null;
            bool retVal = false;

            try
            {

                using (connection = DataFactory.CreateConnection())
                {
                    if (connection.State == System.Data.ConnectionState.Closed)
                    {
                        connection.Open();
                    }

                    using (command = DataFactory.CreateCommand("DELETESubTaxMasterMASByID", connection))
                    {

                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // A missing result (null) converts to 0, so an unmatched id or a procedure
                        // that returns nothing both give false.
                        if (Convert.ToInt32(command.ExecuteScalar()) > 0)
                            retVal = true;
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
                if (connection.State != System.Data.ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            // Still false if the scalar was zero, negative or null.
            return retVal;
        }
        #endregion


        #region "Activate/Deactivate"
        /// <summary>
        /// Sets the active flag of one record to Status and, like Delete, treats a positive scalar
        /// from the procedure as success.
        /// </summary>
        internal bool Active(Int32 id, bool Status)
        {
            IDbConnection connection = null;
            IDbCommand command = null;
            bool retVal = false;

            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    if (connection.State == System.Data.ConnectionState.Closed)
                    {
                        connection.Open();
                    }

                    using (command = DataFactory.CreateCommand("ActiveSubTaxMasterMASByID", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // Status is sent as a bool, and the provider behind DataFactory converts
                        // it to the procedure's parameter type.
                        command.Parameters.Add(DataFactory.CreateParameter("Status", Status));
                        // For example, a returned 1 sets retVal to true, while 0 or a null result
                        // leaves it false.
                        if (Convert.ToInt32(command.ExecuteScalar()) > 0)
                            retVal = true;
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
                if (connection.State != System.Data.ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            return retVal;
        }
        #endregion

        #region"List"
        /// <summary>
        /// Maps every remaining row of an open reader into a new DTO and returns the list in reader
        /// order. The caller owns the reader and its connection, and this method neither opens nor
        /// closes them.
        /// </summary>
        private List<SubTaxMasterMASDTO> List(IDataReader reader)
        {
            List<SubTaxMasterMASDTO> ListSubTaxMasterMAS = new List<SubTaxMasterMASDTO>();
            SubTaxMasterMASDTO SubTaxMasterMASDTO = null;
            try
            {
                // Each call to Read moves forward one row, and the loop ends when the result set
                // is exhausted, so an empty set gives an empty list.
                while (reader.Read())
                {
                    SubTaxMasterMASDTO = new SubTaxMasterMASDTO();
                    // A NULL column leaves the DTO property at the default the DTO sets, rather
                    // than throwing as GetByID does.
                    if (reader["Id"] != DBNull.Value)
                        SubTaxMasterMASDTO.Id = Convert.ToInt32(reader["Id"]);
                    if (reader["Name"] != DBNull.Value)
                        SubTaxMasterMASDTO.Name = Convert.ToString(reader["Name"]);
                    if (reader["SubTaxType"] != DBNull.Value)
                        SubTaxMasterMASDTO.SubTaxType = Convert.ToInt32(reader["SubTaxType"]);
                    if (reader["Percentage"] != DBNull.Value)
                        SubTaxMasterMASDTO.Percentage = Convert.ToDecimal(reader["Percentage"]);
                    if (reader["Amount"] != DBNull.Value)
                        SubTaxMasterMASDTO.Amount = Convert.ToDecimal(reader["Amount"]);
                    if (reader["CreatedBy"] != DBNull.Value)
                        SubTaxMasterMASDTO.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    if (reader["CreatedAt"] != DBNull.Value)
                        SubTaxMasterMASDTO.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    if (reader["ModifiedBy"] != DBNull.Value)
                        SubTaxMasterMASDTO.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    if (reader["ModifiedAt"] != DBNull.Value)
                        SubTaxMasterMASDTO.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    if (reader["IsActive"] != DBNull.Value)
                        SubTaxMasterMASDTO.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    // The list procedure's result set must also supply IsDeleted and RowNumber,
                    // which the single-record read does not use.
                    if (reader["IsDeleted"] != DBNull.Value)
                        SubTaxMasterMASDTO.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                    if (reader["RowNumber"] != DBNull.Value)
                        SubTaxMasterMASDTO.RowNumber = Convert.ToInt32(reader["RowNumber"]);
                    if (reader["HospitalId"] != DBNull.Value)
                        SubTaxMasterMASDTO.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    if (reader["BranchId"] != DBNull.Value)
                        SubTaxMasterMASDTO.BranchId = Convert.ToInt32(reader["BranchId"]);
                    // A new DTO is created for each row, so the list entries are distinct objects.
                    ListSubTaxMasterMAS.Add(SubTaxMasterMASDTO);
                }
            }
            catch (SqlException)
            {
                // Reading over a live reader can raise a SqlException, which is converted here the
                // same way as in the other methods.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            // Reached only when the loop ends without an exception.
            return ListSubTaxMasterMAS;
        }
        #endregion
    }
}
