/*
 * Stores and reads unit records (code, name, audit user and time, hospital, branch, active flag)
 * through stored procedures, one per operation. Each method gets a fresh connection from
 * DataFactory, binds parameters from the DTO or its arguments, runs one procedure and closes the
 * connection in finally, so calls share nothing and need no order. Create takes the procedure's
 * scalar as the new Id; Update, Delete and Active count a scalar above zero as success. GetByID
 * maps its row directly, while List passes its open reader to the private mapper, which skips
 * DBNull columns and also fills IsDeleted and RowNumber.
 */
using CoreDomain;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PlatformBaseLibrary;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Keeps no fields; every method works only from its arguments and the database.
    /// </summary>
    public class UnitMASDBMgr
    {
        /// <summary>
        /// Inserts a unit with all audit fields and EntityId, then replaces the DTO's Id with the
        /// procedure's scalar and returns it, so the caller's object carries the stored key.
        /// </summary>
        internal int Create(UnitMASDTO objUnitMAS)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();

                    using (cmd = DataFactory.CreateCommand("CREATEUnitMAS", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objUnitMAS.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Code", objUnitMAS.Code));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Name", objUnitMAS.Name));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objUnitMAS.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objUnitMAS.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objUnitMAS.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objUnitMAS.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("HospitalId", objUnitMAS.HospitalId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("BranchId", objUnitMAS.BranchId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objUnitMAS.IsActive));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EntityId", objUnitMAS.EntityId));

                        // With no result set ExecuteScalar yields null and Convert.ToInt32 turns
                        // that into 0, so Id becomes 0; a DBNull scalar throws
                        // InvalidCastException, rewrapped by the general catch below.
                        objUnitMAS.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException ex)
            {
                // The SqlException is swapped for a new Exception with the
                // ERPExceptionlog.DbException message and no InnerException, hiding the SQL
                // details from callers; it must stay ahead of the general catch to compile.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Other errors keep their message and are chained as InnerException; an exception
                // raised in the handler above does not pass through this one.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Closes the connection on both normal and exception paths when it is still open.
                if (con.State != ConnectionState.Closed)

                    con.Close();
            }
            return objUnitMAS.Id;
        }
        /// <summary>
        /// Sends Id, Code, Name, both audit pairs, HospitalId, BranchId and IsActive to the update
        /// procedure; EntityId, sent by Create, is not passed here. Returns true only for a scalar
        /// above zero, so a result of 2 gives true while 0 or no result set gives false.
        /// </summary>
        internal bool Update(UnitMASDTO objUnitMAS)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            int rows=0;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("UPDATEUnitMAS", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objUnitMAS.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Code", objUnitMAS.Code));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Name", objUnitMAS.Name));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objUnitMAS.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objUnitMAS.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objUnitMAS.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objUnitMAS.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("HospitalId", objUnitMAS.HospitalId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("BranchId", objUnitMAS.BranchId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objUnitMAS.IsActive));
                         // The procedure's first returned value is read as the number of changed
                         // rows, so it must select that count for success to be reported.
                         rows = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException ex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)

                    con.Close();
            }
            if (rows > 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Returns the unit with the given Id or null when no row comes back; with several rows the
        /// last one read is kept.
        /// </summary>
        internal UnitMASDTO GetByID(int Id)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            UnitMASDTO objUnitMAS = null;

            try
            {

                using (con = DataFactory.CreateConnection())
                {
                    if (con.State == ConnectionState.Closed)
                    {
                        con.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("GETUnitMASByID", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            objUnitMAS = new UnitMASDTO();


                            // These conversions skip DBNull checks, so a null Id, audit user,
                            // timestamp, hospital, branch or flag column throws
                            // InvalidCastException and surfaces through the general catch;
                            // IsDeleted, EntityId and RowNumber are not read and stay at the DTO's
                            // initial values.
                            objUnitMAS.Id = Convert.ToInt32(reader["Id"]);
                            objUnitMAS.Code = Convert.ToString(reader["Code"]);
                            objUnitMAS.Name = Convert.ToString(reader["Name"]);
                            objUnitMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objUnitMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            objUnitMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objUnitMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objUnitMAS.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                            objUnitMAS.BranchId = Convert.ToInt32(reader["BranchId"]);
                            objUnitMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);

                        }
                    }


                }
            }
            catch (SqlException ex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)

                    con.Close();
            }

            return objUnitMAS;

        }
       /// <summary>
       /// Returns every unit the list procedure yields, in its order; no rows gives an empty list,
       /// never null.
       /// </summary>
       internal List<UnitMASDTO> List()
        {
            List<UnitMASDTO> listUnitMASs = null;
            IDbConnection con = null;
            IDbCommand cmd = null;
            IDataReader reader = null;

            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("ListUnitMAS", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        reader = cmd.ExecuteReader();

                        // Mapping happens inside both using blocks because the reader depends on
                        // this open connection and cannot read after it is disposed.
                        listUnitMASs = List(reader);
                    }
                }
                // The return sits inside try, and finally still runs before control leaves the
                // method.
                return listUnitMASs;
            }
            catch (SqlException ex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)

                    con.Close();
            }
        }
       /// <summary>
       /// Runs the delete procedure for one Id and returns true when its scalar is above zero; 0 or
       /// no result set gives false without an exception.
       /// </summary>
       internal bool Delete(int id)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            bool IsSuccess = false;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    if (con.State == ConnectionState.Closed)
                    {
                        con.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("DELETEUnitMASByID", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));

                        int rowsAffected = Convert.ToInt32(cmd.ExecuteScalar());

                        if (rowsAffected > 0)
                        {
                            IsSuccess = true;
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)

                    con.Close();
            }
            return IsSuccess;
        }
       /// <summary>
       /// Hands Id and Status to the procedure as given, so one method serves both values of the
       /// flag; a scalar above zero means success.
       /// </summary>
       internal bool Active(int id, bool Status)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            bool IsSuccess = false;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    if (con.State == ConnectionState.Closed)
                    {
                        con.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("ActiveUnitMASByID", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Status", Status));

                        int rowsAffected = Convert.ToInt32(cmd.ExecuteScalar());

                        if (rowsAffected > 0)
                        {
                            IsSuccess = true;
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)

                    con.Close();
            }
            return IsSuccess;
        }
        /// <summary>
        /// Builds one DTO per row while the reader advances, copying each column only when it is
        /// not DBNull, so a null column leaves that property at the new DTO's initial value. It
        /// never closes the reader, leaving that to the caller's using blocks.
        /// </summary>
        private List<UnitMASDTO> List(IDataReader reader)
        {
            List<UnitMASDTO> objUnitMASs = new List<UnitMASDTO>();
            UnitMASDTO objUnitMAS = null;
            try
            {

                while (reader.Read())
                {
                    objUnitMAS = new UnitMASDTO();

                    // Reading a column the result lacks makes the indexer throw before the DBNull
                    // test, so the list procedure must return all twelve columns read here,
                    // RowNumber included.
                    if (reader["Id"] != DBNull.Value)
                    {
                        objUnitMAS.Id = Convert.ToInt32(reader["Id"]);
                    }
                    if (reader["Code"] != DBNull.Value)
                    {
                        objUnitMAS.Code = Convert.ToString(reader["Code"]);
                    }
                    if (reader["Name"] != DBNull.Value)
                    {
                        objUnitMAS.Name = Convert.ToString(reader["Name"]);
                    }
                    if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        objUnitMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }
                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        objUnitMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }
                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        objUnitMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        objUnitMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    if (reader["HospitalId"] != DBNull.Value)
                    {
                        objUnitMAS.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    }
                    if (reader["BranchId"] != DBNull.Value)
                    {
                        objUnitMAS.BranchId = Convert.ToInt32(reader["BranchId"]);
                    }
                    if (reader["IsActive"] != DBNull.Value)
                    {
                        objUnitMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    if (reader["IsDeleted"] != DBNull.Value)
                    {
                        objUnitMAS.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                    }
                    // RowNumber is filled only on this path; GetByID never sets it.
                    if (reader["RowNumber"] != DBNull.Value)
                    {
                        objUnitMAS.RowNumber = Convert.ToInt32(reader["RowNumber"]);
                    }

                    objUnitMASs.Add(objUnitMAS);
                }
            }
            catch (SqlException ex)
            {
                // A SqlException during Read gets the DbException message here, and List() then
                // wraps that once more in its general catch, so the message reaches the caller
                // unchanged.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objUnitMASs;
        }
    }
}
