/*
 * Stores and queries mappings between suppliers and item categories through stored procedures,
 * using a separate connection for each call. Each public method opens a fresh connection from
 * DataFactory, runs a stored-procedure command built from a SupplierCategoryMappingDTO or an id,
 * and closes the connection in finally. List and GetByCategoryId both pass their open reader to
 * the private List(IDataReader) mapper, so both procedures must return the columns it reads, while
 * GetByID maps its row inline. Database errors leave as an Exception with the
 * ERPExceptionlog.DbException message; other errors are rewrapped with their message and inner
 * exception.
 */
using CoreDomain;
using PlatformBaseLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Has no fields; every method builds and disposes its own connection and command, so calls
    /// share no state.
    /// </summary>
    public class SupplierCategoryMappingDBMgr
    {
        /// <summary>
        /// Inserts a mapping with CreateSupplierCategoryMapping, sending Id, SupplierId,
        /// ItemCategoryId, the audit fields, IsActive and EntityId. It stores the procedure's
        /// scalar result back into the DTO's Id before returning it. A null scalar converts to 0,
        /// so a caller seeing 0 got no new id. A DBNull scalar makes Convert throw and surfaces as
        /// the wrapped Exception.
        /// </summary>
        internal Int32 Create(SupplierCategoryMappingDTO objSupplierCategoryMapping)
        {
            IDbConnection DBConnection = null;
            IDbCommand DBCommand = null;
            try
            {
                using (DBConnection = DataFactory.CreateConnection())
                {
                    // open connection
                    DBConnection.Open();
                    using (DBCommand = DataFactory.CreateCommand("CreateSupplierCategoryMapping", DBConnection))
                    {

                        DBCommand.CommandType = CommandType.StoredProcedure;
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("Id", objSupplierCategoryMapping.Id));
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("SupplierId", objSupplierCategoryMapping.SupplierId));
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("ItemCategoryId", objSupplierCategoryMapping.ItemCategoryId));
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objSupplierCategoryMapping.ModifiedBy));
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objSupplierCategoryMapping.ModifiedAt));
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objSupplierCategoryMapping.CreatedBy));
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objSupplierCategoryMapping.CreatedAt));
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("IsActive", objSupplierCategoryMapping.IsActive));
                        // EntityId is sent only here: Update does not pass it, and neither GetByID
                        // nor the list mapper reads it back.
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("EntityId", objSupplierCategoryMapping.EntityId));

                        objSupplierCategoryMapping.Id = Convert.ToInt32(DBCommand.ExecuteScalar());

                    }
                }
            }
            catch (SqlException DbEx)
            {
                // SQL errors become a new Exception carrying only the ERPExceptionlog.DbException
                // text with no inner exception, so callers can tell them from other failures only
                // by that message.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Any other failure keeps its message and is attached as the inner exception.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // The State check guards Close because the using block normally has already closed
                // the connection on the way out.
                if (DBConnection.State != ConnectionState.Closed)
                {
                    DBConnection.Close();
                }
            }
            return objSupplierCategoryMapping.Id;
        }

        /// <summary>
        /// Sends the mapping fields to UpdateSupplierCategoryMapping and returns true only when the
        /// scalar it returns is above zero. For example, 1 gives true, while 0 or a null scalar
        /// (converted to 0) gives false. EntityId is not among the parameters sent here.
        /// </summary>
        internal bool Update(SupplierCategoryMappingDTO objSupplierCategoryMapping)
        {
            IDbConnection DBConnection = null;
            IDbCommand DBCommand = null;
            Int32 result = 0;
            try
            {
                using (DBConnection = DataFactory.CreateConnection())
                {
                    // open connection
                    DBConnection.Open();
                    using (DBCommand = DataFactory.CreateCommand("UpdateSupplierCategoryMapping", DBConnection))
                    {
                        DBCommand.CommandType = CommandType.StoredProcedure;
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("Id", objSupplierCategoryMapping.Id));
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("SupplierId", objSupplierCategoryMapping.SupplierId));
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("ItemCategoryId", objSupplierCategoryMapping.ItemCategoryId));
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("IsActive", objSupplierCategoryMapping.IsActive));
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objSupplierCategoryMapping.ModifiedBy));
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objSupplierCategoryMapping.ModifiedAt));
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objSupplierCategoryMapping.CreatedBy));
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objSupplierCategoryMapping.CreatedAt));
                        result = Convert.ToInt32(DBCommand.ExecuteScalar());
                    }
                }
            }
            catch (SqlException DbEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (DBConnection.State != ConnectionState.Closed)
                {
                    DBConnection.Close();
                }
            }
            // result stays at 0 only if the command never ran, but that path throws, so false
            // means the procedure itself returned 0 or less.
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
        /// Reads one mapping through GetSupplierCategoryMappingById and returns null when no row
        /// comes back; with several rows, each overwrites the DTO and the last wins. Columns are
        /// converted without DBNull checks, so a null in any of them makes Convert throw and the
        /// call fails with the wrapped Exception. IsDeleted and EntityId are not read here.
        /// </summary>
        internal SupplierCategoryMappingDTO GetByID(int Id)
        {
            IDbConnection DBConnection = null;
            IDbCommand DBCommand = null;
            IDataReader Reader = null;
            SupplierCategoryMappingDTO objSupplierCategoryMapping = null;
            try
            {
                using (DBConnection = DataFactory.CreateConnection())
                {
                    if (DBConnection.State == ConnectionState.Closed)
                        DBConnection.Open();
                    using (DBCommand = DataFactory.CreateCommand("GetSupplierCategoryMappingById", DBConnection))
                    {
                        DBCommand.CommandType = CommandType.StoredProcedure;
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        // The reader is drained while the connection is open, before the using
                        // block disposes it.
                        Reader = DBCommand.ExecuteReader();
                        while (Reader.Read())
                        {
                            objSupplierCategoryMapping = new SupplierCategoryMappingDTO();

                            objSupplierCategoryMapping.Id = Convert.ToInt32(Reader["Id"]);
                            objSupplierCategoryMapping.SupplierId = Convert.ToInt32(Reader["SupplierId"]);
                            objSupplierCategoryMapping.ItemCategoryId = Convert.ToInt32(Reader["ItemCategoryId"]);
                            objSupplierCategoryMapping.ModifiedBy = Convert.ToInt32(Reader["ModifiedBy"]);
                            objSupplierCategoryMapping.ModifiedAt = Convert.ToDateTime(Reader["ModifiedAt"]);
                            objSupplierCategoryMapping.CreatedBy = Convert.ToInt32(Reader["CreatedBy"]);
                            objSupplierCategoryMapping.CreatedAt = Convert.ToDateTime(Reader["CreatedAt"]);
                            objSupplierCategoryMapping.IsActive = Convert.ToBoolean(Reader["IsActive"]);
                        }
                    }
                }
            }
            catch (SqlException DBEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (DBConnection.State != ConnectionState.Closed)
                {
                    DBConnection.Close();
                }
            }
            return objSupplierCategoryMapping;
        }

        /// <summary>
        /// Returns all rows from ListSupplierCategoryMapping through the private mapper. The list
        /// is fully built before the using blocks dispose the connection the reader depends on. On
        /// success the result is never null, and an empty result set gives an empty list.
        /// </summary>
        internal List<SupplierCategoryMappingDTO> List()
        {
            List<SupplierCategoryMappingDTO> lstSupplierCategoryMapping = null;
            IDbConnection DBConnection = null;
            IDbCommand DBCommand = null;
            try
            {
                using (DBConnection = DataFactory.CreateConnection())
                {
                    DBConnection.Open();
                    using (DBCommand = DataFactory.CreateCommand("ListSupplierCategoryMapping", DBConnection))
                    { 
                        DBCommand.CommandType = CommandType.StoredProcedure;
                        IDataReader reader = DBCommand.ExecuteReader();
                        lstSupplierCategoryMapping = List(reader);  
                    }
                }
                return lstSupplierCategoryMapping;
            }
            catch (SqlException DbEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (DBConnection.State != ConnectionState.Closed)
                {
                    DBConnection.Close();
                }
            }
        }
        /// <summary>
        /// Returns the mappings for one item category by passing CategoryId to
        /// ListSupplierByCategoryId and reusing the private mapper. That mapper indexes Id,
        /// SupplierId, ItemCategoryId, IsActive, IsDeleted and the audit columns by name. This
        /// procedure's result set must therefore include all of them, or the lookup of a missing
        /// column fails and surfaces as a wrapped Exception. No matching rows gives an empty list.
        /// </summary>
        internal List<SupplierCategoryMappingDTO> GetByCategoryId(int CategoryId)
        {
            List<SupplierCategoryMappingDTO> lst = null;
            IDbConnection DBConnection = null;
            IDbCommand DBCommand = null;
            try
            {
                using (DBConnection = DataFactory.CreateConnection())
                {
                    DBConnection.Open();
                    using (DBCommand = DataFactory.CreateCommand("ListSupplierByCategoryId", DBConnection))
                    {
                        DBCommand.CommandType = CommandType.StoredProcedure;
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("CategoryId", CategoryId));
                        IDataReader reader = DBCommand.ExecuteReader();
                        lst = List(reader);
                    }
                }
                return lst;
            }
            catch (SqlException DbEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (DBConnection.State != ConnectionState.Closed)
                {
                    DBConnection.Close();
                }
            }
        }
        /// <summary>
        /// Removes a mapping through DeleteSupplierCategoryMappingByID and returns true only when
        /// the procedure's scalar is above zero; a null scalar becomes 0 and gives false. Only the
        /// id is sent, with no status value as in the category master's Delete.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection DBConnection = null;
            IDbCommand DBCommand = null;
            bool Result = false;
            try
            {
                using (DBConnection = DataFactory.CreateConnection())
                {
                    if (DBConnection.State == ConnectionState.Closed)
                        DBConnection.Open();
                    using (DBCommand = DataFactory.CreateCommand("DeleteSupplierCategoryMappingByID", DBConnection))
                    {
                        DBCommand.CommandType = CommandType.StoredProcedure;
                        DBCommand.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        if (Convert.ToInt32(DBCommand.ExecuteScalar()) > 0)
                        {
                            Result = true;
                        }
                    }
                }
            }
            catch (SqlException DBEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (DBConnection.State != ConnectionState.Closed)
                {
                    DBConnection.Close();
                }
            }
            return Result;
        }
        /// <summary>
        /// Turns each remaining row of an open reader into a new DTO, in read order, and returns
        /// them all in a new list. Every column is checked for DBNull before conversion, so a null
        /// leaves that property at whatever a new DTO starts with rather than throwing. The caller
        /// owns the reader and must keep its connection open until this returns.
        /// </summary>
        private List<SupplierCategoryMappingDTO> List(IDataReader reader)
        {
            List<SupplierCategoryMappingDTO> lstSupplierCategoryMapping = new List<SupplierCategoryMappingDTO>();
            SupplierCategoryMappingDTO objSupplierCategoryMapping = null;
            try
            {
                while (reader.Read())
                {
                    objSupplierCategoryMapping = new SupplierCategoryMappingDTO();

                    if (reader["Id"] != DBNull.Value)
                    {
                        objSupplierCategoryMapping.Id = Convert.ToInt32(reader["Id"]);
                    }
                    if (reader["SupplierId"] != DBNull.Value)
                    {
                        objSupplierCategoryMapping.SupplierId = Convert.ToInt32(reader["SupplierId"]);
                    }
                    if (reader["ItemCategoryId"] != DBNull.Value)
                    {
                        objSupplierCategoryMapping.ItemCategoryId = Convert.ToInt32(reader["ItemCategoryId"]);
                    }
                    if (reader["IsActive"] != DBNull.Value)
                    {
                        objSupplierCategoryMapping.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    // IsDeleted is read only by this mapper, so results from List and
                    // GetByCategoryId carry it while GetByID's result does not.
                    if (reader["IsDeleted"] != DBNull.Value)
                    {
                        objSupplierCategoryMapping.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                    }
                    if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        objSupplierCategoryMapping.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }
                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        objSupplierCategoryMapping.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }
                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        objSupplierCategoryMapping.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        objSupplierCategoryMapping.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    lstSupplierCategoryMapping.Add(objSupplierCategoryMapping);
                }
            }
            catch (SqlException DbEx)
            {
                // A SqlException raised while reading rows becomes the DbException-message
                // Exception here. The calling method's general catch then wraps it once more,
                // keeping it as the inner exception.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return lstSupplierCategoryMapping;
        }
    }
}
