/*
 * Maps supplier tax master records between SupplierTaxMASDTO objects and stored procedures, with
 * one internal method each for create, update, fetch by Id, list and delete. Each method creates
 * its own connection through DataFactory, runs a single stored procedure and closes the connection
 * before returning, so calls share no state and need no particular order. The public List hands
 * its open reader to the private List(IDataReader) overload for row mapping. A SqlException
 * becomes a plain Exception carrying ERPExceptionlog.DbException, and any other failure is
 * rewrapped with its message and the original as inner exception.
 */
using CoreDomain;
using PlatformBaseLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Holds no fields, so nothing carries over from one call to the next.
    /// </summary>
    public class SupplierTaxMASDBMgr
    {
        /// <summary>
        /// Inserts through CREATESupplierTaxMAS and returns the scalar the procedure yields. That
        /// value is also written back into the passed DTO, so the caller's object changes as a side
        /// effect. All seven DTO values are sent, including the incoming Id.
        /// </summary>
        internal int Create(SupplierTaxMASDTO objSupplierTaxMAS)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
           
            try
            {
                using (conn = DataFactory.CreateConnection())
                {

                    conn.Open();

                    using (cmd = DataFactory.CreateCommand("CREATESupplierTaxMAS", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objSupplierTaxMAS.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SupplierTaxName", objSupplierTaxMAS.SupplierTaxName));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objSupplierTaxMAS.IsActive));
                      
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objSupplierTaxMAS.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objSupplierTaxMAS.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objSupplierTaxMAS.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objSupplierTaxMAS.ModifiedAt));
                        // ExecuteScalar gives the first column of the first row. Convert.ToInt32
                        // turns a null result (no rows) into 0 and throws InvalidCastException on
                        // DBNull. For example, a returned 42 sets Id to 42, while an empty result
                        // sets it to 0.
                        objSupplierTaxMAS.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException)
            {
                // The new exception carries only the shared DbException message and no inner
                // exception, so SQL error details do not reach the caller. The catch clause below
                // does not catch this throw.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Any other failure keeps its message and is attached as the inner exception.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // This runs after the using blocks have already disposed the connection. Close is
                // called only when State is not Closed.
                if (conn.State != ConnectionState.Closed)
                    conn.Close();
            }

            return objSupplierTaxMAS.Id;

        }
        /// <summary>
        /// Sends every DTO value to UPDATESupplierTaxMAS and reports success from the scalar it
        /// returns.
        /// </summary>
        internal bool Update(SupplierTaxMASDTO objSupplierTaxMAS)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
            int result=0;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {

                    conn.Open();

                    using (cmd = DataFactory.CreateCommand("UPDATESupplierTaxMAS", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objSupplierTaxMAS.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SupplierTaxName", objSupplierTaxMAS.SupplierTaxName));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objSupplierTaxMAS.IsActive));
                        
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objSupplierTaxMAS.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objSupplierTaxMAS.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objSupplierTaxMAS.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objSupplierTaxMAS.ModifiedAt));
                        // Convert.ToInt32 reads a missing result row as 0, which the check below
                        // treats as failure.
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
                    conn.Close();
            }
            // Any positive scalar counts as success. For example, 1 gives true, while 0, a
            // negative value or no row at all gives false.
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
        /// Fetches one record by Id and returns null when GETSupplierTaxMASByID yields no rows.
        /// </summary>
        internal SupplierTaxMASDTO GetByID(int Id)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            SupplierTaxMASDTO supplierTaxMASDTO = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {

                    // The connection is opened only while it still reports Closed.
                    if (conn.State == ConnectionState.Closed)
                        conn.Open();

                    using (cmd = DataFactory.CreateCommand("GETSupplierTaxMASByID", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        reader = cmd.ExecuteReader();

                        // Each row replaces the DTO built for the previous row, so if several rows
                        // come back, the last one is returned.
                        while (reader.Read())
                        {
                            supplierTaxMASDTO = new SupplierTaxMASDTO();

                            // Unlike List(IDataReader), these conversions have no DBNull checks. A
                            // null in Id, IsActive, CreatedBy, CreatedAt, ModifiedBy or ModifiedAt
                            // throws InvalidCastException, which the general catch rewraps.
                            supplierTaxMASDTO.Id = Convert.ToInt32(reader["Id"]);
                            supplierTaxMASDTO.SupplierTaxName = Convert.ToString(reader["SupplierTaxName"]);
                            supplierTaxMASDTO.IsActive = Convert.ToBoolean(reader["IsActive"]);
                            supplierTaxMASDTO.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            supplierTaxMASDTO.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            supplierTaxMASDTO.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            supplierTaxMASDTO.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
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
                    conn.Close();
            }
            return supplierTaxMASDTO;
        }
        /// <summary>
        /// Returns every row of ListSupplierTaxMAS as DTOs. An empty result gives an empty list
        /// rather than null, since the overload always creates one.
        /// </summary>
        internal List<SupplierTaxMASDTO> List()
        {
            List<SupplierTaxMASDTO> supplierTaxMASDTOList = null;
            IDbConnection conn = null;
            IDbCommand cmd = null;

            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (cmd = DataFactory.CreateCommand("ListSupplierTaxMAS", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        IDataReader reader = cmd.ExecuteReader();
                        // The reader is fully consumed here, inside both using blocks, because
                        // reading needs the command and connection still open.
                        supplierTaxMASDTOList = List(reader);
                    }
                }
                // The return sits inside try, so the finally block still runs before the list
                // reaches the caller.
                return supplierTaxMASDTOList;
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
                    conn.Close();
            }
        }
        /// <summary>
        /// Deletes by Id through DELETESupplierTaxMASByID. It returns true only when the
        /// procedure's scalar is greater than 0; otherwise result keeps its initial false.
        /// </summary>
        internal bool Delete(int id)
        {
            bool result = false;
            IDbConnection conn = null;
            IDbCommand cmd = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    // The connection is opened only when it is still closed.
                    if (conn.State == ConnectionState.Closed)
                        conn.Open();
                    using (cmd = DataFactory.CreateCommand("DELETESupplierTaxMASByID", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // For example, a scalar of 1 sets result to true, while 0, a negative
                        // value or no result row leaves it false.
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
                    conn.Close();
            }
            return result;
        }
        /// <summary>
        /// Reads every remaining row of an already executed reader into a new list, in reader
        /// order. Each column is checked for DBNull first, so a null column leaves that property as
        /// the newly constructed DTO holds it instead of throwing. The caller owns the reader and
        /// its connection; this method does not close them.
        /// </summary>
        private List<SupplierTaxMASDTO> List(IDataReader reader)
        {
            List<SupplierTaxMASDTO> supplierTaxMASDTOList = new List<SupplierTaxMASDTO>();
            SupplierTaxMASDTO supplierTaxMASDTO = null;
            try
            {
                while (reader.Read())
                {
                    // A fresh DTO per row keeps later rows from overwriting earlier entries
                    // already in the list.
                    supplierTaxMASDTO = new SupplierTaxMASDTO();

                    if (reader["Id"] != DBNull.Value)
                    {
                        supplierTaxMASDTO.Id = Convert.ToInt32(reader["Id"]);
                    }
                    if (reader["SupplierTaxName"] != DBNull.Value)
                    {
                        supplierTaxMASDTO.SupplierTaxName = Convert.ToString(reader["SupplierTaxName"]);
                    }
                    if (reader["IsActive"] != DBNull.Value)
                    {
                        supplierTaxMASDTO.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        supplierTaxMASDTO.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        supplierTaxMASDTO.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        supplierTaxMASDTO.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }
                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        supplierTaxMASDTO.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }
                    // For example, a reader with three rows yields a list of three entries.
                    supplierTaxMASDTOList.Add(supplierTaxMASDTO);
                }
            }
            catch (SqlException)
            {
                // Reading rows can also raise SqlException, which maps to the same DbException
                // message as in the public methods.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return supplierTaxMASDTOList;
        }
    }
}
