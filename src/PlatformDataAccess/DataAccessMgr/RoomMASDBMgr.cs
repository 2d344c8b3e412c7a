/*
 * Reads and writes room records by calling stored procedures and moving values between RoomMASDTO
 * objects and command parameters or reader columns. Each non-private method opens its own
 * connection from DataFactory, builds a stored-procedure command with named parameters, runs it,
 * and closes the connection in its finally block, so no state is kept between calls. A
 * SqlException is replaced by a plain Exception carrying only ERPExceptionlog.DbException, while
 * any other exception is rethrown as a new Exception with the same message and the original as
 * inner exception. The two list queries pass their open reader to the private List(IDataReader)
 * overload, which must consume it before the enclosing using blocks close the connection.
 */
using CoreDomain;
using PlatformBaseLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace PlatformDataAccess.DataAccessMgr
{
    public class RoomMASDBMgr
    {

        /// <summary>
        /// Sends every DTO field, including Id, to CREATERoomMAS and treats the first column of the
        /// first row the procedure returns as the new key. That value is written back onto
        /// objRoomMAS before it is returned, so the caller's object is updated in place. If the
        /// procedure returns no rows, ExecuteScalar gives null and Convert.ToInt32 turns it into 0,
        /// so both the DTO and the result become 0.
        /// </summary>
        internal Int32 Create(RoomMASDTO objRoomMAS)
        {

            // Declared outside the using statement so the finally block can still reach the
            // connection after the try body ends.
            IDbConnection con = null;
            IDbCommand Cmd = null;

            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (Cmd = DataFactory.CreateCommand("CREATERoomMAS", con))
                    {
                        Cmd.CommandType = CommandType.StoredProcedure;
                        Cmd.Parameters.Add(DataFactory.CreateParameter("Id", objRoomMAS.Id));
                        Cmd.Parameters.Add(DataFactory.CreateParameter("Name", objRoomMAS.Name));
                        Cmd.Parameters.Add(DataFactory.CreateParameter("StoreId", objRoomMAS.StoreId));
                        Cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objRoomMAS.IsActive));
                        Cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objRoomMAS.ModifiedBy));
                        Cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objRoomMAS.ModifiedAt));
                        Cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objRoomMAS.CreatedBy));
                        Cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objRoomMAS.CreatedAt));
                        Cmd.Parameters.Add(DataFactory.CreateParameter("HospitalId", objRoomMAS.HospitalId));
                        Cmd.Parameters.Add(DataFactory.CreateParameter("BranchId", objRoomMAS.BranchId));
                        // EntityId is sent only here; Update and the readers do not pass or read
                        // it.
                        Cmd.Parameters.Add(DataFactory.CreateParameter("EntityId", objRoomMAS.EntityId));
                        objRoomMAS.Id = Convert.ToInt32(Cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException ex)
            {
                // The SqlException is not attached, so callers see only the fixed DbException
                // message and none of the database error details.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Rewrapping keeps the message and puts the original exception in InnerException.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // The using block has already disposed the connection by this point; this check
                // only calls Close when the state is not already Closed.
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }

            return objRoomMAS.Id;
        }
        /// <summary>
        /// Passes the same fields as Create except EntityId. Success depends on the value that
        /// UPDATERoomMAS selects rather than on a driver row count: a returned 1 gives true, while
        /// 0, a negative number or no result set (null, converted to 0) gives false.
        /// </summary>
        internal bool Update(RoomMASDTO objRoomMAS)
        {

            IDbConnection con = null;
            IDbCommand Cmd = null;

            int RowAffected = 0;

            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (Cmd = DataFactory.CreateCommand("UPDATERoomMAS", con))
                    {
                        Cmd.CommandType = CommandType.StoredProcedure;
                        Cmd.Parameters.Add(DataFactory.CreateParameter("Id", objRoomMAS.Id));
                        Cmd.Parameters.Add(DataFactory.CreateParameter("Name", objRoomMAS.Name));
                        Cmd.Parameters.Add(DataFactory.CreateParameter("StoreId", objRoomMAS.StoreId));
                        Cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objRoomMAS.IsActive));
                        Cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objRoomMAS.ModifiedBy));
                        Cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objRoomMAS.ModifiedAt));
                        Cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objRoomMAS.CreatedBy));
                        Cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objRoomMAS.CreatedAt));
                        Cmd.Parameters.Add(DataFactory.CreateParameter("HospitalId", objRoomMAS.HospitalId));
                        Cmd.Parameters.Add(DataFactory.CreateParameter("BranchId", objRoomMAS.BranchId));
                        // ExecuteScalar is used instead of ExecuteNonQuery, so RowAffected is
                        // whatever the procedure selects in its first column, not the count of
                        // changed rows.
                        RowAffected = Convert.ToInt32(Cmd.ExecuteScalar());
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
                {
                    con.Close();
                }
            }

            // Only a strictly positive value counts as success.
            if (RowAffected > 0)
                return true;
            else
                return false;

        }

        /// <summary>
        /// Returns null when GETRoomMASByID yields no row. If it yields several rows, each
        /// iteration builds a fresh DTO, so the last row wins. Unlike List(IDataReader), columns
        /// are converted without DBNull checks: a NULL in an Int32, Boolean or DateTime column
        /// makes Convert throw InvalidCastException, which reaches the caller wrapped by the
        /// general catch. IsDeleted and EntityId are not read here.
        /// </summary>
        internal RoomMASDTO GetByID(int Id)
        {

            IDbConnection con = null;
            IDbCommand Cmd = null;
            IDataReader _reader = null;

            RoomMASDTO objRoomMAS = null;

            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    if (con.State == ConnectionState.Closed)
                    {
                        con.Open();
                    }
                    using (Cmd = DataFactory.CreateCommand("GETRoomMASByID", con))
                    {
                        Cmd.CommandType = CommandType.StoredProcedure;
                        Cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        _reader = Cmd.ExecuteReader();
                        // A loop rather than a single Read, so an empty result simply leaves
                        // objRoomMAS null.
                        while (_reader.Read())
                        {
                            objRoomMAS = new RoomMASDTO();
                            objRoomMAS.Id = Convert.ToInt32(_reader["Id"]);
                            objRoomMAS.Name = Convert.ToString(_reader["Name"]);
                            objRoomMAS.StoreId = Convert.ToInt32(_reader["StoreId"]);
                            objRoomMAS.IsActive = Convert.ToBoolean(_reader["IsActive"]);
                            objRoomMAS.ModifiedBy = Convert.ToInt32(_reader["ModifiedBy"]);
                            objRoomMAS.ModifiedAt = Convert.ToDateTime(_reader["ModifiedAt"]);
                            objRoomMAS.CreatedBy = Convert.ToInt32(_reader["CreatedBy"]);
                            objRoomMAS.CreatedAt = Convert.ToDateTime(_reader["CreatedAt"]);
                            objRoomMAS.HospitalId = Convert.ToInt32(_reader["HospitalId"]);
                            objRoomMAS.BranchId = Convert.ToInt32(_reader["BranchId"]);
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
                {
                    con.Close();
                }
            }

            return objRoomMAS;
        }
        /// <summary>
        /// Runs ListRoomMAS with no parameters and returns the mapped rows. The result is an empty
        /// list when there are no rows, and is never null on a normal return.
        /// </summary>
        internal List<RoomMASDTO> List()
        {

            List<RoomMASDTO> lstRoomMAS = null;
            IDbConnection con = null;
            IDbCommand Cmd = null;

            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (Cmd = DataFactory.CreateCommand("ListRoomMAS", con))
                    {
                        Cmd.CommandType = CommandType.StoredProcedure;

                        IDataReader _reader = Cmd.ExecuteReader();

                        // The reader is mapped here, inside both using blocks, because reading
                        // needs the connection that is closed as soon as these blocks exit.
                        lstRoomMAS = List(_reader);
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
                {
                    con.Close();
                }
            }
            return lstRoomMAS;
        }

        /// <summary>
        /// Passes the store ID, a start and end date and paging values to ListRoomMASByStoreMAS.
        /// pageNum and pageSize default to 0 and are sent exactly as given, so any filtering or
        /// paging is done by the procedure. Rows are mapped by the same null-tolerant
        /// List(IDataReader) helper.
        /// </summary>
        internal List<RoomMASDTO> ListRoomMASByStoreMASID(int ID, DateTime startDate, DateTime endDate, int pageNum = 0, int pageSize = 0)
        {

            List<RoomMASDTO> lstRoomMAS = null;
            IDbConnection con = null;
            IDbCommand Cmd = null;

            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (Cmd = DataFactory.CreateCommand("ListRoomMASByStoreMAS", con))
                    {
                        Cmd.CommandType = CommandType.StoredProcedure;
                        Cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        Cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        Cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        Cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        Cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader _reader = Cmd.ExecuteReader();

                        lstRoomMAS = List(_reader);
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
                {
                    con.Close();
                }
            }
            return lstRoomMAS;
        }

        /// <summary>
        /// Asks DELETERoomMASByID to remove the room and reports true only when the procedure's
        /// first returned value is greater than 0. A 0, a negative number or no result set (null
        /// becomes 0) gives false.
        /// </summary>
        internal bool Delete(int id)
        {

            IDbConnection con = null;
            IDbCommand Cmd = null;

            bool isDeleted = false;

            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    if (con.State == ConnectionState.Closed)
                    {
                        con.Open();
                    }
                    using (Cmd = DataFactory.CreateCommand("DELETERoomMASByID", con))
                    {
                        Cmd.CommandType = CommandType.StoredProcedure;
                        Cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // A DBNull scalar would make Convert.ToInt32 throw, and that exception
                        // would be rethrown through the general catch below.
                        if (Convert.ToInt32(Cmd.ExecuteScalar()) > 0)
                        {
                            isDeleted = true;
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
                {
                    con.Close();
                }
            }

            return isDeleted;

        }

        /// <summary>
        /// Sends the id and the desired Status flag to ActiveRoomMASByID, so the same call either
        /// activates or deactivates a room. It returns true under the same rule as Delete: the
        /// first returned value must be greater than 0.
        /// </summary>
        internal bool Active(int id, bool Status)
        {

            IDbConnection con = null;
            IDbCommand Cmd = null;

            bool isActived = false;

            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    if (con.State == ConnectionState.Closed)
                    {
                        con.Open();
                    }
                    using (Cmd = DataFactory.CreateCommand("ActiveRoomMASByID", con))
                    {
                        Cmd.CommandType = CommandType.StoredProcedure;
                        Cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        Cmd.Parameters.Add(DataFactory.CreateParameter("Status", Status));
                        if (Convert.ToInt32(Cmd.ExecuteScalar()) > 0)
                        {
                            isActived = true;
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
                {
                    con.Close();
                }
            }

            return isActived;

        }
        /// <summary>
        /// Turns every remaining row of an already executed reader into a DTO, in reader order. The
        /// caller owns the connection; this method neither closes nor disposes the reader. A column
        /// missing from the result set makes the indexer throw, which is rethrown through the
        /// general catch. This mapping also reads IsDeleted, which GetByID does not.
        /// </summary>
        private List<RoomMASDTO> List(IDataReader reader)
        {
            var lstRoomMAS = new List<RoomMASDTO>();
            RoomMASDTO objRoomMAS = null;
            try
            {
                // Read returning false on the first call leaves the list empty rather than null.
                while (reader.Read())
                {
                    objRoomMAS = new RoomMASDTO();
                    // Each column is checked against DBNull separately, so a NULL leaves that
                    // property at the value a new RoomMASDTO starts with instead of throwing
                    // during conversion.
                    if (reader["Id"] != DBNull.Value)
                    {
                        objRoomMAS.Id = Convert.ToInt32(reader["Id"]);
                    }
                    if (reader["Name"] != DBNull.Value)
                    {
                        objRoomMAS.Name = Convert.ToString(reader["Name"]);
                    }
                    if (reader["StoreId"] != DBNull.Value)
                    {
                        objRoomMAS.StoreId = Convert.ToInt32(reader["StoreId"]);
                    }
                    if (reader["IsActive"] != DBNull.Value)
                    {
                        objRoomMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    if (reader["IsDeleted"] != DBNull.Value)
                    {
                        objRoomMAS.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                    }
                    if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        objRoomMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }
                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        objRoomMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }
                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        objRoomMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        objRoomMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    if (reader["HospitalId"] != DBNull.Value)
                    {
                        objRoomMAS.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    }
                    if (reader["BranchId"] != DBNull.Value)
                    {
                        objRoomMAS.BranchId = Convert.ToInt32(reader["BranchId"]);
                    }

                    // A new DTO is created for each row before it is added, so list entries never
                    // share an instance.
                    lstRoomMAS.Add(objRoomMAS);
                }
            }
            catch (SqlException ex)
            {
                // Catches SqlException from Read or column access and replaces it with the fixed
                // DbException message, the same way the public methods do.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return lstRoomMAS;
        }
    }
}
