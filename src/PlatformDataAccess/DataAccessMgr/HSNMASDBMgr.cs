/*
 * Stores and reads HSN master records through stored procedures, sending HSNMASDTO values as
 * parameters named the same as its properties and mapping result columns back into DTOs. Each
 * internal method opens its own connection from DataFactory, runs one procedure and closes the
 * connection again, so calls share no state and need no set order. Inserts, updates, deletes and
 * status changes read a single scalar from the procedure and turn it into an id or a true/false
 * outcome. Reads build DTOs from a data reader, and List hands row mapping to a private overload.
 * Every method rethrows SQL errors as an Exception carrying ERPExceptionlog.DbException's message,
 * and wraps all other errors with their original message.
 */
using CoreDomain;
using PlatformBaseLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Has no fields, so nothing carries over from one call to the next.
    /// </summary>
    public class HSNMASDBMgr
    {
        /// <summary>
        /// Inserts a record by sending all twelve DTO values, EntityId included, to CREATEHSNMAS,
        /// and takes the first column of the first row the procedure returns as the new Id. The DTO
        /// passed in is changed: its Id is overwritten with that value, which is also the return
        /// value.
        /// </summary>
        internal int Create(HSNMASDTO objHSNMAS)
        {
            IDbConnection connection = null;
            IDbCommand command = null;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (command = DataFactory.CreateCommand("CREATEHSNMAS", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        // The names given here must match the procedure's parameter names. The
                        // incoming Id is sent too, even though the result then replaces it.
                        command.Parameters.Add(DataFactory.CreateParameter("Id", objHSNMAS.Id));
                        command.Parameters.Add(DataFactory.CreateParameter("HSNCode", objHSNMAS.HSNCode));
                        command.Parameters.Add(DataFactory.CreateParameter("HSNName", objHSNMAS.HSNName));
                        command.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objHSNMAS.CreatedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objHSNMAS.CreatedAt));
                        command.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objHSNMAS.ModifiedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objHSNMAS.ModifiedAt));
                        command.Parameters.Add(DataFactory.CreateParameter("HospitalId", objHSNMAS.HospitalId));
                        command.Parameters.Add(DataFactory.CreateParameter("BranchId", objHSNMAS.BranchId));
                        command.Parameters.Add(DataFactory.CreateParameter("IsActive", objHSNMAS.IsActive));
                        command.Parameters.Add(DataFactory.CreateParameter("Code", objHSNMAS.Code));
                        command.Parameters.Add(DataFactory.CreateParameter("EntityId", objHSNMAS.EntityId));
                        // Convert.ToInt32 turns a null scalar (no row returned) into 0, so the
                        // caller gets Id 0. A DBNull value throws InvalidCastException instead,
                        // which the general catch below wraps.
                        objHSNMAS.Id = Convert.ToInt32(command.ExecuteScalar());
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                // Only the ERPExceptionlog.DbException text reaches the caller; the SqlException
                // is not attached as an inner exception.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception e)
            {
                // Non-SQL errors, such as the InvalidCastException above, are rethrown with the
                // same message and the original exception as inner exception.
                throw new Exception(e.Message, e);
            }
            finally
            {
                // Runs on both the normal and the exception paths, after the using blocks have
                // disposed the connection, and closes it only if its State is not already Closed.
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            return objHSNMAS.Id;
        }

        /// <summary>
        /// Sends the same values as Create except EntityId, which is not passed to UPDATEHSNMAS.
        /// The result depends only on the scalar the procedure returns, not on a row count reported
        /// by the provider.
        /// </summary>
        internal bool Update(HSNMASDTO objHSNMAS)
        {
            IDbConnection connection = null;
            IDbCommand command = null;
            int i = 0;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (command = DataFactory.CreateCommand("UPDATEHSNMAS", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("Id", objHSNMAS.Id));
                        command.Parameters.Add(DataFactory.CreateParameter("HSNCode", objHSNMAS.HSNCode));
                        command.Parameters.Add(DataFactory.CreateParameter("HSNName", objHSNMAS.HSNName));
                        command.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objHSNMAS.CreatedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objHSNMAS.CreatedAt));
                        command.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objHSNMAS.ModifiedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objHSNMAS.ModifiedAt));
                        command.Parameters.Add(DataFactory.CreateParameter("HospitalId", objHSNMAS.HospitalId));
                        command.Parameters.Add(DataFactory.CreateParameter("BranchId", objHSNMAS.BranchId));
                        command.Parameters.Add(DataFactory.CreateParameter("IsActive", objHSNMAS.IsActive));
                        command.Parameters.Add(DataFactory.CreateParameter("Code", objHSNMAS.Code));
                        // For example, a procedure returning 1 gives i = 1 and the method returns
                        // true. Returning 0, or no row at all (null converts to 0), gives false.
                        i = Convert.ToInt32(command.ExecuteScalar());
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            // Only values above zero count as success; a negative value returns false, just as
            // zero does.
            if (i > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null when GETHSNMASByID yields no rows. If it yields several rows, a new DTO is
        /// built for each one and only the last is returned.
        /// </summary>
        internal HSNMASDTO GetByID(int Id)
        {
            IDbConnection connection = null;
            IDbCommand command = null;
            IDataReader dataReader = null;
            HSNMASDTO objHSNMAS = null;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    // The connection comes straight from DataFactory, so Open runs whenever it is
                    // reported as Closed.
                    if (connection.State == ConnectionState.Closed)
                    {
                        connection.Open();
                    }
                    using (command = DataFactory.CreateCommand("GETHSNMASByID", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("Id", Id));

                        dataReader = command.ExecuteReader();
                        while (dataReader.Read())
                        {
                            objHSNMAS = new HSNMASDTO();
                            // Unlike the private List(IDataReader) mapper, this loop has no DBNull
                            // checks. Convert.ToString turns DBNull into an empty string, but a
                            // NULL in an int, date or bit column makes Convert throw
                            // InvalidCastException. IsDeleted is not read here, so it keeps
                            // whatever value a new DTO has.
                            objHSNMAS.Id = Convert.ToInt32(dataReader["Id"]);
                            objHSNMAS.HSNCode = Convert.ToString(dataReader["HSNCode"]);
                            objHSNMAS.HSNName = Convert.ToString(dataReader["HSNName"]);
                            objHSNMAS.CreatedBy = Convert.ToInt32(dataReader["CreatedBy"]);
                            objHSNMAS.CreatedAt = Convert.ToDateTime(dataReader["CreatedAt"]);
                            objHSNMAS.ModifiedBy = Convert.ToInt32(dataReader["ModifiedBy"]);
                            objHSNMAS.ModifiedAt = Convert.ToDateTime(dataReader["ModifiedAt"]);
                            objHSNMAS.HospitalId = Convert.ToInt32(dataReader["HospitalId"]);
                            objHSNMAS.BranchId = Convert.ToInt32(dataReader["BranchId"]);
                            objHSNMAS.IsActive = Convert.ToBoolean(dataReader["IsActive"]);
                            objHSNMAS.Code = Convert.ToString(dataReader["Code"]);
                        }
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            return objHSNMAS;
        }

        /// <summary>
        /// Runs ListHSNMAS and returns the rows mapped by the private List(IDataReader) overload,
        /// which the compiler picks by the reader argument. The return sits inside the try, and the
        /// finally still runs before control leaves.
        /// </summary>
        internal List<HSNMASDTO> List()
        {
            List<HSNMASDTO> list = null;
            IDbConnection connection = null;
            IDbCommand command = null;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (command = DataFactory.CreateCommand("ListHSNMAS", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        // The overload reads the reader to its end inside both using blocks, so
                        // every row is taken while the connection is still open.
                        IDataReader reader = command.ExecuteReader();
                        list = List(reader);
                    }
                }
                return list;
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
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
        /// Returns true only when the first value returned by DELETEHSNMASByID converts to a number
        /// above zero. No row, or a value of 0, gives false. Whether the row is removed or only
        /// flagged is up to the procedure.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection connection = null;
            IDbCommand command = null;
            bool status = false;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    if (connection.State == ConnectionState.Closed)
                    {
                        connection.Open();
                    }
                    using (command = DataFactory.CreateCommand("DELETEHSNMASByID", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // A null scalar converts to 0 and so leaves status false.
                        if (Convert.ToInt32(command.ExecuteScalar()) > 0)
                        {
                            status = true;
                        }
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            return status;
        }

        /// <summary>
        /// Sends the target flag as Status together with Id. The lowercase local status holds the
        /// outcome and is a different variable from the Status parameter. For example, Active(5,
        /// false) with the procedure returning 1 yields true, and with it returning 0 yields false.
        /// </summary>
        internal bool Active(int id, bool Status)
        {
            IDbConnection connection = null;
            IDbCommand command = null;
            bool status = false;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    if (connection.State == ConnectionState.Closed)
                    {
                        connection.Open();
                    }
                    using (command = DataFactory.CreateCommand("ActiveHSNMASByID", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        command.Parameters.Add(DataFactory.CreateParameter("Status", Status));
                        if (Convert.ToInt32(command.ExecuteScalar()) > 0)
                        {
                            status = true;
                        }
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            return status;
        }

        /// <summary>
        /// Maps each row into a DTO and skips any column holding DBNull, so that property keeps its
        /// default instead of throwing. An empty result gives an empty list, never null. The result
        /// set must hold every column named here, IsDeleted included, which GetByID does not read;
        /// EntityId is not read by either method. The reader is neither closed nor disposed here.
        /// </summary>
        private List<HSNMASDTO> List(IDataReader reader)
        {
            List<HSNMASDTO> list = new List<HSNMASDTO>();
            HSNMASDTO objHSNMAS = null;
            try
            {
                while (reader.Read())
                {
                    // A new DTO for each row keeps list entries from sharing one instance.
                    objHSNMAS = new HSNMASDTO();

                    if (reader["Id"] != DBNull.Value)
                    {
                        objHSNMAS.Id = Convert.ToInt32(reader["Id"]);
                    }
                    if (reader["HSNCode"] != DBNull.Value)
                    {
                        objHSNMAS.HSNCode = Convert.ToString(reader["HSNCode"]);
                    }
                    if (reader["HSNName"] != DBNull.Value)
                    {
                        objHSNMAS.HSNName = Convert.ToString(reader["HSNName"]);
                    }
                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        objHSNMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        objHSNMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        objHSNMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }
                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        objHSNMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }
                    if (reader["HospitalId"] != DBNull.Value)
                    {
                        objHSNMAS.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    }
                    if (reader["BranchId"] != DBNull.Value)
                    {
                        objHSNMAS.BranchId = Convert.ToInt32(reader["BranchId"]);
                    }
                    if (reader["IsActive"] != DBNull.Value)
                    {
                        objHSNMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    if (reader["IsDeleted"] != DBNull.Value)
                    {
                        objHSNMAS.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                    }
                    if (reader["Code"] != DBNull.Value)
                    {
                        objHSNMAS.Code = Convert.ToString(reader["Code"]);
                    }
                    list.Add(objHSNMAS);
                }
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                // A SqlException raised while reading rows is turned into the DbException message
                // here. The calling List() then catches it as a general Exception and wraps it
                // once more, so the same message reaches the caller with this exception as the
                // inner one.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }

            // Reached once reader.Read() returns false; the list keeps rows in the order the
            // procedure returned them.
            return list;
        }
    }
}
