/*
 * Reads and writes package item mapping records through named stored procedures, moving values
 * between PackageItemMappingMAPDTO objects and command parameters or reader columns. Each internal
 * method creates and opens its own connection from DataFactory, builds one stored-procedure
 * command, runs it, and closes the connection in a finally block, so the methods share no state
 * and need no call order. The two list queries pass their open reader to a private overload of the
 * same name, which turns each row into a DTO before the connection is disposed. In the catch
 * blocks, SqlException is replaced by an exception whose message is ERPExceptionlog.DbException,
 * and any other exception is rewrapped with its message and itself as inner.
 */
using CoreDomain;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Has no fields, so an instance carries nothing between calls and any number of instances
    /// behave the same.
    /// </summary>
    public class PackageItemMappingMAPDBMgr
    {
        #region CreateItem

        /// <summary>
        /// Passes every mapping field, including the incoming Id, to CreatePackageItemMapping and
        /// returns the value the procedure hands back. That value is also written into the caller's
        /// DTO, so the object passed in is changed by the call.
        /// </summary>
        internal int Create(PackageItemMappingMAPDTO objPackageMAS)
        {
            // Declared outside the try so the finally block can still reach the connection after
            // the using block has ended.
            IDbConnection cn = null;
            IDbCommand cmd = null;
            try
            {
                using (cn = DataFactory.CreateConnection())
                {
                    cn.Open();
                    using (cmd = DataFactory.CreateCommand("CreatePackageItemMapping", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objPackageMAS.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PackageId", objPackageMAS.PackageId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ItemName", objPackageMAS.ItemName));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Quantity", objPackageMAS.Quantity));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objPackageMAS.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedOn", objPackageMAS.CreatedOn));
                       
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objPackageMAS.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objPackageMAS.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EntityId", objPackageMAS.EntityId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ItemId", objPackageMAS.ItemId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("UOMId", objPackageMAS.UOMId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("UOM", objPackageMAS.UOM));

                        // The first value the procedure returns replaces the Id that was sent; if
                        // ExecuteScalar gives null, Convert.ToInt32 turns it into 0, and that 0 is
                        // stored and returned.
                        objPackageMAS.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                  }
            }
            catch (System.Data.SqlClient.SqlException sqlExp)
            {
                // The new exception carries only the ERPExceptionlog.DbException message and does
                // not hold the SqlException as its inner exception.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                // Keeps the original message and attaches the caught exception as inner, so
                // callers see one exception type with the cause still available.
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                // Runs on success and on failure, after the using block has disposed the
                // connection, and closes it only if it is not already closed.
                if (cn.State != ConnectionState.Closed)
                {
                    cn.Close();
                }
            }

            return objPackageMAS.Id;

        }
        #endregion

        #region Update
        /// <summary>
        /// Sends the same fields as Create except UOMId and UOM, which this call does not pass to
        /// UpdatePackageItemMapping.
        /// </summary>
        internal bool Update(PackageItemMappingMAPDTO objPackageMAS)
        {
            IDbConnection cn = null;
            IDbCommand cmd = null;
            int recordAffected = 0;
            try
            {
                using (cn = DataFactory.CreateConnection())
                {
                    cn.Open();
                    using (cmd = DataFactory.CreateCommand("UpdatePackageItemMapping", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objPackageMAS.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PackageId", objPackageMAS.PackageId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ItemName", objPackageMAS.ItemName));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Quantity", objPackageMAS.Quantity));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objPackageMAS.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedOn", objPackageMAS.CreatedOn));

                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objPackageMAS.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objPackageMAS.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EntityId", objPackageMAS.EntityId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ItemId", objPackageMAS.ItemId));

                        // Success is read from the procedure's first returned value rather than
                        // from a row count; for example a returned 1 becomes 1 and a null result
                        // becomes 0.
                        recordAffected = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException sqlExp)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                if (cn.State != ConnectionState.Closed)
                {
                    cn.Close();
                }
            }
            // With recordAffected of 1 the method returns true; with 0 or any negative value it
            // returns false.
            if (recordAffected > 0) { return true; }
            return false;
        }

        #endregion


        #region GetByID

        /// <summary>
        /// Returns null when GETPackageItemMappingByID yields no row. If it yields several rows,
        /// each one builds a new DTO and the last row read is returned.
        /// </summary>
        internal PackageItemMappingMAPDTO GetByID(int Id)
        {
            IDbConnection cn = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            PackageItemMappingMAPDTO objPackageMAS = null;

            try
            {
                using (cn = DataFactory.CreateConnection())
                {
                    if (cn.State == ConnectionState.Closed)
                    {
                        cn.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("GETPackageItemMappingByID", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        // No column here is checked for DBNull, so a NULL value in a column
                        // converted to int, bool or DateTime makes Convert throw, and that
                        // exception is rewrapped by the general catch.
                        reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            objPackageMAS = new PackageItemMappingMAPDTO();
                            objPackageMAS.Id = Convert.ToInt32(reader["Id"]);
                            objPackageMAS.PackageId = Convert.ToInt32(reader["PackageId"]);
                            objPackageMAS.ItemName = Convert.ToString(reader["ItemName"]);
                            // Quantity is kept as text, the same type the other readers give it.
                            objPackageMAS.Quantity = Convert.ToString(reader["Quantity"]);
                            objPackageMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                            objPackageMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objPackageMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            objPackageMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objPackageMAS.CreatedOn = Convert.ToDateTime(reader["CreatedOn"]);
                            objPackageMAS.EntityId = Convert.ToInt32(reader["EntityId"]);
                            objPackageMAS.ItemId = Convert.ToInt32(reader["ItemId"]);
                            objPackageMAS.UOMId = Convert.ToInt32(reader["UOMId"]);
                            objPackageMAS.UOM = Convert.ToString(reader["UOM"]);
                          }
                    }
                }

            }
            catch (System.Data.SqlClient.SqlException sqlExp)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                if (cn.State != ConnectionState.Closed)
                {
                    cn.Close();
                }
            }

            return objPackageMAS;
        }

        #endregion

       
       
     
        #region List
        /// <summary>
        /// Returns every row of ListPackageItemMapping as DTOs, or an empty list when the procedure
        /// returns no rows.
        /// </summary>
        internal List<PackageItemMappingMAPDTO> List()
        {

            List<PackageItemMappingMAPDTO> ObjItemMASList = null;
            IDbConnection cn = null;
            IDbCommand cmd = null;
            try
            {
                // conn is the variable the using block disposes; cn points at the same connection
                // so the finally block can reach it.
                using (IDbConnection conn = cn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (IDbCommand comm = cmd = DataFactory.CreateCommand("ListPackageItemMapping", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        IDataReader reader = cmd.ExecuteReader();
                        // Resolves to the private List(IDataReader) overload, which must read all
                        // rows here because the connection is disposed when the using block ends.
                        ObjItemMASList = List(reader);
                    }

                }
                return ObjItemMASList;
            }
            catch (System.Data.SqlClient.SqlException sqlExp)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                if (cn.State != ConnectionState.Closed)
                {
                    cn.Close();
                }
            }
        }

        #endregion


        #region ListItemByPackageId
        /// <summary>
        /// PackageId arrives as a string and is passed to ListItemByPackageId unchanged, with no
        /// parsing or checks.
        /// </summary>
        internal List<PackageItemMappingMAPDTO> ListItemByPackageId(string PackageId)
        {

            List<PackageItemMappingMAPDTO> ObjItemMASList = null;
            IDbConnection cn = null;
            IDbCommand cmd = null;
            try
            {
                using (IDbConnection conn = cn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (IDbCommand comm = cmd = DataFactory.CreateCommand("ListItemByPackageId", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("PackageId", PackageId));
                        IDataReader reader = cmd.ExecuteReader();
                        // Uses the private reader overload, which fills a different set of fields
                        // from the one List fills.
                        ObjItemMASList = ListItemByPackageId(reader);
                    }

                }
                return ObjItemMASList;
            }
            catch (System.Data.SqlClient.SqlException sqlExp)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                if (cn.State != ConnectionState.Closed)
                {
                    cn.Close();
                }
            }
        }

        #endregion

        #region Delete
        /// <summary>
        /// Unlike Update and Active, success here comes from ExecuteNonQuery's affected-row count.
        /// Any count above zero gives true, and zero or a negative count gives false.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection cn = null;
            IDbCommand cmd = null;
            bool result = false;
            try
            {
                using (cn = DataFactory.CreateConnection())
                {
                    if (cn.State == ConnectionState.Closed)
                    {
                        cn.Open();
                    }
                    // The @ on this literal has no effect, since the string holds no escape
                    // sequences.
                    using (cmd = DataFactory.CreateCommand(@"DELETEPackageItemMappingByID", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        int i = cmd.ExecuteNonQuery();
                        if (i > 0)
                        {
                            result = true;
                        }
                    }
                  }
            }
            catch (System.Data.SqlClient.SqlException sqlExp)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                if (cn.State != ConnectionState.Closed)
                {
                    cn.Close();
                }
            }

            return result;
        }


        /// <summary>
        /// Sends the Id and the requested Status to ActivePackageItemMASByID and returns true only
        /// when the procedure's first returned value, converted to int, is greater than zero.
        /// </summary>
        internal bool Active(int id, bool Status)
        {
            IDbConnection cn = null;
            IDbCommand cmd = null;
            bool result = false;
            try
            {
                using (cn = DataFactory.CreateConnection())
                {
                    if (cn.State == ConnectionState.Closed)
                    {
                        cn.Open();
                    }
                    using (cmd = DataFactory.CreateCommand(@"ActivePackageItemMASByID", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Status", Status));

                        // A null scalar converts to 0 and so gives false, the same as an explicit
                        // 0.
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            result = true;
                        }
                    }
                  }
            }
            catch (System.Data.SqlClient.SqlException sqlExp)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            finally
            {
                if (cn.State != ConnectionState.Closed)
                {
                    cn.Close();
                }
            }

            return result;
        }



        #endregion



        #region ReaderMethods
        /// <summary>
        /// Fills one DTO per row. Twelve columns must exist in the result set, because indexing a
        /// missing column name throws. Each of those columns is checked for DBNull, and a NULL
        /// value leaves the field at its default. UOMId and UOM are optional and are read only when
        /// the schema lists them.
        /// </summary>
        private List<PackageItemMappingMAPDTO> List(IDataReader reader)
        {
            List<PackageItemMappingMAPDTO> objPackageMASs = new List<PackageItemMappingMAPDTO>();
            PackageItemMappingMAPDTO objPackageMAS = null;
            // Taken before reading starts; the schema table has one row per result column, and its
            // ColumnName values are what the optional-column checks search.
            DataTable table = reader.GetSchemaTable();
            try
            {
                while (reader.Read())
                {
                    objPackageMAS = new PackageItemMappingMAPDTO();
                    if (reader["Id"] != DBNull.Value) objPackageMAS.Id = Convert.ToInt32(reader["Id"]);
                    if (reader["PackageId"] != DBNull.Value) objPackageMAS.PackageId = Convert.ToInt32(reader["PackageId"]);
                    if (reader["ItemId"] != DBNull.Value) objPackageMAS.ItemId = Convert.ToInt32(reader["ItemId"]);
                    if (reader["ItemName"] != DBNull.Value) objPackageMAS.ItemName = Convert.ToString(reader["ItemName"]);
                    if (reader["Quantity"] != DBNull.Value) objPackageMAS.Quantity = Convert.ToString(reader["Quantity"]);
                    if (reader["EntityId"] != DBNull.Value) objPackageMAS.EntityId = Convert.ToInt32(reader["EntityId"]);
                    if (reader["IsActive"] != DBNull.Value) objPackageMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    if (reader["IsDeleted"] != DBNull.Value) objPackageMAS.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                    if (reader["ModifiedBy"] != DBNull.Value) objPackageMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    if (reader["ModifiedAt"] != DBNull.Value) objPackageMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    if (reader["CreatedBy"] != DBNull.Value) objPackageMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    if (reader["CreatedOn"] != DBNull.Value) objPackageMAS.CreatedOn = Convert.ToDateTime(reader["CreatedOn"]);
                    

                    // The schema table is scanned again for every data row, though the answer
                    // cannot change within one result set. The match is an exact, case-sensitive
                    // string comparison, so a column named uomid would be skipped.
                    if (table.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "UOMId"))
                        if (reader["UOMId"] != DBNull.Value) objPackageMAS.UOMId = Convert.ToInt32(reader["UOMId"]);

                    if (table.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "UOM"))
                        if (reader["UOM"] != DBNull.Value) objPackageMAS.UOM = Convert.ToString(reader["UOM"]);

                    // A new DTO is built on each pass, so every row in the list is a separate
                    // object.
                    objPackageMASs.Add(objPackageMAS);
                }
            }
            catch (System.Data.SqlClient.SqlException sqlExp)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return objPackageMASs;
        }
        /// <summary>
        /// Requires only PackageId, ItemId, ItemName and Quantity. Id, IsActive and the audit
        /// fields are never read, so they keep their default values. Every other field is filled
        /// only when its column appears in the schema and holds a non-NULL value.
        /// </summary>
        private List<PackageItemMappingMAPDTO> ListItemByPackageId(IDataReader reader)
        {
            List<PackageItemMappingMAPDTO> objPackageMASs = new List<PackageItemMappingMAPDTO>();
            PackageItemMappingMAPDTO objPackageMAS = null;
            DataTable table = reader.GetSchemaTable();
            try
            {
                while (reader.Read())
                {
                    objPackageMAS = new PackageItemMappingMAPDTO();
                    if (reader["PackageId"] != DBNull.Value) objPackageMAS.PackageId = Convert.ToInt32(reader["PackageId"]);
                    if (reader["ItemId"] != DBNull.Value) objPackageMAS.ItemId = Convert.ToInt32(reader["ItemId"]);
                    if (reader["ItemName"] != DBNull.Value) objPackageMAS.ItemName = Convert.ToString(reader["ItemName"]);
                    if (reader["Quantity"] != DBNull.Value) objPackageMAS.Quantity = Convert.ToString(reader["Quantity"]);

                    // Category fields appear only in some result shapes. When the column is
                    // absent, CategoryId stays at its default rather than causing an error.
                    if (table.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "CategoryId"))
                        if (reader["CategoryId"] != DBNull.Value) objPackageMAS.CategoryId = Convert.ToInt32(reader["CategoryId"]);
                    if (table.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "CategoryName"))
                        if (reader["CategoryName"] != DBNull.Value) objPackageMAS.CategoryName = Convert.ToString(reader["CategoryName"]);


                    // MRP and SalesPercentage are converted to decimal. A value stored as text
                    // must parse under the current culture or Convert throws.
                    if (table.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "MRP"))
                        if (reader["MRP"] != DBNull.Value) objPackageMAS.MRP = Convert.ToDecimal(reader["MRP"]);
                    if (table.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "SalesPercentage"))
                        if (reader["SalesPercentage"] != DBNull.Value) objPackageMAS.SalesPercentage = Convert.ToDecimal(reader["SalesPercentage"]);

                    // SalesType is kept as a plain int, and no meaning is attached to its values
                    // here.
                    if (table.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "SalesType"))
                        if (reader["SalesType"] != DBNull.Value) objPackageMAS.SalesType = Convert.ToInt32(reader["SalesType"]);

                    if (table.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "UOMId"))
                        if (reader["UOMId"] != DBNull.Value) objPackageMAS.UOMId = Convert.ToInt32(reader["UOMId"]);

                    if (table.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "UOM"))
                        if (reader["UOM"] != DBNull.Value) objPackageMAS.UOM = Convert.ToString(reader["UOM"]);
                    // IsConsumable is converted to an int rather than a bool, so a bit column
                    // arrives as 1 or 0.
                    if (table.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "IsConsumable"))
                        if (reader["IsConsumable"] != DBNull.Value) objPackageMAS.IsConsumable = Convert.ToInt32(reader["IsConsumable"]);

                    // StoreId is optional like the other extra columns and stays at its default
                    // when missing or NULL.
                    if (table.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "StoreId"))
                        if (reader["StoreId"] != DBNull.Value) objPackageMAS.StoreId = Convert.ToInt32(reader["StoreId"]);

                    objPackageMASs.Add(objPackageMAS);
                }
            }
            catch (System.Data.SqlClient.SqlException sqlExp)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            // Returns an empty list, never null, when the reader has no rows.
            return objPackageMASs;
        }


        #endregion

    }
}
