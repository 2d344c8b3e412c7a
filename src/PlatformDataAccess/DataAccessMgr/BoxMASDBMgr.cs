/*
 * Moves box master records between BoxMASDTO objects and stored procedures, using the connection,
 * command and parameter factories of PlatformBaseLibrary.DataFactory. Each internal method opens
 * its own connection, builds a stored-procedure command and binds DTO fields or filter values as
 * named parameters. It then either converts a scalar result or passes the reader to the private
 * List(IDataReader) helper, which builds the DTO list. The class has no fields, so calls share no
 * state and can be made in any order. SqlException is replaced by the generic
 * ERPExceptionlog.DbException message, and any other exception is rewrapped with its message and
 * the original as inner exception.
 */
using CoreDomain;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;


namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Stateless data-access class for box records; one instance can serve any number of calls
    /// because every method creates and closes its own connection and command.
    /// </summary>
    public class BoxMASDBMgr
    {

        /// <summary>
        /// Inserts a box through CREATEBoxMAS and returns the key reported by the procedure, which
        /// is also written back into objBoxMAS.Id so the caller's object matches the stored row.
        /// </summary>
        internal int Create(BoxMASDTO objBoxMAS)
        {
            // Declared outside the using blocks so the finally clause can still reach the
            // connection after the try body exits.
            IDbConnection conn = null;
            IDbCommand cmd = null;

            try
            {
                using (conn = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    conn.Open();

                    // The command is disposed at the end of this block, before the enclosing
                    // connection is disposed.
                    using (cmd = PlatformBaseLibrary.DataFactory.CreateCommand("CREATEBoxMAS", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;

                        // Id is sent even on insert, so the procedure receives the DTO's current
                        // Id value, typically still the default 0 for a new object, alongside the
                        // other fields.
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Id", objBoxMAS.Id));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("BoxName", objBoxMAS.BoxName));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("StoreId", objBoxMAS.StoreId));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("RackId", objBoxMAS.RackId));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("RoomId", objBoxMAS.RoomId));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("RowId", objBoxMAS.RowId));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ModifiedBy", objBoxMAS.ModifiedBy));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ModifiedAt", objBoxMAS.ModifiedAt));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("CreatedBy", objBoxMAS.CreatedBy));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("CreatedAt", objBoxMAS.CreatedAt));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("HospitalId", objBoxMAS.HospitalId));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("BranchId", objBoxMAS.BranchId));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("IsActive", objBoxMAS.IsActive));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("EntityId", objBoxMAS.EntityId));

                        // The scalar from the procedure becomes the new Id; Convert.ToInt32 turns
                        // a null scalar into 0, so a procedure that selects nothing leaves Id at 0
                        // rather than throwing.
                        objBoxMAS.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                // The provider's error text and the SqlException itself are dropped here; callers
                // only see the generic message held by ERPExceptionlog.DbException.
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }
            catch (Exception Ex)
            {
                // Wraps everything else in a plain Exception that keeps the same message and
                // carries the original as InnerException. An exception thrown from the
                // SqlException clause above is not caught here, because catch clauses only handle
                // exceptions raised in the try block.
                throw new Exception(Ex.Message, Ex);
            }
            finally
            {
                // Runs after the using block has already disposed the connection, so this close is
                // a second safeguard on the same object.
                if (conn.State != ConnectionState.Closed)
                    conn.Close();
            }

            // Returns the Id assigned from the scalar, for example 57 when the procedure selects
            // 57 after inserting.
            return objBoxMAS.Id;
        }

        /// <summary>
        /// Saves changes to an existing box through UPDATEBoxMAS and reports success from the
        /// procedure's scalar result rather than from a rows-affected count.
        /// </summary>
        internal bool Update(BoxMASDTO objBoxMAS)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;

            int retVal = 0;

            try
            {
                using (conn = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    conn.Open();

                    using (cmd = PlatformBaseLibrary.DataFactory.CreateCommand("UPDATEBoxMAS", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;

                        // Id selects the row to change; the remaining parameters match Create
                        // except that EntityId is not sent.
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Id", objBoxMAS.Id));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("BoxName", objBoxMAS.BoxName));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("StoreId", objBoxMAS.StoreId));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("RackId", objBoxMAS.RackId));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("RoomId", objBoxMAS.RoomId));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("RowId", objBoxMAS.RowId));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ModifiedBy", objBoxMAS.ModifiedBy));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ModifiedAt", objBoxMAS.ModifiedAt));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("CreatedBy", objBoxMAS.CreatedBy));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("CreatedAt", objBoxMAS.CreatedAt));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("HospitalId", objBoxMAS.HospitalId));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("BranchId", objBoxMAS.BranchId));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("IsActive", objBoxMAS.IsActive));

                        // Holds whatever number the procedure selects; a null scalar converts to 0
                        // and is treated as failure below.
                        retVal = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message, Ex);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                    conn.Close();
            }

            // Any positive scalar counts as success, so 1 gives true while 0 or a negative value
            // gives false.
            if (retVal > 0) return true;
            return false;
        }

        /// <summary>
        /// Loads one box by key through GETBoxMASByID, returning null when the procedure yields no
        /// row.
        /// </summary>
        internal BoxMASDTO GetByID(int Id)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
            IDataReader reader = null;

            BoxMASDTO objBoxMAS = null;

            try
            {
                using (conn = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    // Opens only when the factory returns a closed connection, since calling Open
                    // on an already open ADO.NET connection throws InvalidOperationException.
                    if (conn.State == ConnectionState.Closed)
                        conn.Open();

                    using (cmd = PlatformBaseLibrary.DataFactory.CreateCommand("GETBoxMASByID", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Id", Id));

                        reader = cmd.ExecuteReader();
                        // A new DTO is built for each row read, so if the procedure returned
                        // several rows, only the last one would be kept and returned.
                        while (reader.Read())
                        {
                            objBoxMAS = new BoxMASDTO();

                            // These conversions have no DBNull checks, so each column must hold a
                            // value; Convert.ToInt32 on DBNull.Value throws InvalidCastException,
                            // which surfaces through the general catch below.
                            objBoxMAS.Id = Convert.ToInt32(reader["Id"]);
                            objBoxMAS.BoxName = Convert.ToString(reader["BoxName"]);
                            objBoxMAS.StoreId = Convert.ToInt32(reader["StoreId"]);
                            objBoxMAS.RackId = Convert.ToInt32(reader["RackId"]);
                            objBoxMAS.RoomId = Convert.ToInt32(reader["RoomId"]);
                            objBoxMAS.RowId = Convert.ToInt32(reader["RowId"]);
                            objBoxMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objBoxMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            objBoxMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objBoxMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objBoxMAS.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                            objBoxMAS.BranchId = Convert.ToInt32(reader["BranchId"]);
                            // IsDeleted is not read here, so the returned object keeps that
                            // property's default, unlike rows built by the List helper.
                            objBoxMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);


                        }
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message, Ex);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                    conn.Close();
            }

            // Null when the reader produced no rows, so callers must check before using the
            // result.
            return objBoxMAS;
        }

        /// <summary>
        /// Returns every box the ListBoxMAS procedure selects, with no filter or paging parameters.
        /// </summary>
        internal List<BoxMASDTO> List()
        {
            List<BoxMASDTO> objBoxMASList = null;
            IDbConnection conn = null;
            IDbCommand cmd = null;


            try
            {
                using (conn = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (cmd = PlatformBaseLibrary.DataFactory.CreateCommand("ListBoxMAS", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;

                        // The reader is passed to the private helper, which reads it to the end;
                        // the argument type makes this call bind to List(IDataReader) rather than
                        // to this method.
                        IDataReader reader = cmd.ExecuteReader();
                        objBoxMASList = List(reader);
                    }
                }
                // Returning inside try still runs the finally clause before control leaves the
                // method.
                return objBoxMASList;
            }
            catch (SqlException sqlEx)
            {
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message, Ex);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                    conn.Close();
            }
        }

        /// <summary>
        /// Lists boxes for the given store ID and date range, with optional paging values that
        /// default to 0. What the procedure does with 0 is decided by ListBoxMASByStoreMAS, not
        /// here.
        /// </summary>
        internal List<BoxMASDTO> ListBoxMASByStoreMASID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            List<BoxMASDTO> objBoxMASList = null;
            IDbConnection conn = null;
            IDbCommand cmd = null;

            try
            {
                using (conn = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    // Open is called unconditionally on the fresh connection before the command is
                    // created on it.
                    conn.Open(); using (cmd = PlatformBaseLibrary.DataFactory.CreateCommand("ListBoxMASByStoreMAS", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;

                        // The single ID argument is sent as "ID"; the procedure decides which
                        // column it filters.
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("EndDate", endDate));
                        // Parameters are added as PageNum then PageSize, the reverse of the
                        // signature, which lists pageSize first. A call such as
                        // ListBoxMASByStoreMASID(5, start, end, 20, 2) sends PageSize 20 and
                        // PageNum 2, so positional callers must follow the signature order.
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("PageSize", pageSize));


                        // Rows are mapped by the shared helper, so the result set must contain
                        // every column it reads, including IsDeleted.
                        IDataReader reader = cmd.ExecuteReader();
                        objBoxMASList = List(reader);
                    }
                }
                return objBoxMASList;
            }
            catch (SqlException sqlEx)
            {
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message, Ex);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                    conn.Close();
            }
        }
        /// <summary>
        /// Same flow as the store variant, but calls ListBoxMASByRackMAS; the ID is passed
        /// unchanged and paging defaults to 0.
        /// </summary>
        internal List<BoxMASDTO> ListBoxMASByRackMASID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            List<BoxMASDTO> objBoxMASList = null;
            IDbConnection conn = null;
            IDbCommand cmd = null;

            try
            {
                using (conn = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    conn.Open(); using (cmd = PlatformBaseLibrary.DataFactory.CreateCommand("ListBoxMASByRackMAS", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;

                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("EndDate", endDate));
                        // PageNum is bound before PageSize here too, while positional arguments
                        // follow the signature's pageSize, pageNum order.
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("PageSize", pageSize));


                        IDataReader reader = cmd.ExecuteReader();
                        objBoxMASList = List(reader);
                    }
                }
                return objBoxMASList;
            }
            catch (SqlException sqlEx)
            {
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message, Ex);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                    conn.Close();
            }
        }
        /// <summary>
        /// Same flow as the store variant, but calls ListBoxMASByRoomMAS with the same five
        /// parameter names.
        /// </summary>
        internal List<BoxMASDTO> ListBoxMASByRoomMASID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            List<BoxMASDTO> objBoxMASList = null;
            IDbConnection conn = null;
            IDbCommand cmd = null;


            try
            {
                using (conn = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    conn.Open(); using (cmd = PlatformBaseLibrary.DataFactory.CreateCommand("ListBoxMASByRoomMAS", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;

                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("EndDate", endDate));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("PageSize", pageSize));


                        // The helper returns an empty list, not null, when the procedure yields no
                        // rows.
                        IDataReader reader = cmd.ExecuteReader();
                        objBoxMASList = List(reader);
                    }
                }
                return objBoxMASList;
            }
            catch (SqlException sqlEx)
            {
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message, Ex);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                    conn.Close();
            }
        }
        /// <summary>
        /// Same flow as the store variant, but calls ListBoxMASByRowMAS; all four filtered list
        /// methods differ only in the procedure name.
        /// </summary>
        internal List<BoxMASDTO> ListBoxMASByRowMASID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            List<BoxMASDTO> objBoxMASList = null;
            IDbConnection conn = null;
            IDbCommand cmd = null;


            try
            {
                using (conn = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    conn.Open(); using (cmd = PlatformBaseLibrary.DataFactory.CreateCommand("ListBoxMASByRowMAS", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;

                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("EndDate", endDate));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("PageSize", pageSize));


                        // Exceptions raised while the helper reads rows are already wrapped by the
                        // helper and get wrapped again by the general catch below.
                        IDataReader reader = cmd.ExecuteReader();
                        objBoxMASList = List(reader);
                    }
                }
                return objBoxMASList;
            }
            catch (SqlException sqlEx)
            {
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message, Ex);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                    conn.Close();
            }
        }

        /// <summary>
        /// Removes a box through DELETEBoxMASByID and returns true only when the procedure selects
        /// a positive number.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;
            bool status = false;
            try
            {
                using (conn = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    if (conn.State == ConnectionState.Closed)
                        conn.Open();

                    using (cmd = PlatformBaseLibrary.DataFactory.CreateCommand("DELETEBoxMASByID", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Id", id));
                        // A null scalar converts to 0 and leaves status false; a DBNull scalar
                        // would instead throw InvalidCastException and reach the general catch.
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            status = true;
                        }
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message, Ex);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                    conn.Close();
            }
            return status;
        }

        /// <summary>
        /// Sets a box's active flag through ActiveBoxMASByID, sending the requested state as Status
        /// and reporting success from the scalar.
        /// </summary>
        internal bool Active(int id, bool Status)
        {
            IDbConnection conn = null;
            IDbCommand cmd = null;

            // The local status holds the outcome and is distinct from the Status parameter, which
            // is the requested flag value; C# treats the two names as different because of case.
            bool status = false;
            try
            {
                using (conn = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    if (conn.State == ConnectionState.Closed)
                        conn.Open();

                    using (cmd = PlatformBaseLibrary.DataFactory.CreateCommand("ActiveBoxMASByID", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Id", id));
                        // Passes the caller's flag unchanged, so the same method both activates
                        // (true) and deactivates (false) a box.
                        cmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Status", Status));
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            status = true;
                        }
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message, Ex);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                    conn.Close();
            }
            return status;
        }

        /// <summary>
        /// Reads every remaining row of the reader into a new list. It is used by List() and by the
        /// four filtered list methods, so any column change here affects all of them.
        /// </summary>
        private List<BoxMASDTO> List(IDataReader reader)
        {
            // Created before reading, so the result is an empty list rather than null when the
            // reader has no rows.
            List<BoxMASDTO> objBoxMASList = new List<BoxMASDTO>();
            BoxMASDTO objBoxMAS = null;

            try
            {
                while (reader.Read())
                {
                    objBoxMAS = new BoxMASDTO();

                    // Each column is read only when it is not DBNull, so a null column leaves the
                    // DTO property at its default, such as 0 for the integer keys.
                    if (reader["Id"] != DBNull.Value)
                    {
                        objBoxMAS.Id = Convert.ToInt32(reader["Id"]);
                    }
                    if (reader["BoxName"] != DBNull.Value)
                    {
                        objBoxMAS.BoxName = Convert.ToString(reader["BoxName"]);
                    }
                    if (reader["StoreId"] != DBNull.Value)
                    {
                        objBoxMAS.StoreId = Convert.ToInt32(reader["StoreId"]);
                    }
                    if (reader["RackId"] != DBNull.Value)
                    {
                        objBoxMAS.RackId = Convert.ToInt32(reader["RackId"]);
                    }
                    if (reader["RoomId"] != DBNull.Value)
                    {
                        objBoxMAS.RoomId = Convert.ToInt32(reader["RoomId"]);
                    }
                    if (reader["RowId"] != DBNull.Value)
                    {
                        objBoxMAS.RowId = Convert.ToInt32(reader["RowId"]);
                    }
                    if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        objBoxMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }
                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        objBoxMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }
                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        objBoxMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        objBoxMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    if (reader["HospitalId"] != DBNull.Value)
                    {
                        objBoxMAS.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    }
                    if (reader["BranchId"] != DBNull.Value)
                    {
                        objBoxMAS.BranchId = Convert.ToInt32(reader["BranchId"]);
                    }
                    if (reader["IsActive"] != DBNull.Value)
                    {
                        objBoxMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    // IsDeleted is mapped only here; GetByID leaves it unread.
                    if (reader["IsDeleted"] != DBNull.Value)
                    {
                        objBoxMAS.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                    }
                    // Every row read adds one DTO, so the list count equals the number of rows
                    // returned.
                    objBoxMASList.Add(objBoxMAS);
                }
            }
            catch (SqlException sqlEx)
            {
                // Mirrors the callers' handling: a SqlException raised while reading is replaced
                // by the generic database message.
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message, Ex);
            }
            // Does not close or dispose the reader; the calling method's using blocks release the
            // command and connection it depends on.
            return objBoxMASList;
        }
    }
}
