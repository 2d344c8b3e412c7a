/*
 * Creates, updates, fetches, lists, deletes and toggles item generic MAS records through stored
 * procedures. Each public method opens its own connection and fills a stored-procedure command
 * from a DTO or an id. It then either reads ExecuteScalar's first value as a new id or as a number
 * tested against zero, or reads rows into DTOs. List hands its open reader to the private
 * List(reader) mapper, which skips database nulls, while GetByID converts every column directly.
 * The class keeps no fields, so no call order is required. A SqlException is replaced by a plain
 * Exception with the shared DbException message, and other exceptions are rewrapped with the
 * original kept as the inner exception.
 */
using System;

namespace PlatformDataAccess.DataAccessMgr
{
    public class ItemGenericMASDBMgr
    {
        /// <summary>
        /// Inserts a record with both the creation and modification audit fields plus BranchId,
        /// IsActive and EntityId. Returns the id the CREATEItemGenericMAS procedure selects, which
        /// is also stored back into objItemGenericMAS.Id.
        /// </summary>
        internal int Create(CoreDomain.ItemGenericMASDTO objItemGenericMAS)
        {
            System.Data.IDbConnection objCon = null;
            System.Data.IDbCommand objCmd = null;
            try
            {
                using (objCon = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    objCon.Open();
                    using (objCmd = PlatformBaseLibrary.DataFactory.CreateCommand("CREATEItemGenericMAS", objCon))
                    {
                        objCmd.CommandType = System.Data.CommandType.StoredProcedure;

                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Id", objItemGenericMAS.Id));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("GenericName", objItemGenericMAS.GenericName));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("GenericCode", objItemGenericMAS.GenericCode));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Remarks", objItemGenericMAS.Remarks));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ModifiedBy", objItemGenericMAS.ModifiedBy));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ModifiedAt", objItemGenericMAS.ModifiedAt));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("CreatedBy", objItemGenericMAS.CreatedBy));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("CreatedAt", objItemGenericMAS.CreatedAt));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("HospitalId", objItemGenericMAS.HospitalId));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("BranchId", objItemGenericMAS.BranchId));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("IsActive", objItemGenericMAS.IsActive));
                        // EntityId is sent only by this method; Update does not pass it, and
                        // neither reader method maps it back.
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("EntityId", objItemGenericMAS.EntityId));
                        // A null scalar (no row) converts to 0, so the id would be 0, while DBNull
                        // makes Convert throw. For example, a selected 108 becomes both the DTO's
                        // Id and the return value.
                        objItemGenericMAS.Id = Convert.ToInt32(objCmd.ExecuteScalar());
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex) { throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException); }
            catch (Exception ex) { throw new Exception(ex.Message, ex); }
            finally { if (objCon.State != System.Data.ConnectionState.Closed) objCon.Close(); }
            return objItemGenericMAS.Id;
        }

        /// <summary>
        /// Sends every field that Create sends except EntityId, including CreatedBy and CreatedAt
        /// as the DTO currently holds them, and reports success from the procedure's scalar.
        /// </summary>
        internal bool Update(CoreDomain.ItemGenericMASDTO objItemGenericMAS)
        {
            System.Data.IDbConnection objCon = null;
            System.Data.IDbCommand objCmd = null;
            int rowAffected = 0;
            try
            {
                using (objCon = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    objCon.Open();
                    using (objCmd = PlatformBaseLibrary.DataFactory.CreateCommand("UPDATEItemGenericMAS", objCon))
                    {
                        objCmd.CommandType = System.Data.CommandType.StoredProcedure;

                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Id", objItemGenericMAS.Id));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("GenericName", objItemGenericMAS.GenericName));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("GenericCode", objItemGenericMAS.GenericCode));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Remarks", objItemGenericMAS.Remarks));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ModifiedBy", objItemGenericMAS.ModifiedBy));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ModifiedAt", objItemGenericMAS.ModifiedAt));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("CreatedBy", objItemGenericMAS.CreatedBy));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("CreatedAt", objItemGenericMAS.CreatedAt));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("HospitalId", objItemGenericMAS.HospitalId));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("BranchId", objItemGenericMAS.BranchId));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("IsActive", objItemGenericMAS.IsActive));

                        // The number the procedure selects is treated as the affected-row count; a
                        // missing row converts to 0.
                        rowAffected = Convert.ToInt32(objCmd.ExecuteScalar());
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex) { throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException); }
            catch (Exception ex) { throw new Exception(ex.Message, ex); }
            finally { if (objCon.State != System.Data.ConnectionState.Closed) objCon.Close(); }
            // Example: 1 gives true; 0, a negative number or no row gives false.
            if (rowAffected > 0)
            { return true; }
            return false;
        }

        /// <summary>
        /// Loads one record by id into a new DTO and returns null when no row comes back; if
        /// several rows come back, the last one wins.
        /// </summary>
        internal CoreDomain.ItemGenericMASDTO GetByID(int Id)
        {
            System.Data.IDbConnection objCon = null;
            System.Data.IDbCommand objCmd = null;
            System.Data.IDataReader reader = null;
            CoreDomain.ItemGenericMASDTO objItemGenericMAS = null;
            try
            {
                using (objCon = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    if (objCon.State == System.Data.ConnectionState.Closed)
                        objCon.Open();
                    using (objCmd = PlatformBaseLibrary.DataFactory.CreateCommand("GETItemGenericMASByID", objCon))
                    {
                        objCmd.CommandType = System.Data.CommandType.StoredProcedure;
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Id", Id));

                        reader = objCmd.ExecuteReader();
                        while (reader.Read())
                        {
                            objItemGenericMAS = new CoreDomain.ItemGenericMASDTO();
                            // These reads have no DBNull checks. A null GenericName, GenericCode
                            // or Remarks becomes an empty string, but a null in any int, date or
                            // bool column, such as ModifiedBy or ModifiedAt, makes Convert throw,
                            // and the caller sees it rewrapped.
                            objItemGenericMAS.Id = Convert.ToInt32(reader["Id"]);
                            objItemGenericMAS.GenericName = Convert.ToString(reader["GenericName"]);
                            objItemGenericMAS.GenericCode = Convert.ToString(reader["GenericCode"]);
                            objItemGenericMAS.Remarks = Convert.ToString(reader["Remarks"]);
                            objItemGenericMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objItemGenericMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            objItemGenericMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objItemGenericMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objItemGenericMAS.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                            objItemGenericMAS.BranchId = Convert.ToInt32(reader["BranchId"]);
                            // IsDeleted is not read here, unlike in the list mapper, so it stays
                            // as the new DTO holds it.
                            objItemGenericMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                        }
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex) { throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException); }
            catch (Exception ex) { throw new Exception(ex.Message, ex); }
            finally { if (objCon.State != System.Data.ConnectionState.Closed) objCon.Close(); }
            return objItemGenericMAS;
        }

        /// <summary>
        /// Runs ListItemGenericMAS with no parameters and maps the rows while the connection is
        /// open; an empty result gives an empty list rather than null.
        /// </summary>
        internal System.Collections.Generic.List<CoreDomain.ItemGenericMASDTO> List()
        {
            System.Collections.Generic.List<CoreDomain.ItemGenericMASDTO> objItemGenericMASLst = null;
            System.Data.IDbConnection objCon = null;
            System.Data.IDbCommand objCmd = null;
            try
            {
                using (objCon = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    objCon.Open();
                    using (objCmd = PlatformBaseLibrary.DataFactory.CreateCommand("ListItemGenericMAS", objCon))
                    {
                        objCmd.CommandType = System.Data.CommandType.StoredProcedure;
                        System.Data.IDataReader reader = objCmd.ExecuteReader();
                        // The reader is consumed by the private overload before the using blocks
                        // dispose the command and connection, which is the order that reading it
                        // requires.
                        objItemGenericMASLst = List(reader);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex) { throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException); }
            catch (Exception ex) { throw new Exception(ex.Message, ex); }
            finally { if (objCon.State != System.Data.ConnectionState.Closed) objCon.Close(); }
            return objItemGenericMASLst;
        }

        /// <summary>
        /// Returns true only when DELETEItemGenericMASByID selects a number above zero; 0 or no row
        /// gives false, and database errors surface as exceptions rather than as false.
        /// </summary>
        internal bool Delete(int id)
        {
            System.Data.IDbConnection objCon = null;
            System.Data.IDbCommand objCmd = null;
            bool i = false;
            try
            {
                using (objCon = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    if (objCon.State == System.Data.ConnectionState.Closed)
                        objCon.Open();
                    using (objCmd = PlatformBaseLibrary.DataFactory.CreateCommand("DELETEItemGenericMASByID", objCon))
                    {
                        objCmd.CommandType = System.Data.CommandType.StoredProcedure;
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Id", id));
                        if (Convert.ToInt32(objCmd.ExecuteScalar()) > 0)
                        {
                            i = true;
                        }
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex) { throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException); }
            catch (Exception ex) { throw new Exception(ex.Message, ex); }
            finally { if (objCon.State != System.Data.ConnectionState.Closed) objCon.Close(); }
            return i;
        }

        /// <summary>
        /// Passes the id and the target Status to ActiveItemGenericMASByID unchanged. The result is
        /// true only for a positive scalar: 1 gives true, 0 gives false.
        /// </summary>
        internal bool Active(int id, bool Status)
        {
            System.Data.IDbConnection objCon = null;
            System.Data.IDbCommand objCmd = null;
            bool i = false;
            try
            {
                using (objCon = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    if (objCon.State == System.Data.ConnectionState.Closed)
                        objCon.Open();
                    using (objCmd = PlatformBaseLibrary.DataFactory.CreateCommand("ActiveItemGenericMASByID", objCon))
                    {
                        objCmd.CommandType = System.Data.CommandType.StoredProcedure;
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Id", id));
                        objCmd.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Status", Status));
                        if (Convert.ToInt32(objCmd.ExecuteScalar()) > 0)
                        {
                            i = true;
                        }
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex) { throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException); }
            catch (Exception ex) { throw new Exception(ex.Message, ex); }
            finally { if (objCon.State != System.Data.ConnectionState.Closed) objCon.Close(); }
            return i;
        }

        /// <summary>
        /// Reads to the end of the reader, producing one DTO per row in reader order. Each of the
        /// twelve mapped columns is copied only when it is not DBNull, so nulls leave properties
        /// untouched instead of throwing. It does not close the reader itself.
        /// </summary>
        private System.Collections.Generic.List<CoreDomain.ItemGenericMASDTO> List(System.Data.IDataReader reader)
        {
            System.Collections.Generic.List<CoreDomain.ItemGenericMASDTO> objItemGenericMASLstDTO = new System.Collections.Generic.List<CoreDomain.ItemGenericMASDTO>();
            CoreDomain.ItemGenericMASDTO objItemGenericMASDTO = null;
            try
            {
                while (reader.Read())
                {
                    objItemGenericMASDTO = new CoreDomain.ItemGenericMASDTO();
                    if (reader["Id"] != System.DBNull.Value)
                        objItemGenericMASDTO.Id = Convert.ToInt32(reader["Id"]);
                    if (reader["GenericName"] != System.DBNull.Value)
                        objItemGenericMASDTO.GenericName = Convert.ToString(reader["GenericName"]);
                    if (reader["GenericCode"] != System.DBNull.Value)
                        objItemGenericMASDTO.GenericCode = Convert.ToString(reader["GenericCode"]);
                    if (reader["Remarks"] != System.DBNull.Value)
                        objItemGenericMASDTO.Remarks = Convert.ToString(reader["Remarks"]);
                    // Example: a row whose ModifiedBy and ModifiedAt are null still maps here,
                    // leaving those two properties unset, whereas GetByID would throw on the same
                    // row.
                    if (reader["ModifiedBy"] != System.DBNull.Value)
                        objItemGenericMASDTO.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    if (reader["ModifiedAt"] != System.DBNull.Value)
                        objItemGenericMASDTO.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    if (reader["CreatedBy"] != System.DBNull.Value)
                        objItemGenericMASDTO.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    if (reader["CreatedAt"] != System.DBNull.Value)
                        objItemGenericMASDTO.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    if (reader["HospitalId"] != System.DBNull.Value)
                        objItemGenericMASDTO.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    if (reader["BranchId"] != System.DBNull.Value)
                        objItemGenericMASDTO.BranchId = Convert.ToInt32(reader["BranchId"]);
                    if (reader["IsActive"] != System.DBNull.Value)
                        objItemGenericMASDTO.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    // IsDeleted is read only by this mapper. EntityId is not mapped here, so list
                    // results do not carry it.
                    if (reader["IsDeleted"] != System.DBNull.Value)
                        objItemGenericMASDTO.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                    // There is no filtering on IsActive or IsDeleted; every row the procedure
                    // returns is added to the list.
                    objItemGenericMASLstDTO.Add(objItemGenericMASDTO);
                }
            }
            catch (System.Data.SqlClient.SqlException ex) { throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException); }
            catch (Exception ex) { throw new Exception(ex.Message, ex); }
            return objItemGenericMASLstDTO;
        }
    }
}
