/*
 * Stores and reads supplier contact records through stored procedures, one per operation: create,
 * update, fetch by id, list all and delete. Each operation opens its own connection from
 * DataFactory, binds the DTO's fields as named parameters, runs the procedure, and turns the
 * returned scalar or row set into an id, a flag or a list of DTOs. Both row-reading operations
 * pass the open reader to the private List(IDataReader) overload, which builds one DTO per row.
 * Database errors surface as an exception carrying ERPExceptionlog.DbException, and any other
 * error is rethrown with its message kept and the original attached as the inner exception.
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
    /// Holds no fields: every method creates, opens and closes its own connection and command, so
    /// instances share no state and the methods can be called in any order.
    /// </summary>
    public class SupplierContactDetailsDBMgr
    {
        #region CRUD

        /// <summary>
        /// To Create new Supplier Contact Details
        /// </summary>
        internal int Create(SupplierContactDetailsDTO objSupplierContactDetails)
        {
            // Declared before the try so that the finally block can still reach it.
            IDbConnection conn = null;
            IDbCommand cmd = null;
            try
            {
                // The using block disposes the connection when it is left, including when the
                // procedure throws.
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();


                    using (cmd = DataFactory.CreateCommand("CreateSupplierMASContactDetails", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The parameter names and their order match Update's call one for one; a
                        // column added to or removed from the DTO must be changed there and in the
                        // reader mapping as well.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objSupplierContactDetails.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SupplierId", objSupplierContactDetails.SupplierId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ContactPerson", objSupplierContactDetails.ContactPerson));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ContactDesignation", objSupplierContactDetails.ContactDesignation));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Phone", objSupplierContactDetails.Phone));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Email", objSupplierContactDetails.Email));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Web", objSupplierContactDetails.Web));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Fax", objSupplierContactDetails.Fax));
                        cmd.Parameters.Add(DataFactory.CreateParameter("LaneLine", objSupplierContactDetails.LaneLine));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objSupplierContactDetails.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objSupplierContactDetails.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objSupplierContactDetails.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objSupplierContactDetails.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objSupplierContactDetails.IsActive));

                        // ExecuteScalar yields the first column of the first row, and that value
                        // is written back into the caller's DTO, so the caller's object carries
                        // the new id after the call. If the procedure returns no row,
                        // ExecuteScalar gives null and Convert.ToInt32(null) yields 0; a DBNull
                        // value instead throws InvalidCastException, which the general catch
                        // wraps.
                        objSupplierContactDetails.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
                return objSupplierContactDetails.Id;
            }
            catch (SqlException)
            {
                // The SqlException is replaced by a new exception whose message is
                // ERPExceptionlog.DbException, and it is not attached as the inner exception, so
                // the database details do not reach the caller. This catch must stay ahead of the
                // general one because SqlException derives from Exception.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Any other failure, such as a conversion error, is rethrown as a plain Exception
                // with the same message and the original kept as the inner exception.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // On the normal path this runs after the using block has already disposed the
                // connection; the state check keeps Close from being called unless the connection
                // is still open.
                if (conn.State == ConnectionState.Open) conn.Close();
            }
        }

        /// <summary>
        /// To Update Supplier Contact Details
        /// </summary>
        internal int Update(SupplierContactDetailsDTO objSupplierContactDetails)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
            int result = 0;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();

                    using (cmd = DataFactory.CreateCommand("UpdateSupplierMASContactDetails", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objSupplierContactDetails.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SupplierId", objSupplierContactDetails.SupplierId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ContactPerson", objSupplierContactDetails.ContactPerson));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ContactDesignation", objSupplierContactDetails.ContactDesignation));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Phone", objSupplierContactDetails.Phone));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Email", objSupplierContactDetails.Email));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Web", objSupplierContactDetails.Web));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Fax", objSupplierContactDetails.Fax));
                        cmd.Parameters.Add(DataFactory.CreateParameter("LaneLine", objSupplierContactDetails.LaneLine));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objSupplierContactDetails.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objSupplierContactDetails.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objSupplierContactDetails.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objSupplierContactDetails.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objSupplierContactDetails.IsActive));

                        // The procedure's scalar, not the driver's affected-row count, decides the
                        // outcome.
                        result = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
                // This collapses the scalar into a 1/0 flag. For example, a scalar of 3 returns 1,
                // while 0, a negative value, or no row at all (null, converted to 0) returns 0.
                if (result > 0) return 1; else return 0;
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
        /// To Fetch Supplier Contact Details by Id
        /// </summary>
        internal List<SupplierContactDetailsDTO> GetByID(int Id)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            SupplierContactDetailsDTO objSupplierContactDetails = null;
            List<SupplierContactDetailsDTO> objSupplierContactDetailsList = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    if (conn.State == ConnectionState.Closed) conn.Open();


                    using (cmd = DataFactory.CreateCommand("GetSupplierMASContactDetailsById", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));

                        // The reader depends on the open connection, so it is read to the end
                        // inside both using blocks; mapping it after they close would read from a
                        // disposed connection.
                        reader = cmd.ExecuteReader();
                        objSupplierContactDetailsList = this.List(reader);
                    }
                }
                // On success this is never null, because List(reader) always creates a new list.
                // When no row matches the id, the list is empty rather than null.
                return objSupplierContactDetailsList;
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
        /// To Fetch Supplier Contact Details
        /// </summary>
        internal List<SupplierContactDetailsDTO> List()
        {
            List<SupplierContactDetailsDTO> objSupplierContactDetailsList = null;
            IDbConnection conn = null;
            IDbCommand cmd = null;
            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (cmd = DataFactory.CreateCommand("ListSupplierMASContactDetails", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The mapping overload consumes this reader while the command and
                        // connection are still open.
                        IDataReader reader = cmd.ExecuteReader();
                        objSupplierContactDetailsList = this.List(reader);
                    }
                }
                return objSupplierContactDetailsList;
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
        /// To Delete Supplier Contact Details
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
                   
                    using (cmd = DataFactory.CreateCommand("DeleteSupplierMASContactDetailsByID", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));

                        // True only when the scalar is above 0. A scalar of 0, a negative value,
                        // or no returned row (null, converted to 0) all leave the result false.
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
        /// Shared row mapper for GetByID and List(). Every column read here must be present in the
        /// result sets of both procedures, because reading a missing column name throws, and the
        /// general catch then wraps that error.
        /// </summary>
        private List<SupplierContactDetailsDTO> List(IDataReader reader)
        {
            List<SupplierContactDetailsDTO> objSupplierContactDetailsList = new List<SupplierContactDetailsDTO>();
            SupplierContactDetailsDTO objSupplierContactDetails = null;

            try
            {
                // Reads until the row set is exhausted, so an empty result gives an empty list.
                while (reader.Read())
                {
                    // A fresh DTO per row keeps the list entries independent of each other.
                    objSupplierContactDetails = new SupplierContactDetailsDTO();
                    // Each column is checked against DBNull first. A NULL value leaves that
                    // property at the DTO's default instead of failing the conversion; for
                    // example, a NULL Fax keeps Fax at its default value.
                    if (reader["Id"] != DBNull.Value)
                        objSupplierContactDetails.Id = Convert.ToInt32(reader["Id"]);
                    if (reader["SupplierId"] != DBNull.Value)
                        objSupplierContactDetails.SupplierId = Convert.ToInt32(reader["SupplierId"]);
                    if (reader["ContactPerson"] != DBNull.Value)
                        objSupplierContactDetails.ContactPerson = Convert.ToString(reader["ContactPerson"]);
                    if (reader["ContactDesignation"] != DBNull.Value)
                        objSupplierContactDetails.ContactDesignation = Convert.ToString(reader["ContactDesignation"]);
                    if (reader["Phone"] != DBNull.Value)
                        objSupplierContactDetails.Phone = Convert.ToString(reader["Phone"]);
                    if (reader["Email"] != DBNull.Value)
                        objSupplierContactDetails.Email = Convert.ToString(reader["Email"]);
                    if (reader["Web"] != DBNull.Value)
                        objSupplierContactDetails.Web = Convert.ToString(reader["Web"]);
                    if (reader["Fax"] != DBNull.Value)
                        objSupplierContactDetails.Fax = Convert.ToString(reader["Fax"]);
                    if (reader["LaneLine"] != DBNull.Value)
                        objSupplierContactDetails.LaneLine = Convert.ToString(reader["LaneLine"]);
                    // CreatedBy and ModifiedBy are read as integers, so these columns must hold
                    // values that convert to Int32.
                    if (reader["CreatedBy"] != DBNull.Value)
                        objSupplierContactDetails.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    if (reader["CreatedAt"] != DBNull.Value)
                        objSupplierContactDetails.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    if (reader["ModifiedBy"] != DBNull.Value)
                        objSupplierContactDetails.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    if (reader["ModifiedAt"] != DBNull.Value)
                        objSupplierContactDetails.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    if (reader["IsActive"] != DBNull.Value)
                        objSupplierContactDetails.IsActive = Convert.ToBoolean(reader["IsActive"]);

                    objSupplierContactDetailsList.Add(objSupplierContactDetails);
                }
                return objSupplierContactDetailsList;
            }
            catch (SqlException)
            {
                // A SqlException can still arise here because Read may fetch further rows from the
                // server while the loop runs.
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
