/*
 * Maps sub-group rows between SubGroupMASDTO objects and seven stored procedures: insert, update,
 * fetch by id, list all, list by group with a date range and paging, delete, and set active
 * status. Each of these seven methods opens its own DataFactory connection, runs one procedure and
 * closes the connection, so no state is shared between calls. Both list methods pass their open
 * reader to the private List(IDataReader) overload, which builds one DTO per row. SQL errors are
 * rethrown as a new Exception with the ERPExceptionlog.DbException message, and other errors are
 * rewrapped with the original kept as inner exception.
 */
using CoreDomain;
using PlatformBaseLibrary;
using System.Data;
using System.Data.SqlClient;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Has no fields; each call creates and releases its own connection, so an instance can be
    /// reused freely.
    /// </summary>
    public class SubGroupMASDBMgr
    {
        /// <summary>
        /// Inserts a new SubGroupMAS into the database.
        /// </summary>
        internal int Create(SubGroupMASDTO objSubGroupMAS)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            try
            {

                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("CREATESubGroupMAS", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        {
                            // Id is sent even though the value the procedure returns replaces it
                            // on the DTO below.
                            cmd.Parameters.Add(DataFactory.CreateParameter("Id", objSubGroupMAS.Id));
                            cmd.Parameters.Add(DataFactory.CreateParameter("Name", objSubGroupMAS.Name));
                            cmd.Parameters.Add(DataFactory.CreateParameter("Code", objSubGroupMAS.Code));
                            cmd.Parameters.Add(DataFactory.CreateParameter("GroupId", objSubGroupMAS.GroupId));
                            cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objSubGroupMAS.IsActive));
                            cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objSubGroupMAS.ModifiedBy));
                            cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objSubGroupMAS.ModifiedAt));
                            cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objSubGroupMAS.CreatedBy));
                            cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objSubGroupMAS.CreatedAt));
                            cmd.Parameters.Add(DataFactory.CreateParameter("HospitalId", objSubGroupMAS.HospitalId));
                            cmd.Parameters.Add(DataFactory.CreateParameter("BranchId", objSubGroupMAS.BranchId));
                            // EntityId is sent only on create; Update does not pass it, and
                            // neither GetByID nor List reads it back.
                            cmd.Parameters.Add(DataFactory.CreateParameter("EntityId", objSubGroupMAS.EntityId));
                        }
                        // The first column of the procedure's first row becomes the new Id and is
                        // written onto the caller's DTO. A procedure that returns no row gives
                        // null, which Convert.ToInt32 turns into 0.
                        objSubGroupMAS.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException)
            {
                // The SqlException is not attached, so the caller sees only the shared database
                // message.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Keeps the original message and passes the caught exception on as InnerException.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // The using block has already disposed the connection by now; Close is called only
                // when the state is not Closed.
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }
            return objSubGroupMAS.Id;
        }

        /// <summary>
        /// Updates a SubGroupMAS in the database.
        /// </summary>
        internal bool Update(SubGroupMASDTO objSubGroupMAS)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            // Defaults to 0, so the method returns false unless the procedure reports a positive
            // number.
            int flag = 0;
            try
            {

                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("UPDATESubGroupMAS", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        {
                            // Sends the same fields as Create except EntityId, so the update
                            // procedure receives no entity value.
                            cmd.Parameters.Add(DataFactory.CreateParameter("Id", objSubGroupMAS.Id));
                            cmd.Parameters.Add(DataFactory.CreateParameter("Name", objSubGroupMAS.Name));
                            cmd.Parameters.Add(DataFactory.CreateParameter("Code", objSubGroupMAS.Code));
                            cmd.Parameters.Add(DataFactory.CreateParameter("GroupId", objSubGroupMAS.GroupId));
                            cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objSubGroupMAS.IsActive));
                            cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objSubGroupMAS.ModifiedBy));
                            cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objSubGroupMAS.ModifiedAt));
                            cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objSubGroupMAS.CreatedBy));
                            cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objSubGroupMAS.CreatedAt));
                            cmd.Parameters.Add(DataFactory.CreateParameter("HospitalId", objSubGroupMAS.HospitalId));
                            cmd.Parameters.Add(DataFactory.CreateParameter("BranchId", objSubGroupMAS.BranchId));
                        }
                        // Example: a procedure that selects 1 makes Update return true; selecting
                        // 0, or returning no row at all (null converts to 0), makes it return
                        // false.
                        flag = Convert.ToInt32(cmd.ExecuteScalar());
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
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }
            if (0 < flag) return true;
            return false;
        }

        /// <summary>
        /// Gets SubGroupMAS by id.
        /// </summary>
        internal SubGroupMASDTO GetByID(int Id)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            // Remains null when no row matches, and that null is what the caller receives.
            SubGroupMASDTO dtoSubGroupMAS = null;
            try
            {

                using (con = DataFactory.CreateConnection())
                {
                    if (con.State == ConnectionState.Closed)
                    {
                        con.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("GETSubGroupMASByID", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        {
                            cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        }
                        reader = cmd.ExecuteReader();
                        // A new DTO is built for each row read, so with several rows the last one
                        // wins.
                        while (reader.Read())
                        {
                            dtoSubGroupMAS = new SubGroupMASDTO();
                            // No DBNull checks here, unlike List(IDataReader); IsDeleted and
                            // RowNumber are not read, so they keep their defaults.
                            dtoSubGroupMAS.Id = Convert.ToInt32(reader["Id"]);
                            dtoSubGroupMAS.Name = Convert.ToString(reader["Name"]);
                            dtoSubGroupMAS.Code = Convert.ToString(reader["Code"]);
                            dtoSubGroupMAS.GroupId = Convert.ToInt32(reader["GroupId"]);
                            dtoSubGroupMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                            dtoSubGroupMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            dtoSubGroupMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            dtoSubGroupMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            dtoSubGroupMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            dtoSubGroupMAS.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                            dtoSubGroupMAS.BranchId = Convert.ToInt32(reader["BranchId"]);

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
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }
            return dtoSubGroupMAS;
        }

        /// <summary>
        /// Gets List of SubGroupMAS.
        /// </summary>

        internal List<SubGroupMASDTO> List()
        {
            List<SubGroupMASDTO> objSubGroupMAS = null;
            IDbConnection con = null;
            IDbCommand cmd = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("ListSubGroupMAS", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The reader is read to the end by the private overload while the
                        // connection is still open; the using blocks then dispose the command and
                        // connection.
                        IDataReader reader = cmd.ExecuteReader();
                        objSubGroupMAS = List(reader);
                    }
                }

                // Returned inside the try; the finally still runs before control leaves the
                // method.
                return objSubGroupMAS;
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
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }
        }
        /// <summary>
        /// Lists sub-groups for one group id within a start and end date. pageSize and pageNum
        /// default to 0 and are passed unchanged, so how 0 is treated is up to the procedure. Rows
        /// are mapped by the same private overload as List().
        /// </summary>
        internal List<SubGroupMASDTO> ListSubGroupMASByGroupMASID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            List<SubGroupMASDTO> objSubGroupMAS = null;
            IDbConnection con = null;
            IDbCommand cmd = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("ListSubGroupMASByGroupMAS", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The parameter is named ID here, while the other procedures in this class
                        // receive Id.
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        

                        // Both dates are sent as given; this method does not check that startDate
                        // comes before endDate.
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                       
                      
                      
                        // PageNum is added before PageSize; the command's parameter collection
                        // therefore lists them in that order.
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = cmd.ExecuteReader();
                        // The mapping reads RowNumber when the result provides it, so paged
                        // results can carry each row's position.
                        objSubGroupMAS = List(reader);
                    }
                }

                return objSubGroupMAS;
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
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }
        }
        /// <summary>
        /// Deletes SubGroupMAS by id.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            bool blnDelete = false;
            try
            {

                using (con = DataFactory.CreateConnection())
                {
                    if (con.State == ConnectionState.Closed)
                    {
                        con.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("DELETESubGroupMASByID", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        {
                            cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        }
                        // Any positive scalar means the delete succeeded; zero, or no result row
                        // (null converts to 0), leaves blnDelete false.
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            blnDelete = true;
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
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }
            return blnDelete;
        }
        /// <summary>
        /// Sets the active status of SubGroupMAS by id.
        /// </summary>
        internal bool Active(int id, bool Status)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            // Reused as the success flag for the status change; it stays false unless the
            // procedure returns a positive number.
            bool blnDelete = false;
            try
            {

                using (con = DataFactory.CreateConnection())
                {
                    if (con.State == ConnectionState.Closed)
                    {
                        con.Open();
                    }


                    using (cmd = DataFactory.CreateCommand("ActiveSubGroupMASByID", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        {
                            cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                            // Status is sent as given, so the same method can switch a sub-group
                            // to active (true) or inactive (false).
                            cmd.Parameters.Add(DataFactory.CreateParameter("Status", Status));
                        }
                        // Example: calling Active(5, false) returns true only when the procedure's
                        // first column is greater than 0; no row or 0 gives false.
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            blnDelete = true;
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
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }
            return blnDelete;
        }

        /// <summary>
        /// Lists SubGroupMAS into DTO.
        /// </summary>
        private List<SubGroupMASDTO> List(IDataReader reader)
        {
            // Created before reading, so an empty result set yields an empty list rather than
            // null.
            List<SubGroupMASDTO> objSubGroupMASList = new List<SubGroupMASDTO>();
            SubGroupMASDTO objSubGroupMAS = null;
            try
            {
                while (reader.Read())
                {
                    objSubGroupMAS = new SubGroupMASDTO();
                    // Each column is copied only when it is not DBNull; NULL columns leave the
                    // DTO's default values.
                    if (reader["Id"] != DBNull.Value)
                    {
                        objSubGroupMAS.Id = Convert.ToInt32(reader["Id"]);
                    }

                    if (reader["Name"] != DBNull.Value)
                    {
                        objSubGroupMAS.Name = Convert.ToString(reader["Name"]);
                    }

                    if (reader["Code"] != DBNull.Value)
                    {
                        objSubGroupMAS.Code = Convert.ToString(reader["Code"]);
                    }

                    if (reader["GroupId"] != DBNull.Value)
                    {
                        objSubGroupMAS.GroupId = Convert.ToInt32(reader["GroupId"]);
                    }

                    if (reader["IsActive"] != DBNull.Value)
                    {
                        objSubGroupMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }

                    // IsDeleted is never sent by Create or Update but is read here, so every
                    // procedure whose reader comes here must return that column.
                    if (reader["IsDeleted"] != DBNull.Value)
                    {
                        objSubGroupMAS.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                    }

                    if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        objSubGroupMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }

                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        objSubGroupMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }

                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        objSubGroupMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }

                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        objSubGroupMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }

                    // HospitalId and BranchId are read here and sent by both Create and Update, so
                    // they round-trip through all three paths.
                    if (reader["HospitalId"] != DBNull.Value)
                    {
                        objSubGroupMAS.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    }

                    if (reader["BranchId"] != DBNull.Value)
                    {
                        objSubGroupMAS.BranchId = Convert.ToInt32(reader["BranchId"]);
                    }

                    // RowNumber is read for both List() and ListSubGroupMASByGroupMASID, so both
                    // list procedures must return this column, even when paging is not used.
                    if (reader["RowNumber"] != DBNull.Value)
                    {
                        objSubGroupMAS.RowNumber = Convert.ToInt32(reader["RowNumber"]);
                    }



                    objSubGroupMASList.Add(objSubGroupMAS);
                }
            }
            catch (SqlException)
            {
                // Errors raised while reading are translated here; the calling list method then
                // catches this Exception and wraps it again under the same message.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objSubGroupMASList;
        }
    }
}
