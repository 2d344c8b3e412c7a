/*
 * Wraps three stored procedures that manage numbering templates for generated codes: inserting a
 * template, fetching a code for an entity within a hospital and branch, and listing all templates.
 * Each public method opens its own connection from DataFactory and runs one procedure. No state is
 * shared between calls, so they can be made in any order. The public List hands its open reader to
 * the private List overload, which turns each row into a CodeTemplateListDTO. A SqlException
 * becomes a plain Exception carrying ERPExceptionlog.DbException, and other failures are rewrapped
 * with their message kept and the original as inner exception.
 */
using CoreDomain;
using PlatformBaseLibrary;
using System.Data;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Has no fields; every call builds and releases its own connection and command, so an instance
    /// carries nothing from one call to the next.
    /// </summary>
    public class CodeDBMgr
    {
       
        /// <summary>
        /// Sends every template field, Id included, to CreateCodeTemplates and takes the first
        /// column of the first result row as the new key. That key is written back into the passed
        /// DTO's Id before it is returned, so the caller's object changes too. If the procedure
        /// returns 42, both the DTO's Id and the return value become 42. If it returns no row,
        /// ExecuteScalar yields null and Convert.ToInt32 turns that into 0.
        /// </summary>
        internal int CreateCodeTemplate(CreateCodeTemplateDTO objCreateCodeTemplates)
        {
            // Declared outside the try so the finally block can still reach the connection after
            // the using block has ended.
            IDbConnection con = null;
            IDbCommand cmd = null;
            try
            {
                using(con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using(cmd = DataFactory.CreateCommand("CreateCodeTemplates", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objCreateCodeTemplates.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EntityId", objCreateCodeTemplates.EntityId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TypeName", objCreateCodeTemplates.TypeName));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Prefix", objCreateCodeTemplates.Prefix));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Suffix", objCreateCodeTemplates.Suffix));
                        cmd.Parameters.Add(DataFactory.CreateParameter("NoOfDigits", objCreateCodeTemplates.NoOfDigits));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartValue", objCreateCodeTemplates.StartValue));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CurrentValue", objCreateCodeTemplates.CurrentValue));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsYearWise", objCreateCodeTemplates.IsYearWise));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objCreateCodeTemplates.IsActive));
                        cmd.Parameters.Add(DataFactory.CreateParameter("HospitalId", objCreateCodeTemplates.HospitalId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("BranchId", objCreateCodeTemplates.BranchId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("YearType", objCreateCodeTemplates.YearType));
                        cmd.Parameters.Add(DataFactory.CreateParameter("MorningShiftStartTime", objCreateCodeTemplates.MorningShiftStartTime));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EveningShiftStartTime", objCreateCodeTemplates.EveningShiftStartTime));
                        cmd.Parameters.Add(DataFactory.CreateParameter("MorningShiftEndTime", objCreateCodeTemplates.MorningShiftEndTime));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EveningShiftEndTime", objCreateCodeTemplates.EveningShiftEndTime));
                        cmd.Parameters.Add(DataFactory.CreateParameter("VisitType", objCreateCodeTemplates.VisitType));                        
                        objCreateCodeTemplates.Id = Convert.ToInt32(cmd.ExecuteScalar());                     
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException)
            {
                // The original SqlException and its details are dropped here; callers see only the
                // fixed message from ERPExceptionlog.DbException.
                throw new System.Exception(ERPExceptionlog.DbException);
            }
            //catch Exception to check exception is db related or application related
            catch (System.Exception e)
            {
                // Keeps the message and chains the original as InnerException. An exception thrown
                // by the SqlException handler above does not land here, because sibling catch
                // clauses of one try never catch each other's throws.
                throw new System.Exception(e.Message, e);
            }
            finally
            {
                // Runs after the using block has already disposed the connection. It calls Close
                // only if the State is still reported as not Closed.
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }
            return objCreateCodeTemplates.Id;
        }

        /// <summary>
        /// Asks SPGetCode for the code of one entity within a hospital and branch. The loop keeps
        /// only the Code column of the last row read. Rows "A" then "B" give "B", and no rows leave
        /// the result null.
        /// </summary>
        internal string GetCode(int EntityId, int HospitalId,int BranchId)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            string sequenceCode=null;
            try
            {
                using(con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using(cmd = DataFactory.CreateCommand("SPGetCode", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("EntityId", EntityId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("HospitalId", HospitalId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("BranchId", BranchId));
                        reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            // Each pass overwrites the previous value, so only the final row
                            // survives.
                            sequenceCode = Convert.ToString(reader["Code"]);
                        }
                    }

                }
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
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }
            return sequenceCode;
        }

        /// <summary>
        /// Runs ListCodeTemplates with no parameters and maps every row through the private List
        /// overload. The mapping must stay inside the using blocks, because the reader cannot be
        /// read once its connection is closed.
        /// </summary>
        internal List<CodeTemplateListDTO> List()
        {
            List<CodeTemplateListDTO> list = null;
            IDbConnection connection = null;
            IDbCommand command = null;
            try
            {
                using (connection = DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (command = DataFactory.CreateCommand("ListCodeTemplates", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        IDataReader reader = command.ExecuteReader();
                        list = this.List(reader);
                    }
                }

                // Returning inside the try still runs the finally block before control leaves the
                // method.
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



        #region private methods

        /// <summary>
        /// Reads until the reader is exhausted and builds one CodeTemplateListDTO per row, so an
        /// empty result gives an empty list rather than null. A column holding DBNull is skipped,
        /// which leaves that property at the DTO's default.
        /// </summary>
        private List<CodeTemplateListDTO> List(IDataReader reader)
        {
            List<CodeTemplateListDTO> list = new List<CodeTemplateListDTO>();
            CodeTemplateListDTO item = null;
            try
            {
                while (reader.Read())
                {
                    // A fresh object is needed for each row; reusing one instance would fill the
                    // list with references to the same last row.
                    item =new CodeTemplateListDTO();

                    if (reader["Id"] != System.DBNull.Value)
                    {
                        item.Id = Convert.ToInt32(reader["Id"]);
                    }
                    if (reader["EntityId"] != System.DBNull.Value)
                    {
                        item.EntityId = Convert.ToInt32(reader["EntityId"]);
                    }
                    if (reader["TypeName"] != System.DBNull.Value)
                    {
                        item.TypeName = Convert.ToString(reader["TypeName"]);
                    }
                    if (reader["Prefix"] != System.DBNull.Value)
                    {
                        item.Prefix = Convert.ToString(reader["Prefix"]);
                    }
                    if (reader["Suffix"] != System.DBNull.Value)
                    {
                        item.Suffix = Convert.ToString(reader["Suffix"]);
                    }
                    if (reader["NoOfDigits"] != System.DBNull.Value)
                    {
                        item.NoOfDigits = Convert.ToInt32(reader["NoOfDigits"]);
                    }
                    if (reader["StartValue"] != System.DBNull.Value)
                    {
                        item.StartValue = Convert.ToInt32(reader["StartValue"]);
                    }
                    if (reader["CurrentValue"] != System.DBNull.Value)
                    {
                        item.CurrentValue = Convert.ToInt32(reader["CurrentValue"]);
                    }
                    if (reader["IsYearWise"] != System.DBNull.Value)
                    {
                        // IsYearWise and IsActive are read as integers, so a bit column arrives as
                        // 0 or 1 rather than a boolean.
                        item.IsYearWise = Convert.ToInt32(reader["IsYearWise"]);
                    }
                    if (reader["IsActive"] != System.DBNull.Value)
                    {
                        item.IsActive = Convert.ToInt32(reader["IsActive"]);
                    }
                    if (reader["HospitalId"] != System.DBNull.Value)
                    {
                        item.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    }
                    if (reader["BranchId"] != System.DBNull.Value)
                    {
                        item.BranchId = Convert.ToInt32(reader["BranchId"]);
                    }


                    list.Add(item);
                }
            }

            catch (System.Data.SqlClient.SqlException)
            {
                // This wrapped exception is caught again by the public List's general catch and
                // wrapped a second time with the same message.
                throw new System.Exception(ERPExceptionlog.DbException);
            }
            

            // Catch Exception to check exception is db related or application related
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message, ex);
            }
            return list;
        }

        #endregion


    }
}
