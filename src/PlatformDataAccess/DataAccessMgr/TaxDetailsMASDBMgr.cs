/*
 * Persists tax detail master records, moving TaxDetailsMASDTO values (Id, TaxDepId, IsActive and
 * the created and modified audit fields) to and from stored procedures. Create, Update, GetByID,
 * List and Delete each open a DataFactory connection, run a single procedure and close the
 * connection, sharing no state between calls. List passes its open reader to the private
 * List(IDataReader) overload, which maps rows with DBNull checks, while GetByID maps its row
 * directly without them. A SqlException becomes an Exception whose only content is
 * ERPExceptionlog.DbException; other exceptions are rewrapped, keeping their message and inner
 * exception.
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
    /// Has no fields, so every method call stands alone.
    /// </summary>
    public class TaxDetailsMASDBMgr
    {
        /// <summary>
        /// Inserts through CREATETaxDetailsMAS, stores the returned scalar in the DTO's Id and
        /// returns that same value.
        /// </summary>
        internal int Create(TaxDetailsMASDTO objTaxDetailsMAS)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;

            try
            {
                using (conn = DataFactory.CreateConnection())
                {

                    conn.Open();

                    using (cmd = DataFactory.CreateCommand("CREATETaxDetailsMAS", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objTaxDetailsMAS.Id));
                       
                        cmd.Parameters.Add(DataFactory.CreateParameter("TaxDepId", objTaxDetailsMAS.TaxDepId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objTaxDetailsMAS.IsActive));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objTaxDetailsMAS.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objTaxDetailsMAS.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objTaxDetailsMAS.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objTaxDetailsMAS.CreatedAt));
                        // A null scalar (no row returned) becomes 0, and DBNull throws
                        // InvalidCastException. For example, a returned 7 makes both
                        // objTaxDetailsMAS.Id and the return value 7.
                        objTaxDetailsMAS.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException)
            {
                // The replacement exception has no inner exception, so the caller sees only the
                // DbException text. The next catch clause does not catch this throw.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // The original exception survives as InnerException, with its message copied to
                // the outer one.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // By this point the using block has disposed conn. Close is called only when State
                // reports something other than Closed.
                if (conn.State != ConnectionState.Closed)
                    conn.Close();
            }

            return objTaxDetailsMAS.Id;

        }
        /// <summary>
        /// Updates through UPDATETaxDetailsMAS, sending all seven DTO values including CreatedBy
        /// and CreatedAt, and returns whether the procedure's scalar was positive.
        /// </summary>
        internal bool Update(TaxDetailsMASDTO objTaxDetailsMAS)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
            int result=0;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {

                    conn.Open();

                    using (cmd = DataFactory.CreateCommand("UPDATETaxDetailsMAS", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objTaxDetailsMAS.Id));
                        
                        cmd.Parameters.Add(DataFactory.CreateParameter("TaxDepId", objTaxDetailsMAS.TaxDepId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objTaxDetailsMAS.IsActive));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objTaxDetailsMAS.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objTaxDetailsMAS.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objTaxDetailsMAS.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objTaxDetailsMAS.CreatedAt));
                        // With no result row the scalar converts to 0, which counts as failure
                        // below.
                        result =Convert.ToInt32(cmd.ExecuteScalar());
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
            // For example, a scalar of 2 gives true, while 0, a negative value or no row gives
            // false.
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
        /// Returns null when GETTaxDetailsMASByID yields no row; otherwise it returns a DTO built
        /// from the row.
        /// </summary>
        internal TaxDetailsMASDTO GetByID(int Id)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            TaxDetailsMASDTO taxDetailsMASDTO = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {

                    // The connection is opened only when it is still closed.
                    if (conn.State == ConnectionState.Closed)
                        conn.Open();

                    using (cmd = DataFactory.CreateCommand("GETTaxDetailsMASByID", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        reader = cmd.ExecuteReader();

                        // Each row overwrites the DTO from the row before it, so with several rows
                        // the last one wins.
                        while (reader.Read())
                        {
                            taxDetailsMASDTO = new TaxDetailsMASDTO();

                            // These conversions lack the DBNull checks of List(IDataReader). A
                            // null in any of the seven columns raises InvalidCastException, which
                            // the general catch rewraps.
                            taxDetailsMASDTO.Id = Convert.ToInt32(reader["Id"]);
                           
                            taxDetailsMASDTO.TaxDepId = Convert.ToInt32(reader["TaxDepId"]);
                            taxDetailsMASDTO.IsActive = Convert.ToBoolean(reader["IsActive"]);
                            taxDetailsMASDTO.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            taxDetailsMASDTO.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            taxDetailsMASDTO.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            taxDetailsMASDTO.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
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
            return taxDetailsMASDTO;
            }
        /// <summary>
        /// Returns all rows of ListTaxDetailsMAS as DTOs; with no rows, the result is an empty
        /// list.
        /// </summary>
        internal List<TaxDetailsMASDTO> List()
        {
            List<TaxDetailsMASDTO> taxDetailsMASDTOList = null;
            IDbConnection conn = null;
            IDbCommand cmd = null;

            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (cmd = DataFactory.CreateCommand("ListTaxDetailsMAS", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        IDataReader reader = cmd.ExecuteReader();
                        // The rows must be read here, while the command and connection are still
                        // inside their using blocks.
                        taxDetailsMASDTOList = List(reader);
                    }
                }
                // Returning from inside try still lets the finally block run first.
                return taxDetailsMASDTOList;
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
        /// Deletes through DELETETaxDetailsMASByID. It returns true only for a positive scalar;
        /// result otherwise stays false.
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
                    if (conn.State == ConnectionState.Closed)
                        conn.Open();
                    using (cmd = DataFactory.CreateCommand("DELETETaxDetailsMASByID", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // For example, a scalar of 1 sets true, while 0, a negative value or a
                        // missing row (read as 0) keeps false.
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            result =true;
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
        /// Drains the given reader into a new list, one DTO per row in reader order. Each column is
        /// tested against DBNull before conversion, so a null value leaves that property as the new
        /// DTO holds it. The method neither closes nor disposes the reader; its caller's using
        /// blocks govern the connection.
        /// </summary>
        private List<TaxDetailsMASDTO> List(IDataReader reader)
        {
            List<TaxDetailsMASDTO> taxDetailsMASDTOList = new List<TaxDetailsMASDTO>();
            TaxDetailsMASDTO taxDetailsMASDTO = null;
            try
            {
                while (reader.Read())
                {
                    // Creating a new DTO on each pass keeps list entries distinct.
                    taxDetailsMASDTO = new TaxDetailsMASDTO();

                    if (reader["Id"] != DBNull.Value)
                    {
                        taxDetailsMASDTO.Id = Convert.ToInt32(reader["Id"]);
                    }
                    
                    if (reader["TaxDepId"] != DBNull.Value)
                    {
                        taxDetailsMASDTO.TaxDepId = Convert.ToInt32(reader["TaxDepId"]);
                    }

                    if (reader["IsActive"] != DBNull.Value)
                    {
                        taxDetailsMASDTO.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        taxDetailsMASDTO.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }
                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        taxDetailsMASDTO.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }
                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        taxDetailsMASDTO.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        taxDetailsMASDTO.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    // For example, two rows produce a two-entry list, and no rows leave it empty.
                    taxDetailsMASDTOList.Add(taxDetailsMASDTO);
                }
            }
            catch (SqlException)
            {
                // SqlException raised while reading rows gets the same DbException message as in
                // the public methods.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return taxDetailsMASDTOList;
        }
    }
}
