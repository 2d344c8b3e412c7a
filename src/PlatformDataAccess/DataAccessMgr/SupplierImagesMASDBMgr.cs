/*
 * Stores and reads supplier image records through stored procedures: create, update, fetch one by
 * id, list all, list by supplier and delete. Each operation opens its own connection from
 * DataFactory, binds the DTO's fields as named parameters, runs the procedure, and turns the
 * scalar or row set into an id, a flag, a single DTO or a list. The two list operations share the
 * private List(IDataReader) mapper, which tolerates NULL columns. GetByID maps its row inline and
 * converts every column directly. Database errors surface as an exception carrying
 * ERPExceptionlog.DbException, and other errors are rethrown with the original attached as the
 * inner exception.
 */
using CoreDomain;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PlatformBaseLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Holds no fields: each method opens and closes its own connection and command, so calls share
    /// no state and need no particular order.
    /// </summary>
    public class SupplierImagesMASDBMgr
    {
        #region CRUD

        /// <summary>
        /// To Create new Supplier Images
        /// </summary>
        internal int Create(SupplierImagesMASDTO objSupplierImagesMAS)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();


                    // The DTO's eight fields are sent under the same names and in the same order
                    // as in Update; a schema change has to be applied to both methods and to both
                    // row mappings.
                    using (cmd = DataFactory.CreateCommand("CREATESupplierImagesMAS", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objSupplierImagesMAS.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SupplierId", objSupplierImagesMAS.SupplierId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ImageFile", objSupplierImagesMAS.ImageFile));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objSupplierImagesMAS.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objSupplierImagesMAS.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objSupplierImagesMAS.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objSupplierImagesMAS.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objSupplierImagesMAS.IsActive));

                        // The scalar from the procedure is stored back into the caller's DTO and
                        // then returned. No returned row gives null, which Convert.ToInt32 turns
                        // into 0; a DBNull value throws InvalidCastException, which the general
                        // catch wraps.
                        objSupplierImagesMAS.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
                return objSupplierImagesMAS.Id;
            }
            catch (SqlException)
            {
                // The SqlException is swapped for a new exception whose message is
                // ERPExceptionlog.DbException, without an inner exception. This catch has to
                // precede the general catch, since SqlException derives from Exception.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Any other error keeps its message and travels on as the inner exception of a new
                // Exception.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (conn.State == ConnectionState.Open) conn.Close();
            }
        }

        /// <summary>
        /// To Update Supplier Images
        /// </summary>
        internal bool Update(SupplierImagesMASDTO objSupplierImagesMAS)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
            int result = 0;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();

                    using (cmd = DataFactory.CreateCommand("UPDATESupplierImagesMAS", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objSupplierImagesMAS.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SupplierId", objSupplierImagesMAS.SupplierId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ImageFile", objSupplierImagesMAS.ImageFile));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objSupplierImagesMAS.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objSupplierImagesMAS.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objSupplierImagesMAS.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objSupplierImagesMAS.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objSupplierImagesMAS.IsActive));

                        // The outcome depends on the procedure's scalar rather than on an
                        // affected-row count.
                        result = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
                // Unlike the contact-details Update, this returns a bool. A scalar of 1 or more
                // gives true; 0, a negative value, or no row (null, converted to 0) gives false.
                if (result > 0) return true; else return false;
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
                if (conn.State == ConnectionState.Open) conn.Close();
            }
        }

        /// <summary>
        /// To Fetch Supplier Images by Id
        /// </summary>
        internal SupplierImagesMASDTO GetByID(int Id)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            // Stays null unless a row is read, so an unmatched id returns null rather than an
            // empty DTO.
            SupplierImagesMASDTO objSupplierImagesMAS = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    if (conn.State == ConnectionState.Closed) conn.Open();


                    using (cmd = DataFactory.CreateCommand("GETSupplierImagesMASByID", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));

                        reader = cmd.ExecuteReader();
                        // Each row overwrites the previous result, so if the procedure returns
                        // several rows, the last one wins.
                        while (reader.Read())
                        {
                            objSupplierImagesMAS = new SupplierImagesMASDTO();
                            // These columns are converted without a DBNull check. A NULL in any of
                            // them, for example ModifiedAt on a record never edited, throws
                            // InvalidCastException, which the general catch wraps. The shared
                            // List(reader) mapper accepts such rows instead.
                            objSupplierImagesMAS.Id = Convert.ToInt32(reader["Id"]);
                            objSupplierImagesMAS.SupplierId = Convert.ToInt32(reader["SupplierId"]);
                            objSupplierImagesMAS.ImageFile = Convert.ToString(reader["ImageFile"]);
                            objSupplierImagesMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objSupplierImagesMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objSupplierImagesMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objSupplierImagesMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            objSupplierImagesMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                        }
                    }
                }
                return objSupplierImagesMAS;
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
                if (conn.State == ConnectionState.Open) conn.Close();
            }
        }

        /// <summary>
        /// To Fetch Supplier Images
        /// </summary>
        internal List<SupplierImagesMASDTO> List()
        {
            List<SupplierImagesMASDTO> objSupplierImagesMASList = null;
            IDbConnection conn = null;
            IDbCommand cmd = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (cmd = DataFactory.CreateCommand("ListSupplierImagesMAS", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        IDataReader reader = cmd.ExecuteReader();
                        // The reader is consumed by the mapper before the command and connection
                        // are disposed, which it needs because it reads from the open connection.
                        objSupplierImagesMASList = this.List(reader);
                    }
                }
                return objSupplierImagesMASList;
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
                if (conn.State == ConnectionState.Open) conn.Close();
            }
        }

        /// <summary>
        /// Same flow as List(), with the procedure filtered by SupplierId. A supplier with no
        /// images gives an empty list, not null.
        /// </summary>
        internal List<SupplierImagesMASDTO> ListSupplierImagesMASBySupplierMASID(int SupplierId)
        {
            List<SupplierImagesMASDTO> objSupplierImagesMASList = null;
            IDbConnection conn = null;
            IDbCommand cmd = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (cmd = DataFactory.CreateCommand("ListSupplierImagesMASBySupplierMAS", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("SupplierId", SupplierId));
                        IDataReader reader = cmd.ExecuteReader();
                        // The rows from this procedure go through the same mapper, so its result
                        // set must expose every column the mapper reads by name.
                        objSupplierImagesMASList = this.List(reader);
                    }
                }
                return objSupplierImagesMASList;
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
                if (conn.State == ConnectionState.Open) conn.Close();
            }
        }
        /// <summary>
        /// To Delete Supplier Images
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;

            bool result = false;
            try
            {

                using (conn = DataFactory.CreateConnection())
                {
                    if (conn.State == ConnectionState.Closed) conn.Open();

                    using (cmd = DataFactory.CreateCommand("DELETESupplierImagesMASByID", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));

                        // The delete reports success only when the scalar is above 0. A scalar of
                        // 0, a negative value, or no row leaves the result false.
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            result = true;
                        }
                    }
                }
                return result;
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
                if (conn.State == ConnectionState.Open) conn.Close();
            }
        }
        #endregion

        #region Reader

        /// <summary>
        /// Shared mapper for List() and ListSupplierImagesMASBySupplierMASID. Reading a column name
        /// that is missing from either procedure's result set throws, and the general catch then
        /// wraps that error.
        /// </summary>
        private List<SupplierImagesMASDTO> List(IDataReader reader)
        {
            List<SupplierImagesMASDTO> objSupplierImagesMASList = new List<SupplierImagesMASDTO>();
            SupplierImagesMASDTO objSupplierImagesMAS = null;

            try
            {
                // Runs until no rows remain, so an empty result set yields an empty list.
                while (reader.Read())
                {
                    objSupplierImagesMAS = new SupplierImagesMASDTO();
                    // A NULL column is skipped, which leaves that property at the DTO's default;
                    // for example, a row with a NULL ImageFile still becomes a list entry with
                    // ImageFile unset.
                    if (reader["Id"] != DBNull.Value)
                        objSupplierImagesMAS.Id = Convert.ToInt32(reader["Id"]);
                    if (reader["SupplierId"] != DBNull.Value)
                        objSupplierImagesMAS.SupplierId = Convert.ToInt32(reader["SupplierId"]);
                    if (reader["ImageFile"] != DBNull.Value)
                        objSupplierImagesMAS.ImageFile = Convert.ToString(reader["ImageFile"]);
                    if (reader["CreatedBy"] != DBNull.Value)
                        objSupplierImagesMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    if (reader["CreatedAt"] != DBNull.Value)
                        objSupplierImagesMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    if (reader["ModifiedBy"] != DBNull.Value)
                        objSupplierImagesMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    if (reader["ModifiedAt"] != DBNull.Value)
                        objSupplierImagesMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    if (reader["IsActive"] != DBNull.Value)
                        objSupplierImagesMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);

                    objSupplierImagesMASList.Add(objSupplierImagesMAS);
                }
                return objSupplierImagesMASList;
            }
            catch (SqlException)
            {
                // Read can raise a SqlException while it fetches further rows, so database errors
                // are translated here too.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

        }
        #endregion


    }
}
