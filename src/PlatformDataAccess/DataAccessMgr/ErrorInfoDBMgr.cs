using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Data access for ErrorInfo rows, done only through stored procedures. Every method creates,
    /// opens and disposes its own connection, so calls share no connection or transaction.
    /// </summary>
    public class ErrorInfoDBMgr
    {
        /// <summary>
        /// Inserts one ErrorInfo through CREATEErrorInfo. The first column of the first row the
        /// procedure selects is written back into objErrorInfo.Id and returned, so the caller's
        /// object changes. If the procedure selects nothing, ExecuteScalar gives null,
        /// Convert.ToInt32 turns that into 0, and Id becomes 0. Id is also sent as a parameter,
        /// holding whatever value the object had before the call.
        /// </summary>
        internal int Create(PlatformBaseLibrary.ErrorInfo objErrorInfo)
        {
            //Creating the IDbConnection object
            IDbConnection objConn = null;
            IDbCommand objCmd = null;


            // Exceptions leave in one of two shapes. A SqlException becomes a plain Exception
            // carrying the ERPExceptionlog.DbException message. Anything else becomes a plain
            // Exception with the same message and the original as InnerException.
            try
            {
                //Getting an instance of DataFactory and Creating a connection object
                using (objConn = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    //Open the Connection
                    objConn.Open();

                    //Getting the IDbCommand object from DataFactory
                    //Here we will call a Stored Procedure named "CREATEErrorInfo" to execute under the Sql Server
                    using (objCmd = PlatformBaseLibrary.DataFactory.CreateCommand("CREATEErrorInfo", objConn))
                    {
                        //Setting the Command Type as Stored Procedure
                        objCmd.CommandType = CommandType.StoredProcedure;

                        //Adding the Parameters using the DataFactory

                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Id", objErrorInfo.Id));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Code", objErrorInfo.Code));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Name", objErrorInfo.Name));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Message", objErrorInfo.Message));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ModuleId", objErrorInfo.ModuleId));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("EntityId", objErrorInfo.EntityId));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("TaskId", objErrorInfo.TaskId));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ErrorType", objErrorInfo.ErrorType));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("InnerException", objErrorInfo.InnerException));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("CreatedAt", objErrorInfo.CreatedAt));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ModifiedAt", objErrorInfo.ModifiedAt));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("IsActive", objErrorInfo.IsActive));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("UserId", objErrorInfo.UserId));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("SessionId", objErrorInfo.SessionId));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("CreatedBy", objErrorInfo.CreatedBy));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ModifiedBy", objErrorInfo.ModifiedBy));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("UpdatedAt", objErrorInfo.UpdatedAt));


                        //Executing a Command returning a scalar value which is the Identity Value of the newly created object here
                        objErrorInfo.Id = Convert.ToInt32(objCmd.ExecuteScalar());
                    }
                }
            }

            //Handling the Sql Exception
            catch (SqlException dbException)
            {
                // Only the DbException text reaches the caller, because the SqlException is not
                // attached as InnerException. The catch below does not see this throw, since
                // sibling catch blocks never handle each other's throws.
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }

            //Hanlding all other type of Exceptions
            catch (Exception ex)
            {
                // This catch must stay after the SqlException one, because a catch for a base type
                // placed before one for a derived type does not compile.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                //Checking if the Connection is Open then Closing the connection
                if (objConn.State != ConnectionState.Closed)
                    objConn.Close();
            }


            //RETURN the Identity value from the function.
            return objErrorInfo.Id;
        }

        /// <summary>
        /// Sends every ErrorInfo field to UPDATEErrorInfo. It returns true only when the
        /// procedure's first selected value converts to a number above zero. A value of 0, a
        /// negative number, or no row at all (null, read as 0) all give false. The result is what
        /// the procedure selects, not an affected-row count from the provider.
        /// </summary>
        internal bool Update(PlatformBaseLibrary.ErrorInfo objErrorInfo)
        {
            //Creating the IDbConnection object
            IDbConnection objConn = null;
            IDbCommand objCmd = null;

            int res = 0;

            try
            {
                //Getting an instance of DataFactory and Creating a connection object
                using (objConn = PlatformBaseLibrary.DataFactory.CreateConnection())
                {

                    //Open the Connection
                    objConn.Open();

                    //Getting the IDbCommand object from DataFactory
                    //Here we will call a Stored Procedure named "UPDATEErrorInfo" to execute under the Sql Server
                    using (objCmd = PlatformBaseLibrary.DataFactory.CreateCommand("UPDATEErrorInfo", objConn))
                    {
                        //Setting the Command Type as Stored Procedure
                        objCmd.CommandType = CommandType.StoredProcedure;

                        //Adding the Parameters using the DataFactory

                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Id", objErrorInfo.Id));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Code", objErrorInfo.Code));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Name", objErrorInfo.Name));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Message", objErrorInfo.Message));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ModuleId", objErrorInfo.ModuleId));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("EntityId", objErrorInfo.EntityId));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("TaskId", objErrorInfo.TaskId));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ErrorType", objErrorInfo.ErrorType));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("InnerException", objErrorInfo.InnerException));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("CreatedAt", objErrorInfo.CreatedAt));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ModifiedAt", objErrorInfo.ModifiedAt));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("IsActive", objErrorInfo.IsActive));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("UserId", objErrorInfo.UserId));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("SessionId", objErrorInfo.SessionId));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("CreatedBy", objErrorInfo.CreatedBy));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ModifiedBy", objErrorInfo.ModifiedBy));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("UpdatedAt", objErrorInfo.UpdatedAt));


                        //Executing a Command returning a scalar value
                        res = Convert.ToInt32(objCmd.ExecuteScalar());                       

                    }
                }
            }

            //Handling the Sql Exception
            catch (SqlException dbException)
            {
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }

            //Hanlding all other type of Exceptions
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                //Checking if the Connection is Open then Closing the connection
                if (objConn.State != ConnectionState.Closed)
                    objConn.Close();
            }

            
            // For example, a selected 1 gives true, while 0 or -1 gives false.
            if (res > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Reads one ErrorInfo by Id through GETErrorInfoByID. Returns null when the procedure
        /// selects no row. If it selects several, each row replaces the object and the last one is
        /// returned.
        /// </summary>
        internal PlatformBaseLibrary.ErrorInfo GetByID(int Id)
        {
            //Creating the IDbConnection object
            IDbConnection objConn = null;
            IDbCommand objCmd = null;
            IDataReader objDataReader = null;
            PlatformBaseLibrary.ErrorInfo objErrorInfo = null;

            // Open is called only when the factory hands back a closed connection. A connection in
            // any other state is used as it is.
            try
            {
                //Getting an instance of DataFactory and Creating a connection object
                using (objConn = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    //Open the Connection

                    //To check if connection is closed
                    if (objConn.State == ConnectionState.Closed)
                        objConn.Open();

                    //Getting the IDbCommand object from DataFactory
                    //Here we will call a Stored Procedure named "GETErrorInfoByID" to execute under the Sql Server
                    using (objCmd = PlatformBaseLibrary.DataFactory.CreateCommand("GETErrorInfoByID", objConn))
                    {
                        //Setting the Command Type as Stored Procedure
                        objCmd.CommandType = CommandType.StoredProcedure;

                        //Adding the Parameter using the DataFactory
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Id", Id));

                        //Getting the IDataReader from the Sql Server
                        objDataReader = objCmd.ExecuteReader();

                        //Looping through the IDataReader to get the Individual record that match with ID we passed
                        while (objDataReader.Read())
                        {
                            // This loop does not test for DBNull, unlike List(IDataReader). A NULL
                            // in a numeric, date or bit column makes its Convert call throw
                            // InvalidCastException, which leaves wrapped in a general Exception.
                            objErrorInfo = new PlatformBaseLibrary.ErrorInfo();
                            objErrorInfo.Id = Convert.ToInt32(objDataReader["Id"]);
                            objErrorInfo.Code = Convert.ToString(objDataReader["Code"]);
                            objErrorInfo.Name = Convert.ToString(objDataReader["Name"]);
                            objErrorInfo.Message = Convert.ToString(objDataReader["Message"]);
                            // ModuleId is narrowed to 16 bits. A value outside -32768 to 32767,
                            // such as 40000, throws OverflowException.
                            objErrorInfo.ModuleId = Convert.ToInt16(objDataReader["ModuleId"]);
                            // EntityId has the same 16-bit range as ModuleId.
                            objErrorInfo.EntityId = Convert.ToInt16(objDataReader["EntityId"]);
                            objErrorInfo.TaskId = Convert.ToInt32(objDataReader["TaskId"]);
                            objErrorInfo.ErrorType = Convert.ToString(objDataReader["ErrorType"]);
                            objErrorInfo.InnerException = Convert.ToString(objDataReader["InnerException"]);
                            objErrorInfo.CreatedAt = Convert.ToDateTime(objDataReader["CreatedAt"]);
                            objErrorInfo.ModifiedAt = Convert.ToDateTime(objDataReader["ModifiedAt"]);
                            objErrorInfo.IsActive = Convert.ToBoolean(objDataReader["IsActive"]);
                            objErrorInfo.UserId = Convert.ToInt32(objDataReader["UserId"]);
                            objErrorInfo.SessionId = Convert.ToInt32(objDataReader["SessionId"]);
                            objErrorInfo.CreatedBy = Convert.ToInt32(objDataReader["CreatedBy"]);
                            objErrorInfo.ModifiedBy = Convert.ToInt32(objDataReader["ModifiedBy"]);
                            objErrorInfo.UpdatedAt = Convert.ToDateTime(objDataReader["UpdatedAt"]);
                        }
                    }
                }
            }

            //Handling the Sql Exception
            catch (SqlException dbException)
            {
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }

            //Hanlding all other type of Exceptions
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                //Checking if the Connection is Open then Closing the connection
                if (objConn.State != ConnectionState.Closed)
                    objConn.Close();
            }


            //RETURN the instance of ErrorInfo Object which contains the details of ErrorInfo that match with ErrorInfoID.
            return objErrorInfo;

        }

        /// <summary>
        /// Returns every row ListErrorInfo selects, mapped by List(IDataReader). On success the
        /// result is never null, and a query with no rows gives an empty list.
        /// </summary>
        internal List<PlatformBaseLibrary.ErrorInfo> List()
        {
            List<PlatformBaseLibrary.ErrorInfo> objErrorInfo = null;

            //Creating the IDbConnection object
            IDbConnection objConn = null;
            IDbCommand objCmd = null;

            try
            {
                using (objConn = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    //Opening Connection
                    objConn.Open();
                    // The reader opened below is consumed while this command and connection are
                    // still open. Disposing the connection at the end of the outer block also
                    // closes the reader, so it must be fully read before then.
                    using (objCmd = PlatformBaseLibrary.DataFactory.CreateCommand("ListErrorInfo", objConn))
                    {
                        //Setting the Command Type as Stored Procedure
                        objCmd.CommandType = CommandType.StoredProcedure;

                        //Executing the Command
                        IDataReader objDataReader = objCmd.ExecuteReader();

                        //List the object values
                        objErrorInfo = List(objDataReader);
                    }
                }

                //Returning the List
                return objErrorInfo;
            }

            //Handling the Sql Exception
            catch (SqlException dbException)
            {
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }

            //Hanlding all other type of Exceptions
            catch (Exception ex)
            {
                // An exception from List(IDataReader) is already a plain Exception, so it lands
                // here and is wrapped a second time with the same message.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                //Checking if the Connection is Open then Closing the connection
                if (objConn.State != ConnectionState.Closed)
                    objConn.Close();
            }
        }

        /// <summary>
        /// Deletes through DELETEErrorInfoByID. Returns true only when the procedure's first
        /// selected value is above zero. No row, 0 or a negative value all give false.
        /// </summary>
        internal bool Delete(int id)
        {
            //Creating the IDbConnection object
            IDbConnection objConn = null;
            IDbCommand objCmd = null;
            bool blnResult = false;
            try
            {
                //Getting an instance of DataFactory and Creating a connection object
                using (objConn = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    //Open the Connection

                    //To check if connection is closed
                    if (objConn.State == ConnectionState.Closed)
                        objConn.Open();

                    //Getting the IDbCommand object from DataFactory
                    //Here we will call a Stored Procedure named "DELETEErrorInfoByID" to execute under the Sql Server
                    using (objCmd = PlatformBaseLibrary.DataFactory.CreateCommand("DELETEErrorInfoByID", objConn))
                    {
                        //Setting the Command Type as Stored Procedure
                        objCmd.CommandType = CommandType.StoredProcedure;

                        //Adding the Parameter using the DataFactory
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Id", id));

                        // Only the first column of the first row is read. Any further rows or
                        // columns the procedure returns are ignored.
                        if (Convert.ToInt32(objCmd.ExecuteScalar()) > 0)
                        {
                            blnResult = true;
                        }
                    }
                }
            }

            //Handling the Sql Exception
            catch (SqlException dbException)
            {
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }

            //Hanlding all other type of Exceptions
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                //Checking if the Connection is Open then Closing the connection
                if (objConn.State != ConnectionState.Closed)
                    objConn.Close();
            }

            return blnResult;
        }

        /// <summary>
        /// This method accpted the open IDataReader and convert it to the List of Objects and return the
        /// same.
        /// </summary>
        /// <param name="reader">IDataReader</param>
        /// <returns>List of ErrorInfo</returns>
        private List<PlatformBaseLibrary.ErrorInfo> List(IDataReader reader)
        {
            // Created before reading, so a reader with no rows yields an empty list rather than
            // null.
            List<PlatformBaseLibrary.ErrorInfo> ErrorInfos = new List<PlatformBaseLibrary.ErrorInfo>();
            PlatformBaseLibrary.ErrorInfo objErrorInfo = null;
            try
            {
                while (reader.Read())
                {
                    // A new object per row. Reusing one instance would make every list entry point
                    // to the same, last row.
                    objErrorInfo = new PlatformBaseLibrary.ErrorInfo();
                    // Each column is checked for DBNull first. A NULL leaves that property at the
                    // default of a new ErrorInfo instead of throwing, as the same column would in
                    // GetByID.
                    if (reader["Id"] != DBNull.Value)
                        objErrorInfo.Id = Convert.ToInt32(reader["Id"]);
                    if (reader["Code"] != DBNull.Value)
                        objErrorInfo.Code = Convert.ToString(reader["Code"]);
                    if (reader["Name"] != DBNull.Value)
                        objErrorInfo.Name = Convert.ToString(reader["Name"]);
                    if (reader["Message"] != DBNull.Value)
                        objErrorInfo.Message = Convert.ToString(reader["Message"]);
                    // ModuleId and EntityId still go through Convert.ToInt16, so non-null values
                    // outside -32768 to 32767 throw OverflowException here too.
                    if (reader["ModuleId"] != DBNull.Value)
                        objErrorInfo.ModuleId = Convert.ToInt16(reader["ModuleId"]);
                    if (reader["EntityId"] != DBNull.Value)
                        objErrorInfo.EntityId = Convert.ToInt16(reader["EntityId"]);
                    if (reader["TaskId"] != DBNull.Value)
                        objErrorInfo.TaskId = Convert.ToInt32(reader["TaskId"]);
                    if (reader["ErrorType"] != DBNull.Value)
                        objErrorInfo.ErrorType = Convert.ToString(reader["ErrorType"]);
                    if (reader["InnerException"] != DBNull.Value)
                        objErrorInfo.InnerException = Convert.ToString(reader["InnerException"]);
                    if (reader["CreatedAt"] != DBNull.Value)
                        objErrorInfo.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    if (reader["ModifiedAt"] != DBNull.Value)
                        objErrorInfo.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    if (reader["IsActive"] != DBNull.Value)
                        objErrorInfo.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    if (reader["UserId"] != DBNull.Value)
                        objErrorInfo.UserId = Convert.ToInt32(reader["UserId"]);
                    if (reader["SessionId"] != DBNull.Value)
                        objErrorInfo.SessionId = Convert.ToInt32(reader["SessionId"]);
                    if (reader["CreatedBy"] != DBNull.Value)
                        objErrorInfo.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    if (reader["ModifiedBy"] != DBNull.Value)
                        objErrorInfo.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    if (reader["UpdatedAt"] != DBNull.Value)
                        objErrorInfo.UpdatedAt = Convert.ToDateTime(reader["UpdatedAt"]);
                    ErrorInfos.Add(objErrorInfo);
                }
            }

            //Handling the Sql Exception
            catch (SqlException dbException)
            {
                // Read can raise a SqlException while fetching rows from the server. It leaves
                // with the same DbException message used by the other methods.
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Whatever is thrown here reaches the catch (Exception) in List() and is wrapped
                // again. The caller there finds the original two InnerException levels down.
                throw new Exception(ex.Message, ex);
            }
            return ErrorInfos;
        } 

    }
}
