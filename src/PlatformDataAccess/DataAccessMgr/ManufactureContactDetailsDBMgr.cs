/*
 * Persists and reads manufacturer contact rows through stored procedures, with a fresh connection
 * from DataFactory for every call. Create, Update and Delete send parameters and read back a
 * single scalar. GetByID and the parameterless List run a reader and pass it to the private
 * List(IDataReader) overload, which turns each row into a ManufactureContactDetailsDTO. Every
 * method wraps failures the same way: a SqlException becomes a plain Exception carrying
 * ERPExceptionlog.DbException, and anything else is rethrown with its message and the original as
 * the inner exception. The class has no fields, so calls share no state and can be made in any
 * order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PlatformBaseLibrary;
using CoreDomain;

namespace PlatformDataAccess.DataAccessMgr
{
    public class ManufactureContactDetailsDBMgr
    {

        /// <summary>
        /// Inserts a contact row through CreateManufactureMASContactDetails and returns the key the
        /// procedure reports. The DTO's current Id is sent as a parameter too. The scalar result
        /// then overwrites objManufactureContactDetails.Id, so the caller's object is changed in
        /// place as well as the value being returned.
        /// </summary>
        internal int Create(ManufactureContactDetailsDTO objManufactureContactDetails)
        {
            // Declared outside the try so the finally block can still reach the connection after
            // the using block ends.
            IDbConnection objConnection = null;
            IDbCommand objCommand = null;
            try
            {
                using (objConnection = DataFactory.CreateConnection())
                {
                    // The command below runs on this connection, so Open must come before
                    // ExecuteScalar.
                    objConnection.Open();
                    using (objCommand = DataFactory.CreateCommand("CreateManufactureMASContactDetails", objConnection))
                    {
                        // With StoredProcedure set, the command text is treated as a procedure
                        // name rather than as SQL text.
                        objCommand.CommandType = CommandType.StoredProcedure;
                        // Every DTO field is sent, including the audit fields and IsActive, and
                        // each name must match a parameter the procedure accepts.
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Id", objManufactureContactDetails.Id));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ManufactureId", objManufactureContactDetails.ManufactureId));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ContactPerson", objManufactureContactDetails.ContactPerson));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ContactDesignation", objManufactureContactDetails.ContactDesignation));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Phone", objManufactureContactDetails.Phone));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Email", objManufactureContactDetails.Email));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Web", objManufactureContactDetails.Web));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Fax", objManufactureContactDetails.Fax));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("LaneLine", objManufactureContactDetails.LaneLine));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objManufactureContactDetails.CreatedBy));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objManufactureContactDetails.CreatedAt));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objManufactureContactDetails.ModifiedBy));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objManufactureContactDetails.ModifiedAt));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("IsActive", objManufactureContactDetails.IsActive));
						
                        // ExecuteScalar returns only the first column of the first row. If the
                        // procedure selects a new key of 57, Id becomes 57; if it returns no row,
                        // the null result is converted to 0.
                        objManufactureContactDetails.Id = Convert.ToInt32(objCommand.ExecuteScalar());
                    }
                }
            }
            catch (SqlException sqlException)
            {
                // A SQL Server error is replaced by a generic Exception whose message is
                // ERPExceptionlog.DbException, and the SqlException is not attached. This clause
                // has to stay above the general catch, because C# rejects a specific catch that
                // follows a catch-all.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Any other failure is rethrown with the same message and the original as
                // InnerException. An exception thrown from the SqlException clause above does not
                // pass through here.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Runs on success and on failure, and calls Close only when State reports
                // something other than Closed.
                if (objConnection.State != ConnectionState.Closed)
                {
                    objConnection.Close();
                }
            }
            // Reached only when nothing was thrown, so this is the key read back from the
            // procedure.
            return objManufactureContactDetails.Id;
        }

        /// <summary>
        /// Sends every field to UpdateManufactureMASContactDetails and reduces the procedure's
        /// scalar result to the int 1 or 0.
        /// </summary>
        internal int Update(ManufactureContactDetailsDTO objManufactureContactDetails)
        {
            IDbConnection objConnection = null;
            IDbCommand objCommand = null;
			// Stays 0 unless the procedure returns a value, so an empty result set ends as a 0
			// return.
			int result = 0;
            try
            {
                using (objConnection = DataFactory.CreateConnection())
                {
                    objConnection.Open();
                    using (objCommand = DataFactory.CreateCommand("UpdateManufactureMASContactDetails", objConnection))
                    {
                        objCommand.CommandType = CommandType.StoredProcedure;
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Id", objManufactureContactDetails.Id));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ManufactureId", objManufactureContactDetails.ManufactureId));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ContactPerson", objManufactureContactDetails.ContactPerson));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ContactDesignation", objManufactureContactDetails.ContactDesignation));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Phone", objManufactureContactDetails.Phone));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Email", objManufactureContactDetails.Email));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Web", objManufactureContactDetails.Web));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Fax", objManufactureContactDetails.Fax));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("LaneLine", objManufactureContactDetails.LaneLine));
                        // The creation fields are sent on update as well. Whether they overwrite
                        // stored values depends on the procedure.
                        objCommand.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objManufactureContactDetails.CreatedBy));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objManufactureContactDetails.CreatedAt));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objManufactureContactDetails.ModifiedBy));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objManufactureContactDetails.ModifiedAt));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("IsActive", objManufactureContactDetails.IsActive));
						
						// A null scalar from an empty result converts to 0 here rather than
						// throwing.
						result =Convert.ToInt32(objCommand.ExecuteScalar());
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
                if (objConnection.State != ConnectionState.Closed)
                {
                    objConnection.Close();
                }
            }
			// Any positive scalar collapses to 1: a returned 3 gives 1, while 0, a negative number
			// or null gives 0.
			if (result > 0)
			{
				return 1;
			}
			else
			{
				return 0;
			}
        }

        /// <summary>
        /// Returns the rows matched by GetManufactureMASContactDetailsById as a list rather than as
        /// one DTO. When the call succeeds the list is never null, and an Id that matches nothing
        /// gives an empty list.
        /// </summary>
        internal List<ManufactureContactDetailsDTO> GetByID(int Id)
        {
            IDbConnection objConnection = null;
            IDbCommand objCommand = null;
            IDataReader objReader = null;
            ManufactureContactDetailsDTO objManufactureContactDetails = null;
			List<ManufactureContactDetailsDTO> objManufactureContactDetailsList = null;
            try
            {
                using (objConnection = DataFactory.CreateConnection())
                {
                    // Opens the connection only if DataFactory hands it back in the Closed state.
                    if (objConnection.State == ConnectionState.Closed)
                    {
                        objConnection.Open();
                    }
                    using (objCommand = DataFactory.CreateCommand("GetManufactureMASContactDetailsById", objConnection))
                    {
                        objCommand.CommandType = CommandType.StoredProcedure;
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        objReader = objCommand.ExecuteReader();
						// Mapping is delegated to the private overload, so this method and List()
						// share a single column-to-field mapping.
						objManufactureContactDetailsList = List(objReader);									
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
                if (objConnection.State != ConnectionState.Closed)
                {
                    objConnection.Close();
                }
            }
            return objManufactureContactDetailsList;
        }


        /// <summary>
        /// Returns every row of ListManufactureMASContactDetails, mapped by the private overload.
        /// No filter parameter is sent.
        /// </summary>
        internal List<ManufactureContactDetailsDTO> List()
        {
            List<ManufactureContactDetailsDTO> objManufactureContactDetailsList = null;
            IDbConnection objConnection = null;
            IDbCommand objCommand = null;
            try
            {
                // connection and objConnection name the same object. The outer variable is what
                // lets the finally block reach it.
                using (IDbConnection connection = objConnection = DataFactory.CreateConnection())
                {
                    objConnection.Open();
                    using (IDbCommand command = objCommand = DataFactory.CreateCommand("ListManufactureMASContactDetails", objConnection))
                    {
                        objCommand.CommandType = CommandType.StoredProcedure;
                        // The reader is consumed fully by List(reader) while the connection is
                        // still open inside these using blocks.
                        IDataReader reader = objCommand.ExecuteReader();
                        objManufactureContactDetailsList = List(reader);
                    }
                }
                // Returning from inside the try still runs the finally block before control leaves
                // the method.
                return objManufactureContactDetailsList;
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
                if (objConnection.State != ConnectionState.Closed)
                {
                    objConnection.Close();
                }
            }
        }

        /// <summary>
        /// Calls DeleteManufactureMASContactDetailsByID and returns true only when the procedure's
        /// scalar result is positive. A 0, a negative value or a missing result gives false.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection objConnection = null;
            IDbCommand objCommand = null;
            bool flag = false;
            try
            {
                using (objConnection = DataFactory.CreateConnection())
                {
                    if (objConnection.State == ConnectionState.Closed)
                    {
                        objConnection.Open();
                    }
                    using (objCommand = DataFactory.CreateCommand("DeleteManufactureMASContactDetailsByID", objConnection))
                    {
                        objCommand.CommandType = CommandType.StoredProcedure;
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // A null scalar converts to 0, so a procedure that selects nothing makes
                        // Delete report false.
                        if (Convert.ToInt32(objCommand.ExecuteScalar()) > 0)
                        {
                            flag = true;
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
                if (objConnection.State != ConnectionState.Closed)
                {
                    objConnection.Close();
                }
            }
            return flag;
        }

        /// <summary>
        /// Reads the reader to its end and builds one DTO per row, returning an empty list, never
        /// null, when there are no rows. Each column is checked against DBNull first, so a null
        /// column leaves that property at its default instead of making Convert throw. The result
        /// set must still contain every column named here.
        /// </summary>
        private List<ManufactureContactDetailsDTO> List(IDataReader reader)
        {
            List<ManufactureContactDetailsDTO> objManufactureContactDetailsList = new List<ManufactureContactDetailsDTO>();
            ManufactureContactDetailsDTO objManufactureContactDetails = null;
            try
            {
                while (reader.Read())
                {
                    // A new DTO is created for each row, so list entries never share an instance.
                    objManufactureContactDetails = new ManufactureContactDetailsDTO();
                        if (reader["Id"] != DBNull.Value)
                        {
                            objManufactureContactDetails.Id = Convert.ToInt32(reader["Id"]);
                        }
                        if (reader["ManufactureId"] != DBNull.Value)
                        {
                            objManufactureContactDetails.ManufactureId = Convert.ToInt32(reader["ManufactureId"]);
                        }
                        if (reader["ContactPerson"] != DBNull.Value)
                        {
                            objManufactureContactDetails.ContactPerson = Convert.ToString(reader["ContactPerson"]);
                        }
                        if (reader["ContactDesignation"] != DBNull.Value)
                        {
                            objManufactureContactDetails.ContactDesignation = Convert.ToString(reader["ContactDesignation"]);
                        }
                        if (reader["Phone"] != DBNull.Value)
                        {
                            objManufactureContactDetails.Phone = Convert.ToString(reader["Phone"]);
                        }
                        if (reader["Email"] != DBNull.Value)
                        {
                            objManufactureContactDetails.Email = Convert.ToString(reader["Email"]);
                        }
                        if (reader["Web"] != DBNull.Value)
                        {
                            objManufactureContactDetails.Web = Convert.ToString(reader["Web"]);
                        }
                        if (reader["Fax"] != DBNull.Value)
                        {
                            objManufactureContactDetails.Fax = Convert.ToString(reader["Fax"]);
                        }
                        if (reader["LaneLine"] != DBNull.Value)
                        {
                            objManufactureContactDetails.LaneLine = Convert.ToString(reader["LaneLine"]);
                        }
                        if (reader["CreatedBy"] != DBNull.Value)
                        {
                            objManufactureContactDetails.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                        }
                        if (reader["CreatedAt"] != DBNull.Value)
                        {
                            objManufactureContactDetails.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                        }
                        if (reader["ModifiedBy"] != DBNull.Value)
                        {
                            objManufactureContactDetails.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                        }
                        if (reader["ModifiedAt"] != DBNull.Value)
                        {
                            objManufactureContactDetails.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                        }
                        if (reader["IsActive"] != DBNull.Value)
                        {
                            objManufactureContactDetails.IsActive = Convert.ToBoolean(reader["IsActive"]);
                        }
                    objManufactureContactDetailsList.Add(objManufactureContactDetails);
                }
            }
            catch (SqlException sqlException)
            {
                // Same wrapping as the calling methods, which then wrap the resulting Exception
                // once more in their own general catch.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            // Holds one entry per row read, in the order the procedure returned them.
            return objManufactureContactDetailsList;
        }
    }
}
