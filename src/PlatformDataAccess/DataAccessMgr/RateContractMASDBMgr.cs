/*
 * Creates, updates, lists, looks up and deletes rate contract records by calling stored
 * procedures, and maps between the rows they return and RateContractDTO or RateContractDTOCustom
 * objects. Each internal method opens its own connection from DataFactory, builds a
 * stored-procedure command with named parameters, runs it, and closes the connection in a finally
 * block, so no state is kept between calls. The two list methods pass their open reader to private
 * overloads of the same name, which turn each row into a DTO. A SqlException is replaced by an
 * exception carrying ERPExceptionlog.DbException as its message; any other exception is rewrapped
 * with its own message and kept as the inner exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PlatformBaseLibrary;
using CoreDomain;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Has no fields, so every call is independent and callers need not follow any order between
    /// methods beyond having a record before updating, fetching or deleting it by Id.
    /// </summary>
    public class RateContractMASDBMgr
    {
        /// <summary>
        /// Inserts a rate contract through CREATERateContractMAS and writes the scalar the
        /// procedure returns back into the DTO's Id, so the caller's object is changed as well as
        /// the value being returned.
        /// </summary>
        internal int Create(RateContractDTO objRateContractMAS)
        {
            IDbConnection connection = null;
            IDbCommand dbCommand = null;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (dbCommand = DataFactory.CreateCommand("CREATERateContractMAS", connection))
                    {
                        dbCommand.CommandType = CommandType.StoredProcedure;
                        // The incoming Id is sent along with the other fields; whatever the
                        // procedure selects back replaces it.
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("Id", objRateContractMAS.Id));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("StoreId", objRateContractMAS.StoreId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("SupplierId", objRateContractMAS.SupplierId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objRateContractMAS.ModifiedBy));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objRateContractMAS.ModifiedAt));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objRateContractMAS.CreatedBy));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objRateContractMAS.CreatedAt));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("HospitalId", objRateContractMAS.HospitalId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("BranchId", objRateContractMAS.BranchId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("IsActive", objRateContractMAS.IsActive));
                        // EntityId is passed here on insert; Update below does not send it.
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("EntityId", objRateContractMAS.EntityId));
                        // Convert.ToInt32 turns a null scalar (no row selected) into 0, so a
                        // procedure that returns nothing leaves Id as 0; a DBNull scalar would
                        // throw InvalidCastException instead and be rewrapped by the generic
                        // catch.
                        objRateContractMAS.Id = Convert.ToInt32(dbCommand.ExecuteScalar());
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException)
            {
                // The database error detail is replaced by the shared message text and the
                // SqlException is not kept as the inner exception.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Non-SQL failures such as conversion errors keep their message and original
                // exception as the inner exception.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Runs after the using block has ended, as a second attempt to leave the
                // connection closed whether the call succeeded or threw.
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            // Reached only when no exception escaped, so the value is the Id set from the scalar
            // result.
            return objRateContractMAS.Id;

        }

        /// <summary>
        /// Sends the same fields as Create except EntityId to UPDATERateContractMAS and reports
        /// success from the scalar the procedure returns.
        /// </summary>
        internal bool Update(RateContractDTO objRateContractMAS)
        {
            IDbConnection connection = null;
            IDbCommand dbCommand = null;
            // Stays 0 if the procedure selects nothing, because Convert.ToInt32 of a null scalar
            // gives 0.
            int result = 0;
            // Never changed, so it is the false result returned whenever the scalar is not
            // positive.
            bool cr = false;

            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (dbCommand = DataFactory.CreateCommand("UPDATERateContractMAS", connection))
                    {
                        dbCommand.CommandType = CommandType.StoredProcedure;
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("Id", objRateContractMAS.Id));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("StoreId", objRateContractMAS.StoreId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("SupplierId", objRateContractMAS.SupplierId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objRateContractMAS.ModifiedBy));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objRateContractMAS.ModifiedAt));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objRateContractMAS.CreatedBy));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objRateContractMAS.CreatedAt));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("HospitalId", objRateContractMAS.HospitalId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("BranchId", objRateContractMAS.BranchId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("IsActive", objRateContractMAS.IsActive));
                        // The scalar is read as a count or flag: for example 1 gives true below,
                        // while 0, a negative value or no row gives false.
                        result = Convert.ToInt32(dbCommand.ExecuteScalar());
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            // Only a positive result counts as success; the procedure's scalar is the sole signal,
            // since row counts from ExecuteNonQuery are not used.
            if (result > 0)
            {
                return true;
            }
            return cr;
        }

        /// <summary>
        /// Returns every row from ListRateContractMAS as full DTOs; an empty result set yields an
        /// empty list, not null.
        /// </summary>
        internal List<RateContractDTO> List()
        {
            List<RateContractDTO> lstRateContractMAS = null;
            IDbConnection connection = null;
            IDbCommand dbCommand = null;
            IDataReader reader;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (dbCommand = DataFactory.CreateCommand("ListRateContractMAS", connection))
                    {
                        dbCommand.CommandType = CommandType.StoredProcedure;
                        // The reader depends on the open connection, so it must be fully consumed
                        // before the using blocks close it.
                        reader = dbCommand.ExecuteReader();
                        // Calls the private List(IDataReader) overload, chosen by argument type,
                        // which reads all rows while the connection is still open.
                        lstRateContractMAS = List(reader);

                    }
                }
                // Returning inside try still lets the finally block run before the caller receives
                // the list.
                return lstRateContractMAS;
            }
            catch (System.Data.SqlClient.SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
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
        /// Returns summary rows for one store from ListRateContractMASCustom, including display
        /// names, item count and row number, as RateContractDTOCustom objects.
        /// </summary>
        internal List<RateContractDTOCustom> ListCustom(int StoreId)
        {
            List<RateContractDTOCustom> lstRateContractMAS = null;
            IDbConnection connection = null;
            IDbCommand dbCommand = null;
            IDataReader reader;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (dbCommand = DataFactory.CreateCommand("ListRateContractMASCustom", connection))
                    {
                        dbCommand.CommandType = CommandType.StoredProcedure;
                        // The store filter is the procedure's only parameter; how it treats values
                        // such as 0 is decided by the procedure.
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("StoreId", StoreId));
                        reader = dbCommand.ExecuteReader();
                        // Delegates row mapping to the private ListCustom(IDataReader) overload
                        // while the connection is open.
                        lstRateContractMAS = ListCustom(reader);

                    }
                }
                return lstRateContractMAS;
            }
            catch (System.Data.SqlClient.SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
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
        /// Fetches one contract by Id from GETRateContractMASByID; returns null when the procedure
        /// yields no rows.
        /// </summary>
        internal RateContractDTO GetByID(int Id)
        {
            IDbConnection connection = null;
            IDbCommand dbCommand = null;
            IDataReader reader = null;
            RateContractDTO objRateContractMAS = null;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    // A newly created connection is expected to be closed; the check only prevents
                    // opening one twice.
                    if (connection.State == ConnectionState.Closed)
                    {
                        connection.Open();
                    }
                    using (dbCommand = DataFactory.CreateCommand("GETRateContractMASByID", connection))
                    {
                        dbCommand.CommandType = CommandType.StoredProcedure;
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        reader = dbCommand.ExecuteReader();
                        // Each row replaces the previous object, so if several rows come back the
                        // last one is returned.
                        while (reader.Read())
                        {
                            objRateContractMAS = new RateContractDTO();
                            // Unlike the private List mapper there are no DBNull checks here, so a
                            // null column makes Convert throw InvalidCastException, which the
                            // generic catch rewraps; IsDeleted is not read.
                            objRateContractMAS.Id = Convert.ToInt32(reader["Id"]);
                            objRateContractMAS.StoreId = Convert.ToInt32(reader["StoreId"]);
                            objRateContractMAS.SupplierId = Convert.ToInt32(reader["SupplierId"]);
                            objRateContractMAS.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                            objRateContractMAS.BranchId = Convert.ToInt32(reader["BranchId"]);
                            objRateContractMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objRateContractMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objRateContractMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objRateContractMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            objRateContractMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                        }
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }

            return objRateContractMAS;
        }

        /// <summary>
        /// Deletes a contract by Id through DELETERateContractMASByID and returns true only when
        /// the procedure's scalar is positive.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection connection = null;
            IDbCommand dbCommand = null;

            bool result = false;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    if (connection.State == ConnectionState.Closed)
                    {
                        connection.Open();
                    }
                    using (dbCommand = DataFactory.CreateCommand("DELETERateContractMASByID", connection))
                    {
                        dbCommand.CommandType = CommandType.StoredProcedure;
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // A null scalar converts to 0 and so leaves the result false, for example
                        // when the procedure selects nothing after deleting.
                        if (Convert.ToInt32(dbCommand.ExecuteScalar()) > 0)
                        {
                            result = true;
                        }
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// Maps every remaining row of an open reader into RateContractDTO objects; the caller owns
        /// the reader and its connection.
        /// </summary>
        private List<RateContractDTO> List(IDataReader reader)
        {
            List<RateContractDTO> lstRateContractMAS = new List<RateContractDTO>();
            RateContractDTO objRateContractMAS = null;
            try
            {
                while (reader.Read())
                {
                    objRateContractMAS = new RateContractDTO();
                    // Each column is checked against DBNull, so a null column leaves the DTO
                    // property at its default value rather than throwing.
                    if (reader["Id"] != DBNull.Value)
                    {
                        objRateContractMAS.Id = Convert.ToInt32(reader["Id"]);
                    }
                    if (reader["StoreId"] != DBNull.Value)
                    {
                        objRateContractMAS.StoreId = Convert.ToInt32(reader["StoreId"]);
                    }
                    if (reader["SupplierId"] != DBNull.Value)
                    {
                        objRateContractMAS.SupplierId = Convert.ToInt32(reader["SupplierId"]);
                    }
                    if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        objRateContractMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }
                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        objRateContractMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }
                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        objRateContractMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        objRateContractMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    if (reader["HospitalId"] != DBNull.Value)
                    {
                        objRateContractMAS.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    }
                    if (reader["BranchId"] != DBNull.Value)
                    {
                        objRateContractMAS.BranchId = Convert.ToInt32(reader["BranchId"]);
                    }
                    if (reader["IsActive"] != DBNull.Value)
                    {
                        objRateContractMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    // IsDeleted is read here but not in GetByID, so the list result set must
                    // include this column or the name lookup fails and is rewrapped by the generic
                    // catch.
                    if (reader["IsDeleted"] != DBNull.Value)
                    {
                        objRateContractMAS.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                    }
                    // A new object is created per row before being added, so the list entries do
                    // not share one instance.
                    lstRateContractMAS.Add(objRateContractMAS);

                }
            }
            catch (System.Data.SqlClient.SqlException)
            {
                // Catches SQL errors raised while rows are being read, since reading can still
                // reach the database.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return lstRateContractMAS;
        }
        /// <summary>
        /// Maps an open reader into RateContractDTOCustom rows, which carry names and counts for
        /// display instead of the audit fields of the full DTO.
        /// </summary>
        private List<RateContractDTOCustom> ListCustom(IDataReader reader)
        {
            List<RateContractDTOCustom> lstRateContractMAS = new List<RateContractDTOCustom>();
            RateContractDTOCustom objRateContractMAS = null;
            try
            {
                while (reader.Read())
                {
                    objRateContractMAS = new RateContractDTOCustom();
                    if (reader["Id"] != DBNull.Value)
                    {
                        objRateContractMAS.Id = Convert.ToInt32(reader["Id"]);
                    }
                    if (reader["StoreId"] != DBNull.Value)
                    {
                        objRateContractMAS.StoreId = Convert.ToInt32(reader["StoreId"]);
                    }
                    if (reader["SupplierId"] != DBNull.Value)
                    {
                        objRateContractMAS.SupplierId = Convert.ToInt32(reader["SupplierId"]);
                    }
                    if (reader["StoreName"] != DBNull.Value)
                    {
                        // Convert.ToString is reached only for non-null values, so a null name
                        // leaves StoreName at its default.
                        objRateContractMAS.StoreName = Convert.ToString(reader["StoreName"]);
                    }
                    if (reader["SupplierName"] != DBNull.Value)
                    {
                        objRateContractMAS.SupplierName = Convert.ToString(reader["SupplierName"]);
                    }
                    if (reader["ItemCount"] != DBNull.Value)
                    {
                        // ItemCount comes from the procedure's result set; it is read as given and
                        // not computed here.
                        objRateContractMAS.ItemCount = Convert.ToInt32(reader["ItemCount"]);
                    }
                    if (reader["IsActive"] != DBNull.Value)
                    {
                        objRateContractMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    if (reader["RowNumber"] != DBNull.Value)
                    {
                        // RowNumber is taken from the result set as is, so the order of the
                        // returned list follows the procedure's output.
                        objRateContractMAS.RowNumber = Convert.ToInt32(reader["RowNumber"]);
                    }
                    lstRateContractMAS.Add(objRateContractMAS);

                }
            }
            catch (System.Data.SqlClient.SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            // An empty reader returns an empty list, never null, to ListCustom(int).
            return lstRateContractMAS;
        }
    }
}
