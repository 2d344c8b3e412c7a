/*
 * Reads and writes RulesMaster rows by calling stored procedures through DataFactory, converting
 * between database rows and RulesMasterDTO objects. Each public operation opens its own
 * connection, builds one stored-procedure command with named parameters, runs it, and reads back
 * either a scalar or a result set. Create, Update and Delete depend on the first value the
 * procedure returns, while GetByID and List turn reader rows into DTOs. List hands its open reader
 * to a private overload that maps rows with DBNull checks, whereas GetByID maps columns directly.
 * Every method replaces a SqlException with a generic Exception carrying
 * ERPExceptionlog.DbException and rewraps any other exception.
 */
using CoreDomain;
using PlatformBaseLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace PlatformDataAccess.DataAccessMgr
{    /// <summary>
     /// Process all Request from BLL class for RulesMasterDBMgr and also generate response
     /// </summary>
    public class RulesMasterDBMgr
    {
        /// <summary>
        /// Create a new record in RulesMaster in system
        /// </summary>
        /// <param name="objRulesMaster">Hold RulesMaster entity object</param>
        /// <returns>Returns created RulesMaster key.</returns>
        internal int Create(RulesMasterDTO objRulesMaster)
        {
            // The connection and command are declared outside the try so the finally block can
            // still reach the connection after the using blocks end.
            IDbConnection connection = null;
            IDbCommand cmd = null;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    connection.Open();
                    // CREATERulesMaster is called as a stored procedure, so each parameter name
                    // added below must match a parameter the procedure declares.
                    using (cmd = DataFactory.CreateCommand("CREATERulesMaster", connection))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Id is sent along with the other fields even on create, and the value the
                        // procedure returns then overwrites it on the DTO.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objRulesMaster.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("WorkFlowName", objRulesMaster.WorkFlowName));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RuleName", objRulesMaster.RuleName));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Expression", objRulesMaster.Expression));
                        cmd.Parameters.Add(DataFactory.CreateParameter("LocalParamName", objRulesMaster.LocalParamName));
                        cmd.Parameters.Add(DataFactory.CreateParameter("LocalParamExpression", objRulesMaster.LocalParamExpression));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SuccessEvent", objRulesMaster.SuccessEvent));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ErrorMessage", objRulesMaster.ErrorMessage));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ErrorType", objRulesMaster.ErrorType));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RuleExpressionType", objRulesMaster.RuleExpressionType));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Action", objRulesMaster.Action));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objRulesMaster.IsActive));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objRulesMaster.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objRulesMaster.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objRulesMaster.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objRulesMaster.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsDelete", objRulesMaster.IsDelete));
                        // The first column of the first row returned becomes the new key and is
                        // written back into the caller's DTO, so the caller sees it too; for
                        // example, if the procedure selects 42, objRulesMaster.Id becomes 42. If
                        // no row comes back, Convert.ToInt32(null) yields 0.
                        objRulesMaster.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }

            catch (SqlException ex)
            {
                // The SqlException is replaced by a generic Exception whose message is
                // ERPExceptionlog.DbException, and the original exception is not attached as the
                // inner exception.
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // An exception thrown from the SqlException block above is not caught here,
                // because sibling catch blocks do not catch each other's throws; only non-SQL
                // failures are rewrapped with their message and inner exception.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // This runs after the using block has already disposed the connection, so Close is
                // only called if disposal left it in a state other than Closed.
                if (connection.State != System.Data.ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            // This is reached only when no exception escaped, so it returns the key assigned from
            // the scalar result.
            return objRulesMaster.Id;
        }


        /// <summary>
        /// Update record in RulesMaster based on its key.
        /// </summary>
        /// <param name="objRulesMaster">Hold RulesMaster entity object</param>
        /// <returns>Returns true if operation successful.</returns> 
        internal bool Update(RulesMasterDTO objRulesMaster)
        {
            IDbConnection connection = null;
            IDbCommand cmd = null;
            // The result stays 0 unless the procedure returns a value, and 0 maps to false below.
            var result = 0;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (cmd = DataFactory.CreateCommand("UPDATERulesMaster", connection))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objRulesMaster.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("WorkFlowName", objRulesMaster.WorkFlowName));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RuleName", objRulesMaster.RuleName));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Expression", objRulesMaster.Expression));
                        cmd.Parameters.Add(DataFactory.CreateParameter("LocalParamName", objRulesMaster.LocalParamName));
                        cmd.Parameters.Add(DataFactory.CreateParameter("LocalParamExpression", objRulesMaster.LocalParamExpression));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SuccessEvent", objRulesMaster.SuccessEvent));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ErrorMessage", objRulesMaster.ErrorMessage));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ErrorType", objRulesMaster.ErrorType));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RuleExpressionType", objRulesMaster.RuleExpressionType));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Action", objRulesMaster.Action));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objRulesMaster.IsActive));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objRulesMaster.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objRulesMaster.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objRulesMaster.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objRulesMaster.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsDelete", objRulesMaster.IsDelete));
                        // Whatever first value UPDATERulesMaster returns is taken as the success
                        // indicator; a missing result gives null, which converts to 0.
                        result = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException ex)
            {
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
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
            // Any positive scalar counts as success; for example, a returned 1 gives true, and 0
            // or a negative number gives false.
            if (result > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Get data as per ID to RulesMaster in system
        /// </summary>
        /// <param name="Id">RulesMaster key.</param>
        /// <returns>RulesMaster Object for given key.</returns>
        internal RulesMasterDTO GetByID(int Id)
        {
            IDbConnection connection = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            // The DTO stays null unless the reader yields at least one row, so callers must handle
            // a null return for an unknown key.
            RulesMasterDTO objRulesMaster = null;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    // A newly created connection is expected to be Closed, so in practice this
                    // check simply opens it.
                    if (connection.State == System.Data.ConnectionState.Closed)
                    {
                        connection.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("GETRulesMasterByID", connection))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        // The reader is read on the still-open connection inside this using block,
                        // because rows cannot be fetched once the connection is disposed.
                        reader = cmd.ExecuteReader();
                        // Each row creates a fresh DTO and overwrites the previous one, so if the
                        // procedure returned several rows the last one would be returned; with no
                        // rows the result stays null.
                        while (reader.Read())
                        {
                            objRulesMaster = new RulesMasterDTO();
                            // Unlike the private List(reader) overload, these conversions have no
                            // DBNull checks. A NULL string column becomes an empty string, but a
                            // NULL numeric, date or boolean column makes Convert throw, and that
                            // is rewrapped by the general catch below.
                            objRulesMaster.Id = Convert.ToInt32(reader["Id"]);
                            objRulesMaster.WorkFlowName = Convert.ToString(reader["WorkFlowName"]);
                            objRulesMaster.RuleName = Convert.ToString(reader["RuleName"]);
                            objRulesMaster.Expression = Convert.ToString(reader["Expression"]);
                            objRulesMaster.LocalParamName = Convert.ToString(reader["LocalParamName"]);
                            objRulesMaster.LocalParamExpression = Convert.ToString(reader["LocalParamExpression"]);
                            objRulesMaster.SuccessEvent = Convert.ToInt32(reader["SuccessEvent"]);
                            objRulesMaster.ErrorMessage = Convert.ToString(reader["ErrorMessage"]);
                            objRulesMaster.ErrorType = Convert.ToString(reader["ErrorType"]);
                            objRulesMaster.RuleExpressionType = Convert.ToString(reader["RuleExpressionType"]);
                            objRulesMaster.Action = Convert.ToString(reader["Action"]);
                            objRulesMaster.IsActive = Convert.ToBoolean(reader["IsActive"]);
                            objRulesMaster.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objRulesMaster.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objRulesMaster.ModifiedBy =Convert.ToInt32(reader["ModifiedBy"]);
                            objRulesMaster.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            objRulesMaster.IsDelete = Convert.ToBoolean(reader["IsDelete"]);
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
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
            // The return value is null when no row matched the given Id.
            return objRulesMaster;
        }


        /// <summary>
        /// Query the record from RulesMaster and return 
        /// </summary>
        /// <returns>Collection of RulesMaster</returns>
        internal List<RulesMasterDTO> List()
        {
            // The list is only returned after a successful read, because any failure rethrows
            // before this method's return is reached.
            List<RulesMasterDTO> lstRulesMaster = null;
            IDbConnection connection = null;
            IDbCommand cmd = null;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (cmd = DataFactory.CreateCommand("ListRulesMaster", connection))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The reader is passed to the mapping overload before the using blocks
                        // close, so all rows are consumed while the connection is still open.
                        var reader = cmd.ExecuteReader();
                        // Overload resolution picks the private List(IDataReader), which does the
                        // row mapping; the parameterless List only manages the connection and
                        // command.
                        lstRulesMaster = List(reader);
                    }
                }
            }
            catch (SqlException ex)
            {
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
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
            return lstRulesMaster;
        }


        /// <summary >
        /// Delete a record  in RulesMaster based on its key
        /// </summary>
        /// <param name="id">RulesMaster key.</param>
        internal bool Delete(int id)
        {
            IDbConnection connection = null;
            IDbCommand cmd = null;
            // Delete reports false unless the procedure returns a positive scalar.
            bool result = false;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    // As in GetByID, a newly created connection is normally Closed, so this opens
                    // it.
                    if (connection.State == System.Data.ConnectionState.Closed)
                    {
                        connection.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("DELETERulesMasterByID", connection))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // A positive first value from DELETERulesMasterByID counts as a successful
                        // delete; a null result converts to 0 and leaves the result false.
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            result = true;
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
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
            // The boolean reflects only the scalar the procedure returned, not a separate check
            // that the row is gone.
            return result;
        }
        /// <summary>
        /// Turns every remaining row of an open reader into a RulesMasterDTO. The caller owns the
        /// reader and its connection and must keep them open until this returns.
        /// </summary>
        private List<RulesMasterDTO> List(IDataReader reader)
        {
            // The list is created before reading, so an empty result set returns an empty list
            // rather than null.
            List<RulesMasterDTO> lstRulesMaster = new List<RulesMasterDTO>();
            RulesMasterDTO objRulesMaster = null;
            try
            {
                // Read advances one row per pass until the reader is exhausted, and each pass maps
                // the current row.
                while (reader.Read())
                {
                    // A new DTO is created per row so list entries never share one instance.
                    objRulesMaster = new RulesMasterDTO();
                    // Each column is copied only when it is not DBNull, so a NULL column leaves
                    // the DTO property at its default value; for example, a NULL SuccessEvent
                    // leaves 0 and a NULL WorkFlowName leaves the property's initial value.
                    if (reader["Id"] != DBNull.Value)
                    {
                        objRulesMaster.Id = Convert.ToInt32(reader["Id"]);
                    }
                    if (reader["WorkFlowName"] != DBNull.Value)
                    {
                        objRulesMaster.WorkFlowName = Convert.ToString(reader["WorkFlowName"]);
                    }
                    if (reader["RuleName"] != DBNull.Value)
                    {
                        objRulesMaster.RuleName = Convert.ToString(reader["RuleName"]);
                    }
                    if (reader["Expression"] != DBNull.Value)
                    {
                        objRulesMaster.Expression = Convert.ToString(reader["Expression"]);
                    }
                    if (reader["LocalParamName"] != DBNull.Value)
                    {
                        objRulesMaster.LocalParamName = Convert.ToString(reader["LocalParamName"]);
                    }
                    if (reader["LocalParamExpression"] != DBNull.Value)
                    {
                        objRulesMaster.LocalParamExpression = Convert.ToString(reader["LocalParamExpression"]);
                    }
                    if (reader["SuccessEvent"] != DBNull.Value)
                    {
                        objRulesMaster.SuccessEvent = Convert.ToInt32(reader["SuccessEvent"]);
                    }
                    if (reader["ErrorMessage"] != DBNull.Value)
                    {
                        objRulesMaster.ErrorMessage = Convert.ToString(reader["ErrorMessage"]);
                    }
                    if (reader["ErrorType"] != DBNull.Value)
                    {
                        objRulesMaster.ErrorType = Convert.ToString(reader["ErrorType"]);
                    }
                    if (reader["RuleExpressionType"] != DBNull.Value)
                    {
                        objRulesMaster.RuleExpressionType = Convert.ToString(reader["RuleExpressionType"]);
                    }
                    if (reader["Action"] != DBNull.Value)
                    {
                        objRulesMaster.Action = Convert.ToString(reader["Action"]);
                    }
                    // A NULL IsActive leaves the property at its default, which for a plain bool
                    // property would be false.
                    if (reader["IsActive"] !=DBNull.Value)
                    {
                        objRulesMaster.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        objRulesMaster.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                    // A NULL CreatedAt is skipped instead of being converted, which would
                    // otherwise throw.
                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        objRulesMaster.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        objRulesMaster.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }
                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        objRulesMaster.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }
                    if (reader["IsDelete"] != DBNull.Value)
                    {
                        objRulesMaster.IsDelete = Convert.ToBoolean(reader["IsDelete"]);
                    }
                    // Every row read is added, including one whose columns were all NULL, which
                    // produces a DTO with only default values.
                    lstRulesMaster.Add(objRulesMaster);
                }
            }
            catch (SqlException ex)
            {
                // A SqlException raised while reading rows is replaced the same way as in the
                // public methods; the public List then rewraps that generic Exception again in its
                // own general catch.
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            // The list holds one DTO per row, in the order the procedure returned them.
            return lstRulesMaster;
        }


    }   //end class
}  //end namespace
