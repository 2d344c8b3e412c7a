/*
 * Reads and writes page records through stored procedures. Each method except the private reader
 * overload opens its own connection from DataFactory, runs one named procedure, and either reads a
 * single scalar or maps rows into PagesDTO objects. Create, Update and Delete judge their outcome
 * from ExecuteScalar. GetByID maps the matching row directly, and List passes its reader to the
 * private List(IDataReader) overload, which skips NULL columns. A SqlException becomes a plain
 * Exception with only the ERPExceptionlog.DbException text; other exceptions are wrapped with
 * their message and inner exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PlatformBaseLibrary;
using CoreDomain;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Holds no fields, so nothing is shared between calls and the methods can run in any order.
    /// </summary>
    public class PagesDBMgr
    {
        /// <summary>
        /// Sends every PagesDTO field, including ID and the binary Image, to CREATEPages. It then
        /// writes the returned scalar into objPages.ID and returns it; for example, a returned 8
        /// sets objPages.ID to 8 and Create returns 8.
        /// </summary>
        internal int Create(PagesDTO objPages)
        {
            IDbConnection conn = null;
            IDbCommand sqlCommand = null;

            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (sqlCommand = DataFactory.CreateCommand("CREATEPages", conn))
                    {
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("ID", objPages.ID));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("Name", objPages.Name));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("ModuleId", objPages.ModuleId));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("Priority", objPages.Priority));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("Icon", objPages.Icon));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("Image", objPages.Image));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objPages.CreatedBy));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objPages.CreatedAt));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("IsActive", objPages.IsActive));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("CompanyID", objPages.CompanyID));

                        // A null scalar converts to 0, and a DBNull scalar throws. A procedure
                        // that selects nothing therefore leaves ID at 0 rather than failing.
                        objPages.ID = System.Convert.ToInt32(sqlCommand.ExecuteScalar());
                    }
                }
                return objPages.ID;
            }
            catch (SqlException sqlException)
            {
                // The SqlException itself is dropped, so only the shared DbException message
                // reaches the caller.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exception)
            {
                // Non-SQL failures keep their message and are attached as InnerException.
                throw new Exception(exception.Message, exception);
            }
            finally
            {
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Sends the same ten fields as Create to UPDATEPages, CreatedBy and CreatedAt included.
        /// Returns true only when the procedure's scalar is positive. The decision is taken after
        /// the finally block has run.
        /// </summary>
        internal bool Update(PagesDTO objPages)
        {
            IDbConnection conn = null;
            IDbCommand sqlCommand = null;
            int id = 0;

            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();
                    using (sqlCommand = DataFactory.CreateCommand("UPDATEPages", conn))
                    {
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("ID", objPages.ID));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("Name", objPages.Name));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("ModuleId", objPages.ModuleId));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("Priority", objPages.Priority));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("Icon", objPages.Icon));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("Image", objPages.Image));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objPages.CreatedBy));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objPages.CreatedAt));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("IsActive", objPages.IsActive));
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("CompanyID", objPages.CompanyID));

                        // A returned 3 gives true. A returned 0, a negative value or an empty
                        // result gives false.
                        id = System.Convert.ToInt32(sqlCommand.ExecuteScalar());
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
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            if (id > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Maps each row returned by GETPagesByID into a new PagesDTO, so the last row wins, and
        /// null comes back when there are no rows.
        /// </summary>
        internal PagesDTO GetByID(int Id)
        {
            IDbConnection conn = null;
            IDbCommand sqlCommand = null;
            IDataReader reader = null;

            PagesDTO objPages = null;

            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    // Opens only a Closed connection, so one that arrives already open is used as
                    // it is.
                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    using (sqlCommand = DataFactory.CreateCommand("GETPagesByID", conn))
                    {
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        reader = sqlCommand.ExecuteReader();

                        while (reader.Read())
                        {
                            objPages = new PagesDTO();
                            // No DBNull checks here. A NULL in ID, ModuleId, Priority, CreatedBy,
                            // CreatedAt, IsActive or CompanyID makes Convert throw, while a NULL
                            // Name or Icon becomes an empty string.
                            objPages.ID = System.Convert.ToInt32(reader["ID"]);
                            objPages.Name = System.Convert.ToString(reader["Name"]);
                            objPages.ModuleId = System.Convert.ToInt32(reader["ModuleId"]);
                            objPages.Priority = System.Convert.ToInt32(reader["Priority"]);
                            objPages.Icon = System.Convert.ToString(reader["Icon"]);
                            // The as cast gives null for a NULL Image, because DBNull is not a
                            // byte array. It also gives null for any non-binary value, so this
                            // column cannot throw.
                            objPages.Image = reader["Image"] as byte[];
                            objPages.CreatedBy = System.Convert.ToInt32(reader["CreatedBy"]);
                            objPages.CreatedAt = System.Convert.ToDateTime(reader["CreatedAt"]);
                            objPages.IsActive = System.Convert.ToBoolean(reader["IsActive"]);
                            objPages.CompanyID = System.Convert.ToInt32(reader["CompanyID"]);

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
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            // Null signals that no page matched the given Id.
            return objPages;
        }

        /// <summary>
        /// Runs ListPages without parameters and maps all rows through the private overload before
        /// the connection is closed.
        /// </summary>
        internal List<PagesDTO> List()
        {
            List<PagesDTO> objPagesList = null;
            IDbConnection conn = null;
            IDbCommand sqlCommand = null;

            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    conn.Open();

                    using (sqlCommand = DataFactory.CreateCommand("ListPages", conn))
                    {
                        sqlCommand.CommandType = CommandType.StoredProcedure;

                        IDataReader reader = sqlCommand.ExecuteReader();

                        // Must run inside the using block, because the reader depends on the
                        // still-open connection.
                        objPagesList = List(reader);
                    }
                }
                // Never null on success, because the overload creates its list before reading any
                // rows.
                return objPagesList;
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
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Calls DELETEPagesByID and reports true only for a positive scalar. It keeps no record of
        /// which rows changed; that is left to the procedure.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection conn = null;
            IDbCommand sqlCommand = null;
            bool IsRes = false;

            try
            {
                using (conn = DataFactory.CreateConnection())
                {
                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    using (sqlCommand = DataFactory.CreateCommand("DELETEPagesByID", conn))
                    {
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        sqlCommand.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // A missing result gives 0 and false, and a DBNull scalar throws and is
                        // wrapped below.
                        if (System.Convert.ToInt32(sqlCommand.ExecuteScalar()) > 0)
                        {
                            IsRes = true;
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
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
            return IsRes;
        }

        /// <summary>
        /// Builds one PagesDTO per row in reader order and sets a property only when its column is
        /// not DBNull. A column missing from the result set makes the indexer throw. The reader is
        /// left open for the caller's using blocks to release.
        /// </summary>
        private List<PagesDTO> List(IDataReader reader)
        {
            List<PagesDTO> objPagesList = new List<PagesDTO>();
            PagesDTO objPages = null;

            try
            {
                while (reader.Read())
                {
                    objPages = new PagesDTO();

                    if (reader["ID"] != System.DBNull.Value)
                    {
                        objPages.ID = System.Convert.ToInt32(reader["ID"]);
                    }
                    if (reader["Name"] != System.DBNull.Value)
                    {
                        objPages.Name = System.Convert.ToString(reader["Name"]);
                    }
                    if (reader["ModuleId"] != System.DBNull.Value)
                    {
                        objPages.ModuleId = System.Convert.ToInt32(reader["ModuleId"]);
                    }
                    if (reader["Priority"] != System.DBNull.Value)
                    {
                        objPages.Priority = System.Convert.ToInt32(reader["Priority"]);
                    }
                    if (reader["Icon"] != System.DBNull.Value)
                    {
                        objPages.Icon = System.Convert.ToString(reader["Icon"]);
                    }
                    if (reader["Image"] != System.DBNull.Value)
                    {
                        // A direct cast is used here instead of the as cast used in GetByID. A
                        // non-NULL Image that is not a byte array throws InvalidCastException,
                        // which is wrapped below.
                        objPages.Image = (byte[])reader["Image"];
                    }
                    if (reader["CreatedBy"] != System.DBNull.Value)
                    {
                        objPages.CreatedBy = System.Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (reader["CreatedAt"] != System.DBNull.Value)
                    {
                        objPages.CreatedAt = System.Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    if (reader["IsActive"] != System.DBNull.Value)
                    {
                        objPages.IsActive = System.Convert.ToBoolean(reader["IsActive"]);
                    }
                    if (reader["CompanyID"] != System.DBNull.Value)
                    {
                        objPages.CompanyID = System.Convert.ToInt32(reader["CompanyID"]);
                    }

                    // Each loop pass creates its own PagesDTO above, so list entries do not share
                    // state.
                    objPagesList.Add(objPages);
                }
            }
            catch (SqlException sqlException)
            {
                // Errors raised while advancing the reader get the same message-only translation
                // as the public methods.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message, exception);
            }
            // An empty list is returned when the procedure yields no rows.
            return objPagesList;
        }


    }
}
