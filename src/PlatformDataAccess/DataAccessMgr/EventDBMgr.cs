using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CoreDomain;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Data access for EventDTO rows through stored procedures. Each call opens and disposes its
    /// own connection, with nothing shared between calls.
    /// </summary>
    public class EventDBMgr
    {
        /// <summary>
        /// Inserts through CREATEEvent. The first value the procedure selects is written back into
        /// objEvent.EventId and returned, so the caller's object changes. No selected row gives
        /// null, which Convert.ToInt32 turns into 0.
        /// </summary>
        internal int Create(EventDTO objEvent)
        {
            //Creating the IDbConnection object
            IDbConnection objConn = null;
            IDbCommand objCmd = null;


            try
            {
                //Getting an instance of DataFactory and Creating a connection object
                using (objConn = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    //Open the Connection
                    objConn.Open();

                    //Getting the IDbCommand object from DataFactory
                    //Here we will call a Stored Procedure named "CREATEEvent" to execute under the Sql Server
                    using (objCmd = PlatformBaseLibrary.DataFactory.CreateCommand("CREATEEvent", objConn))
                    {
                        //Setting the Command Type as Stored Procedure
                        objCmd.CommandType = CommandType.StoredProcedure;

                        //Adding the Parameters using the DataFactory

                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("EventId", objEvent.EventId));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("InsertedDate", objEvent.InsertedDate));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("LastUpdatedDate", objEvent.LastUpdatedDate));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("JsonData", objEvent.JsonData));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("EventType", objEvent.EventType));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ModuleName", objEvent.ModuleName));


                        //Executing a Command returning a scalar value which is the Identity Value of the newly created object here
                        objEvent.EventId = Convert.ToInt32(objCmd.ExecuteScalar());
                    }
                }
            }

            //Handling the Sql Exception
            catch (SqlException dbException)
            {
                // Only the ERPExceptionlog.DbException text reaches the caller, and the
                // SqlException is not attached. The catch below does not see this throw.
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }

            //Hanlding all other type of Exceptions
            catch (Exception ex)
            {
                // Must stay after the SqlException catch, because a base-type catch ahead of a
                // derived one does not compile. Other failures keep their message and travel as
                // InnerException.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                //Checking if the Connection is Open then Closing the connection
                if (objConn.State != ConnectionState.Closed)
                    objConn.Close();
            }


            //RETURN the Identity value from the function.
            return objEvent.EventId;
        }

        /// <summary>
        /// Returns true only when UPDATEEvent selects a first value above zero. A value of 0, a
        /// negative number, or no row (null, read as 0) gives false. The selected value decides,
        /// not an affected-row count.
        /// </summary>
        internal bool Update(EventDTO objEvent)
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
                    //Here we will call a Stored Procedure named "UPDATEEvent" to execute under the Sql Server
                    using (objCmd = PlatformBaseLibrary.DataFactory.CreateCommand("UPDATEEvent", objConn))
                    {
                        //Setting the Command Type as Stored Procedure
                        objCmd.CommandType = CommandType.StoredProcedure;

                        //Adding the Parameters using the DataFactory

                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("EventId", objEvent.EventId));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("InsertedDate", objEvent.InsertedDate));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("LastUpdatedDate", objEvent.LastUpdatedDate));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("JsonData", objEvent.JsonData));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("EventType", objEvent.EventType));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ModuleName", objEvent.ModuleName));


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
        /// Reads one event by Id through GETEventByID. Returns null when no row comes back. With
        /// several rows, the last one read wins.
        /// </summary>
        internal EventDTO GetByID(int Id)
        {
            //Creating the IDbConnection object
            IDbConnection objConn = null;
            IDbCommand objCmd = null;
            IDataReader objDataReader = null;
            EventDTO objEvent = null;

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
                    //Here we will call a Stored Procedure named "GETEventByID" to execute under the Sql Server
                    using (objCmd = PlatformBaseLibrary.DataFactory.CreateCommand("GETEventByID", objConn))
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
                            // No DBNull check here, unlike List(IDataReader). A NULL EventId,
                            // InsertedDate or LastUpdatedDate makes its Convert call throw
                            // InvalidCastException, which leaves wrapped in a general Exception.
                            objEvent = new EventDTO();
                            objEvent.EventId = Convert.ToInt32(objDataReader["EventId"]);
                            objEvent.InsertedDate = Convert.ToDateTime(objDataReader["InsertedDate"]);
                            objEvent.LastUpdatedDate = Convert.ToDateTime(objDataReader["LastUpdatedDate"]);
                            objEvent.JsonData = Convert.ToString(objDataReader["JsonData"]);
                            objEvent.EventType = Convert.ToString(objDataReader["EventType"]);
                            objEvent.ModuleName = Convert.ToString(objDataReader["ModuleName"]);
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


            //RETURN the instance of Event Object which contains the details of Event that match with EventID.
            return objEvent;

        }

        /// <summary>
        /// Returns all rows from ListEvent. On success an empty result gives an empty list, never
        /// null.
        /// </summary>
        internal List<EventDTO> List()
        {
            List<EventDTO> objEvent = null;

            //Creating the IDbConnection object
            IDbConnection objConn = null;
            IDbCommand objCmd = null;

            try
            {
                using (objConn = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    //Opening Connection
                    objConn.Open();
                    // The reader is consumed by List(IDataReader) while this command and
                    // connection are open. Disposing the connection afterwards closes it, so it
                    // cannot be read later.
                    using (objCmd = PlatformBaseLibrary.DataFactory.CreateCommand("ListEvent", objConn))
                    {
                        //Setting the Command Type as Stored Procedure
                        objCmd.CommandType = CommandType.StoredProcedure;

                        //Executing the Command
                        IDataReader objDataReader = objCmd.ExecuteReader();

                        //List the object values
                        objEvent = List(objDataReader);
                    }
                }

                //Returning the List
                return objEvent;
            }

            //Handling the Sql Exception
            catch (SqlException dbException)
            {
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }

            //Hanlding all other type of Exceptions
            catch (Exception ex)
            {
                // Exceptions from List(IDataReader) arrive here as plain Exceptions and are
                // wrapped a second time with the same message.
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
        /// Deletes through DELETEEventByID. Returns true only when the procedure's first selected
        /// value is above zero, so a procedure that selects nothing always reports false.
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
                    //Here we will call a Stored Procedure named "DELETEEventByID" to execute under the Sql Server
                    using (objCmd = PlatformBaseLibrary.DataFactory.CreateCommand("DELETEEventByID", objConn))
                    {
                        //Setting the Command Type as Stored Procedure
                        objCmd.CommandType = CommandType.StoredProcedure;

                        //Adding the Parameter using the DataFactory
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Id", id));

                        // Only the first column of the first row is read. Further rows or columns
                        // are ignored.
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
        /// <returns>List of Event</returns>
        private List<EventDTO> List(IDataReader reader)
        {
            // Created before reading, so no rows yields an empty list rather than null.
            List<EventDTO> Events = new List<EventDTO>();
            EventDTO objEvent = null;
            try
            {
                while (reader.Read())
                {
                    // A fresh object per row, so each list entry holds its own row's values.
                    objEvent = new EventDTO();
                    // A NULL column is skipped and the property keeps the default of a new
                    // EventDTO, instead of throwing as GetByID would.
                    if (reader["EventId"] != DBNull.Value)
                        objEvent.EventId = Convert.ToInt32(reader["EventId"]);
                    if (reader["InsertedDate"] != DBNull.Value)
                        objEvent.InsertedDate = Convert.ToDateTime(reader["InsertedDate"]);
                    if (reader["LastUpdatedDate"] != DBNull.Value)
                        objEvent.LastUpdatedDate = Convert.ToDateTime(reader["LastUpdatedDate"]);
                    if (reader["JsonData"] != DBNull.Value)
                        objEvent.JsonData = Convert.ToString(reader["JsonData"]);
                    if (reader["EventType"] != DBNull.Value)
                        objEvent.EventType = Convert.ToString(reader["EventType"]);
                    if (reader["ModuleName"] != DBNull.Value)
                        objEvent.ModuleName = Convert.ToString(reader["ModuleName"]);
                    Events.Add(objEvent);
                }
            }

            //Handling the Sql Exception
            catch (SqlException dbException)
            {
                // Read can raise a SqlException while fetching rows. It leaves as a plain
                // Exception with the DbException message, which the catch in List() then wraps
                // again.
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // The caller of List() finds the original exception two InnerException levels
                // down, after this wrap and the one in List().
                throw new Exception(ex.Message, ex);
            }
            return Events;
        } 

    }
}
