/*
 * Provides create, update, read-by-id, list, delete and status operations for delivery mode
 * records, each a single stored procedure call. Every method opens its own connection from
 * DataFactory and releases it with using, so calls share no state and may come in any order.
 * Create returns the key the procedure produces. Update, Delete and Active return true or false
 * from the scalar the procedure returns. GetByID maps one row directly, while List passes the open
 * reader to a private List overload that maps each row with DBNull checks. A SqlException becomes
 * a plain Exception carrying ERPExceptionlog.DbException, and other errors are rewrapped with the
 * original inside.
 */
using System.Data;
using CoreDomain;
using PlatformBaseLibrary;
using System.Data.SqlClient;


namespace PlatformDataAccess.DataAccessMgr
{

    /// <summary>
    /// Stateless: each method creates, uses and releases its own connection and command.
    /// </summary>
    public class DeliveryModeMASDBMgr
    {


        /// <summary>
        /// Passes the audit, ownership and status fields plus EntityId to CREATEDeliveryModeMAS,
        /// then stores the procedure's first returned value in the DTO's Id, which changes the
        /// caller's object. A result of 17 sets Id to 17 and returns 17. A null result, when no row
        /// comes back, converts to 0.
        /// </summary>
        internal int Create(DeliveryModeMASDTO objDeliveryModeMAS)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("CREATEDeliveryModeMAS", con))
                    {

                        cmd.CommandType = CommandType.StoredProcedure;

                        // Id is sent on create as well, but the value kept afterwards is the one
                        // the procedure returns, not this input.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objDeliveryModeMAS.Id));

                        cmd.Parameters.Add(DataFactory.CreateParameter("DeliveryModeCode", objDeliveryModeMAS.DeliveryModeCode));

                        cmd.Parameters.Add(DataFactory.CreateParameter("DeliveryModeDesc", objDeliveryModeMAS.DeliveryModeDesc));

                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objDeliveryModeMAS.ModifiedBy));

                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objDeliveryModeMAS.ModifiedAt));

                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objDeliveryModeMAS.CreatedBy));

                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objDeliveryModeMAS.CreatedAt));

                        cmd.Parameters.Add(DataFactory.CreateParameter("HospitalId", objDeliveryModeMAS.HospitalId));

                        cmd.Parameters.Add(DataFactory.CreateParameter("BranchId", objDeliveryModeMAS.BranchId));

                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objDeliveryModeMAS.IsActive));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EntityId", objDeliveryModeMAS.EntityId));

                        // Convert.ToInt32 accepts numeric or numeric-string results. A DBNull
                        // result would throw InvalidCastException, which the general catch below
                        // rewraps.
                        objDeliveryModeMAS.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }

            }

            catch (System.Data.SqlClient.SqlException)
            {
                // The SqlException's own details are discarded; only the fixed
                // ERPExceptionlog.DbException message reaches the caller.
                throw new System.Exception(ERPExceptionlog.DbException);
            }


            // Catch Exception to check exception is db related or application related
            catch (System.Exception ex)
            {
                // Keeps the message and nests the original exception. The exception raised by the
                // SqlException handler above is not caught here, since sibling catch clauses do
                // not catch each other's throws.
                throw new System.Exception(ex.Message, ex);
            }
            finally
            {
                // Reached after the using block has disposed the connection. Close is called only
                // if State still reports something other than Closed.
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }

            return objDeliveryModeMAS.Id;
        }

        /// <summary>
        /// Sends the DTO's fields to UPDATEDeliveryModeMAS and treats the scalar result as a count.
        /// A result of 1 gives true, and 0 gives false. If the procedure produces no result set,
        /// ExecuteScalar returns null, which converts to 0 and also reports false.
        /// </summary>
        internal bool Update(DeliveryModeMASDTO objDeliveryModeMAS)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("UPDATEDeliveryModeMAS", con))
                    {

                        cmd.CommandType = CommandType.StoredProcedure;

                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objDeliveryModeMAS.Id));

                        cmd.Parameters.Add(DataFactory.CreateParameter("DeliveryModeCode", objDeliveryModeMAS.DeliveryModeCode));

                        cmd.Parameters.Add(DataFactory.CreateParameter("DeliveryModeDesc", objDeliveryModeMAS.DeliveryModeDesc));

                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objDeliveryModeMAS.ModifiedBy));

                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objDeliveryModeMAS.ModifiedAt));

                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objDeliveryModeMAS.CreatedBy));

                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objDeliveryModeMAS.CreatedAt));

                        cmd.Parameters.Add(DataFactory.CreateParameter("HospitalId", objDeliveryModeMAS.HospitalId));

                        cmd.Parameters.Add(DataFactory.CreateParameter("BranchId", objDeliveryModeMAS.BranchId));

                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objDeliveryModeMAS.IsActive));

                        // The procedure's result decides the outcome; returning from inside the
                        // using and try still runs disposal and the finally block.
                        int rowAffected = Convert.ToInt32(cmd.ExecuteScalar());

                        if (rowAffected > 0)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }

            catch (System.Data.SqlClient.SqlException)
            {
                throw new System.Exception(ERPExceptionlog.DbException);
            }


            // Catch Exception to check exception is db related or application related
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message, ex);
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
        /// Looks up one record by Id through GETDeliveryModeMASByID. It returns null when no row
        /// comes back. If several rows come back, each one replaces the object and the last wins.
        /// </summary>
        internal DeliveryModeMASDTO GetByID(int Id)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            DeliveryModeMASDTO objDeliveryModeMAS = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    // Opens the connection only when DataFactory hands it back closed; one that is
                    // already open is used as it is.
                    if (con.State == System.Data.ConnectionState.Closed)
                        con.Open();

                    using (cmd = DataFactory.CreateCommand("GETDeliveryModeMASByID", con))
                    {

                        cmd.CommandType = CommandType.StoredProcedure;

                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));

                        reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            objDeliveryModeMAS = new DeliveryModeMASDTO();

                            // Unlike the list mapping, these reads have no DBNull checks, so a
                            // NULL in an integer, date or boolean column throws
                            // InvalidCastException, which the general catch rewraps. This mapping
                            // also leaves IsDeleted and RowNumber unset.
                            objDeliveryModeMAS.Id = Convert.ToInt32(reader["Id"]);

                            objDeliveryModeMAS.DeliveryModeCode = Convert.ToString(reader["DeliveryModeCode"]);

                            objDeliveryModeMAS.DeliveryModeDesc = Convert.ToString(reader["DeliveryModeDesc"]);

                            objDeliveryModeMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);

                            objDeliveryModeMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);

                            objDeliveryModeMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);

                            objDeliveryModeMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);

                            objDeliveryModeMAS.HospitalId = Convert.ToInt32(reader["HospitalId"]);

                            objDeliveryModeMAS.BranchId = Convert.ToInt32(reader["BranchId"]);

                            // IsActive is read as a boolean here, so the column must convert to
                            // bool; a bit column does.
                            objDeliveryModeMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                        }
                    }
                }
            }

            catch (System.Data.SqlClient.SqlException)
            {
                throw new System.Exception(ERPExceptionlog.DbException);
            }


            // Catch Exception to check exception is db related or application related
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message, ex);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }

            return objDeliveryModeMAS;
        }

        /// <summary>
        /// Runs ListDeliveryModeMAS and maps every row while the connection is still open. The
        /// mapping cannot move after the using block, because the reader is unusable once its
        /// connection closes.
        /// </summary>
        internal List<DeliveryModeMASDTO> List()
        {
            List<DeliveryModeMASDTO> list = null;
            IDbConnection connection = null;
            IDbCommand command = null;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (command = DataFactory.CreateCommand("ListDeliveryModeMAS", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        IDataReader reader = command.ExecuteReader();
                        list = this.List(reader);
                    }
                }

                // The finally block still runs after this return.
                return list;
            }
            catch (System.Data.SqlClient.SqlException)
            {
                throw new System.Exception(ERPExceptionlog.DbException);
            }
            //catch Exception to check exception is db related or application related
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message, e);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Calls DELETEDeliveryModeMASByID for one Id and reports true only when the returned
        /// scalar converts to a number above 0. With no result set the value is null, which
        /// converts to 0 and gives false.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            bool result = false;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    if (con.State == System.Data.ConnectionState.Closed)
                        con.Open();

                    using (cmd = DataFactory.CreateCommand("DELETEDeliveryModeMASByID", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;

                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));

                        // A result of 1 sets result to true. A result of 0 or null leaves the
                        // initial false in place.
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            result = true;
                        }
                    }
                }
            }

            catch (System.Data.SqlClient.SqlException)
            {
                throw new System.Exception(ERPExceptionlog.DbException);
            }


            // Catch Exception to check exception is db related or application related
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message, ex);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// Sends Status unchanged to ActiveDeliveryModeMASByID, so the same call serves both true
        /// and false. It returns true only if the procedure's scalar is above 0: a result of 1
        /// gives true, and 0 or null gives false.
        /// </summary>
        internal bool Active(int id, bool Status)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            bool result = false;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    if (con.State == System.Data.ConnectionState.Closed)
                        con.Open();

                    using (cmd = DataFactory.CreateCommand("ActiveDeliveryModeMASByID", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;

                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Status", Status));

                        // The outcome rests entirely on the number the procedure selects back, not
                        // on a rows-affected count from the provider.
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            result = true;
                        }
                    }
                }
            }

            catch (System.Data.SqlClient.SqlException)
            {
                throw new System.Exception(ERPExceptionlog.DbException);
            }


            // Catch Exception to check exception is db related or application related
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message, ex);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }

            return result;
        }
        #region private methods

        /// <summary>
        /// Builds one DeliveryModeMASDTO per row until the reader is exhausted, so an empty result
        /// yields an empty list. Each column is checked for DBNull first, which leaves that
        /// property at the DTO default instead of throwing. Besides the columns GetByID reads, this
        /// also maps IsDeleted and RowNumber, so the list procedure's result must include those
        /// columns for the indexer lookups to work.
        /// </summary>
        private List<DeliveryModeMASDTO> List(IDataReader reader)
        {

            List<DeliveryModeMASDTO> list = new List<DeliveryModeMASDTO>();

            DeliveryModeMASDTO objDeliveryModeMAS = null;

            try
            {
                while (reader.Read())
                {
                    // A new object per row keeps list entries independent; reusing one would make
                    // every entry point to the final row's values.
                    objDeliveryModeMAS = new DeliveryModeMASDTO();

                    if (reader["Id"] != System.DBNull.Value)
                    {
                        objDeliveryModeMAS.Id = Convert.ToInt32(reader["Id"]);
                    }

                    if (reader["DeliveryModeCode"] != System.DBNull.Value)
                    {
                        objDeliveryModeMAS.DeliveryModeCode = Convert.ToString(reader["DeliveryModeCode"]);
                    }

                    if (reader["DeliveryModeDesc"] != System.DBNull.Value)
                    {
                        objDeliveryModeMAS.DeliveryModeDesc = Convert.ToString(reader["DeliveryModeDesc"]);
                    }

                    if (reader["ModifiedBy"] != System.DBNull.Value)
                    {
                        objDeliveryModeMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }

                    if (reader["ModifiedAt"] != System.DBNull.Value)
                    {
                        objDeliveryModeMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }

                    if (reader["CreatedBy"] != System.DBNull.Value)
                    {
                        objDeliveryModeMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }

                    if (reader["CreatedAt"] != System.DBNull.Value)
                    {
                        objDeliveryModeMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }

                    if (reader["HospitalId"] != System.DBNull.Value)
                    {
                        objDeliveryModeMAS.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    }

                    if (reader["BranchId"] != System.DBNull.Value)
                    {
                        objDeliveryModeMAS.BranchId = Convert.ToInt32(reader["BranchId"]);
                    }

                    if (reader["IsActive"] != System.DBNull.Value)
                    {
                        objDeliveryModeMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }

                    if (reader["IsDeleted"] != System.DBNull.Value)
                    {
                        objDeliveryModeMAS.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                    }

                    // RowNumber is taken as the procedure supplies it; nothing here computes or
                    // checks it.
                    if (reader["RowNumber"] != System.DBNull.Value)
                    {
                        objDeliveryModeMAS.RowNumber = Convert.ToInt32(reader["RowNumber"]);
                    }

                    list.Add(objDeliveryModeMAS);
                }
            }

            catch (System.Data.SqlClient.SqlException)
            {
                // A SqlException raised while rows are being read becomes the generic message
                // here, and the public List then wraps that exception once more.
                throw new System.Exception(ERPExceptionlog.DbException);
            }


            // Catch Exception to check exception is db related or application related
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message, ex);
            }
            // Returned only after every row has been read; the reader itself is left to be closed
            // along with the connection in the caller.
            return list;
        }

        #endregion

    }


}
