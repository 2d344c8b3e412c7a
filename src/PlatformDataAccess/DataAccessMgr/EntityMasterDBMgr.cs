/*
 * Reads and writes EntityMasterDTO records through stored procedures that create, update, fetch
 * one by id, list all and delete by id. Each call opens a fresh connection from DataFactory, runs
 * one stored-procedure command and closes it, so calls share no state and need no set order.
 * List() hands its reader to the private List(IDataReader) overload, which maps rows while
 * skipping NULL columns; GetByID maps its row directly without such checks. Database errors become
 * an Exception carrying ERPExceptionlog.DbException, and other errors are rewrapped with their
 * original message.
 */
#region NameSpaces

using CoreDomain;
using PlatformBaseLibrary;
using System.Data;
using System.Data.SqlClient;

#endregion NameSpaces

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Holds nothing between calls, since every method builds and disposes its own connection and
    /// command.
    /// </summary>
    public class EntityMasterDBMgr
    {
        #region CRUD
        #region INSERT

        /// <summary>
        /// function is used to Create Record
        /// </summary>
        /// <param name="objEntityMaster"></param>
        internal int Create(EntityMasterDTO objEntityMaster)
        {
            // Kept outside the try so the finally block can still see the connection once the
            // using block has ended.
            IDbConnection objDBConnection = null;
            IDbCommand objDBCommand = null;
            try
            {
                using (objDBConnection = DataFactory.CreateConnection())
                {
                    objDBConnection.Open();
                    using (objDBCommand = DataFactory.CreateCommand("CREATEEntityMaster", objDBConnection))
                    {
                        objDBCommand.CommandType = CommandType.StoredProcedure;
                        // Eight values go to the procedure, including both timestamps. CreatedAt
                        // and ModifiedAt are taken as they are set on the DTO and are not
                        // generated here.
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("ID", objEntityMaster.ID));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("Name", objEntityMaster.Name));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("ModuleId", objEntityMaster.ModuleId));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("Priority", objEntityMaster.Priority));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objEntityMaster.CreatedAt));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objEntityMaster.ModifiedAt));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("IsActive", objEntityMaster.IsActive));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("IsDeleted", objEntityMaster.IsDeleted));

                        // The scalar result becomes the new ID and is stored on the passed DTO
                        // before being returned. For example, if the procedure selects 42,
                        // objEntityMaster.ID becomes 42 and 42 is returned. With no result row the
                        // value is null, which converts to 0.
                        objEntityMaster.ID = Convert.ToInt32(objDBCommand.ExecuteScalar());
                    }
                }
            }
            catch (SqlException)
            {
                // SqlException must be caught before Exception or the compiler rejects the second
                // handler. The replacement Exception carries only ERPExceptionlog.DbException as
                // its message, and the SqlException details are not attached.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception expErr)
            {
                // Everything else, including a NullReferenceException from a null argument, is
                // rethrown with the same message and the original as its inner exception.
                throw new Exception(expErr.Message, expErr);
            }
            finally
            {
                if (objDBConnection.State != ConnectionState.Closed) objDBConnection.Close();
            }
            // This line is reached only when no exception escaped, so the returned ID is the one
            // the procedure produced.
            return objEntityMaster.ID;
        }
        #endregion INSERT

        #region UPDATE

        /// <summary>
        /// function is used to Update the record
        /// </summary>
        /// <param name="objEntityMaster"></param>
        internal bool Update(EntityMasterDTO objEntityMaster)
        {
            IDbConnection objDBConnection = null;
            IDbCommand objDBCommand = null;
            int rowCount = 0;
            try
            {
                using (objDBConnection = DataFactory.CreateConnection())
                {
                    objDBConnection.Open();
                    using (objDBCommand = DataFactory.CreateCommand("UPDATEEntityMaster", objDBConnection))
                    {
                        objDBCommand.CommandType = CommandType.StoredProcedure;
                        // Sends the same eight values as Create, so whatever CreatedAt the DTO
                        // holds is passed to the procedure as well.
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("ID", objEntityMaster.ID));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("Name", objEntityMaster.Name));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("ModuleId", objEntityMaster.ModuleId));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("Priority", objEntityMaster.Priority));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objEntityMaster.CreatedAt));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objEntityMaster.ModifiedAt));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("IsActive", objEntityMaster.IsActive));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("IsDeleted", objEntityMaster.IsDeleted));

                        // The scalar is read as a row count. For example, 1 leads to true below,
                        // while 0 or an empty result (null converts to 0) leads to false.
                        rowCount = Convert.ToInt32(objDBCommand.ExecuteScalar());
                    }
                }
            }
            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception expErr)
            {
                throw new Exception(expErr.Message, expErr);
            }
            finally
            {
                if (objDBConnection.State != ConnectionState.Closed) objDBConnection.Close();
            }
            // Any count above zero means success, and the exact number is not passed on.
            if (rowCount > 0) return true;

            return false;
        }
        #endregion UPDATE

        #region GetById
        /// <summary>
        /// Function is used to get record by id
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        internal EntityMasterDTO GetByID(int Id)
        {
            IDbConnection objDBConnection = null;
            IDbCommand objDBCommand = null;
            IDataReader reader = null;
            // Remains null when the procedure returns no row, which is how a missing id reaches
            // the caller.
            EntityMasterDTO objEntityMaster = null;
            try
            {
                using (objDBConnection = DataFactory.CreateConnection())
                {
                    if (objDBConnection.State == ConnectionState.Closed) objDBConnection.Open();
                    using (objDBCommand = DataFactory.CreateCommand("GETEntityMasterByID", objDBConnection))
                    {
                        objDBCommand.CommandType = CommandType.StoredProcedure;
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("Id", Id));

                        reader = objDBCommand.ExecuteReader();
                        // If several rows come back, each one overwrites the previous DTO and only
                        // the final row is returned.
                        while (reader.Read())
                        {
                            objEntityMaster = new EntityMasterDTO();
                            // Convert.ToInt16 narrows ID, ModuleId and Priority to 16 bits, so a
                            // stored value above 32767 throws OverflowException. There are no
                            // DBNull checks either, so a NULL in any column other than Name throws
                            // InvalidCastException. Both exceptions are rewrapped by the general
                            // handler.
                            objEntityMaster.ID = Convert.ToInt16(reader["ID"]);
                            objEntityMaster.Name = Convert.ToString(reader["Name"]);
                            objEntityMaster.ModuleId = Convert.ToInt16(reader["ModuleId"]);
                            objEntityMaster.Priority = Convert.ToInt16(reader["Priority"]);
                            objEntityMaster.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objEntityMaster.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            objEntityMaster.IsActive = Convert.ToBoolean(reader["IsActive"]);
                            objEntityMaster.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                        }
                    }
                }
            }
            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception expErr)
            {
                throw new Exception(expErr.Message, expErr);
            }
            finally
            {
                if (objDBConnection.State != ConnectionState.Closed) objDBConnection.Close();
            }
            // Null when nothing matched, so a caller that uses the result without a check will
            // throw.
            return objEntityMaster;
        }
        #endregion GetById
        #region List

        /// <summary>
        /// function is used to get all records
        /// </summary>
        /// <returns></returns>
        internal List<EntityMasterDTO> List()
        {
            List<EntityMasterDTO> items = null;

            IDbConnection objDBConnection = null;
            IDbCommand objDBCommand = null;
            try
            {
                // Assigning to both names lets the using statement dispose the connection while
                // the finally block still refers to it through objDBConnection.
                using (IDbConnection connection = objDBConnection = DataFactory.CreateConnection())
                {
                    objDBConnection.Open();
                    using (IDbCommand command = objDBCommand = DataFactory.CreateCommand("ListEntityMaster", objDBConnection))
                    {
                        objDBCommand.CommandType = CommandType.StoredProcedure;
                        IDataReader reader = objDBCommand.ExecuteReader();
                        // Passing the reader selects the private overload, which reads every row
                        // before the using blocks dispose the command and connection.
                        items = List(reader);
                    }
                }
                // Returning inside the try still runs the finally block first. With no rows the
                // result is an empty list rather than null.
                return items;
            }
            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception expErr)
            {
                // Exceptions from the mapper arrive here as plain Exception, even one that began
                // as a SqlException, so they are wrapped a second time.
                throw new Exception(expErr.Message, expErr);
            }
            finally
            {
                if (objDBConnection.State != ConnectionState.Closed) objDBConnection.Close();
            }
        }

        #endregion List

        #region DELETE
        /// <summary>
        /// This function is used to Delete the records
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        internal bool Delete(int id)
        {
            IDbConnection objDBConnection = null;
            IDbCommand objDBCommand = null;
            bool isDeleted = false;
            try
            {
                using (objDBConnection = DataFactory.CreateConnection())
                {
                    if (objDBConnection.State == ConnectionState.Closed) objDBConnection.Open();
                    using (objDBCommand = DataFactory.CreateCommand("DELETEEntityMasterByID", objDBConnection))
                    {
                        objDBCommand.CommandType = CommandType.StoredProcedure;
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("Id", id));

                        // Deletion counts as done only when the procedure's scalar is positive. A
                        // result of 0, or no result at all, leaves isDeleted false.
                        int rowAffected = Convert.ToInt32(objDBCommand.ExecuteScalar());
                        if (rowAffected > 0) isDeleted = true;
                    }
                }
            }
            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception expErr)
            {
                throw new Exception(expErr.Message, expErr);
            }
            finally
            {
                if (objDBConnection.State != ConnectionState.Closed) objDBConnection.Close();
            }

            // False is returned both when nothing was removed and when the procedure gave no
            // result; failures throw instead of returning.
            return isDeleted;
        }
        #endregion DELETE
        #endregion CRUD

        #region Utility Functions

        /// <summary>
        /// function is used to build the records from the reader
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private List<EntityMasterDTO> List(IDataReader reader)
        {
            // Created before reading, so an empty result still returns an empty list.
            List<EntityMasterDTO> objEntityMasterDTOList = new List<EntityMasterDTO>();
            EntityMasterDTO objEntityMasterDTO = null;
            try
            {
                while (reader.Read())
                {
                    objEntityMasterDTO = new EntityMasterDTO();
                    // Every column is guarded against DBNull. A NULL column is skipped, and the
                    // property keeps the value a new EntityMasterDTO starts with.
                    if (reader["ID"] != DBNull.Value)
                    {
                        // The same 16-bit narrowing as in GetByID applies here to ID, ModuleId and
                        // Priority, so values above 32767 throw.
                        objEntityMasterDTO.ID = Convert.ToInt16(reader["ID"]);
                    }

                    if (reader["Name"] != DBNull.Value)
                    {
                        objEntityMasterDTO.Name = Convert.ToString(reader["Name"]);
                    }

                    if (reader["ModuleId"] != DBNull.Value)
                    {
                        objEntityMasterDTO.ModuleId = Convert.ToInt16(reader["ModuleId"]);
                    }

                    if (reader["Priority"] != DBNull.Value)
                    {
                        objEntityMasterDTO.Priority = Convert.ToInt16(reader["Priority"]);
                    }

                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        // A NULL timestamp is skipped here, while GetByID would throw on the same
                        // row.
                        objEntityMasterDTO.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }

                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        objEntityMasterDTO.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }

                    if (reader["IsActive"] != DBNull.Value)
                    {
                        objEntityMasterDTO.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }

                    if (reader["IsDeleted"] != DBNull.Value)
                    {
                        objEntityMasterDTO.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                    }

                    // Each row gets its own DTO instance, so the list entries share no objects.
                    objEntityMasterDTOList.Add(objEntityMasterDTO);
                }
            }
            catch (SqlException)
            {
                // A SqlException from reader.Read() becomes the DbException message here, and
                // List() then wraps that Exception once more.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception expErr)
            {
                throw new Exception(expErr.Message, expErr);
            }
            return objEntityMasterDTOList;
        }
        #endregion Utility Functions
    }
}
