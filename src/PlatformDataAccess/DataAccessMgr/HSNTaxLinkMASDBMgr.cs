/*
 * Maps rows of the HSN-tax link table to and from HSNTaxLinkMASDTO objects through five stored
 * procedures: create, update, fetch by id, list all, and delete by id. Each internal method opens
 * its own connection from Platformbase.DataFactory, runs a single command and keeps no state, so
 * calls need no set order and share nothing but the factory. Writes send every DTO field as a
 * named parameter and read back one scalar, while reads walk an IDataReader and copy columns into
 * new DTOs. Every exception raised inside the try blocks reaches the caller as a plain Exception
 * rather than its original type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Platformbase = PlatformBaseLibrary;
using System.Data.SqlClient;
using CoreDomain;


namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Holds no fields, so nothing carries over between calls. Its methods are internal, so only
    /// code in this assembly can call them.
    /// </summary>
    public class HSNTaxLinkMASDBMgr
    {
        /// <summary>
        /// Inserts one link row and returns its new key. The procedure's scalar result becomes both
        /// the return value and objHSNTaxLinkMAS.Id, so the caller's DTO is updated in place. If
        /// the procedure returns no row, ExecuteScalar yields null and Convert.ToInt32 turns it
        /// into 0. A DBNull scalar throws InvalidCastException instead, and that arrives wrapped in
        /// an Exception.
        /// </summary>
        internal int Create(HSNTaxLinkMASDTO objHSNTaxLinkMAS)
        {
            // Declared outside the try so the finally block can reach them; the using statements
            // assign them.
            IDbConnection connection = null;
            IDbCommand cmd = null;
            try
            {
                // Each call takes a fresh connection from the factory, so no connection is shared
                // between methods or between calls.
                using (connection = Platformbase.DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (cmd = Platformbase.DataFactory.CreateCommand("CREATEHSNTaxLinkMAS", connection))
                    {
                        // The parameter names below must match the ones the procedure declares.
                        // The Id sent here is whatever the DTO holds, and the scalar result
                        // replaces it afterwards.
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Sends the full row, including the approval and cancellation audit
                        // fields, so the DTO must be populated before the call. Any property left
                        // unset is sent with its default value.
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("Id", objHSNTaxLinkMAS.Id));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("HSNId", objHSNTaxLinkMAS.HSNId));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("TaxId", objHSNTaxLinkMAS.TaxId));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("TxnType", objHSNTaxLinkMAS.TxnType));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("StateType", objHSNTaxLinkMAS.StateType));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("ValidFrom", objHSNTaxLinkMAS.ValidFrom));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("Deactive", objHSNTaxLinkMAS.Deactive));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("CreatedBy", objHSNTaxLinkMAS.CreatedBy));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("CreatedAt", objHSNTaxLinkMAS.CreatedAt));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("InsertedMacName", objHSNTaxLinkMAS.InsertedMacName));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("InsertedMacId", objHSNTaxLinkMAS.InsertedMacId));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("InsertedMacAddress", objHSNTaxLinkMAS.InsertedMacAddress));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("ModifiedBy", objHSNTaxLinkMAS.ModifiedBy));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("ModifiedAt", objHSNTaxLinkMAS.ModifiedAt));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("UpdatedMacName", objHSNTaxLinkMAS.UpdatedMacName));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("UpdatedMacId", objHSNTaxLinkMAS.UpdatedMacId));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("UpdatedMacAddress", objHSNTaxLinkMAS.UpdatedMacAddress));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("Approved", objHSNTaxLinkMAS.Approved));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("ApprovedBy", objHSNTaxLinkMAS.ApprovedBy));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("AcceptedAt", objHSNTaxLinkMAS.AcceptedAt));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("AcceptedMacName", objHSNTaxLinkMAS.AcceptedMacName));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("AcceptedMacId", objHSNTaxLinkMAS.AcceptedMacId));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("AcceptedMacAddress", objHSNTaxLinkMAS.AcceptedMacAddress));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("Cancelled", objHSNTaxLinkMAS.Cancelled));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("CancelledBy", objHSNTaxLinkMAS.CancelledBy));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("CancelledAt", objHSNTaxLinkMAS.CancelledAt));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("CancelledMacName", objHSNTaxLinkMAS.CancelledMacName));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("CancelledMacId", objHSNTaxLinkMAS.CancelledMacId));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("CancelledMacAddress", objHSNTaxLinkMAS.CancelledMacAddress));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("IsActive", objHSNTaxLinkMAS.IsActive));
                        // ExecuteScalar reads the first column of the first row the procedure
                        // returns, and that value is taken as the new key. For example, a returned
                        // 42 sets the DTO's Id to 42 and the method returns 42.
                        objHSNTaxLinkMAS.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException)
            {
                // Replaces the provider error with the fixed message from
                // ERPExceptionlog.DbException. The SqlException is not attached as an inner
                // exception, so callers cannot see its details.
                throw new Exception(Platformbase.ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Keeps the original message and attaches the exception as InnerException, so
                // callers can still inspect it.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Runs whether the command succeeded or threw, after the using block has already
                // disposed the connection.
                if (connection.State != ConnectionState.Closed) connection.Close();
            };
            // Reached only on success, because both catch blocks rethrow.
            return objHSNTaxLinkMAS.Id;
        }

        /// <summary>
        /// Sends the same parameter set as Create to the update procedure and reports success from
        /// its scalar result. A scalar of 3 gives true, while 0 or no row at all gives false,
        /// because null converts to 0. A false return is therefore a normal outcome, since errors
        /// throw instead.
        /// </summary>
        internal bool Update(HSNTaxLinkMASDTO objHSNTaxLinkMAS)
        {
            IDbConnection connection = null;
            IDbCommand cmd = null;
            int Cnt = 0;
            try
            {
                using (connection = Platformbase.DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (cmd = Platformbase.DataFactory.CreateCommand("UPDATEHSNTaxLinkMAS", connection))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("Id", objHSNTaxLinkMAS.Id));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("HSNId", objHSNTaxLinkMAS.HSNId));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("TaxId", objHSNTaxLinkMAS.TaxId));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("TxnType", objHSNTaxLinkMAS.TxnType));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("StateType", objHSNTaxLinkMAS.StateType));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("ValidFrom", objHSNTaxLinkMAS.ValidFrom));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("Deactive", objHSNTaxLinkMAS.Deactive));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("CreatedBy", objHSNTaxLinkMAS.CreatedBy));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("CreatedAt", objHSNTaxLinkMAS.CreatedAt));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("InsertedMacName", objHSNTaxLinkMAS.InsertedMacName));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("InsertedMacId", objHSNTaxLinkMAS.InsertedMacId));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("InsertedMacAddress", objHSNTaxLinkMAS.InsertedMacAddress));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("ModifiedBy", objHSNTaxLinkMAS.ModifiedBy));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("ModifiedAt", objHSNTaxLinkMAS.ModifiedAt));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("UpdatedMacName", objHSNTaxLinkMAS.UpdatedMacName));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("UpdatedMacId", objHSNTaxLinkMAS.UpdatedMacId));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("UpdatedMacAddress", objHSNTaxLinkMAS.UpdatedMacAddress));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("Approved", objHSNTaxLinkMAS.Approved));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("ApprovedBy", objHSNTaxLinkMAS.ApprovedBy));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("AcceptedAt", objHSNTaxLinkMAS.AcceptedAt));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("AcceptedMacName", objHSNTaxLinkMAS.AcceptedMacName));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("AcceptedMacId", objHSNTaxLinkMAS.AcceptedMacId));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("AcceptedMacAddress", objHSNTaxLinkMAS.AcceptedMacAddress));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("Cancelled", objHSNTaxLinkMAS.Cancelled));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("CancelledBy", objHSNTaxLinkMAS.CancelledBy));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("CancelledAt", objHSNTaxLinkMAS.CancelledAt));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("CancelledMacName", objHSNTaxLinkMAS.CancelledMacName));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("CancelledMacId", objHSNTaxLinkMAS.CancelledMacId));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("CancelledMacAddress", objHSNTaxLinkMAS.CancelledMacAddress));
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("IsActive", objHSNTaxLinkMAS.IsActive));
                        // Read as a number. A negative value is treated the same as zero by the
                        // check below.
                        Cnt = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException)
            {
                throw new Exception(Platformbase.ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed) connection.Close();
            };
            // Only a strictly positive scalar counts as success.
            if (Cnt > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Fetches one link row by key, or null when the procedure returns no rows. Unlike the list
        /// mapping, this loop converts every column without checking for DBNull. A NULL in any
        /// numeric, date or flag column, such as CancelledAt, therefore makes Convert throw
        /// InvalidCastException. That exception reaches the caller wrapped in an Exception.
        /// </summary>
        internal HSNTaxLinkMASDTO GetByID(int Id)
        {
            IDbConnection connection = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            // Stays null when no row is read, which is how a caller learns that the id was not
            // found.
            HSNTaxLinkMASDTO Got = null;

            try
            {
                using (connection = Platformbase.DataFactory.CreateConnection())
                {
                    // Opens only when the state reports Closed, so Open is not called on a
                    // connection in another state.
                    if (connection.State == ConnectionState.Closed)
                        connection.Open();
                    using (cmd = Platformbase.DataFactory.CreateCommand("GETHSNTaxLinkMASByID", connection))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("Id", Id));

                        reader = cmd.ExecuteReader();
                        // Builds a new DTO for every returned row. If the procedure yields several
                        // rows for one id, the last row wins.
                        while (reader.Read())
                        {
                            Got = new HSNTaxLinkMASDTO();
                            Got.Id = Convert.ToInt32(reader["Id"]);
                            Got.HSNId = Convert.ToInt32(reader["HSNId"]);
                            Got.TaxId = Convert.ToInt32(reader["TaxId"]);
                            Got.TxnType = Convert.ToInt32(reader["TxnType"]);
                            // Convert.ToChar accepts a one-character string or a numeric code; a
                            // string of any other length throws FormatException.
                            Got.StateType = Convert.ToChar(reader["StateType"]);
                            Got.ValidFrom = Convert.ToDateTime(reader["ValidFrom"]);
                            Got.Deactive = Convert.ToBoolean(reader["Deactive"]);
                            Got.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            Got.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            // Convert.ToString turns DBNull into an empty string, so the text
                            // fields do not throw on NULL the way the other types do.
                            Got.InsertedMacName = Convert.ToString(reader["InsertedMacName"]);
                            Got.InsertedMacId = Convert.ToString(reader["InsertedMacId"]);
                            Got.InsertedMacAddress = Convert.ToString(reader["InsertedMacAddress"]);
                            Got.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            Got.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            Got.UpdatedMacName = Convert.ToString(reader["UpdatedMacName"]);
                            Got.UpdatedMacId = Convert.ToString(reader["UpdatedMacId"]);
                            Got.UpdatedMacAddress = Convert.ToString(reader["UpdatedMacAddress"]);
                            Got.Approved = Convert.ToBoolean(reader["Approved"]);
                            Got.ApprovedBy = Convert.ToInt32(reader["ApprovedBy"]);
                            Got.AcceptedAt = Convert.ToDateTime(reader["AcceptedAt"]);
                            Got.AcceptedMacName = Convert.ToString(reader["AcceptedMacName"]);
                            Got.AcceptedMacId = Convert.ToString(reader["AcceptedMacId"]);
                            Got.AcceptedMacAddress = Convert.ToString(reader["AcceptedMacAddress"]);
                            Got.Cancelled = Convert.ToBoolean(reader["Cancelled"]);
                            Got.CancelledBy = Convert.ToInt32(reader["CancelledBy"]);
                            Got.CancelledAt = Convert.ToDateTime(reader["CancelledAt"]);
                            Got.CancelledMacName = Convert.ToString(reader["CancelledMacName"]);
                            Got.CancelledMacId = Convert.ToString(reader["CancelledMacId"]);
                            Got.CancelledMacAddress = Convert.ToString(reader["CancelledMacAddress"]);
                            // IsDeleted is not read here, so that property keeps its default
                            // value; only the list mapping fills it.
                            Got.IsActive = Convert.ToBoolean(reader["IsActive"]);
                        }
                    }
                }
            }
            catch (SqlException)
            {
                throw new Exception(Platformbase.ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed) connection.Close();
            };
            // Returned after the connection is released. Callers must check for null before using
            // it.
            return Got;
        }

        /// <summary>
        /// Returns every row from the list procedure as DTOs, handing the column mapping to the
        /// private overload. An empty result set gives an empty list, not null.
        /// </summary>
        internal List<HSNTaxLinkMASDTO> List()
        {
            List<HSNTaxLinkMASDTO> list = null;
            IDataReader reader = null;
            IDbConnection connection = null;
            IDbCommand cmd = null;

            try
            {
                using (connection = Platformbase.DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (cmd = Platformbase.DataFactory.CreateCommand("ListHSNTaxLinkMAS", connection))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The reader must be consumed while the command and connection are still
                        // open, which is why the mapping call sits inside both using blocks.
                        reader = cmd.ExecuteReader();
                        list = List(reader);
                    }
                }
                // Returns from inside the try; the finally block still runs before control leaves.
                return list;
            }
            catch (SqlException)
            {
                // An error the overload has already wrapped arrives here as a plain Exception, so
                // this catch is skipped and the next one wraps it again. For example, a
                // SqlException raised during Read becomes Exception(DbException message), which is
                // then wrapped in a second Exception carrying the same message.
                throw new Exception(Platformbase.ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed) connection.Close();
            };
        }

        /// <summary>
        /// Deletes a link row by key and reports success the same way Update does. The procedure's
        /// scalar must be above zero to count, so a zero or null scalar gives false rather than an
        /// exception.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection connection = null;
            IDbCommand cmd = null;
            // Defaults to false and is set to true only by a positive scalar.
            bool Del = false;
            try
            {
                using (connection = Platformbase.DataFactory.CreateConnection())
                {
                    if (connection.State == ConnectionState.Closed) connection.Open();
                    using (cmd = Platformbase.DataFactory.CreateCommand("DELETEHSNTaxLinkMASByID", connection))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(Platformbase.DataFactory.CreateParameter("Id", id));
                        // Converts before comparing, so a DBNull scalar throws instead of
                        // returning false.
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0) Del = true;
                    }
                }
            }
            catch (SqlException)
            {
                throw new Exception(Platformbase.ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed) connection.Close();
            }
            // Like Create and Update, this is reached only when no exception escaped.
            return Del;

        }
        /// <summary>
        /// Reads until the reader is exhausted and maps each row into a new DTO. Each column is
        /// checked against DBNull first, so a NULL leaves that property at its default instead of
        /// throwing. The result set must still contain every column named here, including
        /// IsDeleted. A missing column fails the indexer lookup and comes back as a wrapped
        /// Exception.
        /// </summary>
        private List<HSNTaxLinkMASDTO> List(IDataReader reader)
        {
            // Created before reading, so a result with no rows yields an empty list.
            List<HSNTaxLinkMASDTO> list = new List<HSNTaxLinkMASDTO>();
            HSNTaxLinkMASDTO dbObj = null;
            try
            {
                while (reader.Read())
                {
                    dbObj = new HSNTaxLinkMASDTO();
                    // The DBNull check guards only the conversion. The column lookup runs twice on
                    // each line, once for the check and once for the conversion.
                    if (reader["Id"] != System.DBNull.Value) dbObj.Id = Convert.ToInt32(reader["Id"]);
                    if (reader["HSNId"] != System.DBNull.Value) dbObj.HSNId = Convert.ToInt32(reader["HSNId"]);
                    if (reader["TaxId"] != System.DBNull.Value) dbObj.TaxId = Convert.ToInt32(reader["TaxId"]);
                    if (reader["TxnType"] != System.DBNull.Value) dbObj.TxnType = Convert.ToInt32(reader["TxnType"]);
                    // A non-null StateType must still convert to a single char, just as in the
                    // by-id read.
                    if (reader["StateType"] != System.DBNull.Value) dbObj.StateType = Convert.ToChar(reader["StateType"]);
                    if (reader["ValidFrom"] != System.DBNull.Value) dbObj.ValidFrom = Convert.ToDateTime(reader["ValidFrom"]);
                    if (reader["Deactive"] != System.DBNull.Value) dbObj.Deactive = Convert.ToBoolean(reader["Deactive"]);
                    if (reader["CreatedBy"] != System.DBNull.Value) dbObj.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    if (reader["CreatedAt"] != System.DBNull.Value) dbObj.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    if (reader["InsertedMacName"] != System.DBNull.Value) dbObj.InsertedMacName = Convert.ToString(reader["InsertedMacName"]);
                    if (reader["InsertedMacId"] != System.DBNull.Value) dbObj.InsertedMacId = Convert.ToString(reader["InsertedMacId"]);
                    if (reader["InsertedMacAddress"] != System.DBNull.Value) dbObj.InsertedMacAddress = Convert.ToString(reader["InsertedMacAddress"]);
                    if (reader["ModifiedBy"] != System.DBNull.Value) dbObj.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    if (reader["ModifiedAt"] != System.DBNull.Value) dbObj.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    if (reader["UpdatedMacName"] != System.DBNull.Value) dbObj.UpdatedMacName = Convert.ToString(reader["UpdatedMacName"]);
                    if (reader["UpdatedMacId"] != System.DBNull.Value) dbObj.UpdatedMacId = Convert.ToString(reader["UpdatedMacId"]);
                    if (reader["UpdatedMacAddress"] != System.DBNull.Value) dbObj.UpdatedMacAddress = Convert.ToString(reader["UpdatedMacAddress"]);
                    if (reader["Approved"] != System.DBNull.Value) dbObj.Approved = Convert.ToBoolean(reader["Approved"]);
                    if (reader["ApprovedBy"] != System.DBNull.Value) dbObj.ApprovedBy = Convert.ToInt32(reader["ApprovedBy"]);
                    if (reader["AcceptedAt"] != System.DBNull.Value) dbObj.AcceptedAt = Convert.ToDateTime(reader["AcceptedAt"]);
                    if (reader["AcceptedMacName"] != System.DBNull.Value) dbObj.AcceptedMacName = Convert.ToString(reader["AcceptedMacName"]);
                    if (reader["AcceptedMacId"] != System.DBNull.Value) dbObj.AcceptedMacId = Convert.ToString(reader["AcceptedMacId"]);
                    if (reader["AcceptedMacAddress"] != System.DBNull.Value) dbObj.AcceptedMacAddress = Convert.ToString(reader["AcceptedMacAddress"]);
                    if (reader["Cancelled"] != System.DBNull.Value) dbObj.Cancelled = Convert.ToBoolean(reader["Cancelled"]);
                    if (reader["CancelledBy"] != System.DBNull.Value) dbObj.CancelledBy = Convert.ToInt32(reader["CancelledBy"]);
                    if (reader["CancelledAt"] != System.DBNull.Value) dbObj.CancelledAt = Convert.ToDateTime(reader["CancelledAt"]);
                    if (reader["CancelledMacName"] != System.DBNull.Value) dbObj.CancelledMacName = Convert.ToString(reader["CancelledMacName"]);
                    if (reader["CancelledMacId"] != System.DBNull.Value) dbObj.CancelledMacId = Convert.ToString(reader["CancelledMacId"]);
                    if (reader["CancelledMacAddress"] != System.DBNull.Value) dbObj.CancelledMacAddress = Convert.ToString(reader["CancelledMacAddress"]);
                    if (reader["IsActive"] != System.DBNull.Value) dbObj.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    // This column is read only in the list mapping; GetByID ignores it.
                    if (reader["IsDeleted"] != System.DBNull.Value) dbObj.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                    // A row is added only after all its columns are copied. A conversion failure
                    // mid-row leaves that row out and ends the whole read with an exception.
                    list.Add(dbObj);
                }
            }
            catch (SqlException)
            {
                // Wraps provider errors with the fixed DbException message; the calling List
                // method then wraps the result once more.
                throw new Exception(Platformbase.ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            // Rows are returned in the order the procedure delivered them.
            return list;
        }


    }
}
