/*
 * Moves payment-terms records between PaymentTermsMASDTO objects and the database through stored
 * procedures, with DataAccess building each connection, command and parameter. Each internal
 * method opens its own connection, runs one procedure and converts what comes back: a new Id for
 * Create, a true/false from a scalar for Update, Delete and Active, one DTO for GetByID, or a list
 * for List. List passes its open reader to a private List overload that maps each row and skips
 * DBNull columns. SQL errors are rethrown as a plain Exception carrying
 * ERPExceptionlog.DbException, other errors are rewrapped with their own message, and a finally
 * block closes any connection still open.
 */
using System;
using System.Collections.Generic;
using DataAccess = PlatformBaseLibrary.DataFactory;
using CoreDomain;
using System.Data;
using System.Data.SqlClient;
using PlatformBaseLibrary;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Declares no fields, so instances carry no state and each method call is independent of every
    /// other.
    /// </summary>
    public class PaymentTermsMASDBMgr
    {
        /// <summary>
        /// Inserts a record by calling CREATEPaymentTermsMAS with thirteen DTO values. It then
        /// writes the scalar the procedure returns into objPaymentTermsMAS.Id and returns it, so
        /// the caller's object is also updated in place.
        /// </summary>
        internal int Create(PaymentTermsMASDTO objPaymentTermsMAS)
        {
            IDbConnection connection = null;
            IDbCommand command = null;
            try
            {
                using (connection = DataAccess.CreateConnection())
                {
                    connection.Open();
                    using (command = DataAccess.CreateCommand("CREATEPaymentTermsMAS", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        // The current Id is sent as an input even though the procedure's result
                        // replaces it below.
                        command.Parameters.Add(DataAccess.CreateParameter("Id", objPaymentTermsMAS.Id));
                        command.Parameters.Add(DataAccess.CreateParameter("PaymentTermsCode", objPaymentTermsMAS.PaymentTermsCode));
                        command.Parameters.Add(DataAccess.CreateParameter("PaymentTermsDesc", objPaymentTermsMAS.PaymentTermsDesc));
                        command.Parameters.Add(DataAccess.CreateParameter("NoofDays", objPaymentTermsMAS.NoofDays));
                        command.Parameters.Add(DataAccess.CreateParameter("PercentageOfAdvance", objPaymentTermsMAS.PercentageOfAdvance));
                        command.Parameters.Add(DataAccess.CreateParameter("ModifiedBy", objPaymentTermsMAS.ModifiedBy));
                        command.Parameters.Add(DataAccess.CreateParameter("ModifiedAt", objPaymentTermsMAS.ModifiedAt));
                        command.Parameters.Add(DataAccess.CreateParameter("CreatedBy", objPaymentTermsMAS.CreatedBy));
                        command.Parameters.Add(DataAccess.CreateParameter("CreatedAt", objPaymentTermsMAS.CreatedAt));
                        command.Parameters.Add(DataAccess.CreateParameter("HospitalId", objPaymentTermsMAS.HospitalId));
                        command.Parameters.Add(DataAccess.CreateParameter("BranchId", objPaymentTermsMAS.BranchId));
                        command.Parameters.Add(DataAccess.CreateParameter("IsActive", objPaymentTermsMAS.IsActive));
                        command.Parameters.Add(DataAccess.CreateParameter("EntityId", objPaymentTermsMAS.EntityId));
                        // Convert.ToInt32 turns a null scalar (no row returned) into 0, which
                        // leaves the DTO with Id 0. A DBNull scalar throws instead and is
                        // rewrapped by the general catch.
                        objPaymentTermsMAS.Id=Convert.ToInt32(command.ExecuteScalar());
                    }
                }
            }
            catch (SqlException dbEx)
            {
                // The SqlException becomes an Exception whose message is
                // ERPExceptionlog.DbException, with no inner exception. Sibling catch clauses do
                // not catch each other's throws, so the catch below does not wrap this exception
                // again.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Any other failure, such as a conversion error, is rethrown with the same message
                // and keeps the original as InnerException.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Runs after the value is set or after an exception is thrown, and closes the
                // connection only when it is not already Closed.
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            return objPaymentTermsMAS.Id;
        }

        /// <summary>
        /// Updates a record through UPDATEPaymentTermsMAS and reports success from the scalar the
        /// procedure returns. Unlike Create, it sends no EntityId parameter, and the DTO's Id is
        /// not changed.
        /// </summary>
        internal bool Update(PaymentTermsMASDTO objPaymentTermsMAS)
        {
            IDbConnection connection = null;
            IDbCommand command = null;
            int result = 0;
            try
            {
                using (connection = DataAccess.CreateConnection())
                {
                    connection.Open();
                    using (command = DataAccess.CreateCommand("UPDATEPaymentTermsMAS", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataAccess.CreateParameter("Id", objPaymentTermsMAS.Id));
                        command.Parameters.Add(DataAccess.CreateParameter("PaymentTermsCode", objPaymentTermsMAS.PaymentTermsCode));
                        command.Parameters.Add(DataAccess.CreateParameter("PaymentTermsDesc", objPaymentTermsMAS.PaymentTermsDesc));
                        command.Parameters.Add(DataAccess.CreateParameter("NoofDays", objPaymentTermsMAS.NoofDays));
                        command.Parameters.Add(DataAccess.CreateParameter("PercentageOfAdvance", objPaymentTermsMAS.PercentageOfAdvance));
                        command.Parameters.Add(DataAccess.CreateParameter("ModifiedBy", objPaymentTermsMAS.ModifiedBy));
                        command.Parameters.Add(DataAccess.CreateParameter("ModifiedAt", objPaymentTermsMAS.ModifiedAt));
                        command.Parameters.Add(DataAccess.CreateParameter("CreatedBy", objPaymentTermsMAS.CreatedBy));
                        command.Parameters.Add(DataAccess.CreateParameter("CreatedAt", objPaymentTermsMAS.CreatedAt));
                        command.Parameters.Add(DataAccess.CreateParameter("HospitalId", objPaymentTermsMAS.HospitalId));
                        command.Parameters.Add(DataAccess.CreateParameter("BranchId", objPaymentTermsMAS.BranchId));
                        command.Parameters.Add(DataAccess.CreateParameter("IsActive", objPaymentTermsMAS.IsActive));
                        // A null scalar converts to 0 here, so it counts as failure below.
                        result = Convert.ToInt32(command.ExecuteScalar());
                    }
                }
            }
            catch (SqlException dbEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            // Any positive scalar counts as success: for example, 1 returns true, while 0 or -1
            // returns false.
            if(result>0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Fetches one record by Id through GETPaymentTermsMASByID and returns it, or returns null
        /// when the procedure yields no rows.
        /// </summary>
        internal PaymentTermsMASDTO GetByID(int Id)
        {
            IDbConnection connection = null;
            IDbCommand command = null;
            IDataReader reader = null;
            PaymentTermsMASDTO  objPaymentTermsMASDTO = null;
            try
            {
                using (connection = DataAccess.CreateConnection())
                {
                    // Opens the connection only if CreateConnection handed it back closed.
                    if (connection.State == ConnectionState.Closed)
                    {
                        connection.Open();
                    }
                    using (command = DataAccess.CreateCommand("GETPaymentTermsMASByID", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataAccess.CreateParameter("Id", Id));
                        reader = command.ExecuteReader();
                        // Each row replaces objPaymentTermsMASDTO with a new instance, so if
                        // several rows come back, the last one is returned.
                        while (reader.Read())
                        {
                            objPaymentTermsMASDTO = new PaymentTermsMASDTO();
                            objPaymentTermsMASDTO.Id = Convert.ToInt32(reader["Id"]);
                            objPaymentTermsMASDTO.PaymentTermsCode = Convert.ToString(reader["PaymentTermsCode"]);
                            objPaymentTermsMASDTO.PaymentTermsDesc = Convert.ToString(reader["PaymentTermsDesc"]);
                            objPaymentTermsMASDTO.NoofDays = Convert.ToInt32(reader["NoofDays"]);
                            objPaymentTermsMASDTO.PercentageOfAdvance = Convert.ToDouble(reader["PercentageOfAdvance"]);
                            objPaymentTermsMASDTO.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objPaymentTermsMASDTO.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            objPaymentTermsMASDTO.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objPaymentTermsMASDTO.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objPaymentTermsMASDTO.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                            objPaymentTermsMASDTO.BranchId = Convert.ToInt32(reader["BranchId"]);
                            objPaymentTermsMASDTO.IsActive = Convert.ToBoolean(reader["IsActive"]);
                        }
                    }

                }
            }
            catch (SqlException dbEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            // Still null if the loop never ran because no row matched.
            return objPaymentTermsMASDTO;
        }

        /// <summary>
        /// Loads every record that ListPaymentTermsMAS returns. The private List(IDataReader)
        /// overload reads the rows fully while the command and connection are still open, which is
        /// why that call sits inside both using blocks.
        /// </summary>
        internal List<PaymentTermsMASDTO> List()
        {
            List<PaymentTermsMASDTO> list = null;
            IDbConnection connection = null;
            IDbCommand command = null;
            try
            {
                using (connection = DataAccess.CreateConnection())
                {
                    connection.Open();
                    using (command = DataAccess.CreateCommand("ListPaymentTermsMAS", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        IDataReader reader = command.ExecuteReader();
                        list = List(reader);
                    }
                }
                // Returning from inside try still runs the finally block before the list reaches
                // the caller.
                return list;
            }
            catch (SqlException dbEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // An exception already wrapped by the private mapper arrives here as a plain
                // Exception and gets wrapped a second time with the same message.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
        }
        /// <summary>
        /// Deletes a record by Id through DELETEPaymentTermsMASByID and returns true only when the
        /// procedure's scalar is positive. A null scalar converts to 0, which leaves isDeleted
        /// false.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection connection = null;
            IDbCommand command = null;
            bool isDeleted = false;
            try
            {
                using (connection = DataAccess.CreateConnection())
                {
                    if (connection.State == ConnectionState.Closed)
                    {
                        connection.Open();
                    }
                    using (command = DataAccess.CreateCommand("DELETEPaymentTermsMASByID", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataAccess.CreateParameter("Id", id));
                        if (Convert.ToInt32(command.ExecuteScalar()) > 0)
                        {
                            isDeleted = true;
                        }
                    }
                }
            }
            catch (SqlException dbEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            return isDeleted;
        }
        /// <summary>
        /// Sets a record's active flag through ActivePaymentTermsMASByID, passing Status as given,
        /// so the same call can activate (true) or deactivate (false). The result tells whether the
        /// procedure's scalar was positive, not which state the record now has.
        /// </summary>
        internal bool Active(int id, bool Status)
        {
            IDbConnection connection = null;
            IDbCommand command = null;
            bool isActiveOrDeActive = false;
            try
            {
                using (connection = DataAccess.CreateConnection())
                {
                    if (connection.State == ConnectionState.Closed)
                    {
                        connection.Open();
                    }
                    using (command = DataAccess.CreateCommand("ActivePaymentTermsMASByID", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataAccess.CreateParameter("Id", id));
                        command.Parameters.Add(DataAccess.CreateParameter("Status", Status));
                        if (Convert.ToInt32(command.ExecuteScalar()) > 0)
                        {
                            isActiveOrDeActive = true;
                        }
                    }
                }
            }
            catch (SqlException dbEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            return isActiveOrDeActive;
        }

        /// <summary>
        /// Maps every remaining row of an open reader into a new DTO and returns them in reader
        /// order. Callers must still hold the connection open while it runs.
        /// </summary>
        private List<PaymentTermsMASDTO> List(IDataReader reader)
        {
            List<PaymentTermsMASDTO> list = new List<PaymentTermsMASDTO>();
            PaymentTermsMASDTO objPaymentTermsMAS = null;
            try
            {
                while (reader.Read())
                {
                    objPaymentTermsMAS = new PaymentTermsMASDTO();
                    // Each column is copied only when it is not DBNull, so a NULL column leaves
                    // that property at the value a new PaymentTermsMASDTO starts with. For
                    // example, a row whose NoofDays is NULL keeps the default NoofDays.
                    if (reader["Id"] != DBNull.Value)
                    {
                        objPaymentTermsMAS.Id = Convert.ToInt32(reader["Id"]);
                    }
                    if (reader["PaymentTermsCode"] != DBNull.Value)
                    {
                        objPaymentTermsMAS.PaymentTermsCode = Convert.ToString(reader["PaymentTermsCode"]);
                    }
                    if (reader["PaymentTermsDesc"] != DBNull.Value)
                    {
                        objPaymentTermsMAS.PaymentTermsDesc = Convert.ToString(reader["PaymentTermsDesc"]);
                    }
                    if (reader["NoofDays"] != DBNull.Value)
                    {
                        objPaymentTermsMAS.NoofDays = Convert.ToInt32(reader["NoofDays"]);
                    }
                    if (reader["PercentageOfAdvance"] != DBNull.Value)
                    {
                        objPaymentTermsMAS.PercentageOfAdvance = Convert.ToDouble(reader["PercentageOfAdvance"]);
                    }
                    if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        objPaymentTermsMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }
                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        objPaymentTermsMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }
                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        objPaymentTermsMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        objPaymentTermsMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    if (reader["HospitalId"] != DBNull.Value)
                    {
                        objPaymentTermsMAS.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    }
                    if (reader["BranchId"] != DBNull.Value)
                    {
                        objPaymentTermsMAS.BranchId = Convert.ToInt32(reader["BranchId"]);
                    }
                    if (reader["IsActive"] != DBNull.Value)
                    {
                        objPaymentTermsMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    // IsDeleted and RowNumber are read only in this mapper. The reader must supply
                    // both columns, because with readers such as SqlDataReader, indexing a name
                    // the result set lacks throws before the DBNull check runs.
                    if (reader["IsDeleted"] != DBNull.Value)
                    {
                        objPaymentTermsMAS.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                    }
                  
                    if (reader["RowNumber"] != DBNull.Value)
                    {
                        objPaymentTermsMAS.RowNumber = Convert.ToInt32(reader["RowNumber"]);
                    }
                    // A new DTO is created at the top of each pass, so each row adds its own
                    // instance.
                    list.Add(objPaymentTermsMAS);
                }
            }
            catch (SqlException dbEx)
            {
                // A SqlException raised while reading gets the fixed ERPExceptionlog.DbException
                // message here. Because List sees it as a plain Exception, it wraps it once more.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            // Returns an empty list rather than null when the reader has no rows.
            return list;
        }



    }
}
