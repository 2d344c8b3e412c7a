/*
 * Stores and reads approval records for entity transactions through stored procedures, opening a
 * fresh connection for each call. Create and Update send the same eleven DTO fields as parameters;
 * Create writes the scalar it gets back onto the DTO's ID, while Update and Delete treat a scalar
 * above zero as success. GetByID maps one row strictly, and List hands its reader to a private
 * overload that maps every row and skips DBNull columns. In each method a SqlException becomes an
 * Exception carrying only ERPExceptionlog.DbException, and any other exception is rewrapped with
 * its own message and kept as the inner exception.
 */
using PlatformBaseLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace PlatformDataAccess.DataAccessMgr
{
    public class EntityTransactionApprovalDBMgr
    {

        /// <summary>
        ///  To Insert Records into EntityTransactionApproval
        /// </summary>
        /// <param name="objEntityTransactionApproval">EntityTransactionApprovalDTO</param>
        /// <returns>objEntityTransactionApproval.ID</returns>
        internal int Create(CoreDomain.EntityTransactionApprovalDTO objEntityTransactionApproval)
        {
            IDbConnection Connection = null;
            IDbCommand Command = null;

            try
            {
                using (Connection = DataFactory.CreateConnection())
                {
                    Connection.Open();
                    using (Command = DataFactory.CreateCommand("CREATEEntityTransactionApproval", Connection))
                    {
                        Command.CommandType = CommandType.StoredProcedure;

                        // ID is sent along with the other fields even though its value is replaced
                        // by the procedure's result below.
                        Command.Parameters.Add(DataFactory.CreateParameter("ID", objEntityTransactionApproval.ID));
					Command.Parameters.Add(DataFactory.CreateParameter("EntityID", objEntityTransactionApproval.EntityID));
					Command.Parameters.Add(DataFactory.CreateParameter("TransactionID", objEntityTransactionApproval.TransactionID));
					Command.Parameters.Add(DataFactory.CreateParameter("ApproverID", objEntityTransactionApproval.ApproverID));
					Command.Parameters.Add(DataFactory.CreateParameter("DateOfApproval", objEntityTransactionApproval.DateOfApproval));
					Command.Parameters.Add(DataFactory.CreateParameter("ApprovalStatus", objEntityTransactionApproval.ApprovalStatus));
					Command.Parameters.Add(DataFactory.CreateParameter("ApprovalLevel", objEntityTransactionApproval.ApprovalLevel));
					Command.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objEntityTransactionApproval.CreatedBy));
					Command.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objEntityTransactionApproval.CreatedAt));
					Command.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objEntityTransactionApproval.ModifiedBy));
					Command.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objEntityTransactionApproval.ModifiedAt));

                        // ExecuteScalar yields the first column of the first row; if the procedure
                        // returns no row, Convert.ToInt32(null) gives 0, so the DTO's ID becomes 0
                        // rather than an error being raised, while a DBNull result throws
                        // InvalidCastException, which the general catch wraps.
                        objEntityTransactionApproval.ID = Convert.ToInt32(Command.ExecuteScalar());
                    }
                }
            }
            catch (SqlException ex)
            {
                // The SqlException's own text is dropped here; callers see only the shared
                // DbException message, and this throw is not caught again by the catch below.
                throw (new Exception(ERPExceptionlog.DbException));
            }
            catch (Exception ex)
            {
                throw (new Exception(ex.Message, ex));
            }
            finally
            {
                // By this point the using block has already disposed the connection; 0 is
                // ConnectionState.Closed, so Close runs only when the connection is left in some
                // other state.
                if (Connection.State != 0)
                {
                    Connection.Close();
                }
            }
            return objEntityTransactionApproval.ID;
        }

        /// <summary>
        /// To Update the Values into EntityTransactionApproval 
        /// </summary>
        /// <param name="objEntityTransactionApproval">EntityTransactionApprovalDTO</param>
        /// <returns>success if id greater than 0 </returns> 
        internal bool Update(CoreDomain.EntityTransactionApprovalDTO objEntityTransactionApproval)
        {
            IDbConnection Connection = null;
            IDbCommand Command = null;
            int success = 0;
            try
            {
                using (Connection = DataFactory.CreateConnection())
                {
                    Connection.Open();
                    using (Command = DataFactory.CreateCommand("UPDATEEntityTransactionApproval", Connection))
                    {
                        Command.CommandType = CommandType.StoredProcedure;

                        Command.Parameters.Add(DataFactory.CreateParameter("ID", objEntityTransactionApproval.ID));
					Command.Parameters.Add(DataFactory.CreateParameter("EntityID", objEntityTransactionApproval.EntityID));
					Command.Parameters.Add(DataFactory.CreateParameter("TransactionID", objEntityTransactionApproval.TransactionID));
					Command.Parameters.Add(DataFactory.CreateParameter("ApproverID", objEntityTransactionApproval.ApproverID));
					Command.Parameters.Add(DataFactory.CreateParameter("DateOfApproval", objEntityTransactionApproval.DateOfApproval));
					Command.Parameters.Add(DataFactory.CreateParameter("ApprovalStatus", objEntityTransactionApproval.ApprovalStatus));
					Command.Parameters.Add(DataFactory.CreateParameter("ApprovalLevel", objEntityTransactionApproval.ApprovalLevel));
					Command.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objEntityTransactionApproval.CreatedBy));
					Command.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objEntityTransactionApproval.CreatedAt));
					Command.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objEntityTransactionApproval.ModifiedBy));
					Command.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objEntityTransactionApproval.ModifiedAt));

                        // No returned row gives 0 here, so, for example, a procedure that updates
                        // a row but selects nothing still makes this method return false.
                        success = Convert.ToInt32(Command.ExecuteScalar());
                    }
                }
            }
            catch (SqlException ex)
            {
                throw (new Exception(ERPExceptionlog.DbException));
            }
            catch (Exception ex)
            {
                throw (new Exception(ex.Message, ex));
            }
            finally
            {
                if (Connection.State != 0)
                {
                    Connection.Close();
                }
            }
            // Worked case: scalar 1 gives true; scalar 0, a negative value or no row gives false.
            if (success > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// To Get based on id 
        /// </summary>
        /// <param name="Id">int</param>
        /// <returns>EntityTransactionApprovalDTO</returns>
        internal CoreDomain.EntityTransactionApprovalDTO GetByID(int Id)
        {
            IDbConnection Connection = null;
            IDbCommand Command = null;
            IDataReader Reader = null;
            CoreDomain.EntityTransactionApprovalDTO objEntityTransactionApproval = null;
            try
            {
                using (Connection = DataFactory.CreateConnection())
                {
                    // The connection was just created, so it is normally Closed here and gets
                    // opened; any other state skips Open.
                    if (Connection.State == System.Data.ConnectionState.Closed)
                    {
                        Connection.Open();
                    }
                    using (Command = DataFactory.CreateCommand("GETEntityTransactionApprovalByID", Connection))
                    {
                        Command.CommandType = CommandType.StoredProcedure;
                        Command.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        Reader = Command.ExecuteReader();
                        // Each column is converted without a DBNull check, so a null in any column
                        // throws InvalidCastException, which the general catch wraps into a new
                        // Exception.
                        while (Reader.Read())
                        {
                            objEntityTransactionApproval = new CoreDomain.EntityTransactionApprovalDTO();
                            objEntityTransactionApproval.ID = Convert.ToInt32(Reader["ID"]);
						objEntityTransactionApproval.EntityID = Convert.ToInt32(Reader["EntityID"]);
						// TransactionID is read as a 64-bit value while the other identifiers are
						// 32-bit, matching the conversions the DTO fields are assigned from.
						objEntityTransactionApproval.TransactionID = Convert.ToInt64(Reader["TransactionID"]);
						objEntityTransactionApproval.ApproverID = Convert.ToInt32(Reader["ApproverID"]);
						// DateOfApproval is converted to Int32 here and in the reader overload,
						// not to DateTime like CreatedAt and ModifiedAt.
						objEntityTransactionApproval.DateOfApproval = Convert.ToInt32(Reader["DateOfApproval"]);
						objEntityTransactionApproval.ApprovalStatus = Convert.ToString(Reader["ApprovalStatus"]);
						// Convert.ToInt16 throws OverflowException for values outside -32768 to
						// 32767, which ends up wrapped by the general catch.
						objEntityTransactionApproval.ApprovalLevel = Convert.ToInt16(Reader["ApprovalLevel"]);
						objEntityTransactionApproval.CreatedBy = Convert.ToInt32(Reader["CreatedBy"]);
						objEntityTransactionApproval.CreatedAt = Convert.ToDateTime(Reader["CreatedAt"]);
						objEntityTransactionApproval.ModifiedBy = Convert.ToInt32(Reader["ModifiedBy"]);
						objEntityTransactionApproval.ModifiedAt = Convert.ToDateTime(Reader["ModifiedAt"]);
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                throw (new Exception(ERPExceptionlog.DbException));
            }
            catch (Exception ex)
            {
                throw (new Exception(ex.Message, ex));
            }
            finally
            {
                if (Connection.State != 0)
                {
                    Connection.Close();
                }
            }
            return objEntityTransactionApproval;
        }

        /// <summary>
        /// To Get the values from EntityTransactionApproval domain
        /// </summary>
        /// <returns>list</returns>
        internal List<CoreDomain.EntityTransactionApprovalDTO> List()
        {
            List<CoreDomain.EntityTransactionApprovalDTO> objList = null;
            IDbConnection Connection = null;
            IDbCommand Command = null;
            try
            {
                using (Connection = DataFactory.CreateConnection())
                {
                    {
                        Connection.Open();
                        using (Command = DataFactory.CreateCommand("ListEntityTransactionApproval", Connection))
                        {
                            Command.CommandType = CommandType.StoredProcedure;
                            IDataReader reader = Command.ExecuteReader();
                            // Exceptions raised while reading are already wrapped by the overload;
                            // the general catch below wraps them a second time, so the original
                            // error sits two InnerException levels down, with the message kept at
                            // each level.
                            objList = List(reader);
                        }
                    }
                    // The return inside using and try still runs the finally block before the list
                    // reaches the caller.
                    return objList;
                }
            }
            catch (SqlException ex)
            {
                throw (new Exception(ERPExceptionlog.DbException));
            }
            catch (Exception ex)
            {
                throw (new Exception(ex.Message, ex));
            }
            finally
            {
                if (Connection.State != 0)
                {
                    Connection.Close();
                }
            }
        }
        /// <summary>
        /// Deletes the Values from EntityTransactionApproval based on id.
        /// </summary>
        /// <param name="id">int</param>
        /// <returns>is_delete if id greater than 0</returns> 
        internal bool Delete(int id)
        {
            IDbConnection Connection = null;
            IDbCommand Command = null;
            Boolean is_delete = false;
            try
            {
                using (Connection = DataFactory.CreateConnection())
                {
                    if (Connection.State == System.Data.ConnectionState.Closed)
                    {
                        Connection.Open();
                    }
                    using (Command = DataFactory.CreateCommand("DELETEEntityTransactionApprovalByID", Connection))
                    {
                        Command.CommandType = CommandType.StoredProcedure;
                        Command.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // No returned row makes Convert.ToInt32 see null and give 0, so is_delete
                        // stays false.
                        if (Convert.ToInt32(Command.ExecuteScalar()) > 0)
                            is_delete = true;
                    }
                }
            }
            catch (SqlException ex)
            {
                throw (new Exception(ERPExceptionlog.DbException));
            }
            catch (Exception ex)
            {
                throw (new Exception(ex.Message, ex));
            }
            finally
            {
                if (Connection.State != 0)
                {
                    Connection.Close();
                }
            }
            return is_delete;
        }

        /// <summary>
        /// To Get the Values from EntityTransactionApprovalDTO
        /// </summary>
        /// <param name="reader">IDataReader</param> 
        /// <returns>list</returns>
        private List<CoreDomain.EntityTransactionApprovalDTO> List(IDataReader reader)
        {
            // Created before reading, so an empty result set yields an empty list, never null.
            List<CoreDomain.EntityTransactionApprovalDTO> list = new List<CoreDomain.EntityTransactionApprovalDTO>();
            CoreDomain.EntityTransactionApprovalDTO objEntityTransactionApproval = null;
            try
            {
                while (reader.Read())
                {
                    objEntityTransactionApproval = new CoreDomain.EntityTransactionApprovalDTO();
                    // Each column is checked against DBNull separately, so a null column leaves
                    // that DTO field at its default value (0, null or DateTime.MinValue by type)
                    // while the rest of the row is still mapped.
                    if (reader["ID"] != DBNull.Value)
                    {
                        objEntityTransactionApproval.ID = Convert.ToInt32(reader["ID"]);
                    }
                    if (reader["EntityID"] != DBNull.Value)
                    {
                        objEntityTransactionApproval.EntityID = Convert.ToInt32(reader["EntityID"]);
                    }
                    if (reader["TransactionID"] != DBNull.Value)
                    {
                        objEntityTransactionApproval.TransactionID = Convert.ToInt64(reader["TransactionID"]);
                    }
                    if (reader["ApproverID"] != DBNull.Value)
                    {
                        objEntityTransactionApproval.ApproverID = Convert.ToInt32(reader["ApproverID"]);
                    }
                    if (reader["DateOfApproval"] != DBNull.Value)
                    {
                        objEntityTransactionApproval.DateOfApproval = Convert.ToInt32(reader["DateOfApproval"]);
                    }
                    if (reader["ApprovalStatus"] != DBNull.Value)
                    {
                        // Convert.ToString cannot fail here since DBNull is already excluded; the
                        // other conversions can still throw for values of the wrong type or range.
                        objEntityTransactionApproval.ApprovalStatus = Convert.ToString(reader["ApprovalStatus"]);
                    }
                    if (reader["ApprovalLevel"] != DBNull.Value)
                    {
                        objEntityTransactionApproval.ApprovalLevel = Convert.ToInt16(reader["ApprovalLevel"]);
                    }
                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        objEntityTransactionApproval.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        objEntityTransactionApproval.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        objEntityTransactionApproval.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }
                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        objEntityTransactionApproval.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }
                    // Rows are added in the order the reader returns them; the procedure decides
                    // any sorting.
                    list.Add(objEntityTransactionApproval);
                }
            }
            catch (SqlException ex)
            {
                // This overload has no connection to close, so it only translates exceptions; a
                // SqlException raised by Read becomes the generic DbException message.
                throw (new Exception(ERPExceptionlog.DbException));
            }
            catch (Exception ex)
            {
                throw (new Exception(ex.Message, ex));
            }
            return list;
        }
    }
}
