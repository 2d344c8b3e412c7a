/*
 * Reads the full list of item configuration types through the ListItemConfigurationType stored
 * procedure. The public List opens its own connection, runs the procedure and passes the open
 * reader to the private List(reader) overload. That overload builds one DTO per row with Id, Type
 * and IsDeleted, and skips database nulls. A SqlException becomes a plain Exception with the
 * shared DbException message; any other exception is rewrapped with the original as its inner
 * exception.
 */
using System;

namespace PlatformDataAccess.DataAccessMgr
{
    public class ItemConfigurationTypeDBMgr
    {
        internal System.Collections.Generic.List<CoreDomain.ItemConfigurationTypeDTO> List()
        {
            System.Collections.Generic.List<CoreDomain.ItemConfigurationTypeDTO> objItemConfigurationTypeLst = null;
            System.Data.IDbConnection objCon = null;
            System.Data.IDbCommand objCmd = null;
            try
            {
                using (objCon = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    objCon.Open();
                    using (objCmd = PlatformBaseLibrary.DataFactory.CreateCommand("ListItemConfigurationType", objCon))
                    {
                        objCmd.CommandType = System.Data.CommandType.StoredProcedure;
                        System.Data.IDataReader reader = objCmd.ExecuteReader();
                        // This call must stay inside the using blocks, because the reader needs
                        // the connection open until every row has been read.
                        objItemConfigurationTypeLst = List(reader);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex) { throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException); }
            catch (Exception ex) { throw new Exception(ex.Message, ex); }
            finally { if (objCon.State != System.Data.ConnectionState.Closed) objCon.Close(); }
            return objItemConfigurationTypeLst;
        }

        /// <summary>
        /// No rows gives an empty list. A DBNull column leaves that property unset on its DTO, and
        /// rows keep the order the procedure returns.
        /// </summary>
        private System.Collections.Generic.List<CoreDomain.ItemConfigurationTypeDTO> List(System.Data.IDataReader reader)
        {
            System.Collections.Generic.List<CoreDomain.ItemConfigurationTypeDTO> objItemConfigurationTypeLstDTO = new System.Collections.Generic.List<CoreDomain.ItemConfigurationTypeDTO>();
            CoreDomain.ItemConfigurationTypeDTO objItemConfigurationTypeDTO = null;
            try
            {
                while (reader.Read())
                {
                    objItemConfigurationTypeDTO = new CoreDomain.ItemConfigurationTypeDTO();
                    if (reader["Id"] != System.DBNull.Value)
                        objItemConfigurationTypeDTO.Id = Convert.ToInt32(reader["Id"]);
                    if (reader["Type"] != System.DBNull.Value)
                        objItemConfigurationTypeDTO.Type = Convert.ToString(reader["Type"]);
                    if (reader["IsDeleted"] != System.DBNull.Value)
                        objItemConfigurationTypeDTO.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                    objItemConfigurationTypeLstDTO.Add(objItemConfigurationTypeDTO);
                }
            }
            catch (System.Data.SqlClient.SqlException ex) { throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException); }
            catch (Exception ex) { throw new Exception(ex.Message, ex); }
            return objItemConfigurationTypeLstDTO;
        }

    }
}
