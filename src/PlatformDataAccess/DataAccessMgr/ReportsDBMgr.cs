/*
 * Reads report metadata from the database through two stored procedures and turns each result row
 * into a DTO. Each internal method opens its own connection from DataFactory, runs a stored
 * procedure, and hands the open reader to a private mapper. The mapper must finish reading before
 * the using blocks dispose the command and connection. The mappers skip DBNull columns, so those
 * properties keep their defaults. A SqlException becomes an exception whose message is
 * ERPExceptionlog.DbException; any other error is rewrapped with its message and the original as
 * inner exception.
 */
using PlatformBaseLibrary;
using CoreDomain;
using System.Data;
using System.Data.SqlClient;
using System;
using System.Collections.Generic;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Has no fields, so each call works on its own connection and instances share no state.
    /// </summary>
    public class ReportsDBMgr
    {
        /// <summary>
        /// Returns one ReportsDTO per row of ListCrystalReportParamMaster, which is called without
        /// parameters; an empty result gives an empty list rather than null, because the mapper
        /// always creates the list before reading.
        /// </summary>
        internal List<ReportsDTO> GetReportList()
        {
            List<ReportsDTO> objReportsDTO = null;

            IDbConnection connection = null;
            IDbCommand command = null;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    connection.Open();

                    using (command = DataFactory.CreateCommand("ListCrystalReportParamMaster", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        IDataReader dataReader = command.ExecuteReader();
                        // Mapping runs here, inside both using blocks, because the reader needs
                        // the command and connection still open; moving this call below the blocks
                        // would read from a disposed connection.
                        objReportsDTO = List(dataReader);
                    }
                }

            }
            catch (SqlException)
            {
                // The caught SqlException is not attached as inner exception, so callers see only
                // the fixed DbException message and not the database error details.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Any other failure, including one the mapper has already rewrapped, is wrapped
                // again with the same message, so the first error is reached by following the
                // InnerException chain.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed) connection.Close();
            }

            return objReportsDTO;

        }
       

        /// <summary>
        /// Passes ParamID to ListCrystalReportFieldMaster under the parameter name ParamID; for
        /// example GetFieldsList(5) yields one ReportsFieldDTO per row the procedure returns for 5,
        /// or an empty list when it returns none.
        /// </summary>
        internal List<ReportsFieldDTO> GetFieldsList(int ParamID)
        {
            List<ReportsFieldDTO> objReportsFieldList = null;

            IDbConnection connection = null;
            IDbCommand command = null;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    connection.Open();

                    using (command = DataFactory.CreateCommand("ListCrystalReportFieldMaster", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("ParamID", ParamID));
                        IDataReader dataReader = command.ExecuteReader();
                        objReportsFieldList = ListFields(dataReader);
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
                if (connection.State != ConnectionState.Closed) connection.Close();
            }

            return objReportsFieldList;

        }

        #region Private methods
        /// <summary>
        /// Reads the reader to its end and creates a new ReportsDTO for each row; columns are
        /// looked up by name, so a result set lacking one of these columns throws on the lookup and
        /// reaches the caller as the wrapped Exception.
        /// </summary>
        private List<ReportsDTO> List(IDataReader reader)
        {
            List<ReportsDTO> objlist = new List<ReportsDTO>();

            ReportsDTO objreport = null;

            try
            {
                while (reader.Read())
                {
                    objreport = new ReportsDTO();

                    // A DBNull column is skipped and the property keeps the DTO default; for
                    // example a row with a null parent still loads every other field and leaves
                    // parent unset.
                    if (reader["crystal_report_param_id"] != System.DBNull.Value)
                        objreport.crystal_report_param_id = Convert.ToInt32(reader["crystal_report_param_id"]);

                    if (reader["report_form_id"] != System.DBNull.Value)
                        objreport.report_form_id = Convert.ToInt32(reader["report_form_id"]);

                    if (reader["report_label_name"] != System.DBNull.Value)
                        objreport.report_label_name = Convert.ToString(reader["report_label_name"]);

                    if (reader["no_of_parameters"] != System.DBNull.Value)
                        objreport.no_of_parameters = Convert.ToInt32(reader["no_of_parameters"]);

                    if (reader["stored_procedure"] != System.DBNull.Value)
                        objreport.stored_procedure = Convert.ToString(reader["stored_procedure"]);

                    if (reader["report_form_name"] != System.DBNull.Value)
                        objreport.report_form_name = Convert.ToString(reader["report_form_name"]);

                    if (reader["dml_indicator"] != System.DBNull.Value)
                        objreport.dml_indicator = Convert.ToString(reader["dml_indicator"]);

                    if (reader["parent"] != System.DBNull.Value)
                        objreport.parent = Convert.ToInt32(reader["parent"]);

                    if (reader["level_no"] != System.DBNull.Value)
                        objreport.level_no = Convert.ToInt32(reader["level_no"]);

                    if (reader["display_order"] != System.DBNull.Value)
                        objreport.display_order = Convert.ToInt32(reader["display_order"]);

                    if (reader["report_parameters_list"] != System.DBNull.Value)
                        objreport.report_parameters_list = Convert.ToString(reader["report_parameters_list"]);

                    if (reader["is_head"] != System.DBNull.Value)
                        objreport.is_head = Convert.ToInt32(reader["is_head"]);


                    if (reader["visit_type"] != System.DBNull.Value)
                        objreport.visit_type = Convert.ToInt32(reader["visit_type"]);

                    // Convert.ToBoolean also accepts a numeric value, mapping 0 to false and any
                    // non-zero number to true.
                    if (reader["IsActive"] != System.DBNull.Value)
                        objreport.IsActive = Convert.ToBoolean(reader["IsActive"]);


                    objlist.Add(objreport);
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
            return objlist;
        }

        /// <summary>
        /// Uses the same row-by-row, DBNull-skipping mapping as List, for the field columns;
        /// field_id is read as a string, unlike crystal_report_field_id and report_form_id, which
        /// are converted to int, so callers must treat it as text.
        /// </summary>
        private List<ReportsFieldDTO> ListFields(IDataReader reader)
        {
            List<ReportsFieldDTO> objReportField = new List<ReportsFieldDTO>();

            ReportsFieldDTO objreport = null;

            try
            {
                while (reader.Read())
                {
                    objreport = new ReportsFieldDTO();

                    if (reader["crystal_report_field_id"] != System.DBNull.Value)
                        objreport.crystal_report_field_id = Convert.ToInt32(reader["crystal_report_field_id"]);

                    if (reader["report_form_id"] != System.DBNull.Value)
                        objreport.report_form_id = Convert.ToInt32(reader["report_form_id"]);

                    if (reader["field_name"] != System.DBNull.Value)
                        objreport.field_name = Convert.ToString(reader["field_name"]);

                    if (reader["field_order"] != System.DBNull.Value)
                        objreport.field_order = Convert.ToInt32(reader["field_order"]);

                    if (reader["label_name"] != System.DBNull.Value)
                        objreport.label_name = Convert.ToString(reader["label_name"]);

                    if (reader["field_id"] != System.DBNull.Value)
                        objreport.field_id = Convert.ToString(reader["field_id"]);

                    if (reader["field_default_value"] != System.DBNull.Value)
                        objreport.field_default_value = Convert.ToString(reader["field_default_value"]);

                    if (reader["field_status"] != System.DBNull.Value)
                        objreport.field_status = Convert.ToInt32(reader["field_status"]);

                    if (reader["IsActive"] != System.DBNull.Value)
                        objreport.IsActive = Convert.ToBoolean(reader["IsActive"]);


                    objReportField.Add(objreport);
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
            return objReportField;
        }
        #endregion
    }
}
