/*
 * Persists and reads group records through stored procedures, one per operation, each run on its
 * own connection from PlatformBaseLibrary.DataFactory. Every public method follows the same shape:
 * open a connection, build a stored-procedure command, bind DTO fields or keys as named
 * parameters, execute it, and close the connection in finally. Write operations read one scalar
 * back from the procedure and turn it into an id or a success flag. The two list methods hand
 * their open reader to the private List(reader) mapper, which must finish before the connection
 * closes. Database errors reach callers as plain Exception objects.
 */
namespace PlatformDataAccess.DataAccessMgr
{
   using System;
   using System.Collections.Generic;
   using System.Data;

   /// <summary>
   /// Holds no fields, so each call is independent: no connection, command or reader is shared
   /// between methods or kept after a method returns.
   /// </summary>
   public class GroupMASDBMgr
   {
       #region segment_CreateRegion
       /// <summary>
       /// Inserts a group and returns its new id. The id is also written back into the passed DTO,
       /// so the caller's object changes as a side effect.
       /// </summary>
       internal int Create(CoreDomain.GroupMASDTO objGroupMAS)
       {
           // Declared outside the try so the finally block can still reach the connection after
           // the using block has ended.
           IDbConnection idmConnection = null;
           IDbCommand idmCommand = null;
           try
           {
               // The using disposes the connection when the block ends; the finally below then
               // checks its state a second time.
               using (idmConnection = PlatformBaseLibrary.DataFactory.CreateConnection())
               {
                   idmConnection.Open();
                   using (idmCommand = PlatformBaseLibrary.DataFactory.CreateCommand("CREATEGroupMAS", idmConnection))
                   {
                       // The command text is a stored-procedure name, so CommandType must be
                       // StoredProcedure before execution or the name would be sent as SQL text.
                       idmCommand.CommandType = CommandType.StoredProcedure;
                       // Id is bound on insert too, along with every other DTO field, including
                       // EntityId, which only this method sends.
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Id", objGroupMAS.Id));
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Name", objGroupMAS.Name));
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Code", objGroupMAS.Code));
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ParentId", objGroupMAS.ParentId));
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ModifiedBy", objGroupMAS.ModifiedBy));
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ModifiedAt", objGroupMAS.ModifiedAt));
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("CreatedBy", objGroupMAS.CreatedBy));
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("CreatedAt", objGroupMAS.CreatedAt));
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("HospitalId", objGroupMAS.HospitalId));
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("BranchId", objGroupMAS.BranchId));
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("IsActive", objGroupMAS.IsActive));
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("EntityId", objGroupMAS.EntityId));
                       // ExecuteScalar yields the first column of the first row. Convert.ToInt32
                       // turns a null result (no rows) into 0, so a procedure that selects nothing
                       // leaves Id at 0, while a DBNull value throws InvalidCastException and is
                       // rewrapped below.
                       objGroupMAS.Id = Convert.ToInt32(idmCommand.ExecuteScalar());
                   }
               }
           }
           catch (System.Data.SqlClient.SqlException)
           {
               // A SqlException is replaced by a new Exception carrying only the shared
               // DbException message, with no InnerException, so callers cannot tell which SQL
               // error occurred.
               throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
           }
           catch (Exception ex)
           {
               // Any other failure is rewrapped with the same message and the original as
               // InnerException, so callers always see System.Exception rather than the specific
               // type.
               throw new Exception(ex.Message, ex);
           }
           finally
           {
               // Runs on success and on failure alike, after the using block has already disposed
               // the connection, and closes it only if its state is not Closed.
               if (idmConnection.State != System.Data.ConnectionState.Closed)
               {
                   idmConnection.Close();
               }
           }

           // Returns the id read back from the procedure, not the id passed in.
           return objGroupMAS.Id;
       }
       #endregion

       #region segment_UpdateRegion
       /// <summary>
       /// Updates a group and reports success from the procedure's scalar result rather than a
       /// driver row count. EntityId is not bound here, so that field cannot be changed through
       /// this method.
       /// </summary>
       internal bool Update(CoreDomain.GroupMASDTO objGroupMAS)
       {
           IDbConnection idmConnection = null;
           IDbCommand idmCommand = null;
           // Holds whatever integer the procedure selects; it is only ever compared against zero.
           int rowsAffected = 0;
           try
           {
               using (idmConnection = PlatformBaseLibrary.DataFactory.CreateConnection())
               {
                   idmConnection.Open();
                   using (idmCommand = PlatformBaseLibrary.DataFactory.CreateCommand("UPDATEGroupMAS", idmConnection))
                   {
                       idmCommand.CommandType = CommandType.StoredProcedure;
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Id", objGroupMAS.Id));
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Name", objGroupMAS.Name));
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Code", objGroupMAS.Code));
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ParentId", objGroupMAS.ParentId));
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ModifiedBy", objGroupMAS.ModifiedBy));
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ModifiedAt", objGroupMAS.ModifiedAt));
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("CreatedBy", objGroupMAS.CreatedBy));
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("CreatedAt", objGroupMAS.CreatedAt));
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("HospitalId", objGroupMAS.HospitalId));
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("BranchId", objGroupMAS.BranchId));
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("IsActive", objGroupMAS.IsActive));
                       // Because this uses ExecuteScalar, the procedure must SELECT a value. A
                       // null result converts to 0 and the method reports false.
                       rowsAffected = Convert.ToInt32(idmCommand.ExecuteScalar());
                   }
               }
           }
           catch (System.Data.SqlClient.SqlException)
           {
               throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
           }
           catch (Exception ex)
           {
               throw new Exception(ex.Message, ex);
           }
           finally
           {
               if (idmConnection.State != System.Data.ConnectionState.Closed)
               {
                   idmConnection.Close();
               }
           }

           // Any positive scalar counts as success; 0 or a negative value gives false.
           return rowsAffected > 0 ? true : false;
       }
       #endregion

       #region segment_GetByIDRegion
       /// <summary>
       /// Fetches one group by id and returns null when the procedure yields no rows.
       /// </summary>
       internal CoreDomain.GroupMASDTO GetByID(System.Int32 Id)
       {
           IDbConnection idmConnection = null;
           IDbCommand idmCommand = null;
           IDataReader idrReader = null;
           // Stays null unless a row is read, which is how a caller can tell that the id was not
           // found.
           CoreDomain.GroupMASDTO objGroupMAS = null;
           try
           {
               using (idmConnection = PlatformBaseLibrary.DataFactory.CreateConnection())
               {
                   // Open is called only when the connection is closed; any other state uses the
                   // connection as the factory returned it.
                   if (idmConnection.State == ConnectionState.Closed)
                       idmConnection.Open();
                   using (idmCommand = PlatformBaseLibrary.DataFactory.CreateCommand("GETGroupMASByID", idmConnection))
                   {
                       idmCommand.CommandType = CommandType.StoredProcedure;
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Id", Id));
                       idrReader = idmCommand.ExecuteReader();
                       // Each row replaces the previous object, so when several rows come back the
                       // last one wins.
                       while (idrReader.Read())
                       {
                           objGroupMAS = new CoreDomain.GroupMASDTO();
                           // Unlike List(reader), these reads do not check for DBNull. A null
                           // integer, date or boolean column makes Convert throw
                           // InvalidCastException, while a null Name or Code becomes an empty
                           // string. IsDeleted is not read, so it keeps the DTO's default.
                           objGroupMAS.Id = Convert.ToInt32(idrReader["Id"]);
                           objGroupMAS.Name = Convert.ToString(idrReader["Name"]);
                           objGroupMAS.Code = Convert.ToString(idrReader["Code"]);
                           objGroupMAS.ParentId = Convert.ToInt32(idrReader["ParentId"]);
                           objGroupMAS.ModifiedBy = Convert.ToInt32(idrReader["ModifiedBy"]);
                           objGroupMAS.ModifiedAt = Convert.ToDateTime(idrReader["ModifiedAt"]);
                           objGroupMAS.CreatedBy = Convert.ToInt32(idrReader["CreatedBy"]);
                           objGroupMAS.CreatedAt = Convert.ToDateTime(idrReader["CreatedAt"]);
                           objGroupMAS.HospitalId = Convert.ToInt32(idrReader["HospitalId"]);
                           objGroupMAS.BranchId = Convert.ToInt32(idrReader["BranchId"]);
                           objGroupMAS.IsActive = Convert.ToBoolean(idrReader["IsActive"]);
                       }
                   }
               }
           }
           catch (System.Data.SqlClient.SqlException)
           {
               throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
           }
           catch (Exception ex)
           {
               throw new Exception(ex.Message, ex);
           }
           finally
           {
               if (idmConnection.State != System.Data.ConnectionState.Closed)
               {
                   idmConnection.Close();
               }
           }

           return objGroupMAS;
       }
       #endregion

       #region segment_ListRegion
       /// <summary>
       /// Returns every row ListGroupMAS produces, mapped by the private List(reader). An empty
       /// result gives an empty list, not null.
       /// </summary>
       internal List<CoreDomain.GroupMASDTO> List()
       {
           List<CoreDomain.GroupMASDTO> listGroupMAS = null;
           IDbConnection idmConnection = null;
           IDbCommand idmCommand = null;
           try
           {
               using (idmConnection = PlatformBaseLibrary.DataFactory.CreateConnection())
               {
                   idmConnection.Open();
                   using (idmCommand = PlatformBaseLibrary.DataFactory.CreateCommand("ListGroupMAS", idmConnection))
                   {
                       idmCommand.CommandType = CommandType.StoredProcedure;
                       IDataReader idrReader = idmCommand.ExecuteReader();
                       // The reader is consumed fully inside the using blocks, so mapping finishes
                       // while the connection is still open.
                       listGroupMAS = this.List(idrReader);
                   }
               }
           }
           catch (System.Data.SqlClient.SqlException)
           {
               throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
           }
           catch (Exception ex)
           {
               throw new Exception(ex.Message, ex);
           }
           finally
           {
               if (idmConnection.State != System.Data.ConnectionState.Closed)
               {
                   idmConnection.Close();
               }
           }
           return listGroupMAS;
       }


       /// <summary>
       /// Lists groups for a product type within a date range, optionally paged. pageSize and
       /// pageNum default to 0 and are passed through unchanged, so what 0 means is decided by the
       /// procedure.
       /// </summary>
       internal List<CoreDomain.GroupMASDTO> ListGroupMASByProductTypeMASID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
       {
           List<CoreDomain.GroupMASDTO> listGroupMAS = null;
           IDbConnection idmConnection = null;
           IDbCommand idmCommand = null;
           try
           {
               using (idmConnection = PlatformBaseLibrary.DataFactory.CreateConnection())
               {
                   idmConnection.Open();
                   using (idmCommand = PlatformBaseLibrary.DataFactory.CreateCommand("ListGroupMASByProductTypeMAS", idmConnection))
                   {
                       idmCommand.CommandType = CommandType.StoredProcedure;
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ID", ID));
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("StartDate", startDate));
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("EndDate", endDate));
                       // PageNum is added before PageSize, the reverse of the method's argument
                       // order, so edits here must keep each name paired with the right value.
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("PageNum", pageNum));
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("PageSize", pageSize));
                       IDataReader idrReader = idmCommand.ExecuteReader();
                       // Shares the same mapper as List(), so this procedure's result set must
                       // expose the same columns, IsDeleted included.
                       listGroupMAS = this.List(idrReader);
                   }
               }
           }
           catch (System.Data.SqlClient.SqlException)
           {
               throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
           }
           catch (Exception ex)
           {
               throw new Exception(ex.Message, ex);
           }
           finally
           {
               if (idmConnection.State != System.Data.ConnectionState.Closed)
               {
                   idmConnection.Close();
               }
           }
           return listGroupMAS;
       }
       #endregion

       #region segment_DeleteByIDRegion
       /// <summary>
       /// Deletes a group by id and returns true only when the procedure's scalar result is
       /// positive; what deletion does to the row is decided by the procedure.
       /// </summary>
       internal bool Delete(int id)
       {
           IDbConnection idmConnection = null;
           IDbCommand idmCommand = null;
           bool isDeleted = false;
           try
           {
               using (idmConnection = PlatformBaseLibrary.DataFactory.CreateConnection())
               {
                   if (idmConnection.State == ConnectionState.Closed)
                       idmConnection.Open();
                   using (idmCommand = PlatformBaseLibrary.DataFactory.CreateCommand("DELETEGroupMASByID", idmConnection))
                   {
                       idmCommand.CommandType = CommandType.StoredProcedure;
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Id", id));
                       // A null scalar converts to 0 and gives false, while a DBNull throws, so
                       // the procedure must select a non-null positive value for success to be
                       // reported.
                       if (Convert.ToInt32(idmCommand.ExecuteScalar()) > 0)
                       {
                           isDeleted = true;
                       }
                   }
               }
           }
           catch (System.Data.SqlClient.SqlException)
           {
               throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
           }
           catch (Exception ex)
           {
               throw new Exception(ex.Message, ex);
           }
           finally
           {
               if (idmConnection.State != System.Data.ConnectionState.Closed)
               {
                   idmConnection.Close();
               }
           }

           return isDeleted;
       }
       #endregion

       #region segment_ActiveRegion
       /// <summary>
       /// Sends the id and the desired Status to ActiveGroupMASByID, so the same method both
       /// activates and deactivates. It returns true only when the procedure's scalar result is
       /// positive.
       /// </summary>
       internal bool Active(int id, bool Status)
       {
           IDbConnection idmConnection = null;
           IDbCommand idmCommand = null;
           bool isActive = false;
           try
           {
               using (idmConnection = PlatformBaseLibrary.DataFactory.CreateConnection())
               {
                   if (idmConnection.State == ConnectionState.Closed)
                       idmConnection.Open();
                   using (idmCommand = PlatformBaseLibrary.DataFactory.CreateCommand("ActiveGroupMASByID", idmConnection))
                   {
                       idmCommand.CommandType = CommandType.StoredProcedure;
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Id", id));
                       idmCommand.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Status", Status));
                       // Same scalar rule as Delete: no row or 0 gives false, and a DBNull throws
                       // and is rewrapped.
                       if (Convert.ToInt32(idmCommand.ExecuteScalar()) > 0)
                       {
                           isActive = true;
                       }
                   }
               }
           }
           catch (System.Data.SqlClient.SqlException)
           {
               throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
           }
           catch (Exception ex)
           {
               throw new Exception(ex.Message, ex);
           }
           finally
           {
               if (idmConnection.State != System.Data.ConnectionState.Closed)
               {
                   idmConnection.Close();
               }
           }

           return isActive;
       }
       #endregion

       #region segment_Privates
       /// <summary>
       /// Maps every row of an open reader to a DTO. A DBNull column is skipped, so that property
       /// keeps whatever value a new GroupMASDTO holds. Each row must expose all twelve columns
       /// read below, IsDeleted included.
       /// </summary>
       private List<CoreDomain.GroupMASDTO> List(IDataReader reader)
       {
           // Created before reading, so an empty reader returns an empty list rather than null.
           List<CoreDomain.GroupMASDTO> listGroupMAS = new List<CoreDomain.GroupMASDTO>();
           CoreDomain.GroupMASDTO objGroupMAS = null;
           try
           {
               while (reader.Read())
               {
                   // A fresh DTO per row keeps list entries from sharing one object.
                   objGroupMAS = new CoreDomain.GroupMASDTO();
                   if (reader["Id"] != DBNull.Value)
                   {
                       objGroupMAS.Id = Convert.ToInt32(reader["Id"]);
                   }
                   if (reader["Name"] != DBNull.Value)
                   {
                       objGroupMAS.Name = Convert.ToString(reader["Name"]);
                   }
                   if (reader["Code"] != DBNull.Value)
                   {
                       objGroupMAS.Code = Convert.ToString(reader["Code"]);
                   }
                   if (reader["ParentId"] != DBNull.Value)
                   {
                       objGroupMAS.ParentId = Convert.ToInt32(reader["ParentId"]);
                   }
                   if (reader["ModifiedBy"] != DBNull.Value)
                   {
                       objGroupMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                   }
                   if (reader["ModifiedAt"] != DBNull.Value)
                   {
                       objGroupMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                   }
                   if (reader["CreatedBy"] != DBNull.Value)
                   {
                       objGroupMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                   }
                   if (reader["CreatedAt"] != DBNull.Value)
                   {
                       objGroupMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                   }
                   if (reader["HospitalId"] != DBNull.Value)
                   {
                       objGroupMAS.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                   }
                   if (reader["BranchId"] != DBNull.Value)
                   {
                       objGroupMAS.BranchId = Convert.ToInt32(reader["BranchId"]);
                   }
                   if (reader["IsActive"] != DBNull.Value)
                   {
                       objGroupMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                   }
                   if (reader["IsDeleted"] != DBNull.Value)
                   {
                       objGroupMAS.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                   }
                   listGroupMAS.Add(objGroupMAS);
               }
           }
          
           catch (System.Data.SqlClient.SqlException)
           {
               // A SqlException raised during Read becomes the DbException message here, and the
               // calling method then wraps that exception once more with the same message.
               throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
           }
           catch (Exception ex)
           {
               // A non-SQL error is wrapped here and again by the calling method, leaving the
               // original two InnerException levels down.
               throw new Exception(ex.Message, ex);
           }
           return listGroupMAS;
       }
       #endregion
   }
}
