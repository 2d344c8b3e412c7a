/*
 * Maps rows of a document-type table to DocTypeMasterDTO objects and back, using one stored
 * procedure each to create, update, fetch by id, list and delete. Every operation opens its own
 * connection from DataFactory, runs one stored-procedure command and closes it, so calls share no
 * state and need no set order. The parameterless List passes its open reader to the private
 * List(IDataReader) overload, which maps rows and skips NULL columns. A SqlException surfaces as a
 * plain Exception carrying ERPExceptionlog.DbException, and other failures are rewrapped with
 * their own message.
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
    /// Has no fields, so each method stands alone and one instance can serve any number of calls.
    /// </summary>
    public class DocTypeMasterDBMgr
    {
        #region CRUD
        #region INSERT

        /// <summary>
        /// function is used to Create Record
        /// </summary>
        /// <param name="objDocTypeMaster"></param>
        internal int Create(DocTypeMasterDTO objDocTypeMaster)
        {
            // Declared outside the try so the finally block can still reach the connection after
            // the using block has ended.
            IDbConnection objDBConnection = null;
            IDbCommand objDBCommand = null;
            try
            {
                using (objDBConnection = DataFactory.CreateConnection())
                {
                    objDBConnection.Open();
                    using (objDBCommand = DataFactory.CreateCommand("CREATEDocTypeMaster", objDBConnection))
                    {
                        objDBCommand.CommandType = CommandType.StoredProcedure;
                        // Update sends the same six DTO properties in the same order, so a new
                        // column has to be added in both places and in both row readers below.
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("Id", objDocTypeMaster.Id));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("DocType", objDocTypeMaster.DocType));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("DocName", objDocTypeMaster.DocName));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("FormId", objDocTypeMaster.FormId));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("IsActive", objDocTypeMaster.IsActive));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("IsDelete", objDocTypeMaster.IsDelete));

                        // ExecuteScalar yields the first column of the first row the procedure
                        // returns. That value is written back into the caller's DTO, so the
                        // argument is changed as well as the id returned; for example, a result of
                        // 17 sets objDocTypeMaster.Id to 17 and returns 17. If no row comes back,
                        // Convert.ToInt32 gets null and yields 0.
                        objDocTypeMaster.Id = Convert.ToInt32(objDBCommand.ExecuteScalar());
                    }
                }
            }
            catch (SqlException)
            {
                // The compiler requires this SqlException handler to come before the general
                // Exception handler. The new Exception's message is ERPExceptionlog.DbException,
                // and the SqlException is not attached as its inner exception.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception expErr)
            {
                // Any other failure is rethrown as a plain Exception with the same message and the
                // original kept as InnerException. A null DTO argument, which causes a
                // NullReferenceException on the first property read, is one such failure.
                throw new Exception(expErr.Message, expErr);
            }
            finally
            {
                if (objDBConnection.State != ConnectionState.Closed) objDBConnection.Close();
            }
            return objDocTypeMaster.Id;
        }
        #endregion INSERT

        #region UPDATE

        /// <summary>
        /// function is used to Update the record
        /// </summary>
        /// <param name="objDocTypeMaster"></param>
        internal bool Update(DocTypeMasterDTO objDocTypeMaster)
        {
            IDbConnection objDBConnection = null;
            IDbCommand objDBCommand = null;
            int rowCount = 0;
            try
            {
                using (objDBConnection = DataFactory.CreateConnection())
                {
                    objDBConnection.Open();
                    using (objDBCommand = DataFactory.CreateCommand("UPDATEDocTypeMaster", objDBConnection))
                    {
                        objDBCommand.CommandType = CommandType.StoredProcedure;
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("Id", objDocTypeMaster.Id));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("DocType", objDocTypeMaster.DocType));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("DocName", objDocTypeMaster.DocName));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("FormId", objDocTypeMaster.FormId));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("IsActive", objDocTypeMaster.IsActive));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("IsDelete", objDocTypeMaster.IsDelete));

                        // The scalar result is read as a count of changed rows. For example, 1
                        // leads to true below, while 0 or an empty result (null converts to 0)
                        // leads to false. A non-numeric result throws and is rewrapped by the
                        // general handler.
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
            // Any count above zero counts as success, and the exact number is not passed on.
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
        internal DocTypeMasterDTO GetByID(int Id)
        {
            IDbConnection objDBConnection = null;
            IDbCommand objDBCommand = null;
            IDataReader reader = null;
            // Stays null unless the reader yields a row, so an unknown id gives null rather than
            // an exception.
            DocTypeMasterDTO objDocTypeMaster = null;
            try
            {
                using (objDBConnection = DataFactory.CreateConnection())
                {
                    if (objDBConnection.State == ConnectionState.Closed) objDBConnection.Open();
                    using (objDBCommand = DataFactory.CreateCommand("GETDocTypeMasterByID", objDBConnection))
                    {
                        objDBCommand.CommandType = CommandType.StoredProcedure;
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("Id", Id));

                        reader = objDBCommand.ExecuteReader();
                        // Each row read replaces the previous DTO, so if several rows come back
                        // for one id, the last one is returned.
                        while (reader.Read())
                        {
                            objDocTypeMaster = new DocTypeMasterDTO();
                            // Unlike the private list mapper, these conversions have no DBNull
                            // checks. A NULL in Id, DocType, FormId, IsActive or IsDelete makes
                            // Convert throw InvalidCastException, which is then rewrapped, while a
                            // NULL DocName becomes an empty string.
                            objDocTypeMaster.Id = Convert.ToInt32(reader["Id"]);
                            objDocTypeMaster.DocType = Convert.ToInt32(reader["DocType"]);
                            objDocTypeMaster.DocName = Convert.ToString(reader["DocName"]);
                            objDocTypeMaster.FormId = Convert.ToInt32(reader["FormId"]);
                            objDocTypeMaster.IsActive = Convert.ToBoolean(reader["IsActive"]);
                            objDocTypeMaster.IsDelete = Convert.ToBoolean(reader["IsDelete"]);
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
            // This is null when no row matched, so a caller that uses the result without checking
            // it will throw.
            return objDocTypeMaster;
        }
        #endregion GetById
        #region List

        /// <summary>
        /// function is used to get all records
        /// </summary>
        /// <returns></returns>
        internal List<DocTypeMasterDTO> List()
        {
            List<DocTypeMasterDTO> items = null;

            IDbConnection objDBConnection = null;
            IDbCommand objDBCommand = null;
            try
            {
                // The connection is bound to both the using variable, which disposes it, and
                // objDBConnection, which the finally block checks.
                using (IDbConnection connection = objDBConnection = DataFactory.CreateConnection())
                {
                    objDBConnection.Open();
                    using (IDbCommand command = objDBCommand = DataFactory.CreateCommand("ListDocTypeMaster", objDBConnection))
                    {
                        objDBCommand.CommandType = CommandType.StoredProcedure;
                        IDataReader reader = objDBCommand.ExecuteReader();
                        // Passing the reader makes overload resolution pick the private
                        // List(IDataReader), which reads every row before the command and
                        // connection are disposed.
                        items = List(reader);
                    }
                }
                // Returning inside the try still runs the finally block first. An empty result set
                // gives an empty list, not null.
                return items;
            }
            catch (SqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception expErr)
            {
                // An Exception thrown by the mapper, including its rewrapped DbException, lands
                // here and is wrapped once more. The DbException message then appears on both the
                // outer exception and its InnerException.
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
                    using (objDBCommand = DataFactory.CreateCommand("DELETEDocTypeMasterByID", objDBConnection))
                    {
                        objDBCommand.CommandType = CommandType.StoredProcedure;
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("Id", id));

                        // As in Update, the scalar is taken as the number of rows removed. Only a
                        // positive value reports success, so a result of 0 or no result at all
                        // returns false.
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
        private List<DocTypeMasterDTO> List(IDataReader reader)
        {
            // Created before reading, so a result set with no rows still yields an empty list.
            List<DocTypeMasterDTO> objDocTypeMasterDTOList = new List<DocTypeMasterDTO>();
            DocTypeMasterDTO objDocTypeMasterDTO = null;
            try
            {
                while (reader.Read())
                {
                    objDocTypeMasterDTO = new DocTypeMasterDTO();
                    // Each column is checked for DBNull before conversion. A NULL leaves that
                    // property at whatever a new DocTypeMasterDTO holds, instead of throwing as
                    // GetByID would.
                    if (reader["Id"] != DBNull.Value)
                    {
                        objDocTypeMasterDTO.Id = Convert.ToInt32(reader["Id"]);
                    }

                    if (reader["DocType"] != DBNull.Value)
                    {
                        objDocTypeMasterDTO.DocType = Convert.ToInt32(reader["DocType"]);
                    }

                    if (reader["DocName"] != DBNull.Value)
                    {
                        objDocTypeMasterDTO.DocName = Convert.ToString(reader["DocName"]);
                    }

                    if (reader["FormId"] != DBNull.Value)
                    {
                        objDocTypeMasterDTO.FormId = Convert.ToInt32(reader["FormId"]);
                    }

                    if (reader["IsActive"] != DBNull.Value)
                    {
                        objDocTypeMasterDTO.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }

                    if (reader["IsDelete"] != DBNull.Value)
                    {
                        objDocTypeMasterDTO.IsDelete = Convert.ToBoolean(reader["IsDelete"]);
                    }

                    // Every row gets its own DTO instance, so the list entries share no objects.
                    objDocTypeMasterDTOList.Add(objDocTypeMasterDTO);
                }
            }
            catch (SqlException)
            {
                // A SqlException raised while advancing the reader becomes the DbException message
                // here, and the parameterless List then wraps that Exception again.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception expErr)
            {
                throw new Exception(expErr.Message, expErr);
            }
            return objDocTypeMasterDTOList;
        }
        #endregion Utility Functions
    }
}
