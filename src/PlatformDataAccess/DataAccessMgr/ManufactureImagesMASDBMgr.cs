/*
 * Stores and reads manufacturer image records (a manufacturer id, an image file value, audit
 * fields and an active flag) through stored procedures, opening a new DataFactory connection for
 * every call. Create, Update and Delete each read one scalar back from their procedure. List and
 * ListManufactureImagesMASByManufactureMASID pass their reader to the private List(IDataReader)
 * overload, while GetByID maps its rows inline into a single DTO. A SqlException becomes an
 * Exception whose message is ERPExceptionlog.DbException; other exceptions keep their message and
 * become the inner exception. The class has no fields, so calls share no state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PlatformBaseLibrary;
using CoreDomain;

namespace PlatformDataAccess.DataAccessMgr
{
    public class ManufactureImagesMASDBMgr
    {

        /// <summary>
        /// Inserts through CREATEManufactureImagesMAS and writes the procedure's scalar back into
        /// objManufactureImagesMAS.Id before returning it, so the caller's DTO is updated in place.
        /// </summary>
        internal int Create(ManufactureImagesMASDTO objManufactureImagesMAS)
        {
            // Declared outside the try so the finally block can check and close the connection.
            IDbConnection objConnection = null;
            IDbCommand objCommand = null;
            try
            {
                using (objConnection = DataFactory.CreateConnection())
                {
                    objConnection.Open();
                    using (objCommand = DataFactory.CreateCommand("CREATEManufactureImagesMAS", objConnection))
                    {
                        // StoredProcedure makes the command text a procedure name; each parameter
                        // name below must match one the procedure accepts.
                        objCommand.CommandType = CommandType.StoredProcedure;
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Id", objManufactureImagesMAS.Id));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ManufactureId", objManufactureImagesMAS.ManufactureId));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ImageFile", objManufactureImagesMAS.ImageFile));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objManufactureImagesMAS.CreatedBy));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objManufactureImagesMAS.CreatedAt));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objManufactureImagesMAS.ModifiedBy));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objManufactureImagesMAS.ModifiedAt));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("IsActive", objManufactureImagesMAS.IsActive));
						
                        // Only the first column of the first row is read. A returned key of 12
                        // becomes the Id, and a missing row converts from null to 0.
                        objManufactureImagesMAS.Id = Convert.ToInt32(objCommand.ExecuteScalar());
                    }
                }
            }
            catch (SqlException sqlException)
            {
                // The SqlException is replaced, not wrapped, so only the
                // ERPExceptionlog.DbException message reaches callers. This clause must stay ahead
                // of the general catch for the code to compile.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Other failures keep their message and travel on as InnerException.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Runs after success or failure and closes the connection only when its State is
                // not Closed.
                if (objConnection.State != ConnectionState.Closed)
                {
                    objConnection.Close();
                }
            }
            return objManufactureImagesMAS.Id;
        }

        /// <summary>
        /// Returns a bool, where the contact-details Update returns the int 1 or 0. Any positive
        /// scalar gives true; for example 1 gives true, while 0, a negative value or null gives
        /// false.
        /// </summary>
        internal bool Update(ManufactureImagesMASDTO objManufactureImagesMAS)
        {
            IDbConnection objConnection = null;
            IDbCommand objCommand = null;
			int result = 0;
            try
            {
                using (objConnection = DataFactory.CreateConnection())
                {
                    objConnection.Open();
                    using (objCommand = DataFactory.CreateCommand("UPDATEManufactureImagesMAS", objConnection))
                    {
                        objCommand.CommandType = CommandType.StoredProcedure;
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Id", objManufactureImagesMAS.Id));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ManufactureId", objManufactureImagesMAS.ManufactureId));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ImageFile", objManufactureImagesMAS.ImageFile));
                        // The creation fields are sent on update too. Whether they change stored
                        // values is up to UPDATEManufactureImagesMAS.
                        objCommand.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objManufactureImagesMAS.CreatedBy));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objManufactureImagesMAS.CreatedAt));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objManufactureImagesMAS.ModifiedBy));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objManufactureImagesMAS.ModifiedAt));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("IsActive", objManufactureImagesMAS.IsActive));
						
						// A null scalar from an empty result converts to 0, which leads to a false
						// return.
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
			if (result > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
        }

        /// <summary>
        /// Maps rows inline rather than through List(IDataReader) and keeps only the last row read.
        /// If the procedure returns two rows, the second overwrites the first, and with no rows the
        /// method returns null.
        /// </summary>
        internal ManufactureImagesMASDTO GetByID(int Id)
        {
            IDbConnection objConnection = null;
            IDbCommand objCommand = null;
            IDataReader objReader = null;
            ManufactureImagesMASDTO objManufactureImagesMAS = null;
            try
            {
                using (objConnection = DataFactory.CreateConnection())
                {
                    // Opens only when the connection comes back from DataFactory in the Closed
                    // state.
                    if (objConnection.State == ConnectionState.Closed)
                    {
                        objConnection.Open();
                    }
                    using (objCommand = DataFactory.CreateCommand("GETManufactureImagesMASByID", objConnection))
                    {
                        objCommand.CommandType = CommandType.StoredProcedure;
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        objReader = objCommand.ExecuteReader();

                        while (objReader.Read())
                        {
                            objManufactureImagesMAS = new ManufactureImagesMASDTO();
                            // Id, CreatedBy, CreatedAt and IsActive are converted without a DBNull
                            // check, so the procedure must return non-null values for them. A
                            // DBNull there makes Convert throw, and that surfaces through the
                            // general catch as a wrapped Exception.
                            objManufactureImagesMAS.Id = Convert.ToInt32(objReader["Id"]);
                            // ManufactureId, ModifiedBy and ModifiedAt may be null in the table;
                            // in that case they keep the DTO's default value.
                            if (objReader["ManufactureId"] != DBNull.Value)
                            {
                                objManufactureImagesMAS.ManufactureId = Convert.ToInt32(objReader["ManufactureId"]);
                            }
                            objManufactureImagesMAS.ImageFile = Convert.ToString(objReader["ImageFile"]);
                            objManufactureImagesMAS.CreatedBy = Convert.ToInt32(objReader["CreatedBy"]);
                            objManufactureImagesMAS.CreatedAt = Convert.ToDateTime(objReader["CreatedAt"]);
                            if (objReader["ModifiedBy"] != DBNull.Value)
                            {
                                objManufactureImagesMAS.ModifiedBy = Convert.ToInt32(objReader["ModifiedBy"]);
                            }
                            if (objReader["ModifiedAt"] != DBNull.Value)
                            {
                                objManufactureImagesMAS.ModifiedAt = Convert.ToDateTime(objReader["ModifiedAt"]);
                            }
                            objManufactureImagesMAS.IsActive = Convert.ToBoolean(objReader["IsActive"]);							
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
            // Null when no row matched, so callers must check before using the result.
            return objManufactureImagesMAS;
        }


        /// <summary>
        /// Returns every row of ListManufactureImagesMAS through the shared mapper. On success the
        /// list is empty rather than null when the table has no rows.
        /// </summary>
        internal List<ManufactureImagesMASDTO> List()
        {
            List<ManufactureImagesMASDTO> objManufactureImagesMASList = null;
            IDbConnection objConnection = null;
            IDbCommand objCommand = null;
            try
            {
                // connection and objConnection refer to the same object; the outer variable lets
                // finally reach it.
                using (IDbConnection connection = objConnection = DataFactory.CreateConnection())
                {
                    objConnection.Open();
                    using (IDbCommand command = objCommand = DataFactory.CreateCommand("ListManufactureImagesMAS", objConnection))
                    {
                        objCommand.CommandType = CommandType.StoredProcedure;
                        IDataReader reader = objCommand.ExecuteReader();
                        objManufactureImagesMASList = List(reader);
                    }
                }
                // Returning inside the try still runs the finally block first.
                return objManufactureImagesMASList;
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
        /// Works like List but sends ManufactureId to ListManufactureImagesMASByManufactureMAS. A
        /// manufacturer with no images yields an empty list, not null.
        /// </summary>
        internal List<ManufactureImagesMASDTO> ListManufactureImagesMASByManufactureMASID(int ManufactureId)
        {
            List<ManufactureImagesMASDTO> objManufactureImagesMASList = null;
            IDbConnection objConnection = null;
            IDbCommand objCommand = null;
            try
            {
                using (IDbConnection connection = objConnection = DataFactory.CreateConnection())
                {
                    objConnection.Open();
                    using (IDbCommand command = objCommand = DataFactory.CreateCommand("ListManufactureImagesMASByManufactureMAS", objConnection))
                    {
                        objCommand.CommandType = CommandType.StoredProcedure;
                        // The parameter name must match the procedure's; the value is passed
                        // through unchanged, including 0 or a negative id.
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ManufactureId", ManufactureId));
                        IDataReader reader = objCommand.ExecuteReader();
                        objManufactureImagesMASList = List(reader);
                    }
                }
                return objManufactureImagesMASList;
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
        /// Calls DELETEManufactureImagesMASByID and reports true only for a positive scalar result.
        /// A 0, a negative value or a missing result gives false.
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
                    using (objCommand = DataFactory.CreateCommand("DELETEManufactureImagesMASByID", objConnection))
                    {
                        objCommand.CommandType = CommandType.StoredProcedure;
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // A null scalar converts to 0 here, so a procedure that returns nothing is
                        // treated as "not deleted".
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
        /// Walks the reader to its end and builds one DTO per row, checking every column against
        /// DBNull so that null columns leave the DTO's defaults in place. The result set must
        /// contain every column read here. An empty reader gives an empty list.
        /// </summary>
        private List<ManufactureImagesMASDTO> List(IDataReader reader)
        {
            List<ManufactureImagesMASDTO> objManufactureImagesMASList = new List<ManufactureImagesMASDTO>();
            ManufactureImagesMASDTO objManufactureImagesMAS = null;
            try
            {
                while (reader.Read())
                {
                    // A fresh DTO for each row keeps the list entries independent.
                    objManufactureImagesMAS = new ManufactureImagesMASDTO();
                        if (reader["Id"] != DBNull.Value)
                        {
                            objManufactureImagesMAS.Id = Convert.ToInt32(reader["Id"]);
                        }
                        if (reader["ManufactureId"] != DBNull.Value)
                        {
                            objManufactureImagesMAS.ManufactureId = Convert.ToInt32(reader["ManufactureId"]);
                        }
                        if (reader["ImageFile"] != DBNull.Value)
                        {
                            objManufactureImagesMAS.ImageFile = Convert.ToString(reader["ImageFile"]);
                        }
                        if (reader["CreatedBy"] != DBNull.Value)
                        {
                            objManufactureImagesMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                        }
                        if (reader["CreatedAt"] != DBNull.Value)
                        {
                            objManufactureImagesMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                        }
                        if (reader["ModifiedBy"] != DBNull.Value)
                        {
                            objManufactureImagesMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                        }
                        if (reader["ModifiedAt"] != DBNull.Value)
                        {
                            objManufactureImagesMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                        }
                        if (reader["IsActive"] != DBNull.Value)
                        {
                            objManufactureImagesMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                        }
                    objManufactureImagesMASList.Add(objManufactureImagesMAS);
                }
            }
            catch (SqlException sqlException)
            {
                // Same wrapping as the callers, which wrap the thrown Exception again in their
                // general catch.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            // Entries follow the order in which the procedure returned the rows.
            return objManufactureImagesMASList;
        }
    }
}
