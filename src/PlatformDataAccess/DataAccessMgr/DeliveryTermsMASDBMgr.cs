/*
 * Creates, updates, reads, lists, deletes and toggles delivery-terms master records through stored
 * procedures, with a new connection from DataFactory for each call. Create, Update, Delete and
 * Active bind DTO fields or an id as named parameters and read one scalar back. Create stores that
 * scalar as the new key, and the other three count any value above zero as success. GetByID maps
 * its rows into a single DTO. The parameterless List passes its open reader to the private
 * List(IDataReader) overload, which builds one DTO per row with NULL checks. A SqlException
 * becomes a plain Exception carrying ERPExceptionlog.DbException, and any other error is rewrapped
 * with its message and inner exception.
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
   /// Holds no fields, so no state is shared between calls and the methods can be called in any
   /// order. Every member is internal or private.
   /// </summary>
   public class DeliveryTermsMASDBMgr
    {
        #region Creation

        /// <summary>
        /// Inserts the DTO through CREATEDeliveryTermsMAS and returns the scalar the procedure
        /// yields. It also writes that value into objDeliveryTermsMAS.Id, so the caller's object
        /// carries the new key. If the procedure returns no row, ExecuteScalar gives null and
        /// Convert.ToInt32 turns it into 0, so a return of 0 means no key came back.
        /// </summary>
        internal int Create(DeliveryTermsMASDTO objDeliveryTermsMAS)
        {
            // Declared outside the try so the finally block can still reach the connection.
            IDbConnection con = null;
            IDbCommand com = null;
            try
            {
                // The using disposes the connection when the block ends, including when an
                // exception leaves it early.
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (com = DataFactory.CreateCommand("CREATEDeliveryTermsMAS", con))
                    {
                        // Without StoredProcedure, the provider would run "CREATEDeliveryTermsMAS"
                        // as plain command text instead of calling the procedure by name.
                        com.CommandType = CommandType.StoredProcedure;

                        #region Parameters

                        // The current Id is sent even on insert. Its value is then replaced by
                        // whatever the procedure returns.
                        com.Parameters.Add(DataFactory.CreateParameter("Id", objDeliveryTermsMAS.Id));
                        com.Parameters.Add(DataFactory.CreateParameter("DeliTermsCode", objDeliveryTermsMAS.DeliTermsCode));
                        com.Parameters.Add(DataFactory.CreateParameter("DeliTermsDesc", objDeliveryTermsMAS.DeliTermsDesc));
                        com.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objDeliveryTermsMAS.ModifiedBy));
                        com.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objDeliveryTermsMAS.ModifiedAt));
                        com.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objDeliveryTermsMAS.CreatedBy));
                        com.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objDeliveryTermsMAS.CreatedAt));
                        com.Parameters.Add(DataFactory.CreateParameter("HospitalId", objDeliveryTermsMAS.HospitalId));
                        com.Parameters.Add(DataFactory.CreateParameter("BranchId", objDeliveryTermsMAS.BranchId));
                        com.Parameters.Add(DataFactory.CreateParameter("IsActive", objDeliveryTermsMAS.IsActive));
                        // EntityId is bound only here. Update sends the other ten fields but not
                        // this one.
                        com.Parameters.Add(DataFactory.CreateParameter("EntityId", objDeliveryTermsMAS.EntityId));
                        objDeliveryTermsMAS.Id = Convert.ToInt32(com.ExecuteScalar());
                    #endregion
                }


                }
            }
            catch (SqlException extst)
            {
                // The SqlException is replaced by a new Exception whose message is
                // ERPExceptionlog.DbException and which has no inner exception. Callers therefore
                // see only that shared message, not the SQL error text.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception errorobj)
            {
                // Any other failure, such as a scalar that cannot be converted to int, is rethrown
                // as a plain Exception. It keeps the same message and holds the original as
                // InnerException.
                throw new Exception(errorobj.Message, errorobj);
            }
            finally
            {
                // Runs after the using block has disposed the connection. The state check means
                // Close is called only on a connection that is not already Closed.
                if (con.State != ConnectionState.Closed)
                { con.Close(); }
            }

            return objDeliveryTermsMAS.Id;
        }
        #endregion
        #region Updation

        /// <summary>
        /// Sends ten DTO fields, including Id, to UPDATEDeliveryTermsMAS and turns the scalar into
        /// a bool. For example, a returned 1 gives true, while 0, a negative number, or no row at
        /// all (null, converted to 0) gives false.
        /// </summary>
        internal bool Update(DeliveryTermsMASDTO objDeliveryTermsMAS)
        {
            IDbConnection con = null;
            IDbCommand com = null;
            int result = 0;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (com = DataFactory.CreateCommand("UPDATEDeliveryTermsMAS", con))
                    {
                        com.CommandType = CommandType.StoredProcedure;
                        #region Parameters

                        com.Parameters.Add(DataFactory.CreateParameter("Id", objDeliveryTermsMAS.Id));
                        com.Parameters.Add(DataFactory.CreateParameter("DeliTermsCode", objDeliveryTermsMAS.DeliTermsCode));
                        com.Parameters.Add(DataFactory.CreateParameter("DeliTermsDesc", objDeliveryTermsMAS.DeliTermsDesc));
                        com.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objDeliveryTermsMAS.ModifiedBy));
                        com.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objDeliveryTermsMAS.ModifiedAt));
                        com.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objDeliveryTermsMAS.CreatedBy));
                        com.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objDeliveryTermsMAS.CreatedAt));
                        com.Parameters.Add(DataFactory.CreateParameter("HospitalId", objDeliveryTermsMAS.HospitalId));
                        com.Parameters.Add(DataFactory.CreateParameter("BranchId", objDeliveryTermsMAS.BranchId));
                        com.Parameters.Add(DataFactory.CreateParameter("IsActive", objDeliveryTermsMAS.IsActive));

                        #endregion
                        result = Convert.ToInt32(com.ExecuteScalar());
                    }
                }

            }
            catch (SqlException extst)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception errorobj)
            {
                throw new Exception(errorobj.Message, errorobj);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                { con.Close(); }
            }
            if (result > 0)
            {
                return true;
            }
            else { return false; }


        }

        #endregion
        #region Search

        /// <summary>
        /// Calls GETDeliveryTermsMASByID and returns null when it yields no row. Each row read
        /// replaces objDeliveryTermsMAS with a fresh DTO, so if several rows came back, the last
        /// one is returned. IsDeleted and RowNumber are not read here, unlike in List(IDataReader).
        /// </summary>
        internal DeliveryTermsMASDTO GetByID(int Id)
        {
            IDbConnection con = null;
            IDbCommand com = null;
            IDataReader reader = null;
            DeliveryTermsMASDTO objDeliveryTermsMAS = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    // Opens only if the factory handed back a closed connection. Create, Update
                    // and List call Open without this check.
                    if (con.State == ConnectionState.Closed)
                    {
                        con.Open();
                    }
                    using (com = DataFactory.CreateCommand("GETDeliveryTermsMASByID", con))
                    {
                        com.CommandType = CommandType.StoredProcedure;
                        com.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        reader = com.ExecuteReader();
                        while (reader.Read())
                        {
                            objDeliveryTermsMAS = new DeliveryTermsMASDTO();
                            // No DBNull checks here. A NULL in an integer, date or boolean column
                            // makes Convert throw InvalidCastException, which the general catch
                            // rewraps.
                            objDeliveryTermsMAS.Id = Convert.ToInt32(reader["Id"]);
                            objDeliveryTermsMAS.DeliTermsCode = Convert.ToString(reader["DeliTermsCode"]);
                            objDeliveryTermsMAS.DeliTermsDesc = Convert.ToString(reader["DeliTermsDesc"]);
                            objDeliveryTermsMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objDeliveryTermsMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            objDeliveryTermsMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objDeliveryTermsMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objDeliveryTermsMAS.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                            objDeliveryTermsMAS.BranchId = Convert.ToInt32(reader["BranchId"]);
                            objDeliveryTermsMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);

                        }
                    }

                }
            }
            catch (SqlException extst)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception errorobj)
            {
                throw new Exception(errorobj.Message, errorobj);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                { con.Close(); }
            }


            return objDeliveryTermsMAS;
        }
        #endregion
        #region        List
        /// <summary>
        /// Runs ListDeliveryTermsMAS and delegates row mapping to the private List(IDataReader)
        /// overload. The return inside the try still lets the finally block run before the list
        /// reaches the caller.
        /// </summary>
        internal List<DeliveryTermsMASDTO> List()
        {
            List<DeliveryTermsMASDTO> listDeliveryTermsMAS = null;
            IDbConnection con = null;
            IDbCommand com = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (com = DataFactory.CreateCommand("ListDeliveryTermsMAS", con))
                    {
                        com.CommandType = CommandType.StoredProcedure;
                        IDataReader reader = com.ExecuteReader();
                        // Must stay inside both using blocks, because the reader needs the command
                        // and connection open until every row has been read.
                        listDeliveryTermsMAS = List(reader);
                    }

                }
                return listDeliveryTermsMAS;
            }
            catch (SqlException extst)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception errorobj)
            {
                throw new Exception(errorobj.Message, errorobj);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                { con.Close(); }
            }
        }
        #endregion

        #region Deletion

        /// <summary>
        /// Calls DELETEDeliveryTermsMASByID with the id. It returns true only when the procedure's
        /// scalar is above zero, so 0, a negative value or an empty result leaves result false.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection con = null;
            IDbCommand com = null;
            bool result = false;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    if (con.State == ConnectionState.Closed)
                    {
                        con.Open();
                    }
                    using (com = DataFactory.CreateCommand("DELETEDeliveryTermsMASByID", con))
                    {
                        com.CommandType = CommandType.StoredProcedure;
                        com.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        if (Convert.ToInt32(com.ExecuteScalar()) > 0)
                        {
                            result = true;
                        }
                    }

                }
            }
            catch (SqlException extst)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception errorobj)
            {
                throw new Exception(errorobj.Message, errorobj);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                { con.Close(); }
            }

            return result;
        }
        #endregion
        #region Activate

        /// <summary>
        /// Passes the id and Status unchanged to ActiveDeliveryTermsMASByID. Success follows the
        /// same above-zero scalar rule as Delete.
        /// </summary>
        internal bool Active(int id, bool Status)
        {
            IDbConnection con = null;
            IDbCommand com = null;
            bool result = false;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    if (con.State == ConnectionState.Closed)
                    {
                        con.Open();
                    }
                    using (com = DataFactory.CreateCommand("ActiveDeliveryTermsMASByID", con))
                    {
                        com.CommandType = CommandType.StoredProcedure;
                        com.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        com.Parameters.Add(DataFactory.CreateParameter("Status", Status));
                        // A scalar of 1 sets result to true, while a null scalar converts to 0 and
                        // keeps it false.
                        if (Convert.ToInt32(com.ExecuteScalar()) > 0)
                        {
                            result = true;
                        }
                    }

                }
            }
            catch (SqlException extst)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception errorobj)
            {
                throw new Exception(errorobj.Message, errorobj);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                { con.Close(); }
            }

            return result;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Turns every row of the reader into a new DTO and returns them in reader order. With no
        /// rows, it returns an empty list rather than null. Each column is checked against DBNull
        /// first, so a NULL leaves that property at the value the DTO has after construction. The
        /// result set must still contain all twelve named columns, including IsDeleted and
        /// RowNumber, because the indexer throws for a missing name.
        /// </summary>
        private List<DeliveryTermsMASDTO> List(IDataReader reader)
        {
            List<DeliveryTermsMASDTO> listDeliveryTermsMAS = new List<DeliveryTermsMASDTO>();
            DeliveryTermsMASDTO objDeliveryTermsMAS = null;
            try
            {
                while (reader.Read())
                {
                    objDeliveryTermsMAS = new DeliveryTermsMASDTO();
                    if (reader["Id"] != DBNull.Value)
                    { objDeliveryTermsMAS.Id = Convert.ToInt32(reader["Id"]); }
                    if (reader["DeliTermsCode"] != DBNull.Value)
                    { objDeliveryTermsMAS.DeliTermsCode = Convert.ToString(reader["DeliTermsCode"]); }
                    if (reader["DeliTermsDesc"] != DBNull.Value)
                    { objDeliveryTermsMAS.DeliTermsDesc = Convert.ToString(reader["DeliTermsDesc"]); }
                    if (reader["ModifiedBy"] != DBNull.Value)
                    { objDeliveryTermsMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]); }
                    if (reader["ModifiedAt"] != DBNull.Value)
                    { objDeliveryTermsMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]); }
                    if (reader["CreatedBy"] != DBNull.Value)
                    { objDeliveryTermsMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]); }
                    if (reader["CreatedAt"] != DBNull.Value)
                    { objDeliveryTermsMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]); }
                    if (reader["HospitalId"] != DBNull.Value)
                    { objDeliveryTermsMAS.HospitalId = Convert.ToInt32(reader["HospitalId"]); }
                    if (reader["BranchId"] != DBNull.Value)
                    { objDeliveryTermsMAS.BranchId = Convert.ToInt32(reader["BranchId"]); }
                    if (reader["IsActive"] != DBNull.Value)
                    { objDeliveryTermsMAS.IsActive = Convert.ToBoolean(reader["IsActive"]); }
                    if (reader["IsDeleted"] != DBNull.Value)
                    { objDeliveryTermsMAS.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]); }
                    if (reader["RowNumber"] != DBNull.Value)
                    { objDeliveryTermsMAS.RowNumber = Convert.ToInt32(reader["RowNumber"]); }
                    // Added even when every column was NULL, so the list length always equals the
                    // number of rows read.
                    listDeliveryTermsMAS.Add(objDeliveryTermsMAS);
                }
            }
            catch (SqlException extst)
            {
                // Reading rows can still raise a SqlException, so it is mapped to the same generic
                // message here as in the calling method.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception errorobj)
            {
                throw new Exception(errorobj.Message, errorobj);
            }
            return listDeliveryTermsMAS;
        }
        #endregion
    }

}
