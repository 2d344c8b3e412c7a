/*
 * Reads and writes product type master records through stored procedures. Each internal method
 * opens its own connection from DataFactory, binds values as named parameters, runs one procedure,
 * and turns the scalar or reader result into an id, a flag, or DTOs. List hands its reader to the
 * private List(IDataReader) overload, which is the only mapper that tolerates DBNull values and
 * optional columns. No state is shared between calls, so the methods can be called in any order.
 * SQL errors reach callers as a plain Exception carrying ERPExceptionlog.DbException, and other
 * errors are rewrapped with their message and the original as the inner exception.
 */
using CoreDomain;
using PlatformBaseLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DataFactory = PlatformBaseLibrary.DataFactory;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Holds no fields. Each method creates and disposes its own connection and command, so an
    /// instance carries no state from one call to the next.
    /// </summary>
    public class ProductTypeMASDBMgr
    {
        /// <summary>
        /// Inserts a product type through CREATEProductTypeMAS and returns the id that the
        /// procedure selects as a scalar. The id is also written back into the DTO that was passed
        /// in, so the caller's object changes. A null DTO fails on the first parameter and surfaces
        /// as a rewrapped Exception.
        /// </summary>
        internal int Create(ProductTypeMASDTO objProductTypeMAS)
        {
            IDbConnection ObjDBCon = default(IDbConnection);
            IDbCommand ObjDBCmd = default(IDbCommand);
            try
            {
                using (ObjDBCon = DataFactory.CreateConnection())
                {
                    ObjDBCon.Open();
                    using (ObjDBCmd = DataFactory.CreateCommand("CREATEProductTypeMAS", ObjDBCon))
                    {
                        ObjDBCmd.CommandType = CommandType.StoredProcedure;
                        // Parameter names must match the procedure's parameter names. Fourteen
                        // values are bound here, including StartValue, EntityId and NoDuration,
                        // and the DTO's current Id is sent as well.
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("Id", objProductTypeMAS.Id));
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("Code", objProductTypeMAS.Code));
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("Name", objProductTypeMAS.Name));
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("Prefix", objProductTypeMAS.Prefix));
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("StartValue", objProductTypeMAS.StartValue));
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objProductTypeMAS.IsActive));
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objProductTypeMAS.ModifiedBy));
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objProductTypeMAS.ModifiedAt));
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objProductTypeMAS.CreatedBy));
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objProductTypeMAS.CreatedAt));
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("HospitalId", objProductTypeMAS.HospitalId));
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("BranchId", objProductTypeMAS.BranchId));
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("EntityId", objProductTypeMAS.EntityId));
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("NoDuration", objProductTypeMAS.NoDuration));
                        // Convert.ToInt32 turns a null scalar, as when no row is selected, into 0,
                        // while a DBNull scalar throws. For example, a scalar of 57 sets Id to 57
                        // and Create returns 57.
                        objProductTypeMAS.Id =
                            Convert.ToInt32(ObjDBCmd.ExecuteScalar());
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Callers receive only the ERPExceptionlog.DbException message here, because the
                // SqlException is not attached as an inner exception.
                throw new System.Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Non-SQL failures, such as a null DTO or a failed scalar conversion, are rethrown
                // with the same message and the original as the inner exception.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Runs after the using blocks have disposed the connection, and closes it only if
                // its state is not already Closed.
                if (ObjDBCon.State != ConnectionState.Closed)
                {
                    ObjDBCon.Close();
                }
            }
            // Reached only when no exception was thrown, so the returned value is the id set from
            // the scalar.
            return objProductTypeMAS.Id;
        }

        /// <summary>
        /// Sends twelve parameters to UPDATEProductTypeMAS, and StartValue and EntityId are not
        /// among them, so the procedure's signature must match this set. Returns true when the
        /// scalar the procedure selects is positive.
        /// </summary>
        internal bool Update(ProductTypeMASDTO objProductTypeMAS)
        {
            IDbConnection ObjDBCon = default(IDbConnection);
            IDbCommand ObjDBCmd = default(IDbCommand);
            int Result = 0;
            try
            {
                using (ObjDBCon = DataFactory.CreateConnection())
                {
                    ObjDBCon.Open();
                    using (ObjDBCmd = DataFactory.CreateCommand("UPDATEProductTypeMAS", ObjDBCon))
                    {
                        ObjDBCmd.CommandType = CommandType.StoredProcedure;
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("Id", objProductTypeMAS.Id));
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("Code", objProductTypeMAS.Code));
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("Name", objProductTypeMAS.Name));
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("Prefix", objProductTypeMAS.Prefix));
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objProductTypeMAS.IsActive));
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objProductTypeMAS.ModifiedBy));
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objProductTypeMAS.ModifiedAt));
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objProductTypeMAS.CreatedBy));
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objProductTypeMAS.CreatedAt));
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("HospitalId", objProductTypeMAS.HospitalId));
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("BranchId", objProductTypeMAS.BranchId));
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("NoDuration", objProductTypeMAS.NoDuration));
                        // A missing scalar converts to 0 and therefore reads as false below.
                        Result = Convert.ToInt32(ObjDBCmd.ExecuteScalar());
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                throw new System.Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (ObjDBCon.State != ConnectionState.Closed)
                {
                    ObjDBCon.Close();
                }
            }
            // For example, a scalar of 1 gives true, while 0, a negative value, or no row at all
            // gives false.
            if (Result > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Loads one product type by id through GETProductTypeMASByID. Returns null when the
        /// procedure yields no row. If it yields several rows, each one replaces the previous
        /// object and the last row wins.
        /// </summary>
        internal ProductTypeMASDTO GetByID(int Id)
        {
            IDbConnection ObjDBCon = default(IDbConnection);
            IDbCommand ObjDBCmd = default(IDbCommand);
            IDataReader ObjDBReader = null;
            ProductTypeMASDTO ObjProductTypeMAS = null;
            try
            {
                using (ObjDBCon = DataFactory.CreateConnection())
                {
                    // A newly created connection is normally closed, so this check only keeps Open
                    // from being called on a connection that is already open.
                    if (ObjDBCon.State == ConnectionState.Closed)
                    {
                        ObjDBCon.Open();
                    }
                    using (ObjDBCmd = DataFactory.CreateCommand("GETProductTypeMASByID", ObjDBCon))
                    {
                        ObjDBCmd.CommandType = CommandType.StoredProcedure;
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        ObjDBReader = ObjDBCmd.ExecuteReader();
                        while (ObjDBReader.Read())
                        {
                            ObjProductTypeMAS = new ProductTypeMASDTO();
                            // These conversions do not test for DBNull, unlike the private List
                            // mapper. A null in any integer, date or boolean column makes Convert
                            // throw, and the error surfaces as a rewrapped Exception. Every column
                            // read here, including StartValue and NoDuration, must be present in
                            // the result, and IsDeleted and CurrentValue are not read.
                            ObjProductTypeMAS.Id = Convert.ToInt32(ObjDBReader["Id"]);
                            ObjProductTypeMAS.Code = Convert.ToString(ObjDBReader["Code"]);
                            ObjProductTypeMAS.Name = Convert.ToString(ObjDBReader["Name"]);
                            ObjProductTypeMAS.Prefix = Convert.ToString(ObjDBReader["Prefix"]);
                            ObjProductTypeMAS.StartValue = Convert.ToInt32(ObjDBReader["StartValue"]);
                            ObjProductTypeMAS.IsActive = Convert.ToBoolean(ObjDBReader["IsActive"]);
                            ObjProductTypeMAS.ModifiedBy = Convert.ToInt32(ObjDBReader["ModifiedBy"]);
                            ObjProductTypeMAS.ModifiedAt = Convert.ToDateTime(ObjDBReader["ModifiedAt"]);
                            ObjProductTypeMAS.CreatedBy = Convert.ToInt32(ObjDBReader["CreatedBy"]);
                            ObjProductTypeMAS.CreatedAt = Convert.ToDateTime(ObjDBReader["CreatedAt"]);
                            ObjProductTypeMAS.HospitalId = Convert.ToInt32(ObjDBReader["HospitalId"]);
                            ObjProductTypeMAS.BranchId = Convert.ToInt32(ObjDBReader["BranchId"]);
                            ObjProductTypeMAS.NoDuration = Convert.ToBoolean(ObjDBReader["NoDuration"]);
                        }
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                throw new System.Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (ObjDBCon.State != ConnectionState.Closed)
                {
                    ObjDBCon.Close();
                }
            }
            return ObjProductTypeMAS;
        }


        /// <summary>
        /// Calls GetProductStartValue with no parameters and returns a DTO whose only populated
        /// field is StartValue, while other fields keep their defaults. Returns null when no row
        /// comes back and the last row's value when several do.
        /// </summary>
        internal ProductTypeMASDTO GetProductStartValue()
        {
            ProductTypeMASDTO ProductStart = null;
            IDbConnection ObjDBCon = default(IDbConnection);
            IDbCommand ObjDBCmd = default(IDbCommand);
            try
            {
                // ObjDBCon1 and ObjDBCon name the same connection. The using disposes it, and
                // ObjDBCon stays visible to the finally block.
                using (IDbConnection ObjDBCon1 = ObjDBCon = DataFactory.CreateConnection())
                {
                    ObjDBCon.Open();
                    using (IDbCommand ObjDBCmd1 = ObjDBCmd = DataFactory.CreateCommand("GetProductStartValue", ObjDBCon))
                    {
                        ObjDBCmd.CommandType = CommandType.StoredProcedure;
                        IDataReader ObjDBReader = ObjDBCmd.ExecuteReader();
                        while (ObjDBReader.Read())
                        {
                            ProductStart = new ProductTypeMASDTO();
                            ProductStart.StartValue = Convert.ToInt32(ObjDBReader["StartValue"]);
                        }
                    }
                }
                // Returning inside try still runs the finally block before the caller receives the
                // value.
                return ProductStart;
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                throw new System.Exception(ERPExceptionlog.DbException);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message, ex);
            }
            finally
            {
                if (ObjDBCon.State != ConnectionState.Closed)
                {
                    ObjDBCon.Close();
                }
            }
        }


        /// <summary>
        /// Returns every row from ListProductTypeMAS, mapped by the private List(IDataReader)
        /// overload. An empty result gives an empty list rather than null, because the mapper
        /// always allocates its list before reading.
        /// </summary>
        internal List<ProductTypeMASDTO> List()
        {
            List<ProductTypeMASDTO> ListProductTypeMAS = null;
            IDbConnection ObjDBCon = default(IDbConnection);
            IDbCommand ObjDBCmd = default(IDbCommand);
            try
            {
                using (IDbConnection ObjDBCon1 = ObjDBCon = DataFactory.CreateConnection())
                {
                    ObjDBCon.Open();
                    using (IDbCommand ObjDBCmd1 = ObjDBCmd = DataFactory.CreateCommand("ListProductTypeMAS", ObjDBCon))
                    {
                        ObjDBCmd.CommandType = CommandType.StoredProcedure;
                        IDataReader reader = ObjDBCmd.ExecuteReader();
                        // The reader has to be consumed here, while the connection and command are
                        // still open. The mapper reads it to the end and does not close it.
                        ListProductTypeMAS = List(reader);
                    }
                }
                return ListProductTypeMAS;
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                throw new System.Exception(ERPExceptionlog.DbException);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message, ex);
            }
            finally
            {
                if (ObjDBCon.State != ConnectionState.Closed)
                {
                    ObjDBCon.Close();
                }
            }
        }

        /// <summary>
        /// Calls DELETEProductTypeMASByID and returns true only when the procedure's scalar is
        /// positive. A zero, a negative value, or a missing scalar (which converts to 0) gives
        /// false. Whether the row is removed or only flagged is decided by the procedure, and the
        /// List mapper reads an IsDeleted column.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection ObjDBCon = default(IDbConnection);
            IDbCommand ObjDBCmd = default(IDbCommand);
            bool result = false;
            try
            {
                using (ObjDBCon = DataFactory.CreateConnection())
                {
                    if (ObjDBCon.State == ConnectionState.Closed)
                    {
                        ObjDBCon.Open();
                    }
                    using (ObjDBCmd = DataFactory.CreateCommand("DELETEProductTypeMASByID", ObjDBCon))
                    {
                        ObjDBCmd.CommandType = CommandType.StoredProcedure;
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        int output = Convert.ToInt32(ObjDBCmd.ExecuteScalar());
                        if (output > 0)
                        {
                            result = true;
                        }
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                throw new System.Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (ObjDBCon.State != ConnectionState.Closed)
                {
                    ObjDBCon.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Sets the active status of one product type through ActiveProductTypeMASByID, passing the
        /// id and the desired Status. For example, Active(5, false) returns true if the procedure
        /// selects 1, and false if it selects 0 or nothing.
        /// </summary>
        internal bool Active(int id, bool Status)
        {
            IDbConnection ObjDBCon = default(IDbConnection);
            IDbCommand ObjDBCmd = default(IDbCommand);
            bool result = false;
            try
            {
                using (ObjDBCon = DataFactory.CreateConnection())
                {
                    if (ObjDBCon.State == ConnectionState.Closed)
                    {
                        ObjDBCon.Open();
                    }
                    using (ObjDBCmd = DataFactory.CreateCommand("ActiveProductTypeMASByID", ObjDBCon))
                    {
                        ObjDBCmd.CommandType = CommandType.StoredProcedure;
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        ObjDBCmd.Parameters.Add(DataFactory.CreateParameter("Status", Status));
                        int output = Convert.ToInt32(ObjDBCmd.ExecuteScalar());
                        if (output > 0)
                        {
                            result = true;
                        }
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                throw new System.Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (ObjDBCon.State != ConnectionState.Closed)
                {
                    ObjDBCon.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Maps every remaining row of an open reader to a new DTO, and leaves a field at its
        /// default wherever the column holds DBNull. Id, Code, Name, Prefix, IsActive, ModifiedBy,
        /// ModifiedAt, CreatedBy, CreatedAt, HospitalId, BranchId, IsDeleted and CurrentValue must
        /// all exist in the result, because reading a missing column through the indexer throws.
        /// </summary>
        private List<ProductTypeMASDTO> List(IDataReader reader)
        {
            List<ProductTypeMASDTO> ListProductTypeMAS = new List<ProductTypeMASDTO>();
            ProductTypeMASDTO ObjProductTypeMAS = null;
            // The schema is fetched once before reading, so the optional-column checks below can
            // find out which columns the procedure actually returned.
            DataTable schemaTable = reader.GetSchemaTable();
            try
            {
                while (reader.Read())
                {
                    ObjProductTypeMAS = new ProductTypeMASDTO();
                    if (reader["Id"] != DBNull.Value)
                    {
                        ObjProductTypeMAS.Id = Convert.ToInt32(reader["Id"]);
                    }

                    if (reader["Code"] != DBNull.Value)
                    {
                        ObjProductTypeMAS.Code = Convert.ToString(reader["Code"]);
                    }

                    if (reader["Name"] != DBNull.Value)
                    {
                        ObjProductTypeMAS.Name = Convert.ToString(reader["Name"]);
                    }

                    if (reader["Prefix"] != DBNull.Value)
                    {
                        ObjProductTypeMAS.Prefix = Convert.ToString(reader["Prefix"]);
                    }


                    if (reader["IsActive"] != DBNull.Value)
                    {
                        ObjProductTypeMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }

                    if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        ObjProductTypeMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }

                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        ObjProductTypeMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }

                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        ObjProductTypeMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }

                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        ObjProductTypeMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }

                    if (reader["HospitalId"] != DBNull.Value)
                    {
                        ObjProductTypeMAS.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    }

                    if (reader["BranchId"] != DBNull.Value)
                    {
                        ObjProductTypeMAS.BranchId = Convert.ToInt32(reader["BranchId"]);
                    }

                    if (reader["IsDeleted"] != DBNull.Value)
                    {
                        ObjProductTypeMAS.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                    }

                    // StartValue is optional. Any scans the schema rows on every iteration, and &&
                    // short-circuits so the indexer is never touched when the column is absent. If
                    // a result has no StartValue column, the DTO keeps its default.
                    if (schemaTable.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "StartValue")
                       && reader["StartValue"] != DBNull.Value)
                    {
                        ObjProductTypeMAS.StartValue = Convert.ToInt32(reader["StartValue"]);
                    }

                    // CurrentValue has no schema check, so every result passed to this mapper must
                    // include that column.
                    if (reader["CurrentValue"] != DBNull.Value)
                    {
                        ObjProductTypeMAS.CurrentValue = Convert.ToInt32(reader["CurrentValue"]);
                    }

                    // Uses the same optional-column guard as StartValue, so results without
                    // NoDuration still map.
                    if (schemaTable.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "NoDuration")
                 && reader["NoDuration"] != DBNull.Value)
                    {
                        ObjProductTypeMAS.NoDuration = Convert.ToBoolean(reader["NoDuration"]);
                    }

                    // Each row adds a new DTO, so duplicate rows in the result become duplicate
                    // entries in the list.
                    ListProductTypeMAS.Add(ObjProductTypeMAS);
                }

            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Errors raised while reading leave this method already wrapped, and List() then
                // wraps the resulting generic Exception once more with the same message.
                throw new System.Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return ListProductTypeMAS;
        }




    }






}
