/*
 * Wraps the RackMAS stored procedures so callers can create, update, fetch one, list, delete and
 * switch the active flag of rack records as RackMASDTO objects. Each of the six internal methods
 * follows the same path: DataFactory builds a connection and a stored-procedure command,
 * parameters are bound by name from the DTO or the arguments, and the command runs through
 * ExecuteScalar or ExecuteReader. No state is shared between calls, and each of those methods
 * opens and disposes its own connection. A SqlException is replaced by an exception carrying
 * ERPExceptionlog.DbException, while any other exception is rewrapped with its message and the
 * original as inner exception. The parameterless List hands its reader to a private overload that
 * maps rows and skips DBNull columns.
 */
using Microsoft.Extensions.Configuration;
using CoreDomain;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using PlatformBaseLibrary;
 
namespace PlatformDataAccess.DataAccessMgr
{
    ///<summary>
    /// Description: This class is used to perform D-atabase operations such as add, get, update and delete records in database.
    /// </summary>
    /// 
    public class RackMASDBMgr
    {
        /// <summary>
        /// This method is used to add a new record in the database
        /// </summary>
        /// <param name="objRackMAS">RackMAS object. It should not be null</param>
        /// <returns>Returns the number of objects saved. Typically it should be greater than 1</returns>
        /// <exception cref="System.Exception"></exception>        
        internal int Create(RackMASDTO objRackMAS)
        {
            // Declared outside the try so the finally block can still reach the connection after
            // the using block has ended.
            IDbConnection myConnection  = null;
            IDbCommand myCommand = null;
            try
            {
                   // The using block disposes the connection even when ExecuteScalar throws, and
                   // that happens before either catch block runs.
                   using (myConnection = DataFactory.CreateConnection())
                    {
                        myConnection.Open();
                        // The command text is the procedure name; setting CommandType to
                        // StoredProcedure next is what makes the provider call it as a procedure
                        // rather than run it as a SQL statement.
                        using(myCommand = DataFactory.CreateCommand("CREATERackMAS", myConnection))
                        {
                            myCommand.CommandType = CommandType.StoredProcedure;
                            // Every name bound here must match a parameter that CREATERackMAS
                            // declares. Id is sent even though the row is new, and its value is
                            // overwritten below by what the procedure returns.
                            myCommand.Parameters.Add(DataFactory.CreateParameter("Id",objRackMAS.Id));    
                            myCommand.Parameters.Add(DataFactory.CreateParameter("Name",objRackMAS.Name));    
                            myCommand.Parameters.Add(DataFactory.CreateParameter("StoreId",objRackMAS.StoreId));    
                            myCommand.Parameters.Add(DataFactory.CreateParameter("RoomId",objRackMAS.RoomId));    
                            myCommand.Parameters.Add(DataFactory.CreateParameter("RowId",objRackMAS.RowId));    
                            myCommand.Parameters.Add(DataFactory.CreateParameter("IsActive",objRackMAS.IsActive));    
                            myCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedBy",objRackMAS.ModifiedBy));    
                            myCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedAt",objRackMAS.ModifiedAt));    
                            myCommand.Parameters.Add(DataFactory.CreateParameter("CreatedBy",objRackMAS.CreatedBy));    
                            myCommand.Parameters.Add(DataFactory.CreateParameter("CreatedAt",objRackMAS.CreatedAt));    
                            myCommand.Parameters.Add(DataFactory.CreateParameter("HospitalId",objRackMAS.HospitalId));    
                            myCommand.Parameters.Add(DataFactory.CreateParameter("BranchId",objRackMAS.BranchId));    
                             // EntityId is bound on create only; the Update method below does not
                             // send it.
                             myCommand.Parameters.Add(DataFactory.CreateParameter("EntityId",objRackMAS.EntityId));    
                               // ExecuteScalar returns the first column of the first row the
                               // procedure selects, and that value becomes the new key written
                               // back into the caller's DTO; for example a returned 42 sets
                               // objRackMAS.Id to 42. If the procedure selects no row, the result
                               // is null and Convert.ToInt32(null) yields 0.
                               objRackMAS.Id=Convert.ToInt32(myCommand.ExecuteScalar());
                        }
                    }
           }
            catch (SqlException sqlExcep)
            {
                // The caller receives only the fixed message from ERPExceptionlog.DbException; the
                // SqlException itself is not attached as an inner exception, so its number and
                // text stop here.
                throw new System.Exception(ERPExceptionlog.DbException);
                
            }
            catch (Exception error)
            {
                // Any other failure, such as a FormatException from converting a non-numeric
                // scalar, is rethrown with the same message and the original kept as
                // InnerException.
                throw new System.Exception(error.Message, error);
                
            }
            finally
            {
                // By the time this runs the using block has already disposed the connection; Close
                // is called only if State still reports something other than Closed.
                if (myConnection.State != System.Data.ConnectionState.Closed)
                {
                    myConnection.Close();
                }
            }
            // The returned value is the key produced by the procedure, the same value the caller's
            // DTO now holds in Id.
            return objRackMAS.Id;
        }
        /// <summary>
        /// This method is used to update the existing record in the database
        /// </summary>
        /// <param name="objRackMAS">RackMAS object to update it should not be null</param>
        /// <returns>Returns boolean: True or False</returns>
        /// <exception cref="System.Exception"></exception>        
        internal bool Update(RackMASDTO objRackMAS)
        {
            IDbConnection myConnection  = null;
            IDbCommand myCommand = null;
            int result = 0;
            try
            {
              
                    using (myConnection = DataFactory.CreateConnection())
                    {
                        myConnection.Open();
                        using (myCommand = DataFactory.CreateCommand("UPDATERackMAS", myConnection))
                        {
                            myCommand.CommandType = CommandType.StoredProcedure;
                            // Id identifies the row to change. Unlike Create, EntityId is not
                            // bound, so UPDATERackMAS receives twelve parameters, including
                            // CreatedBy and CreatedAt taken from the DTO as they stand.
                            myCommand.Parameters.Add(DataFactory.CreateParameter("Id",objRackMAS.Id));    
                            myCommand.Parameters.Add(DataFactory.CreateParameter("Name",objRackMAS.Name));    
                            myCommand.Parameters.Add(DataFactory.CreateParameter("StoreId",objRackMAS.StoreId));    
                            myCommand.Parameters.Add(DataFactory.CreateParameter("RoomId",objRackMAS.RoomId));    
                            myCommand.Parameters.Add(DataFactory.CreateParameter("RowId",objRackMAS.RowId));    
                            myCommand.Parameters.Add(DataFactory.CreateParameter("IsActive",objRackMAS.IsActive));    
                            myCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedBy",objRackMAS.ModifiedBy));    
                            myCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedAt",objRackMAS.ModifiedAt));    
                            myCommand.Parameters.Add(DataFactory.CreateParameter("CreatedBy",objRackMAS.CreatedBy));    
                            myCommand.Parameters.Add(DataFactory.CreateParameter("CreatedAt",objRackMAS.CreatedAt));    
                            myCommand.Parameters.Add(DataFactory.CreateParameter("HospitalId",objRackMAS.HospitalId));    
                            myCommand.Parameters.Add(DataFactory.CreateParameter("BranchId",objRackMAS.BranchId));    
                            // The scalar result is read as a number: no selected row gives null,
                            // which converts to 0, and a non-numeric value throws and is rewrapped
                            // by the general catch.
                            result = Convert.ToInt32(myCommand.ExecuteScalar());
                        }
                     }

             
            }
            catch (SqlException sqlExcep)
            {
                throw new System.Exception(ERPExceptionlog.DbException);
                
            }
            catch (Exception error)
            {
                throw new System.Exception(error.Message, error);
                
            }
            finally
            {
                if (myConnection.State != System.Data.ConnectionState.Closed)
                {
                    myConnection.Close();
                }
            }
            // Any positive scalar counts as success, so 1 returns true while 0 or a negative value
            // returns false.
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
        /// This method is used to get details of the record of the specified id 
        /// </summary> 
        /// <param name="Id">This is the id of the entry to be returned</param> 
        /// <returns>Returns the RackMAS object containing all the attributes from the database</returns> 
        /// <exception cref="System.Exception"></exception>       
        internal RackMASDTO GetByID(int Id)
        {
            IDbConnection myConnection  = null;
            IDbCommand myCommand = null;
            IDataReader myReader = null;
            // Stays null unless the reader yields at least one row, so callers must handle a null
            // result for an Id with no matching record.
            RackMASDTO objRackMAS = null;
            try
            {
                    using (myConnection = DataFactory.CreateConnection())
                    {
                        // A freshly created connection starts closed, so the state check opens it
                        // here; it would skip Open only if the factory returned one already open.
                        if(myConnection.State == System.Data.ConnectionState.Closed){ myConnection.Open(); }
                                                
                        using (myCommand = DataFactory.CreateCommand("GETRackMASByID", myConnection))
                        {
                            myCommand.CommandType = CommandType.StoredProcedure;
                             myCommand.Parameters.Add(DataFactory.CreateParameter("Id",Id));
                            myReader = myCommand.ExecuteReader();
                            // Each row read builds a new DTO and replaces the previous one, so if
                            // the procedure returned several rows only the last is kept.
                            while (myReader.Read())
                            { 
                                objRackMAS = new RackMASDTO();
                                {
                                    // Unlike the private List mapper, these reads do not check for
                                    // DBNull: Convert.ToInt32, ToBoolean and ToDateTime throw
                                    // InvalidCastException on DBNull.Value, which reaches the
                                    // caller through the general catch, while Convert.ToString
                                    // turns a null Name into an empty string.
                                    objRackMAS.Id = Convert.ToInt32(myReader["Id"]);    
                                }
                                {
                                    objRackMAS.Name = Convert.ToString(myReader["Name"]);    
                                }
                                {
                                    objRackMAS.StoreId = Convert.ToInt32(myReader["StoreId"]);    
                                }
                                {
                                    objRackMAS.RoomId = Convert.ToInt32(myReader["RoomId"]);    
                                }
                                {
                                    objRackMAS.RowId = Convert.ToInt32(myReader["RowId"]);    
                                }
                                {
                                    objRackMAS.IsActive = Convert.ToBoolean(myReader["IsActive"]);    
                                }
                                {
                                    objRackMAS.ModifiedBy = Convert.ToInt32(myReader["ModifiedBy"]);    
                                }
                                {
                                    objRackMAS.ModifiedAt = Convert.ToDateTime(myReader["ModifiedAt"]);    
                                }
                                {
                                    objRackMAS.CreatedBy = Convert.ToInt32(myReader["CreatedBy"]);    
                                }
                                {
                                    objRackMAS.CreatedAt = Convert.ToDateTime(myReader["CreatedAt"]);    
                                }
                                {
                                    objRackMAS.HospitalId = Convert.ToInt32(myReader["HospitalId"]);    
                                }
                                {
                                    // IsDeleted is not read in this method, so it keeps the value
                                    // a new RackMASDTO starts with, whereas the list mapper fills
                                    // it.
                                    objRackMAS.BranchId = Convert.ToInt32(myReader["BranchId"]);    
                                }
                                 
                            }
                        }
                    }
                }
            catch (SqlException sqlExcep)
            {
                throw new System.Exception(ERPExceptionlog.DbException);
                
            }
            catch (Exception error)
            {
                throw new System.Exception(error.Message, error);
                
            }
            finally
            {
                if (myConnection.State != System.Data.ConnectionState.Closed)
                {
                    myConnection.Close();
                }            
            }
            // Null here means GETRackMASByID returned no row for the given Id.
            return objRackMAS;
        }
        /// <summary>
        /// This method is used to get details of all the records from the database
        /// </summary>
        /// <returns>Returns the list of RackMAS objects containing all the attributes from the database</returns>
        /// <exception cref="System.Exception"></exception>       
        internal List<RackMASDTO> List()
        {
            List<RackMASDTO>  objRackMASList=null;
            IDbConnection myConnection=null;
            IDbCommand myCommand = null;
            try
            {
                using (myConnection = DataFactory.CreateConnection())
                    {
                        myConnection.Open();
                        using (myCommand = DataFactory.CreateCommand("ListRackMAS", myConnection))
                        {
                            myCommand.CommandType = CommandType.StoredProcedure;
                            // The reader goes straight to the private List overload, which reads
                            // every row while the command and connection are still open inside
                            // these using blocks.
                            var myReader = myCommand.ExecuteReader();
                            objRackMASList=List(myReader);
                        }
                    }
                   // Returning inside the try still runs the finally block before control leaves;
                   // an empty result set yields an empty list rather than null.
                   return objRackMASList;
            }
            catch (SqlException sqlExcep)
            {
                throw new System.Exception(ERPExceptionlog.DbException);
                
            }
            catch (Exception error)
            {
                throw new System.Exception(error.Message, error);
                
            }
            finally
            {
                if (myConnection.State  != System.Data.ConnectionState.Closed)
                {
                    myConnection.Close();
                }
            }
        }
        /// <summary>
        /// This method is used to delete the record of the specified id
        /// </summary>
        /// <param name="Id">This is the id of the record to be deleted</param>
        /// <returns>Returns boolean: True or False</returns>
        /// <exception cref="System.Exception"></exception>        
        internal bool Delete(int id)
        {
            IDbCommand myCommand = null;
            IDbConnection myConnection  = null;
            bool deleteStatus = false;
            try
            {
                    using (myConnection = DataFactory.CreateConnection())
                    {
                        if(myConnection.State == System.Data.ConnectionState.Closed){ myConnection.Open(); }
                        using (myCommand = DataFactory.CreateCommand("DELETERackMASByID", myConnection))
                        {
                            myCommand.CommandType = CommandType.StoredProcedure;
                             myCommand.Parameters.Add(DataFactory.CreateParameter("Id",id));
                            // The scalar is treated as a success count: a result of 1 sets
                            // deleteStatus to true, while 0, or no selected row converting to 0,
                            // leaves it false.
                            if((Convert.ToInt32(myCommand.ExecuteScalar()) > 0))
                            {
                                deleteStatus = true;
                            }
                        }
                    }  
                }
            catch (SqlException sqlExcep)
            {
                throw new System.Exception(ERPExceptionlog.DbException);
                
            }
            catch (Exception error)
            {
                throw new System.Exception(error.Message, error);
                
            }
            finally
            {
                if (myConnection.State != System.Data.ConnectionState.Closed)
                {
                    myConnection.Close();
                }            
            }
            // False means only that the procedure reported nothing positive; database and
            // conversion failures do not return false but surface as exceptions.
            return deleteStatus;
        }
        /// <summary>
        /// This method is used to activate/deactivate the  record of the specified id in the database
        /// </summary>
        /// <param name="id">id</param>     
        /// <param name="Status">Boolean value </param>     
        /// <returns>Returns boolean: True or False</returns>
        /// <exception cref="System.Exception"></exception>        
        internal bool Active(int id,bool Status)
        {
            IDbCommand myCommand = null;
            IDbConnection myConnection  = null;
            bool activeStatus = false;
            try
            {
                    using (myConnection = DataFactory.CreateConnection())
                    {
                         if(myConnection.State == System.Data.ConnectionState.Closed){ myConnection.Open(); }
                        using (myCommand = DataFactory.CreateCommand("ActiveRackMASByID", myConnection))
                        {
                            myCommand.CommandType = CommandType.StoredProcedure;
                            myCommand.Parameters.Add(DataFactory.CreateParameter("Id",id));    
                            // Status is forwarded unchanged, so this one method serves both
                            // activating and deactivating; it does not compare Status with the
                            // record's current value.
                            myCommand.Parameters.Add(DataFactory.CreateParameter("Status",Status));    
                            // As in Delete, only a positive scalar counts as success; for example
                            // a returned 0 gives false even though no exception occurred.
                            if((Convert.ToInt32(myCommand.ExecuteScalar()) > 0))
                            {
                                activeStatus = true;
                            }
                        }
                    } 
                }
            catch (SqlException sqlExcep)
            {
                throw new System.Exception(ERPExceptionlog.DbException);
                
            }
            catch (Exception error)
            {
                throw new System.Exception(error.Message, error);
                
            }
            finally
            {
                if (myConnection.State != System.Data.ConnectionState.Closed)
                {
                    myConnection.Close();
                }            
            }
            // Stays false unless the procedure's scalar was greater than zero.
            return activeStatus;
        }
        /// <summary>
        /// This method will parse the given SQLDataReader into a typed list of RackMAS objects.
        /// </summary>
        /// <param name="reader">SQLDataReader from the database</param>
        /// <returns>Returns the list of RackMAS objects built from the SQLDataReader.</returns>
        /// <exception cref="System.Exception"></exception>
        private List<RackMASDTO> List(IDataReader reader)
        {
            // The list is created before reading, so a reader with no rows gives an empty list
            // rather than null.
            var objRackMASList = new List<RackMASDTO>();
            RackMASDTO objRackMAS = null;
            try
            {
                // Reads until the reader is exhausted; this overload leaves the reader at its end
                // and does not close it.
                while(reader.Read())
                {
                    objRackMAS = new RackMASDTO();
                    // Each column is copied only when it is not DBNull, so a null column leaves
                    // the property at the value a new RackMASDTO starts with instead of throwing.
                    // Every column named in this loop must be present in the result set of
                    // ListRackMAS.
                    if (!(reader["Id"] is DBNull))
                    {
                        objRackMAS.Id = Convert.ToInt32(reader["Id"]);
                    }
                    if (!(reader["Name"] is DBNull))
                    {
                        // Because of the DBNull check, a null Name stays at the DTO's initial
                        // value rather than becoming an empty string as in GetByID.
                        objRackMAS.Name = Convert.ToString(reader["Name"]);
                    }
                    if (!(reader["StoreId"] is DBNull))
                    {
                        objRackMAS.StoreId = Convert.ToInt32(reader["StoreId"]);
                    }
                    if (!(reader["RoomId"] is DBNull))
                    {
                        objRackMAS.RoomId = Convert.ToInt32(reader["RoomId"]);
                    }
                    if (!(reader["RowId"] is DBNull))
                    {
                        objRackMAS.RowId = Convert.ToInt32(reader["RowId"]);
                    }
                    if (!(reader["IsActive"] is DBNull))
                    {
                        objRackMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    // IsDeleted is mapped here but not in GetByID, so ListRackMAS has to return
                    // this column while GETRackMASByID does not.
                    if (!(reader["IsDeleted"] is DBNull))
                    {
                        objRackMAS.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                    }
                    if (!(reader["ModifiedBy"] is DBNull))
                    {
                        objRackMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }
                    if (!(reader["ModifiedAt"] is DBNull))
                    {
                        objRackMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }
                    if (!(reader["CreatedBy"] is DBNull))
                    {
                        objRackMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (!(reader["CreatedAt"] is DBNull))
                    {
                        objRackMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    if (!(reader["HospitalId"] is DBNull))
                    {
                        objRackMAS.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    }
                    if (!(reader["BranchId"] is DBNull))
                    {
                        objRackMAS.BranchId = Convert.ToInt32(reader["BranchId"]);
                    }
                    // Each row becomes its own DTO appended in reader order, so the list keeps the
                    // order in which the procedure returns rows.
                    objRackMASList.Add(objRackMAS);
                }
            }
            catch (SqlException sqlExcep)
            {
                // A SqlException raised while reading rows is reduced to the fixed
                // ERPExceptionlog.DbException message; the parameterless List then catches this
                // plain Exception in its general handler and wraps it once more with the same
                // message.
                throw new System.Exception(ERPExceptionlog.DbException);
                
            }
            catch (Exception error)
            {
                throw new System.Exception(error.Message, error);
                
            }
            // Rows read before a failure are not returned, because the exception leaves the method
            // before this line is reached.
            return objRackMASList;
        }
    }
}
