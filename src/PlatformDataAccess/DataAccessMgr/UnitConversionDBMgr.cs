/*
 * Maps unit conversion records between UnitConversionDTO objects and stored procedures, one
 * procedure per operation. Each internal method gets its own connection from DataFactory, binds
 * parameters from the DTO or its arguments, runs one named procedure, and closes the connection in
 * finally, so no state is shared and calls can come in any order. Writes read one scalar from the
 * procedure: Create takes it as the new Id, while Update, Delete and Active count a value above
 * zero as success. Reads map columns by name; List hands its open reader to the private
 * List(IDataReader) mapper, which skips DBNull columns.
 */
using CoreDomain;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PlatformBaseLibrary;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Has no fields, so each call stands alone and instances need no setup or teardown.
    /// </summary>
    public class UnitConversionDBMgr
    {
        /// <summary>
        /// Inserts a conversion and returns the key the procedure yields. The DTO's own Id is sent
        /// as a parameter and then overwritten with that result, so after the call the caller's
        /// object also holds the stored key.
        /// </summary>
        internal int Create(UnitConversionDTO objUnitConversion)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();

                    using (cmd = DataFactory.CreateCommand("CreateUnitConversion", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objUnitConversion.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Fromunit", objUnitConversion.Fromunit));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Tounit", objUnitConversion.Tounit));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ConversionFactor", objUnitConversion.ConversionFactor));
                        cmd.Parameters.Add(DataFactory.CreateParameter("description", objUnitConversion.description));
                        cmd.Parameters.Add(DataFactory.CreateParameter("HospitalId", objUnitConversion.HospitalId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsDeleted", objUnitConversion.IsDeleted));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objUnitConversion.IsActive));

                        // ExecuteScalar gives null when the procedure returns no result set, and
                        // Convert.ToInt32(null) is 0, so Id becomes 0 then; a DBNull result
                        // instead throws InvalidCastException, which the general catch rewraps.
                        objUnitConversion.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException ex)
            {
                // A database error becomes a new Exception whose message is
                // ERPExceptionlog.DbException, with no InnerException, so the SQL details don't
                // reach the caller. This catch has to stay above the general one: a catch for the
                // base Exception placed first would make it unreachable and fail to compile.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Any other failure is rethrown with the same message and the original kept as
                // InnerException; an exception thrown inside the SqlException handler above is not
                // caught again here.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Runs on both success and failure paths and closes the connection only if it is
                // still open.
                if (con.State != ConnectionState.Closed)

                    con.Close();
            }
            return objUnitConversion.Id;
        }
        /// <summary>
        /// Sends every DTO field, Id included, to the update procedure and returns true only when
        /// its scalar is above zero. For example a scalar of 1 gives true, while 0, a negative
        /// number or no result set (read as 0) gives false.
        /// </summary>
        internal bool Update(UnitConversionDTO objUnitConversion)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            int rows=0;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("UpdateUnitConversion", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objUnitConversion.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Fromunit", objUnitConversion.Fromunit));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Tounit", objUnitConversion.Tounit));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ConversionFactor", objUnitConversion.ConversionFactor));
                        cmd.Parameters.Add(DataFactory.CreateParameter("description", objUnitConversion.description));
                        cmd.Parameters.Add(DataFactory.CreateParameter("HospitalId", objUnitConversion.HospitalId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsDeleted", objUnitConversion.IsDeleted));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objUnitConversion.IsActive));

                         // The scalar is taken as the count of changed rows, so the procedure has
                         // to select that count for this method to report success.
                         rows = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException ex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)

                    con.Close();
            }
            if (rows > 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Returns the row with the given Id, or null when the procedure returns no rows; if it
        /// returns several, each Read builds a new object and the last row wins.
        /// </summary>
        internal UnitConversionDTO GetByID(int Id)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            UnitConversionDTO objUnitConversion = null;

            try
            {

                using (con = DataFactory.CreateConnection())
                {
                    if (con.State == ConnectionState.Closed)
                    {
                        con.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("GetUnitConversionById", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            objUnitConversion = new UnitConversionDTO();


                            // Unlike the list mapper, these conversions have no DBNull checks: a
                            // null numeric or boolean column throws InvalidCastException, which
                            // the general catch rewraps, so this path needs those columns
                            // non-null.
                            objUnitConversion.Id = Convert.ToInt32(reader["Id"]);
                            objUnitConversion.Fromunit = Convert.ToInt32(reader["Fromunit"]);
                            objUnitConversion.Tounit = Convert.ToInt32(reader["Tounit"]);
                            objUnitConversion.ConversionFactor = Convert.ToDecimal(reader["ConversionFactor"]);
                            objUnitConversion.description = Convert.ToString(reader["description"]);
                            objUnitConversion.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                            objUnitConversion.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                            objUnitConversion.IsActive = Convert.ToBoolean(reader["IsActive"]);

                        }
                    }


                }
            }
            catch (SqlException ex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)

                    con.Close();
            }

            return objUnitConversion;

        }
       /// <summary>
       /// Returns all rows from the list procedure in the order the procedure sends them; no rows
       /// gives an empty list rather than null.
       /// </summary>
       internal List<UnitConversionDTO> List()
        {
            List<UnitConversionDTO> listUnitConversions = null;
            IDbConnection con = null;
            IDbCommand cmd = null;
            IDataReader reader = null;

            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("ListUnitConversion", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        reader = cmd.ExecuteReader();

                        // The mapper runs here, inside both using blocks, because the reader reads
                        // over this connection and cannot advance once the connection is disposed.
                        listUnitConversions = List(reader);
                    }
                }
                // Returning from inside try still runs the finally block before the caller
                // receives the list.
                return listUnitConversions;
            }
            catch (SqlException ex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)

                    con.Close();
            }
        }
       /// <summary>
       /// Runs the delete procedure for one Id and returns true when its scalar is above zero; a
       /// scalar of 0 or no result set returns false without throwing.
       /// </summary>
       internal bool Delete(int id)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            bool IsSuccess = false;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    if (con.State == ConnectionState.Closed)
                    {
                        con.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("DeleteUnitConversionByID", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));

                        int rowsAffected = Convert.ToInt32(cmd.ExecuteScalar());

                        if (rowsAffected > 0)
                        {
                            IsSuccess = true;
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)

                    con.Close();
            }
            return IsSuccess;
        }
       /// <summary>
       /// Passes Status unchanged to the procedure for one Id, so true and false both go through
       /// this same call; success again means a scalar above zero.
       /// </summary>
       internal bool Active(int id, bool Status)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            bool IsSuccess = false;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    if (con.State == ConnectionState.Closed)
                    {
                        con.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("ActiveUnitConversionByID", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Status", Status));

                        int rowsAffected = Convert.ToInt32(cmd.ExecuteScalar());

                        if (rowsAffected > 0)
                        {
                            IsSuccess = true;
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)

                    con.Close();
            }
            return IsSuccess;
        }
        /// <summary>
        /// Turns each reader row into a new DTO, leaving a property at the DTO's initial value when
        /// its column is DBNull. It only advances the reader and never closes it, so the caller
        /// keeps ownership of the reader and the connection.
        /// </summary>
        private List<UnitConversionDTO> List(IDataReader reader)
        {
            List<UnitConversionDTO> objUnitConversions = new List<UnitConversionDTO>();
            UnitConversionDTO objUnitConversion = null;
            try
            {

                while (reader.Read())
                {
                    objUnitConversion = new UnitConversionDTO();

                    // A column name missing from the result makes the reader's indexer throw
                    // before the DBNull check, so the procedure must return every column read
                    // here.
                    if (reader["Id"] != DBNull.Value)
                    {
                        objUnitConversion.Id = Convert.ToInt32(reader["Id"]);
                    }
                    if (reader["Fromunit"] != DBNull.Value)
                    {
                        objUnitConversion.Fromunit = Convert.ToInt32(reader["Fromunit"]);
                    }
                    if (reader["Tounit"] != DBNull.Value)
                    {
                        objUnitConversion.Tounit = Convert.ToInt32(reader["Tounit"]);
                    }
                    if (reader["ConversionFactor"] != DBNull.Value)
                    {
                        objUnitConversion.ConversionFactor = Convert.ToDecimal((reader["ConversionFactor"]));
                    }
                    if (reader["description"] != DBNull.Value)
                    {
                        objUnitConversion.description = Convert.ToString(reader["description"]);
                    }
                    if (reader["HospitalId"] != DBNull.Value)
                    {
                        objUnitConversion.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    }
                    if (reader["IsActive"] != DBNull.Value)
                    {
                        objUnitConversion.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    if (reader["IsDeleted"] != DBNull.Value)
                    {
                        objUnitConversion.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                    }

                    objUnitConversions.Add(objUnitConversion);
                }
            }
            catch (SqlException ex)
            {
                // A SqlException from Read becomes the DbException message here; called from
                // List(), the outer general catch wraps it once more, so the caller still sees
                // that message with this exception as InnerException.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objUnitConversions;
        }
    }
}
