/*
 * Moves form-description records between FormsDescriptionDTO objects and a database through stored
 * procedures. Each public operation (create, update, get one, list all, list by module, delete)
 * opens its own connection from DataFactory, runs one named procedure, and closes the connection
 * before returning. The class keeps no fields, so calls need no set order and share no state. Both
 * list operations hand their open reader to one private helper, which turns rows into DTOs and
 * skips NULL columns. Every operation rethrows a SqlException as a plain Exception carrying
 * ERPExceptionlog.DbException, and wraps any other exception with its message kept.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PlatformDataAccess;
using PlatformDataAccess.DataAccessMgr;
using System.Data.SqlClient;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformDataAccess.DataAccessMgr
{
/// <summary>
/// Holds no instance state: every method builds its connection and command locally, so separate
/// calls do not affect one another.
/// </summary>
public class FormsDescriptionDBMgr   
    {
        /// <summary>
        /// Inserts one form description through CREATEFormsDescription, writes the id the procedure
        /// returns back onto the passed DTO, and returns that same id.
        /// </summary>
        internal int Create(FormsDescriptionDTO objFormsDescription)
        {
            IDbConnection objDBConnect = null;
            IDbCommand objDBCommand = null;
            try
            {
                // The connection lives only inside this using block; the finally below also closes
                // it if it is still open when control leaves the try, including on the exception
                // paths.
                using (objDBConnect = DataFactory.CreateConnection())
                {

                    objDBConnect.Open();

                    using (objDBCommand = DataFactory.CreateCommand("CREATEFormsDescription", objDBConnect))
                    {
                        
                        objDBCommand.CommandType = CommandType.StoredProcedure;
                        // The same 23 parameters are sent here and in Update, including Id, so
                        // both procedures must accept this set of names; adding a DTO field to the
                        // table means adding it in both places.
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("Id", objFormsDescription.Id));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("FormName", objFormsDescription.FormName));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("ModuleId", objFormsDescription.ModuleId));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("IconPath", objFormsDescription.IconPath));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("FormPath", objFormsDescription.FormPath));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("IsSidebar", objFormsDescription.IsSidebar));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("IsSingleHead", objFormsDescription.IsSingleHead));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("FormDisplayName", objFormsDescription.FormDisplayName));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("IsCrud", objFormsDescription.IsCrud));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("RoleRightsAdd", objFormsDescription.RoleRightsAdd));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("RoleRightsEdit", objFormsDescription.RoleRightsEdit));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("RoleRightsDelete", objFormsDescription.RoleRightsDelete));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("RoleRightsView", objFormsDescription.RoleRightsView));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("RoleRightsFunction", objFormsDescription.RoleRightsFunction));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("IsActive", objFormsDescription.IsActive));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objFormsDescription.CreatedAt));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objFormsDescription.CreatedBy));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objFormsDescription.ModifiedAt));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objFormsDescription.ModifiedBy));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("IsCodeTemplate", objFormsDescription.IsCodeTemplate));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("TabId", objFormsDescription.TabId));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("TabName", objFormsDescription.TabName));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("DisplayOrder", objFormsDescription.DisplayOrder));
                        // ExecuteScalar returns the first column of the first row, or null when
                        // the procedure returns no rows; Convert.ToInt32(null) gives 0, so in that
                        // case the DTO's Id is overwritten with 0.
                        objFormsDescription.Id =Convert.ToInt32(objDBCommand.ExecuteScalar());
                    }
                }
            }
            catch (SqlException objExp)
            {               
                // Only the ERPExceptionlog.DbException text reaches the caller here; the
                // SqlException is not attached as the inner exception.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception objExp)
            {                
                // Non-SQL failures, such as a failed Convert, keep their message and become the
                // inner exception of the new one.
                throw new Exception(objExp.Message, objExp);
            }
            finally
            {
                // Runs after the using blocks, so it only closes a connection that is still not in
                // the Closed state.
                if (objDBConnect.State != ConnectionState.Closed)
                {
                    objDBConnect.Close();
                }
            }
            // The caller's DTO already holds this value, because the method mutates the object it
            // was given.
            return objFormsDescription.Id;

        }


        /// <summary>
        /// Sends the full record to UPDATEFormsDescription and reports success from the scalar the
        /// procedure returns.
        /// </summary>
        internal bool Update(FormsDescriptionDTO objFormsDescription)
        {
            IDbConnection objDBConnect = null;
            IDbCommand objDBCommand = null;
            int result = 0;

            try
            {
                using (objDBConnect = DataFactory.CreateConnection())
                {

                    objDBConnect.Open();

                    using (objDBCommand = DataFactory.CreateCommand("UPDATEFormsDescription", objDBConnect))
                    {
                        
                        objDBCommand.CommandType = CommandType.StoredProcedure;
                        // Id identifies the row to change; CreatedAt and CreatedBy are sent too,
                        // so the DTO must carry the stored values for them or whatever default it
                        // holds is passed.
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("Id", objFormsDescription.Id));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("FormName", objFormsDescription.FormName));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("ModuleId", objFormsDescription.ModuleId));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("IconPath", objFormsDescription.IconPath));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("FormPath", objFormsDescription.FormPath));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("IsSidebar", objFormsDescription.IsSidebar));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("IsSingleHead", objFormsDescription.IsSingleHead));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("FormDisplayName", objFormsDescription.FormDisplayName));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("IsCrud", objFormsDescription.IsCrud));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("RoleRightsAdd", objFormsDescription.RoleRightsAdd));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("RoleRightsEdit", objFormsDescription.RoleRightsEdit));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("RoleRightsDelete", objFormsDescription.RoleRightsDelete));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("RoleRightsView", objFormsDescription.RoleRightsView));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("RoleRightsFunction", objFormsDescription.RoleRightsFunction));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("IsActive", objFormsDescription.IsActive));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objFormsDescription.CreatedAt));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objFormsDescription.CreatedBy));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objFormsDescription.ModifiedAt));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objFormsDescription.ModifiedBy));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("IsCodeTemplate", objFormsDescription.IsCodeTemplate));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("TabId", objFormsDescription.TabId));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("TabName", objFormsDescription.TabName));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("DisplayOrder", objFormsDescription.DisplayOrder));
                        // A null scalar converts to 0, so an update procedure that returns no rows
                        // makes the method report false.
                        result = Convert.ToInt32(objDBCommand.ExecuteScalar());
                    }
                }
            }
            catch (SqlException objExp)
            {                
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception objExp)
            {               
                throw new Exception(objExp.Message, objExp);
            }
            finally
            {
                if (objDBConnect.State != ConnectionState.Closed)
                {
                    objDBConnect.Close();
                }
            }
            // Any positive scalar counts as success: 1 or 5 gives true, while 0 or a negative
            // value gives false.
            if (result > 0)
                return true;
            else
                return false;
        }


        /// <summary>
        /// Reads one form description by id; returns null when GETFormsDescriptionByID yields no
        /// row.
        /// </summary>
        internal FormsDescriptionDTO GetByID(int Id)
        {
            IDbConnection objDBConnect = null;
            IDbCommand objDBCommand = null;
            IDataReader objDataReader = null;
            FormsDescriptionDTO objFormsDescription = null;
            try
            {
                using (objDBConnect = DataFactory.CreateConnection())
                {
                    // CreateConnection's result is opened only if it is Closed, so a connection
                    // handed back already open is used as it is.
                    if (objDBConnect.State == ConnectionState.Closed)
                    {
                        objDBConnect.Open();
                    }

                    using (objDBCommand = DataFactory.CreateCommand("GETFormsDescriptionByID", objDBConnect))
                    {
                        objDBCommand.CommandType = CommandType.StoredProcedure;
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        objDataReader = objDBCommand.ExecuteReader();
                        // Each row read replaces the DTO, so if the procedure returns two rows the
                        // second one is returned; with zero rows the loop never runs and the null
                        // from above is kept.
                        while (objDataReader.Read())
						{
                            objFormsDescription = new FormsDescriptionDTO();

                            // Unlike the private List helper, these reads make no DBNull check: a
                            // NULL in an int, bool or date column makes Convert throw, and the
                            // catch below rewraps it, while a NULL in a string column converts to
                            // an empty string.
                            objFormsDescription.Id = Convert.ToInt32(objDataReader["Id"]);
                            objFormsDescription.FormName = Convert.ToString(objDataReader["FormName"]);
                            objFormsDescription.ModuleId = Convert.ToInt32(objDataReader["ModuleId"]);
                            objFormsDescription.IconPath = Convert.ToString(objDataReader["IconPath"]);
                            objFormsDescription.FormPath = Convert.ToString(objDataReader["FormPath"]);
                            objFormsDescription.IsSidebar = Convert.ToInt32(objDataReader["IsSidebar"]);
                            objFormsDescription.IsSingleHead = Convert.ToInt32(objDataReader["IsSingleHead"]);
                            objFormsDescription.FormDisplayName = Convert.ToString(objDataReader["FormDisplayName"]);
                            objFormsDescription.IsCrud = Convert.ToInt32(objDataReader["IsCrud"]);
                            objFormsDescription.RoleRightsAdd = Convert.ToString(objDataReader["RoleRightsAdd"]);
                            objFormsDescription.RoleRightsEdit = Convert.ToString(objDataReader["RoleRightsEdit"]);
                            objFormsDescription.RoleRightsDelete = Convert.ToString(objDataReader["RoleRightsDelete"]);
                            objFormsDescription.RoleRightsView = Convert.ToString(objDataReader["RoleRightsView"]);
                            objFormsDescription.RoleRightsFunction = Convert.ToString(objDataReader["RoleRightsFunction"]);
                            objFormsDescription.IsActive = Convert.ToBoolean(objDataReader["IsActive"]);
                            objFormsDescription.CreatedAt = Convert.ToDateTime(objDataReader["CreatedAt"]);
                            objFormsDescription.CreatedBy = Convert.ToInt32(objDataReader["CreatedBy"]);
                            objFormsDescription.ModifiedAt = Convert.ToDateTime(objDataReader["ModifiedAt"]);
                            objFormsDescription.ModifiedBy = Convert.ToInt32(objDataReader["ModifiedBy"]);
                            objFormsDescription.IsCodeTemplate = Convert.ToInt32(objDataReader["IsCodeTemplate"]);
                            // TabId is read as a string, though the other id-like columns here are
                            // converted to int.
                            objFormsDescription.TabId = Convert.ToString(objDataReader["TabId"]);
                            objFormsDescription.TabName = Convert.ToString(objDataReader["TabName"]);
                            objFormsDescription.DisplayOrder = Convert.ToInt32(objDataReader["DisplayOrder"]);
                        }
                    }
                }
            }
            catch (SqlException objExp)
            {                
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception objExp)
            {                
                throw new Exception(objExp.Message, objExp);
            }
            finally
            {
                if (objDBConnect.State != ConnectionState.Closed)
                {
                    objDBConnect.Close();
                }
            }
            // Null here means no row matched the id; callers must check for it before using the
            // result.
            return objFormsDescription;
        }
        /// <summary>
        /// Returns every row of ListFormsDescription as DTOs, or an empty list when the procedure
        /// returns no rows.
        /// </summary>
        internal List<FormsDescriptionDTO> List()
        {
            List<FormsDescriptionDTO> objList = null;
            IDbConnection objDBConnect = null;
            IDbCommand objDBCommand = null;


            try
            {
                using (objDBConnect = DataFactory.CreateConnection())
                {

                    objDBConnect.Open();

                    using (objDBCommand = DataFactory.CreateCommand("ListFormsDescription", objDBConnect))
                    {
                        objDBCommand.CommandType = CommandType.StoredProcedure;
                        var reader = objDBCommand.ExecuteReader();
                        // Calls the private List(IDataReader) overload below; overload resolution
                        // picks it because a reader is passed, and it must run while the
                        // connection is still open.
                        objList = List(reader);
                    }
                }
            }
            catch (SqlException objExp)
            {                
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception objExp)
            {               
                throw new Exception(objExp.Message, objExp);
            }
            finally
            {
                if (objDBConnect.State != ConnectionState.Closed)
                {
                    objDBConnect.Close();
                }
            }
            return objList;
        }
        /// <summary>
        /// Lists forms for one module through ListFormsDescriptionByModule, passing a date range
        /// and paging values as given; pageSize and pageNum default to 0, and what 0 means is left
        /// to the procedure.
        /// </summary>
        internal List<FormsDescriptionDTO> ListFormsDescriptionByModuleID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            List<FormsDescriptionDTO> objList = null;
            IDbConnection objDBConnect = null;
            IDbCommand objDBCommand = null;


            try
            {
                using (objDBConnect = DataFactory.CreateConnection())
                {

                    objDBConnect.Open();

                    using (objDBCommand = DataFactory.CreateCommand("ListFormsDescriptionByModule", objDBConnect))
                    {

                        objDBCommand.CommandType = CommandType.StoredProcedure;
                        // This parameter is named "ID", unlike the "Id" used by the other
                        // procedures.
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        // PageNum is added before PageSize, the reverse of the method's argument
                        // order, so positional callers must pass pageSize first; for example, (7,
                        // start, end, 20, 3) sends PageNum 3 and PageSize 20.
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader objDataReader = objDBCommand.ExecuteReader();
                        // The reader is consumed here inside the command's using block, before the
                        // connection is closed.
                        objList = List(objDataReader);
                    }
                }
            }
            catch (SqlException objExp)
            {                
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception objExp)
            {                
                throw new Exception(objExp.Message, objExp);
            }
            finally
            {
                if (objDBConnect.State != ConnectionState.Closed)
                {
                    objDBConnect.Close();
                }
            }
            return objList;
        }


        /// <summary>
        /// Deletes one form description by id and returns true only when DELETEFormsDescriptionByID
        /// returns a positive scalar.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection objDBConnect = null;
            IDbCommand objDBCommand = null;
            bool status=false;
            try
            {
                using (objDBConnect = DataFactory.CreateConnection())
                {
                    // The connection is opened only when it is reported Closed, as in GetByID.
                    if (objDBConnect.State == ConnectionState.Closed)
                    {
                        objDBConnect.Open();
                    }
                    using (objDBCommand = DataFactory.CreateCommand("DELETEFormsDescriptionByID", objDBConnect))
                    {
                        objDBCommand.CommandType = CommandType.StoredProcedure;
                        objDBCommand.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // A null scalar converts to 0 and leaves status false, so a procedure that
                        // returns no count makes the delete report false.
                        if (Convert.ToInt32(objDBCommand.ExecuteScalar()) > 0)
                        {
                            status = true;
                        }
                    }
                }
            }
            catch (SqlException objExp)
            {               
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception objExp)
            {               
                throw new Exception(objExp.Message, objExp);
            }
            finally
            {
                if (objDBConnect.State != ConnectionState.Closed)
                {
                    objDBConnect.Close();
                }
            }
            // False is returned both for zero affected rows and for a non-positive result;
            // failures never reach here because they are rethrown above.
            return status;
        }




        /// <summary>
        /// Turns every remaining row of an already executed reader into a DTO, in reader order; it
        /// neither opens nor closes the connection, so the caller must keep it open until this
        /// returns.
        /// </summary>
        private List<FormsDescriptionDTO> List(IDataReader reader)
        {
            // The list is created before reading, so an empty result set yields an empty list
            // rather than null.
            List<FormsDescriptionDTO> objFormsDescriptionList = new List<FormsDescriptionDTO>();
            FormsDescriptionDTO objFormsDescription = null;
            try
            {
                // Each loop pass reads one row and creates a new DTO, so no object is shared
                // between rows.
                while (reader.Read())
                {
                    objFormsDescription = new FormsDescriptionDTO();
                    // Each column is checked against DBNull before converting; a NULL column
                    // leaves that DTO property at its default value instead of throwing, which
                    // differs from GetByID.
                    if (reader["Id"] != DBNull.Value)
                    {
                        objFormsDescription.Id = Convert.ToInt32(reader["Id"]);
                    }
                    if (reader["FormName"] != DBNull.Value)
                    {
                        objFormsDescription.FormName = Convert.ToString(reader["FormName"]);
                    }
                    if (reader["ModuleId"] != DBNull.Value)
                    {
                        objFormsDescription.ModuleId = Convert.ToInt32(reader["ModuleId"]);
                    }
                    if (reader["IconPath"] != DBNull.Value)
                    {
                        objFormsDescription.IconPath = Convert.ToString(reader["IconPath"]);
                    }
                    if (reader["FormPath"] != DBNull.Value)
                    {
                        objFormsDescription.FormPath = Convert.ToString(reader["FormPath"]);
                    }
                    if (reader["IsSidebar"] != DBNull.Value)
                    {
                        objFormsDescription.IsSidebar = Convert.ToInt32(reader["IsSidebar"]);
                    }
                    if (reader["IsSingleHead"] != DBNull.Value)
                    {
                        objFormsDescription.IsSingleHead = Convert.ToInt32(reader["IsSingleHead"]);
                    }
                    if (reader["FormDisplayName"] != DBNull.Value)
                    {
                        objFormsDescription.FormDisplayName = Convert.ToString(reader["FormDisplayName"]);
                    }
                    if (reader["IsCrud"] != DBNull.Value)
                    {
                        objFormsDescription.IsCrud = Convert.ToInt32(reader["IsCrud"]);
                    }
                    if (reader["RoleRightsAdd"] != DBNull.Value)
                    {
                        objFormsDescription.RoleRightsAdd = Convert.ToString(reader["RoleRightsAdd"]);
                    }
                    if (reader["RoleRightsEdit"] != DBNull.Value)
                    {
                        objFormsDescription.RoleRightsEdit = Convert.ToString(reader["RoleRightsEdit"]);
                    }
                    if (reader["RoleRightsDelete"] != DBNull.Value)
                    {
                        objFormsDescription.RoleRightsDelete = Convert.ToString(reader["RoleRightsDelete"]);
                    }
                    if (reader["RoleRightsView"] != DBNull.Value)
                    {
                        objFormsDescription.RoleRightsView = Convert.ToString(reader["RoleRightsView"]);
                    }
                    if (reader["RoleRightsFunction"] != DBNull.Value)
                    {
                        objFormsDescription.RoleRightsFunction = Convert.ToString(reader["RoleRightsFunction"]);
                    }
                    if (reader["IsActive"] != DBNull.Value)
                    {
                        // Convert.ToBoolean accepts a bit column or a numeric value, where 0
                        // becomes false and any other number true.
                        objFormsDescription.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        objFormsDescription.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        objFormsDescription.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        objFormsDescription.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }
                    if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        objFormsDescription.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }
                    if (reader["IsCodeTemplate"] != DBNull.Value)
                    {
                        objFormsDescription.IsCodeTemplate = Convert.ToInt32(reader["IsCodeTemplate"]);
                    }
                    if (reader["TabId"] != DBNull.Value)
                    {
                        objFormsDescription.TabId = Convert.ToString(reader["TabId"]);
                    }
                    if (reader["TabName"] != DBNull.Value)
                    {
                        objFormsDescription.TabName = Convert.ToString(reader["TabName"]);
                    }
                    if (reader["DisplayOrder"] != DBNull.Value)
                    {
                        objFormsDescription.DisplayOrder = Convert.ToInt32(reader["DisplayOrder"]);
                    }
                    // The DTO is added only after all 23 columns are mapped; a missing column name
                    // makes the indexer throw and stops the whole read.
                    objFormsDescriptionList.Add(objFormsDescription);
                }
            }
            catch (SqlException objExp)
            {                
                // Reading rows can raise a SqlException as well, and it is rewrapped here with
                // only the DbException text; the calling method's general catch then wraps this
                // Exception once more, keeping the same message.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception objExp)
            {                
                // Other failures, such as a failed conversion, are wrapped here and then wrapped
                // again by the caller, so the original exception ends up two inner levels deep.
                throw new Exception(objExp.Message, objExp);
            }
            // Rows read before a failure are lost, because the exception leaves the method before
            // this return.
            return objFormsDescriptionList;
        }
    }
}
