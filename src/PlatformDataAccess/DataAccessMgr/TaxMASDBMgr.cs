/*
 * Reads and writes tax master records through stored procedures, mapping each TaxMASDTO field to a
 * named parameter or to a result column of the same name. Each of the six internal methods creates
 * its own connection through DataFactory, opens it, runs one stored-procedure command and closes
 * the connection in a finally block, so no connection, command or reader outlives a call. The
 * write methods turn the procedure's scalar result into a new Id or a true/false outcome. The read
 * methods build DTOs from reader rows, and List hands its reader to a private overload that maps
 * rows and skips NULL columns.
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
    /// The class has no fields, so nothing is carried from one call to the next and calls can run
    /// in any order.
    /// </summary>
    public class TaxMASDBMgr
    {
        /// <summary>
        /// Inserts one record with CREATETaxMAS, sending every DTO field including Id and EntityId,
        /// and writes the procedure's scalar result back into objTaxMAS.Id so the caller's object
        /// holds the new key after the call.
        /// </summary>
        internal int Create(TaxMASDTO objTaxMAS)
        {
            // Declared outside the try so the finally block can still reach the connection.
            IDbConnection con = null;
            IDbCommand cmd = null;

            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    // The connection must be open before the command executes, because the command
                    // is bound to it on the next line.
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("CREATETaxMAS", con))
                    {
                        // Without StoredProcedure the name would be sent as command text rather
                        // than invoked as a procedure with the parameters below.
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objTaxMAS.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TaxCode", objTaxMAS.TaxCode));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TaxName", objTaxMAS.TaxName));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TaxType", objTaxMAS.TaxType));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TaxPercentage", objTaxMAS.TaxPercentage));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Formula", objTaxMAS.Formula));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TaxEncExc", objTaxMAS.TaxEncExc));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Taxes", objTaxMAS.Taxes));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TaxPrintname", objTaxMAS.TaxPrintname));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TaxSubType", objTaxMAS.TaxSubType));
                        cmd.Parameters.Add(DataFactory.CreateParameter("FormCTax", objTaxMAS.FormCTax));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsDependent", objTaxMAS.IsDependent));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TotalTaxPer", objTaxMAS.TotalTaxPer));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objTaxMAS.IsActive));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objTaxMAS.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objTaxMAS.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objTaxMAS.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objTaxMAS.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("HospitalId", objTaxMAS.HospitalId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("BranchId", objTaxMAS.BranchId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EntityId", objTaxMAS.EntityId));
                        // ExecuteScalar returns the first column of the first row. If the
                        // procedure returns 57, Id becomes 57. If it returns no row,
                        // Convert.ToInt32(null) gives 0. A NULL value makes the conversion throw
                        // InvalidCastException, which the general catch below rewraps.
                        objTaxMAS.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException sqlException)
            {
                // Any SqlException from opening or executing is replaced by a plain Exception
                // carrying only the ERPExceptionlog.DbException message. The original exception is
                // not attached as an inner exception.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exception)
            {
                // Every other failure, such as a conversion error, is rethrown as a new Exception
                // that keeps the original message and holds the original as its inner exception.
                throw new Exception(exception.Message, exception);
            }
            finally
            {
                // Closes the connection only when it is not already in the Closed state.
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }
            // The Id is only reached when no exception was thrown, so it reflects the value set
            // from the scalar result.
            return objTaxMAS.Id;
        }

        /// <summary>
        /// Sends the record to UPDATETaxMAS with the same fields as Create except EntityId, then
        /// reports success from the procedure's scalar result rather than from a rows-affected
        /// count.
        /// </summary>
        internal bool Update(TaxMASDTO objTaxMAS)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            // Starts at 0, so the method returns false unless the scalar result sets a positive
            // value.
            int result = 0;

            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("UPDATETaxMAS", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objTaxMAS.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TaxCode", objTaxMAS.TaxCode));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TaxName", objTaxMAS.TaxName));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TaxType", objTaxMAS.TaxType));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TaxPercentage", objTaxMAS.TaxPercentage));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Formula", objTaxMAS.Formula));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TaxEncExc", objTaxMAS.TaxEncExc));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Taxes", objTaxMAS.Taxes));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TaxPrintname", objTaxMAS.TaxPrintname));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TaxSubType", objTaxMAS.TaxSubType));
                        cmd.Parameters.Add(DataFactory.CreateParameter("FormCTax", objTaxMAS.FormCTax));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsDependent", objTaxMAS.IsDependent));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TotalTaxPer", objTaxMAS.TotalTaxPer));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objTaxMAS.IsActive));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objTaxMAS.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objTaxMAS.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objTaxMAS.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objTaxMAS.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("HospitalId", objTaxMAS.HospitalId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("BranchId", objTaxMAS.BranchId));
                        // If the procedure returns no row, ExecuteScalar gives null and
                        // Convert.ToInt32 turns it into 0, which yields false below.
                        result = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException sqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message, exception);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }
            // Only a positive scalar counts as success. For example, 1 returns true, while 0 or -1
            // returns false.
            if (result > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Loads one record by Id through GETTaxMASByID and returns null when no row comes back.
        /// Columns are converted without DBNull checks, unlike the private List overload. A NULL
        /// string column becomes an empty string, but a NULL numeric, boolean or date column makes
        /// Convert throw. IsDeleted and EntityId are not read here.
        /// </summary>
        internal TaxMASDTO GetByID(int Id)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            // Remains null when the procedure returns no rows, which is how callers learn that the
            // Id was not found.
            TaxMASDTO objTaxMAS = null;

            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    //Opens Coneection
                    if (con.State == ConnectionState.Closed)
                        con.Open();
                    using (cmd = DataFactory.CreateCommand("GETTaxMASByID", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        // The reader is read fully inside the using block, while the connection is
                        // still open, since reading after the connection closes fails.
                        reader = cmd.ExecuteReader();
                        // A new DTO is built for each row, so if the procedure returns several
                        // rows, the last one is returned.
                        while (reader.Read())
                        {
                            objTaxMAS = new TaxMASDTO();
                            objTaxMAS.Id = Convert.ToInt32(reader["Id"]);
                            objTaxMAS.TaxCode = Convert.ToString(reader["TaxCode"]);
                            objTaxMAS.TaxName = Convert.ToString(reader["TaxName"]);
                            // The numeric and boolean columns must hold values Convert can handle.
                            // A type mismatch here surfaces as the rewrapped general exception.
                            objTaxMAS.TaxType = Convert.ToInt32(reader["TaxType"]);
                            objTaxMAS.TaxPercentage = Convert.ToDouble(reader["TaxPercentage"]);
                            objTaxMAS.Formula = Convert.ToString(reader["Formula"]);
                            objTaxMAS.TaxEncExc = Convert.ToBoolean(reader["TaxEncExc"]);
                            objTaxMAS.Taxes = Convert.ToString(reader["Taxes"]);
                            objTaxMAS.TaxPrintname = Convert.ToString(reader["TaxPrintname"]);
                            objTaxMAS.TaxSubType = Convert.ToInt32(reader["TaxSubType"]);
                            objTaxMAS.FormCTax = Convert.ToDouble(reader["FormCTax"]);
                            objTaxMAS.IsDependent = Convert.ToBoolean(reader["IsDependent"]);
                            objTaxMAS.TotalTaxPer = Convert.ToDouble(reader["TotalTaxPer"]);
                            objTaxMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                            objTaxMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objTaxMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            objTaxMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objTaxMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objTaxMAS.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                            objTaxMAS.BranchId = Convert.ToInt32(reader["BranchId"]);
                        }
                    }
                }
            }
            catch (SqlException sqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message, exception);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }
            return objTaxMAS;
        }

        /// <summary>
        /// Fetches every record through ListTaxMAS with no parameters and delegates row mapping to
        /// the private List(IDataReader) overload.
        /// </summary>
        internal List<TaxMASDTO> List()
        {
            // Set only by the overload's return value. An error inside it is rethrown, so callers
            // get either a list or an exception, never null.
            List<TaxMASDTO> list = null;
            IDbConnection con = null;
            IDbCommand cmd = null;
            IDataReader reader = null;

            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("ListTaxMAS", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The reader is handed over immediately, because it must be consumed
                        // before the using block disposes the connection.
                        reader = cmd.ExecuteReader();
                        // Returns an empty list, not null, when the procedure yields no rows.
                        list = List(reader);
                    }
                }
            }
            catch (SqlException sqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message, exception);
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }
            return list;
        }

        /// <summary>
        /// Calls DELETETaxMASByID for the given Id and returns true only when the procedure's
        /// scalar result is a positive number. A missing row or a result of 0 gives false.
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

                    //Opens Coneection
                    if (con.State == ConnectionState.Closed)
                        con.Open();
                    using (cmd = DataFactory.CreateCommand("DELETETaxMASByID", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // Convert.ToInt32 turns a null scalar, meaning no row was returned, into
                        // 0, so the comparison then fails and result stays false.
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            result = true;
                        }
                    }
                }
            }
            catch (SqlException sqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message, exception);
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
        /// Sets the active flag of one record through ActiveTaxMASByID, passing the desired status.
        /// It reports success the same way Delete does, from a positive scalar result.
        /// </summary>
        internal bool Active(int id, Boolean Status)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            bool result = false;

            try
            {
                using (con = DataFactory.CreateConnection())
                {

                    //Opens Coneection
                    if (con.State == ConnectionState.Closed)
                        con.Open();
                    using (cmd = DataFactory.CreateCommand("ActiveTaxMASByID", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // Status is passed unchanged, so the same call both activates and
                        // deactivates depending on the value given.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Status", Status));

                        // For example, a scalar of 1 sets result to true, while 0 or no row leaves
                        // it false.
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            result = true;
                        }
                    }
                }
            }
            catch (SqlException sqlException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message, exception);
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


        //User Defined Methods

        private List<TaxMASDTO> List(IDataReader reader)
        {
            // Maps every remaining row of an open reader into a DTO, checking each column for
            // DBNull first. A NULL column leaves the DTO's default for that property instead of
            // throwing. The caller owns the reader and its connection, and must keep both open
            // until this returns.
            List<TaxMASDTO> list = new List<TaxMASDTO>();
            TaxMASDTO objTaxMAS = null;

            try
            {
                // Read advances one row per pass and returns false once the rows are exhausted, so
                // the loop body runs zero times for an empty result and the list is returned
                // empty.
                while (reader.Read())
                {

                    // A fresh object per row is required. Reusing one instance would make every
                    // list entry point to the last row's values.
                    objTaxMAS = new TaxMASDTO();
                    // Comparing against DBNull.Value skips NULL columns. A column missing from the
                    // result set makes the indexer throw instead, and that error is rewrapped
                    // below.
                    if (reader["Id"] != System.DBNull.Value)
                    {
                        objTaxMAS.Id = Convert.ToInt32(reader["Id"]);
                    }
                    if (reader["TaxCode"] != System.DBNull.Value)
                    {
                        objTaxMAS.TaxCode = Convert.ToString(reader["TaxCode"]);
                    }
                    if (reader["TaxName"] != System.DBNull.Value)
                    {
                        objTaxMAS.TaxName = Convert.ToString(reader["TaxName"]);
                    }
                    if (reader["TaxType"] != System.DBNull.Value)
                    {
                        objTaxMAS.TaxType = Convert.ToInt32(reader["TaxType"]);
                    }
                    if (reader["TaxPercentage"] != System.DBNull.Value)
                    {
                        objTaxMAS.TaxPercentage = Convert.ToDouble(reader["TaxPercentage"]);
                    }
                    if (reader["Formula"] != System.DBNull.Value)
                    {
                        objTaxMAS.Formula = Convert.ToString(reader["Formula"]);
                    }
                    if (reader["TaxEncExc"] != System.DBNull.Value)
                    {
                        objTaxMAS.TaxEncExc = Convert.ToBoolean(reader["TaxEncExc"]);
                    }
                    if (reader["Taxes"] != System.DBNull.Value)
                    {
                        objTaxMAS.Taxes = Convert.ToString(reader["Taxes"]);
                    }
                    if (reader["TaxPrintname"] != System.DBNull.Value)
                    {
                        objTaxMAS.TaxPrintname = Convert.ToString(reader["TaxPrintname"]);
                    }
                    if (reader["TaxSubType"] != System.DBNull.Value)
                    {
                        objTaxMAS.TaxSubType = Convert.ToInt32(reader["TaxSubType"]);
                    }
                    if (reader["FormCTax"] != System.DBNull.Value)
                    {
                        objTaxMAS.FormCTax = Convert.ToDouble(reader["FormCTax"]);
                    }
                    if (reader["IsDependent"] != System.DBNull.Value)
                    {
                        objTaxMAS.IsDependent = Convert.ToBoolean(reader["IsDependent"]);
                    }
                    if (reader["TotalTaxPer"] != System.DBNull.Value)
                    {
                        objTaxMAS.TotalTaxPer = Convert.ToDouble(reader["TotalTaxPer"]);
                    }
                    if (reader["IsActive"] != System.DBNull.Value)
                    {
                        objTaxMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    // IsDeleted is read only on this list path. GetByID leaves it at its default.
                    if (reader["IsDeleted"] != System.DBNull.Value)
                    {
                        objTaxMAS.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                    }
                    if (reader["ModifiedBy"] != System.DBNull.Value)
                    {
                        objTaxMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }
                    if (reader["ModifiedAt"] != System.DBNull.Value)
                    {
                        objTaxMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }
                    if (reader["CreatedBy"] != System.DBNull.Value)
                    {
                        objTaxMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (reader["CreatedAt"] != System.DBNull.Value)
                    {
                        objTaxMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    if (reader["HospitalId"] != System.DBNull.Value)
                    {
                        objTaxMAS.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    }
                    if (reader["BranchId"] != System.DBNull.Value)
                    {
                        objTaxMAS.BranchId = Convert.ToInt32(reader["BranchId"]);
                    }
                    // The row is added after all columns are mapped, so the list keeps the
                    // procedure's row order.
                    list.Add(objTaxMAS);
                }
            }
            catch (SqlException sqlException)
            {
                // A SqlException raised while reading rows is replaced by the DbException message,
                // matching the calling methods' handling.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message, exception);
            }
            // The caller receives the populated list. Any failure before this point surfaces as an
            // exception rather than as a partial list.
            return list;
        }
    }
}
