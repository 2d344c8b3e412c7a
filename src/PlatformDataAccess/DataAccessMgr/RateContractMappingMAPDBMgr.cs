/*
 * Moves rate contract mapping rows between RateContractMappingMAPDTO objects and stored
 * procedures, using one short-lived connection per call. Create and Update send every DTO field as
 * a named parameter and read a single scalar back, and Delete does the same with only the key.
 * List and GetByItemId pass their open reader to the private List(IDataReader), which maps each
 * row with DBNull checks. GetById and GetByRateContractId map rows inline without those checks and
 * keep only the last row. Every method turns a SqlException into a plain Exception carrying
 * ERPExceptionlog.DbException, wraps any other exception with its message, and the public ones
 * close the connection in finally.
 */
using CoreDomain;
using PlatformBaseLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Holds no fields, so each call is independent and opens, uses and disposes its own connection
    /// and command through DataFactory.
    /// </summary>
    public class RateContractMappingMAPDBMgr
    {
        #region CRUD
        /// <summary>
        /// This method is used to create in RateContractMappingMAP.
        /// </summary>
        internal int Create(RateContractMappingMAPDTO objRateContractMAS)
        {
            // Declared outside the try so the finally block can still reach it after the using
            // block has ended.
            IDbConnection conn = null;
            IDbCommand cmd = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    // Opened before the command is built, because DataFactory.CreateCommand is
                    // given this connection and the command runs on it.
                    conn.Open();
                    using (cmd = DataFactory.CreateCommand("CREATERateContractMappingMAP", conn))
                    {
                        // Parameter names must match the procedure's parameters exactly. Update
                        // sends the same seventeen names, so adding a column means changing both
                        // methods.
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Id goes out with whatever value the DTO holds; the key handed back to
                        // the caller is the scalar read below, not this input.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objRateContractMAS.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ItemId", objRateContractMAS.ItemId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RefId", objRateContractMAS.RefId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Qty", objRateContractMAS.Qty));
                        cmd.Parameters.Add(DataFactory.CreateParameter("UnitRate", objRateContractMAS.UnitRate));
                        // FromDate and ToDate are string properties, so the procedure receives
                        // text here, not date values.
                        cmd.Parameters.Add(DataFactory.CreateParameter("FromDate", objRateContractMAS.FromDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ToDate", objRateContractMAS.ToDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("MRP", objRateContractMAS.MRP));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Tax", objRateContractMAS.Tax));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TaxId", objRateContractMAS.TaxId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Discount", objRateContractMAS.Discount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objRateContractMAS.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objRateContractMAS.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objRateContractMAS.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objRateContractMAS.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objRateContractMAS.IsActive));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsValid", objRateContractMAS.IsValid));
                        // The first column of the first returned row becomes the key and is
                        // written back into the caller's DTO as well as returned. A null scalar
                        // converts to 0, while a DBNull scalar makes Convert.ToInt32 throw, which
                        // the general catch below then wraps.
                        objRateContractMAS.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }

            }
            catch (SqlException)
            {
                // Replaces the SqlException with a new exception whose message is the shared
                // ERPExceptionlog.DbException text; the original is not kept as the inner
                // exception.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Any other failure, such as a conversion error on the scalar, is rethrown with
                // the same message and the original attached as the inner exception.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Runs on success and failure alike, after the using block has ended, and closes
                // the connection only if it is still reported as open.
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            // Reached only when no exception escaped, so it returns the key taken from the scalar.
            return objRateContractMAS.Id;
        }

        /// <summary>
        /// This method is used to update in RateContractMappingMAP.
        /// </summary>
        internal bool Update(RateContractMappingMAPDTO objRateContractMAS)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
            // Stays 0 unless the procedure returns a value, so an update that returns nothing
            // reads as failure.
            int result = 0;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (cmd = DataFactory.CreateCommand("UPDATERateContractMappingMAP", conn))
                    {
                        // Sends the whole DTO, creation fields included. Unlike Create, it writes
                        // nothing back into the DTO, and only the scalar decides the result.
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objRateContractMAS.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ItemId", objRateContractMAS.ItemId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RefId", objRateContractMAS.RefId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Qty", objRateContractMAS.Qty));
                        cmd.Parameters.Add(DataFactory.CreateParameter("UnitRate", objRateContractMAS.UnitRate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("FromDate", objRateContractMAS.FromDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ToDate", objRateContractMAS.ToDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("MRP", objRateContractMAS.MRP));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Tax", objRateContractMAS.Tax));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TaxId", objRateContractMAS.TaxId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Discount", objRateContractMAS.Discount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objRateContractMAS.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objRateContractMAS.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objRateContractMAS.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objRateContractMAS.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objRateContractMAS.IsActive));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsValid", objRateContractMAS.IsValid));
                        // With a scalar of 1 the method ends up returning true; with 0, or a null
                        // scalar converted to 0, it returns false.
                        result = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            // Any positive scalar counts as success: 3 gives true, while 0 or -1 gives false.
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
        /// This method is used to List RateContractMappingMAP.
        /// </summary>
        internal List<RateContractMappingMAPDTO> List()
        {
            // Stays null only if an exception is thrown; otherwise List(reader) always returns a
            // list, empty when there are no rows.
            List<RateContractMappingMAPDTO> objlistRateContractMAS = null;
            IDbConnection conn = null;
            IDbCommand cmd = null;
            try
            {
                // conn1 and conn name the same connection. The using disposes it through conn1,
                // while conn stays visible to the finally block.
                using (IDbConnection conn1 = conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (IDbCommand cmd1 = cmd = DataFactory.CreateCommand("ListRateContractMappingMAP", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The reader must be read to the end inside these using blocks, while its
                        // command and connection are still open, which is why List(reader) is
                        // called here.
                        IDataReader reader = cmd.ExecuteReader();
                        objlistRateContractMAS = List(reader);
                    }
                }
                return objlistRateContractMAS;

            }
            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
        }

        #endregion

        #region CUSTOM METHODS

        /// <summary>
        /// This method is used to GET BY ID RateContractMappingMAP.
        /// </summary>
        internal RateContractMappingMAPDTO GetById(int Id)
        {

            IDbConnection conn = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            RateContractMappingMAPDTO objRateContractMAS = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    // A newly created connection is expected to be closed, so in the usual case
                    // this opens it.
                    if (conn.State == ConnectionState.Closed)
                        conn.Open();
                    using (cmd = DataFactory.CreateCommand("GetRateContractMappingMAPById", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        reader = cmd.ExecuteReader();
                        // Each row builds a new DTO and replaces the previous one, so with several
                        // matches only the last row is returned, and with none the method returns
                        // null.
                        while (reader.Read())
                        {
                            objRateContractMAS = new RateContractMappingMAPDTO();
                            // These reads have no DBNull checks, unlike List(reader). A null
                            // numeric, date or boolean column makes Convert throw, which surfaces
                            // as the wrapped exception, while a null FromDate or ToDate becomes an
                            // empty string.
                            objRateContractMAS.Id = Convert.ToInt32(reader["Id"]);
                            objRateContractMAS.RefId = Convert.ToInt32(reader["RefId"]);
                            objRateContractMAS.ItemId = Convert.ToInt32(reader["ItemId"]);
                            objRateContractMAS.Qty = Convert.ToInt32(reader["Qty"]);
                            objRateContractMAS.UnitRate = Convert.ToDecimal(reader["UnitRate"]);
                            // Convert.ToString formats the stored value with the current culture,
                            // so this text depends on the column's type and the thread culture.
                            objRateContractMAS.FromDate = Convert.ToString(reader["FromDate"]);
                            objRateContractMAS.ToDate = Convert.ToString(reader["ToDate"]);
                            objRateContractMAS.MRP = Convert.ToDecimal(reader["MRP"]);
                            objRateContractMAS.Tax = Convert.ToDecimal(reader["Tax"]);
                            objRateContractMAS.TaxId = Convert.ToInt32(reader["TaxId"]);
                            objRateContractMAS.Discount = Convert.ToDecimal(reader["Discount"]);
                            objRateContractMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objRateContractMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objRateContractMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objRateContractMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            // IsDeleted and SupplierId are not read here, so they stay at their
                            // initial values on the returned DTO.
                            objRateContractMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                            objRateContractMAS.IsValid = Convert.ToBoolean(reader["IsValid"]);
                        }

                    }
                }
            }
            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            // Null here means no row matched the key.
            return objRateContractMAS;
        }

        /// <summary>
        /// This method is used to GET BY RATE CONTRACT ID RateContractMappingMAP.
        /// </summary>
        internal RateContractMappingMAPDTO GetByRateContractId(int Id)
        {

            IDbConnection conn = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            RateContractMappingMAPDTO objRateContractMAS = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    if (conn.State == ConnectionState.Closed)
                        conn.Open();
                    // Uses the same mapping as GetById, but this procedure selects by rate
                    // contract, and that id is passed under the parameter name Id.
                    using (cmd = DataFactory.CreateCommand("GetByRateContractId", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        reader = cmd.ExecuteReader();
                        // If a rate contract has several mapping rows, the earlier ones are
                        // overwritten; GetByItemId and List return every row instead.
                        while (reader.Read())
                        {
                            objRateContractMAS = new RateContractMappingMAPDTO();
                            objRateContractMAS.Id = Convert.ToInt32(reader["Id"]);
                            objRateContractMAS.RefId = Convert.ToInt32(reader["RefId"]);
                            objRateContractMAS.ItemId = Convert.ToInt32(reader["ItemId"]);
                            objRateContractMAS.Qty = Convert.ToInt32(reader["Qty"]);
                            objRateContractMAS.UnitRate = Convert.ToDecimal(reader["UnitRate"]);
                            objRateContractMAS.FromDate = Convert.ToString(reader["FromDate"]);
                            objRateContractMAS.ToDate = Convert.ToString(reader["ToDate"]);
                            objRateContractMAS.MRP = Convert.ToDecimal(reader["MRP"]);
                            objRateContractMAS.Tax = Convert.ToDecimal(reader["Tax"]);
                            objRateContractMAS.TaxId = Convert.ToInt32(reader["TaxId"]);
                            objRateContractMAS.Discount = Convert.ToDecimal(reader["Discount"]);
                            objRateContractMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objRateContractMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objRateContractMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objRateContractMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            objRateContractMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                            objRateContractMAS.IsValid = Convert.ToBoolean(reader["IsValid"]);
                        }

                    }
                }
            }
            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            // Null when the procedure returned no rows.
            return objRateContractMAS;
        }

        /// <summary>
        /// This method is used to DELETE BY ID RateContractMappingMAP.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
            // Starts as false, so a null, zero or negative scalar all report that nothing was
            // deleted.
            bool result = false;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    if (conn.State == ConnectionState.Closed)
                        conn.Open();
                    using (cmd = DataFactory.CreateCommand("DELETERateContractMappingMAPByID", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // A positive scalar such as 1 is read as success; the method does not
                        // check whether the row existed before.
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            result = true;
                        }
                    }
                }
            }
            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Returns every mapping row the procedure finds for the item id, passed as parameter Id.
        /// Rows are mapped through List(reader), so the result is an empty list, not null, when
        /// nothing matches.
        /// </summary>
        internal List<RateContractMappingMAPDTO> GetByItemId(int Id)
        {
            List<RateContractMappingMAPDTO> objlistRateContractMAS = null;
            IDbConnection conn = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    if (conn.State == ConnectionState.Closed)
                        conn.Open();
                    using (cmd = DataFactory.CreateCommand("GetRateContractMappingMAPByItemId", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        reader = cmd.ExecuteReader();
                        // The reader is consumed here, before the command and connection are
                        // disposed.
                        objlistRateContractMAS = List(reader);
                    }
                }
                return objlistRateContractMAS;
            }
            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// This method is used to ExtractData RateContractMappingMAP to a List .
        /// </summary>
        private List<RateContractMappingMAPDTO> List(IDataReader reader)
        {
            // Created before reading, so the caller gets an empty list, never null, when the
            // reader has no rows.
            List<RateContractMappingMAPDTO> objlistRateContractMAS = new List<RateContractMappingMAPDTO>();
            RateContractMappingMAPDTO objRateContractMAS = null;
            try
            {
                // Reading the schema first lets one mapper serve result sets that differ.
                // SupplierId is optional, while every other column read below is required.
                DataTable schemaTable = reader.GetSchemaTable();
                // The == comparison is case-sensitive, so a column returned as supplierid would
                // not be detected and SupplierId would stay unset.
                bool isSupplierIdExist = schemaTable.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "SupplierId");
                while (reader.Read())
                {
                    objRateContractMAS = new RateContractMappingMAPDTO();
                    // Each column is copied only when it is not DBNull. A row with a null MRP, for
                    // example, still maps and keeps the new DTO's initial MRP instead of failing.
                    if (reader["Id"] != DBNull.Value)
                        objRateContractMAS.Id = Convert.ToInt32(reader["Id"]);
                    if (reader["RefId"] != DBNull.Value)
                        objRateContractMAS.RefId = Convert.ToInt32(reader["RefId"]);
                    if (reader["ItemId"] != DBNull.Value)
                        objRateContractMAS.ItemId = Convert.ToInt32(reader["ItemId"]);
                    if (reader["Qty"] != DBNull.Value)
                        objRateContractMAS.Qty = Convert.ToInt32(reader["Qty"]);
                    if (reader["UnitRate"] != DBNull.Value)
                        objRateContractMAS.UnitRate = Convert.ToDecimal(reader["UnitRate"]);
                    // The dates are kept as text, formatted by Convert.ToString under the current
                    // culture.
                    if (reader["FromDate"] != DBNull.Value)
                        objRateContractMAS.FromDate = Convert.ToString(reader["FromDate"]);
                    if (reader["ToDate"] != DBNull.Value)
                        objRateContractMAS.ToDate = Convert.ToString(reader["ToDate"]);
                    if (reader["MRP"] != DBNull.Value)
                        objRateContractMAS.MRP = Convert.ToDecimal(reader["MRP"]);
                    if (reader["Tax"] != DBNull.Value)
                        objRateContractMAS.Tax = Convert.ToDecimal(reader["Tax"]);
                    if (reader["TaxId"] != DBNull.Value)
                        objRateContractMAS.TaxId = Convert.ToInt32(reader["TaxId"]);
                    if (reader["Discount"] != DBNull.Value)
                        objRateContractMAS.Discount = Convert.ToDecimal(reader["Discount"]);
                    if (reader["ModifiedBy"] != DBNull.Value)
                        objRateContractMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    if (reader["ModifiedAt"] != DBNull.Value)
                        objRateContractMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    if (reader["CreatedBy"] != DBNull.Value)
                        objRateContractMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    if (reader["CreatedAt"] != DBNull.Value)
                        objRateContractMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    if (reader["IsActive"] != DBNull.Value)
                        objRateContractMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    // IsDeleted is read unconditionally, unlike SupplierId, so every procedure
                    // feeding this mapper must return that column.
                    if (reader["IsDeleted"] != DBNull.Value)
                        objRateContractMAS.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                    if (reader["IsValid"] != DBNull.Value)
                        objRateContractMAS.IsValid = Convert.ToBoolean(reader["IsValid"]);
                    // The && stops evaluation early, so reader["SupplierId"] is looked up only
                    // when the schema check found the column.
                    if (isSupplierIdExist && reader["SupplierId"] != DBNull.Value)
                        objRateContractMAS.SupplierId = Convert.ToInt32(reader["SupplierId"]);
                    // A new DTO per row keeps the list entries independent of each other.
                    objlistRateContractMAS.Add(objRateContractMAS);
                }
            }
            catch (SqlException)
            {
                // Reading rows can still raise a SqlException, which is replaced here as in the
                // public methods. The calling method's general catch then wraps it a second time,
                // keeping this one as the inner exception.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            // Returned without closing the reader; closing is left to the caller's using blocks
            // around the command and connection.
            return objlistRateContractMAS;
        }
        #endregion
    }
}
