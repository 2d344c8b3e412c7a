/*
 * Maps RowMASDTO objects to and from the database, using stored procedures for every call. Create,
 * Update, Delete and Active each send parameters and read back one scalar, while GetByID and the
 * three list methods read rows. Every method except the private helper opens its own connection
 * from DataFactory, so calls share no connection or state. The list methods pass their open reader
 * to the private List(IDataReader) helper, which builds one DTO per row. A SqlException comes out
 * as a plain Exception carrying ERPExceptionlog.DbException, and any other failure is rewrapped
 * with its message and kept as the inner exception.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using PlatformBaseLibrary;
using CoreDomain;
namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Has no fields, so an instance carries no state and calls may be made in any order.
    /// </summary>
    public class RowMASDBMgr
    {
        /// <summary>
        /// Inserts a row through CREATERowMAS and returns the scalar the procedure selects. That
        /// value is also written into objRowMAS.Id, so the caller's object is changed by the call.
        /// The incoming Id is sent as a parameter too; how it is used is up to the procedure.
        /// </summary>
        internal int Create(RowMASDTO objRowMAS)
        {
            IDbConnection cn = null;
            IDbCommand cmd = null;
            try
            {

                using (cn = DataFactory.CreateConnection())
                {
                    cn.Open();
                    using (cmd = DataFactory.CreateCommand("CREATERowMAS", cn))
                    {
                        // The names given to CreateParameter must match the procedure's parameter
                        // names, because the values are bound by name and not by position.
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objRowMAS.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Name", objRowMAS.Name));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StoreId", objRowMAS.StoreId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RoomId", objRowMAS.RoomId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RackId", objRowMAS.RackId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objRowMAS.IsActive));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objRowMAS.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objRowMAS.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objRowMAS.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objRowMAS.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("HospitalId", objRowMAS.HospitalId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("BranchId", objRowMAS.BranchId));
                        // EntityId is sent only here; Update does not pass it.
                        cmd.Parameters.Add(DataFactory.CreateParameter("EntityId", objRowMAS.EntityId));
                        // ExecuteScalar reads the first column of the first row. A null result
                        // converts to 0, so Id becomes 0 when the procedure selects nothing, while
                        // a DBNull value makes Convert throw.
                        objRowMAS.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException sqEx)
            {
                // The new exception has only the ERPExceptionlog.DbException message and no inner
                // exception, so the SQL error number and text do not reach the caller.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Any other failure, such as an InvalidCastException from a conversion, is
                // rewrapped with the same message and kept as the inner exception.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Runs after the using block has disposed the connection, and also on every error
                // path. It calls Close only when the state is not already Closed.
                if (cn.State != ConnectionState.Closed)
                {
                    cn.Close();
                }
            }
            return objRowMAS.Id;
        }
        /// <summary>
        /// Sends the edited fields to UPDATERowMAS and turns the returned scalar into a success
        /// flag. For example, 1 gives true, while 0 or an empty result gives false. CreatedBy and
        /// CreatedAt are sent as well, so the DTO passed in needs those values set.
        /// </summary>
        internal bool Update(RowMASDTO objRowMAS)
        {
            IDbConnection cn = null;
            IDbCommand cmd = null;
            int result = 0;
            try
            {

                using (cn = DataFactory.CreateConnection())
                {
                    cn.Open();
                    using (cmd = DataFactory.CreateCommand("UPDATERowMAS", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objRowMAS.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Name", objRowMAS.Name));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StoreId", objRowMAS.StoreId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RoomId", objRowMAS.RoomId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RackId", objRowMAS.RackId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objRowMAS.IsActive));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objRowMAS.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objRowMAS.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objRowMAS.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objRowMAS.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("HospitalId", objRowMAS.HospitalId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("BranchId", objRowMAS.BranchId));

                         // A null scalar converts to 0, which the check below reports as false.
                         result = Convert.ToInt32(cmd.ExecuteScalar());

                    }
                }
            }
            catch (SqlException sqEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (cn.State != ConnectionState.Closed)
                {
                    cn.Close();
                }
            }
            // Only a positive value counts as success; zero and negative values both give false.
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
        /// Returns null when GETRowMASByID yields no row. If several rows come back, each one
        /// replaces the previous DTO, so the last row read is returned.
        /// </summary>
        internal RowMASDTO GetByID(int Id)
        {
            IDbConnection cn = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            RowMASDTO objRowMAS = null;
            try
            {
                using (cn = DataFactory.CreateConnection())
                {
                    if (cn.State == ConnectionState.Closed)
                    {
                        cn.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("GETRowMASByID", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            objRowMAS = new RowMASDTO();
                            // Unlike the List(IDataReader) helper, these reads have no DBNull
                            // checks. A NULL in any numeric, boolean or date column throws and is
                            // rewrapped by the general catch, while a NULL Name becomes an empty
                            // string. IsDeleted is not read here, so it keeps the value a new
                            // RowMASDTO holds.
                            objRowMAS.Id = Convert.ToInt32(reader["Id"]);
                            objRowMAS.Name = Convert.ToString(reader["Name"]);
                            objRowMAS.StoreId = Convert.ToInt32(reader["StoreId"]);
                            objRowMAS.RoomId = Convert.ToInt32(reader["RoomId"]);
                            objRowMAS.RackId = Convert.ToInt32(reader["RackId"]);
                            objRowMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                            objRowMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objRowMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            objRowMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objRowMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objRowMAS.HospitalId= Convert.ToInt32(reader["HospitalId"]);
                            objRowMAS.BranchId = Convert.ToInt32(reader["BranchId"]);
                        }
                    }
                }
            }
            catch (SqlException sqEx)
            {               
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {                
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (cn.State != ConnectionState.Closed)
                {
                    cn.Close();
                }
            }
            return objRowMAS;

        }
        /// <summary>
        /// Returns every row ListRowMAS produces, converted by the helper. An empty result gives an
        /// empty list, not null.
        /// </summary>
        internal List<RowMASDTO> List()
        {
            List<RowMASDTO> objRowMASList = null;
            IDbConnection cn = null;
            IDbCommand cmd = null;
            try
            {

                using (cn = DataFactory.CreateConnection())
                {
                    cn.Open();
                    using (cmd = DataFactory.CreateCommand("ListRowMAS", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The helper must read the reader fully inside this block, because it
                        // reads from the connection that the using statement disposes on exit.
                        IDataReader reader = cmd.ExecuteReader();
                        objRowMASList = List(reader);

                    }
                }
                // Returning inside try still runs the finally block before the list reaches the
                // caller.
                return objRowMASList;
            }
            catch (SqlException sqEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (cn.State != ConnectionState.Closed)
                {
                    cn.Close();
                }
            }

        }
        /// <summary>
        /// Passes a store ID, a date range and paging values to ListRowMASByStoreMAS and converts
        /// the rows through the helper. How the dates filter rows, and what a page value of 0
        /// means, is decided by the procedure.
        /// </summary>
        internal List<RowMASDTO> ListRowMASByStoreMASID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            List<RowMASDTO> objRowMASList = null;
            IDbConnection cn = null;
            IDbCommand cmd = null;
            try
            {
                using (cn = DataFactory.CreateConnection())
                {
                    cn.Open();

                    using (cmd = DataFactory.CreateCommand("ListRowMASByStoreMAS", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;

                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        // Parameters are added by name, so their order in the command does not
                        // depend on the signature's order.
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));



                        IDataReader reader = cmd.ExecuteReader();
                        objRowMASList = List(reader);

                    }
                }
                return objRowMASList;
            }
            catch (SqlException sqEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (cn.State != ConnectionState.Closed)
                {
                    cn.Close();
                }
            }

        }
        /// <summary>
        /// Works like the store variant but calls ListRowMASByRoomMAS, with pageNum before pageSize
        /// in the signature. The command still receives the same five named parameters.
        /// </summary>
        internal List<RowMASDTO> ListRowMASByRoomMASID(int ID, DateTime startDate, DateTime endDate, int pageNum = 0, int pageSize = 0)
        {
            List<RowMASDTO> objRowMASList = null;
            IDbConnection cn = null;
            IDbCommand cmd = null;
            try
            {
                using (cn = DataFactory.CreateConnection())
                {
                    cn.Open();

                    using (cmd = DataFactory.CreateCommand("ListRowMASByRoomMAS", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;

                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));



                        IDataReader reader = cmd.ExecuteReader();
                        objRowMASList = List(reader);

                    }
                }
                return objRowMASList;
            }
            catch (SqlException sqEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (cn.State != ConnectionState.Closed)
                {
                    cn.Close();
                }
            }

        }
     

        /// <summary>
        /// Calls DELETERowMASByID and returns true only when the selected scalar converts to a
        /// value above 0. Whether the row is removed or only flagged is left to the procedure.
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
                    using (cmd = DataFactory.CreateCommand("DELETERowMASByID", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));

                        // A null scalar converts to 0 and leaves result false; a DBNull value
                        // throws and is rewrapped by the general catch.
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            result = true;
                        }
                    }
                }
            }
            catch (SqlException sqEx)
            {                
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
               
                throw new Exception(ex.Message, ex);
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
        /// Sends the id and the requested Status to ActiveRowMASByID. It returns true when the
        /// procedure selects a positive scalar, and false for 0, a negative value or no result.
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
                    using (cmd = DataFactory.CreateCommand("ActiveRowMASByID", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Status", Status));

                        // The same conversion rules as in Delete apply: null gives false and
                        // DBNull throws.
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            result = true;
                        }
                    }
                }
            }
            catch (SqlException sqEx)
            {              
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
              
                throw new Exception(ex.Message, ex);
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
        /// Reads the reader to its end and creates one DTO per row. Each column is read by name, so
        /// every name used here, including IsDeleted, must be present in the result set, or the
        /// indexer throws and the catch rewraps the error.
        /// </summary>
        private List<RowMASDTO> List(IDataReader reader)
        {
            List<RowMASDTO> List = new List<RowMASDTO>();
            RowMASDTO objRowMAS = null;
            try
            {
                while (reader.Read())
                {
                    objRowMAS = new RowMASDTO();
                
                    // A column holding DBNull is skipped, so that property keeps whatever a new
                    // RowMASDTO holds. For example, a row whose RackId is NULL fills every other
                    // property but leaves RackId at its initial value.
                    if (reader["Id"] != DBNull.Value)
                    {
                        objRowMAS.Id = Convert.ToInt32(reader["Id"]);
                    }
                    if (reader["Name"] != DBNull.Value)
                    {
                        objRowMAS.Name = Convert.ToString(reader["Name"]);
                    }
                    if (reader["StoreId"] != DBNull.Value)
                    {
                        objRowMAS.StoreId = Convert.ToInt32(reader["StoreId"]);
                    }
                    if (reader["RoomId"] != DBNull.Value)
                    {
                        objRowMAS.RoomId = Convert.ToInt32(reader["RoomId"]);
                    }
                    if (reader["RackId"] != DBNull.Value)
                    {
                        objRowMAS.RackId = Convert.ToInt32(reader["RackId"]);
                    }
                    if (reader["IsActive"] != DBNull.Value)
                    {
                        objRowMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    if (reader["IsDeleted"] != DBNull.Value)
                    {
                        objRowMAS.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                    }
                    if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        objRowMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }
                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        objRowMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }
                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        objRowMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        objRowMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    if (reader["HospitalId"] != DBNull.Value)
                    {
                        objRowMAS.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    }
                    if (reader["BranchId"] != DBNull.Value)
                    {
                        objRowMAS.BranchId = Convert.ToInt32(reader["BranchId"]);
                    }
                    // Rows are added in the order the procedure returns them, so any sorting or
                    // paging order comes from the procedure.
                    List.Add(objRowMAS);
                }
            }

            catch (SqlException sqEx)
            {
               
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
               
                throw new Exception(ex.Message, ex);
            }
            // Never null: with no rows, the list is returned empty.
            return List;

        }

    }
}
