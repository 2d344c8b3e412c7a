/*
 * Moves store master records between StoreMASDTO or CustomStoreMASDTO objects and stored
 * procedures, with one method each for insert, update, fetch by id, a detail summary, a full list,
 * a filtered paged list, delete and status change. Each method opens its own connection from
 * DataFactory, runs a single stored procedure with named parameters, and closes the connection in
 * finally, so the methods share no state and can be called in any order. Both list methods pass
 * their open reader to the private List(IDataReader) helper while the connection is still open.
 * Database errors surface as a plain Exception carrying the ERPExceptionlog.DbException message;
 * any other error is rewrapped with its own message and kept as the inner exception.
 */
using CoreDomain;
using PlatformBaseLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace PlatformDataAccess.DataAccessMgr
{
    public class StoreMASDBMgr
    {
        /// <summary>
        /// Inserts a store and returns the id produced by the procedure, also writing it back into
        /// objStoreMAS.Id so the caller's object carries the new key.
        /// </summary>
        internal int Create(StoreMASDTO objStoreMAS)
        {
            IDbConnection connection = null;
            IDbCommand command = null;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (command = DataFactory.CreateCommand("CREATEStoreMAS", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        // The incoming Id is sent as well, although the value returned by the
                        // procedure overwrites it after execution.
                        command.Parameters.Add(DataFactory.CreateParameter("Id", objStoreMAS.Id));
                        command.Parameters.Add(DataFactory.CreateParameter("Name", objStoreMAS.Name));
                        command.Parameters.Add(DataFactory.CreateParameter("StoreTypeId", objStoreMAS.StoreTypeId));
                        command.Parameters.Add(DataFactory.CreateParameter("Code", objStoreMAS.Code));
                        command.Parameters.Add(DataFactory.CreateParameter("IsActive", objStoreMAS.IsActive));
                        command.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStoreMAS.CreatedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStoreMAS.CreatedAt));
                        command.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStoreMAS.ModifiedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStoreMAS.ModifiedAt));
                        command.Parameters.Add(DataFactory.CreateParameter("HospitalId", objStoreMAS.HospitalId));
                        command.Parameters.Add(DataFactory.CreateParameter("BranchId", objStoreMAS.BranchId));
                        command.Parameters.Add(DataFactory.CreateParameter("IsBranchId", objStoreMAS.IsBranchId));
                        command.Parameters.Add(DataFactory.CreateParameter("ManagedBy", objStoreMAS.ManagedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("TransactionBilling", objStoreMAS.TransactionBilling));
                        command.Parameters.Add(DataFactory.CreateParameter("Remarks", objStoreMAS.Remarks));
                        command.Parameters.Add(DataFactory.CreateParameter("EntityId", objStoreMAS.EntityId));
                        // The procedure is expected to select the new id as its first column of
                        // its first row; if it returns no row, ExecuteScalar gives null and
                        // Convert.ToInt32(null) yields 0, so the method returns 0 instead of
                        // throwing.
                        objStoreMAS.Id = Convert.ToInt32(command.ExecuteScalar());
                    }
                }
            }
            catch (SqlException)
            {
                // The SqlException is not attached as an inner exception, so callers see only the
                // fixed DbException message and no database detail.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception up)
            {
                // Keeps the original message and attaches the original as the inner exception, so
                // its type and stack stay reachable.
                throw new Exception(up.Message, up);
            }
            finally
            {
                // This runs after the using block has already disposed the connection, and it also
                // runs when an exception is being rethrown.
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            return objStoreMAS.Id;
        }
        /// <summary>
        /// Updates a store and reports success from the scalar the procedure returns, not from a
        /// row count kept by ADO.NET.
        /// </summary>
        internal bool Update(StoreMASDTO objStoreMAS)
        {
            IDbConnection connection = null;
            IDbCommand command = null;
            int returnResult = 0;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (command = DataFactory.CreateCommand("UPDATEStoreMAS", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("Id", objStoreMAS.Id));
                        command.Parameters.Add(DataFactory.CreateParameter("Name", objStoreMAS.Name));
                        command.Parameters.Add(DataFactory.CreateParameter("StoreTypeId", objStoreMAS.StoreTypeId));
                        command.Parameters.Add(DataFactory.CreateParameter("Code", objStoreMAS.Code));
                        command.Parameters.Add(DataFactory.CreateParameter("IsActive", objStoreMAS.IsActive));
                        command.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStoreMAS.CreatedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStoreMAS.CreatedAt));
                        command.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStoreMAS.ModifiedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStoreMAS.ModifiedAt));
                        command.Parameters.Add(DataFactory.CreateParameter("HospitalId", objStoreMAS.HospitalId));
                        command.Parameters.Add(DataFactory.CreateParameter("BranchId", objStoreMAS.BranchId));
                        command.Parameters.Add(DataFactory.CreateParameter("IsBranchId", objStoreMAS.IsBranchId));
                        command.Parameters.Add(DataFactory.CreateParameter("ManagedBy", objStoreMAS.ManagedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("TransactionBilling", objStoreMAS.TransactionBilling));
                        // The parameter set matches Create except that EntityId is not sent, so an
                        // update passes no entity value to the procedure.
                        command.Parameters.Add(DataFactory.CreateParameter("Remarks", objStoreMAS.Remarks));      
                        // For example, a scalar of 1 gives true below; 0 or no row at all (null
                        // converts to 0) gives false; a DBNull scalar cannot be converted and ends
                        // in the wrapped exception.
                        returnResult = Convert.ToInt32(command.ExecuteScalar());
                    }
                }
            }
            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception up)
            {
                throw new Exception(up.Message, up);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            if (returnResult > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns the store with the given id, or null when the procedure returns no row.
        /// </summary>
        internal StoreMASDTO GetByID(int Id)
        {
            IDbConnection connection = null;
            IDbCommand command = null;
            IDataReader reader = null;
            StoreMASDTO objStoreMAS = null;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    if (connection.State == System.Data.ConnectionState.Closed)
                    {
                        connection.Open();
                    }
                    using (command = DataFactory.CreateCommand("GETStoreMASByID", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("Id", Id));                        
                        // The reader is read to the end here while the connection is still open;
                        // reading after the using block would fail because the connection is
                        // disposed.
                        reader = command.ExecuteReader();
                        // A new object is built for every row, so if several rows come back only
                        // the last one is returned.
                        while (reader.Read())
                        {
                            objStoreMAS = new StoreMASDTO();

                            // Unlike the List helper, these columns are not checked for DBNull: a
                            // null Name, Code or Remarks becomes an empty string, but a null
                            // numeric, boolean or date column makes Convert throw, and the error
                            // is rewrapped by the catch below.
                            objStoreMAS.Id = Convert.ToInt32(reader["Id"]);
                            objStoreMAS.Name = Convert.ToString(reader["Name"]);
                            objStoreMAS.StoreTypeId = Convert.ToInt32(reader["StoreTypeId"]);
                            objStoreMAS.Code = Convert.ToString(reader["Code"]);
                            objStoreMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                            objStoreMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objStoreMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objStoreMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objStoreMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            objStoreMAS.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                            objStoreMAS.BranchId = Convert.ToInt32(reader["BranchId"]);
                            objStoreMAS.IsBranchId = Convert.ToInt32(reader["IsBranchId"]);
                            objStoreMAS.ManagedBy = Convert.ToInt32(reader["ManagedBy"]);
                            objStoreMAS.TransactionBilling = Convert.ToBoolean(reader["TransactionBilling"]);
                            objStoreMAS.Remarks = Convert.ToString(reader["Remarks"]);                         
                        }
                    }
                }
            }
            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception up)
            {
                throw new Exception(up.Message, up);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            // Still null here when the reader had no rows, so callers must check for null before
            // using the result.
            return objStoreMAS;
        }
        /// <summary>
        /// Returns a summary of one store, including its linked store names and ids and its stock
        /// figures, or null when no row comes back.
        /// </summary>
        internal CustomStoreMASDTO GetStoreDetailsById(int StoreId)
        {
            IDbConnection connection = null;
            IDbCommand command = null;
            IDataReader reader = null;
            CustomStoreMASDTO objStoreMAS = null;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    if (connection.State == System.Data.ConnectionState.Closed)
                    {
                        connection.Open();
                    }
                    using (command = DataFactory.CreateCommand("GetStoreDetailsById", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("@StoreId", StoreId));
                        reader = command.ExecuteReader();
                        while (reader.Read())
                        {
                            objStoreMAS = new CustomStoreMASDTO();

                            // These text columns are not checked for DBNull; Convert.ToString
                            // turns a database null into an empty string, while a null ManagedBy
                            // makes Convert.ToInt32 throw.
                            objStoreMAS.Name = Convert.ToString(reader["Name"]);
                            objStoreMAS.Code = Convert.ToString(reader["Code"]);
                            objStoreMAS.ManagedBy = Convert.ToInt32(reader["ManagedBy"]);
                            objStoreMAS.Remarks = Convert.ToString(reader["Remarks"]);
                            
                            objStoreMAS.SubStore = Convert.ToString(reader["SubStore"]);
                            objStoreMAS.DepStore = Convert.ToString(reader["DepStore"]);
                            objStoreMAS.MainStore = Convert.ToString(reader["MainStore"]);

                            // The linked store ids are kept as strings, so a null id arrives as an
                            // empty string and not as 0.
                            objStoreMAS.SubStoreId = Convert.ToString(reader["SubStoreId"]);
                            objStoreMAS.DepStoreId = Convert.ToString(reader["DepStoreId"]);
                            objStoreMAS.MainStoreId = Convert.ToString(reader["MainStoreId"]);
                            // Each stock figure is checked for DBNull first, so a null total or
                            // count becomes 0; for example, a store with no stock rows gets
                            // TotalQuantity 0 instead of an exception.
                            objStoreMAS.TotalQuantity = reader.IsDBNull(reader.GetOrdinal("TotalQuantity")) ? 0 : Convert.ToInt32(reader["TotalQuantity"]);
                            // Convert.ToInt32 rounds a fractional value to the nearest integer and
                            // sends exact halves to the even neighbour, so 12.5 becomes 12 and
                            // 13.5 becomes 14.
                            objStoreMAS.TotalValue = reader.IsDBNull(reader.GetOrdinal("TotalValue")) ? 0 : Convert.ToInt32(reader["TotalValue"]);
                            objStoreMAS.Expiry60 = reader.IsDBNull(reader.GetOrdinal("Expiry60")) ? 0 : Convert.ToInt32(reader["Expiry60"]);
                            objStoreMAS.Expiry45 = reader.IsDBNull(reader.GetOrdinal("Expiry45")) ? 0 : Convert.ToInt32(reader["Expiry45"]);
                            objStoreMAS.Expiry30 = reader.IsDBNull(reader.GetOrdinal("Expiry30")) ? 0 : Convert.ToInt32(reader["Expiry30"]);
                            objStoreMAS.Expiry14 = reader.IsDBNull(reader.GetOrdinal("Expiry14")) ? 0 : Convert.ToInt32(reader["Expiry14"]);
                            objStoreMAS.Expiry7 = reader.IsDBNull(reader.GetOrdinal("Expiry7")) ? 0 : Convert.ToInt32(reader["Expiry7"]);
                            objStoreMAS.NonMoving200 = reader.IsDBNull(reader.GetOrdinal("NonMoving200")) ? 0 : Convert.ToInt32(reader["NonMoving200"]);
                            objStoreMAS.NonMoving100 = reader.IsDBNull(reader.GetOrdinal("NonMoving100")) ? 0 : Convert.ToInt32(reader["NonMoving100"]);
                            objStoreMAS.NonMoving50 = reader.IsDBNull(reader.GetOrdinal("NonMoving50")) ? 0 : Convert.ToInt32(reader["NonMoving50"]);
                            objStoreMAS.LowStock = reader.IsDBNull(reader.GetOrdinal("LowStock")) ? 0 : Convert.ToInt32(reader["LowStock"]);

                        }
                    }
                }
            }
            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception up)
            {
                throw new Exception(up.Message, up);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            // Like GetByID, this stays null when the procedure returns no row.
            return objStoreMAS;
        }

        /// <summary>
        /// Returns every row from ListStoreMAS as StoreMASDTO objects; an empty result gives an
        /// empty list, not null.
        /// </summary>
        internal List<StoreMASDTO> List()
        {
            List<StoreMASDTO> lstStoreMAS = null;
            IDbConnection connection = null;
            IDbCommand command = null;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (command = DataFactory.CreateCommand("ListStoreMAS", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        IDataReader reader = command.ExecuteReader();
                        // Must be called inside the using block, because List(reader) reads rows
                        // from the connection, which is disposed when the block ends.
                        lstStoreMAS = List(reader);
                    }
                }
                // Returning from inside try still runs the finally block before the list reaches
                // the caller.
                return lstStoreMAS;
            }
            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception up)
            {
                throw new Exception(up.Message, up);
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
        /// Lists stores for the given ID within the date range; pageSize and pageNum default to 0
        /// and are passed unchanged, so the procedure decides what 0 means.
        /// </summary>
        internal List<StoreMASDTO> ListStoreMASByStoreTypeMASID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            List<StoreMASDTO> lstStoreMAS = null;
            IDbConnection connection = null;
            IDbCommand command = null;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (command = DataFactory.CreateCommand("ListStoreMASByStoreTypeMAS", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        command.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        command.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        // Parameters are added by name, with PageNum before PageSize, the reverse
                        // of the method signature's order.
                        command.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        command.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = command.ExecuteReader();
                        lstStoreMAS = List(reader);
                    }
                }
                return lstStoreMAS;
            }
            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception up)
            {
                throw new Exception(up.Message, up);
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
        /// Deletes the store with the given id and returns true only when the procedure's scalar is
        /// above 0.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection connection = null;
            IDbCommand command = null;
            bool flag = false;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    if (connection.State == System.Data.ConnectionState.Closed)
                    {
                        connection.Open();
                    }
                    using (command = DataFactory.CreateCommand("DELETEStoreMASByID", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // For example, a scalar of 1 sets flag to true; 0 or no row (null converts
                        // to 0) leaves it false, so a missing id reports false instead of
                        // throwing.
                        if (Convert.ToInt32(command.ExecuteScalar()) > 0)
                        {
                            flag = true;
                        }
                    }
                }
            }
            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception up)
            {
                throw new Exception(up.Message, up);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            return flag;
        }
        /// <summary>
        /// Sends the new Status for the store with the given id and reports success by the same
        /// rule as Delete: true only when the procedure's scalar is above 0.
        /// </summary>
        internal bool Active(int id,bool Status)
        {
            IDbConnection connection = null;
            IDbCommand command = null;
            bool flag = false;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    if (connection.State == System.Data.ConnectionState.Closed)
                    {
                        connection.Open();
                    }
                    using (command = DataFactory.CreateCommand("ActiveStoreMASByID", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        command.Parameters.Add(DataFactory.CreateParameter("Status", Status));
                        // A scalar of 0 or no row leaves flag false, so the caller cannot tell an
                        // unknown id from an update that changed nothing.
                        if (Convert.ToInt32(command.ExecuteScalar()) > 0)
                        {
                            flag = true;
                        }
                    }
                }
            }
            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception up)
            {
                throw new Exception(up.Message, up);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            return flag;
        }


        /// <summary>
        /// Turns every remaining row of an open reader into a StoreMASDTO; the caller owns the
        /// reader and its connection and must keep both open until this returns.
        /// </summary>
        private List<StoreMASDTO> List(IDataReader reader)
        {
            List<StoreMASDTO> lstStoreMAS = new List<StoreMASDTO>();
            StoreMASDTO objStoreMAS = null;
            try
            {
                // Each call to Read moves to the next row, so the reader is fully consumed and
                // cannot be read again afterwards.
                while (reader.Read())
                {
                    objStoreMAS = new StoreMASDTO();
                    // Every column is checked for DBNull before conversion, so a null column
                    // leaves that property at whatever value a new StoreMASDTO has for it, instead
                    // of throwing as GetByID does.
                    if (reader["Id"] != DBNull.Value)
                        objStoreMAS.Id = Convert.ToInt32(reader["Id"]);
                    if (reader["Name"] != DBNull.Value)
                        objStoreMAS.Name = Convert.ToString(reader["Name"]);
                    if (reader["StoreTypeId"] != DBNull.Value)
                        objStoreMAS.StoreTypeId = Convert.ToInt32(reader["StoreTypeId"]);
                    if (reader["Code"] != DBNull.Value)
                        objStoreMAS.Code = Convert.ToString(reader["Code"]);
                    if (reader["IsActive"] != DBNull.Value)
                        objStoreMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    // Only this mapper reads IsDeleted, so the result set it reads must include
                    // that column; if a column name is missing, the indexer throws and the error
                    // is rewrapped below.
                    if (reader["IsDeleted"] != DBNull.Value)
                        objStoreMAS.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                    if (reader["CreatedBy"] != DBNull.Value)
                        objStoreMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    if (reader["CreatedAt"] != DBNull.Value)
                        objStoreMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    if (reader["ModifiedBy"] != DBNull.Value)
                        objStoreMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    if (reader["ModifiedAt"] != DBNull.Value)
                        objStoreMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    if (reader["HospitalId"] != DBNull.Value)
                        objStoreMAS.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    if (reader["BranchId"] != DBNull.Value)
                        objStoreMAS.BranchId = Convert.ToInt32(reader["BranchId"]);
                    if (reader["IsBranchId"] != DBNull.Value)
                        objStoreMAS.IsBranchId = Convert.ToInt32(reader["IsBranchId"]);
                    if (reader["ManagedBy"] != DBNull.Value)
                        objStoreMAS.ManagedBy = Convert.ToInt32(reader["ManagedBy"]);
                    if (reader["TransactionBilling"] != DBNull.Value)
                        objStoreMAS.TransactionBilling = Convert.ToBoolean(reader["TransactionBilling"]);
                    if (reader["Remarks"] != DBNull.Value)
                        objStoreMAS.Remarks = Convert.ToString(reader["Remarks"]);                  

                    // A new object is added for every row, so duplicate rows from the procedure
                    // produce duplicate entries.
                    lstStoreMAS.Add(objStoreMAS);
                }
            }
            catch (SqlException)
            {
                // When this runs inside List() or ListStoreMASByStoreTypeMASID, the new Exception
                // is caught again by their catch (Exception up) and wrapped a second time, still
                // with the DbException message.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception up)
            {
                // A conversion error here, such as a value that Convert cannot turn into a
                // boolean, is wrapped here and then again by the calling method.
                throw new Exception(up.Message, up);
            }
            return lstStoreMAS;
        }

    }
}
