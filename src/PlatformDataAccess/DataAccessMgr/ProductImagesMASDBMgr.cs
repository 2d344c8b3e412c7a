/*
 * Stores, reads, lists and deletes product image records through stored procedures, opening a
 * fresh connection for each call. Each internal method gets a connection from DataFactory and
 * builds a stored procedure command with named parameters. It then either reads a scalar result or
 * hands a data reader to the private List helper, which turns rows into ProductImagesMASDTO
 * objects. No state is kept between calls, so the methods can be called in any order. A
 * SqlException is turned into an Exception carrying ERPExceptionlog.DbException, and any other
 * exception is wrapped with its own message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CoreDomain;
using PlatformBaseLibrary;
namespace PlatformDataAccess.DataAccessMgr
{
    public class ProductImagesMASDBMgr
    {
        /// <summary>
        /// Inserts a record with CREATEProductImagesMAS and returns the id the procedure hands
        /// back, also writing that id onto the passed object.
        /// </summary>
        internal int Create(ProductImagesMASDTO objProductImagesMAS)
        {
            IDbConnection cnn = null;
            IDbCommand cmd = null;
            try
            {
                using (cnn = DataFactory.CreateConnection())
                {
                    cnn.Open();
                    using (cmd = DataFactory.CreateCommand("CREATEProductImagesMAS", cnn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The incoming Id is sent as a parameter as well, but the value used
                        // afterwards is the one the procedure returns.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objProductImagesMAS.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ItemId", objProductImagesMAS.ItemId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ImageFile", objProductImagesMAS.ImageFile));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objProductImagesMAS.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objProductImagesMAS.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objProductImagesMAS.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objProductImagesMAS.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objProductImagesMAS.IsActive));

                        // ExecuteScalar gives the first column of the first row. A null result (no
                        // row) converts to 0, so a procedure returning nothing leaves Id at 0,
                        // while a DBNull value makes Convert throw.
                        objProductImagesMAS.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
                return objProductImagesMAS.Id;
            }
            catch (SqlException er)
            {
                // The SqlException is replaced rather than wrapped, so callers see only the
                // ERPExceptionlog.DbException message. This catch must stay ahead of the general
                // one, which would otherwise take it.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception Er)
            {
                // Non-SQL failures are rethrown as a plain Exception with the same message and the
                // original as InnerException.
                throw new Exception(Er.Message, Er);
            }
            finally
            {
                if (cnn.State != ConnectionState.Closed)
                {
                    cnn.Close();
                }
            }

        }
        /// <summary>
        /// Sends every field, CreatedBy and CreatedAt included, to UPDATEProductImagesMAS and
        /// reports success from the scalar the procedure returns.
        /// </summary>
        internal bool Update(ProductImagesMASDTO objProductImagesMAS)
        {
            IDbConnection cnn = null;
            IDbCommand cmd = null;
            int _count = 0;
            try
            {
                using (cnn = DataFactory.CreateConnection())
                {
                    cnn.Open();
                    using (cmd = DataFactory.CreateCommand("UPDATEProductImagesMAS", cnn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objProductImagesMAS.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ItemId", objProductImagesMAS.ItemId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ImageFile", objProductImagesMAS.ImageFile));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objProductImagesMAS.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objProductImagesMAS.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objProductImagesMAS.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objProductImagesMAS.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objProductImagesMAS.IsActive));
                        // The procedure decides what this scalar means; this method only tests its
                        // sign below.
                        _count = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException er)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception Er)
            {
                throw new Exception(Er.Message, Er);
            }
            finally
            {
                if (cnn.State != ConnectionState.Closed)
                {
                    cnn.Close();
                }
            }

            // Any positive scalar counts as success, so 1 gives true. A value of 0, a negative
            // value, or no row at all (null converts to 0) gives false.
            if (_count > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Loads one record by id through GETProductImagesMASByID and returns null when the
        /// procedure yields no rows.
        /// </summary>
        internal ProductImagesMASDTO GetByID(int Id)
        {
            IDbConnection cnn = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            ProductImagesMASDTO objProductImagesMAS = null;
            try
            {
                using (cnn = DataFactory.CreateConnection())
                {
                    if (cnn.State == ConnectionState.Closed)
                    {
                        cnn.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("GETProductImagesMASByID", cnn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        // The reader is opened on this connection and fully read inside the using
                        // blocks, before the connection is disposed.
                        reader = cmd.ExecuteReader();
                        // If several rows come back, each one overwrites the previous object, so
                        // the last row is the one returned.
                        while (reader.Read())
                        {
                            objProductImagesMAS = new ProductImagesMASDTO();
                            // Unlike the List helper, these conversions have no DBNull check. A
                            // null in an int, date or bool column makes Convert throw, which
                            // surfaces through the general catch, while a null ImageFile becomes
                            // an empty string.
                            objProductImagesMAS.Id = Convert.ToInt32(reader["Id"]);
                            objProductImagesMAS.ItemId = Convert.ToInt32(reader["ItemId"]);
                            objProductImagesMAS.ImageFile = Convert.ToString(reader["ImageFile"]);
                            objProductImagesMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objProductImagesMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objProductImagesMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objProductImagesMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            objProductImagesMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                        }
                    }
                }
               
            }
            catch (SqlException er)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception Er)
            {
                throw new Exception(Er.Message, Er);
            }
            finally
            {
                if (cnn.State != ConnectionState.Closed)
                {
                    cnn.Close();
                }
            }
            return objProductImagesMAS;
        }
        /// <summary>
        /// Returns every row from ListProductImagesMAS, mapped by the private List helper.
        /// </summary>
        internal List<ProductImagesMASDTO> List()
        {
            List<ProductImagesMASDTO> objListProductImagesMAS = null;
            IDbConnection cnn = null;
            IDbCommand cmd = null;
            try
            {
                using (cnn = DataFactory.CreateConnection())
                {
                    cnn.Open();
                    using (cmd = DataFactory.CreateCommand("ListProductImagesMAS", cnn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        IDataReader reader = cmd.ExecuteReader();
                        // A SqlException raised inside the helper arrives here already replaced,
                        // so the general catch below wraps it once more with the same message.
                        objListProductImagesMAS = List(reader);
                    }
                }
                return objListProductImagesMAS;
            }
            catch (SqlException er)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception Er)
            {
                throw new Exception(Er.Message, Er);
            }
            finally
            {
                if (cnn.State != ConnectionState.Closed)
                {
                    cnn.Close();
                }
            }
        }
        /// <summary>
        /// Lists images for one item within a date range. The pageSize and pageNum values, 0 by
        /// default, are passed unchanged to ListProductImagesMASByItemMAS, and that procedure
        /// decides how they page the rows.
        /// </summary>
        internal List<ProductImagesMASDTO> ListProductImagesMASByItemMASID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            List<ProductImagesMASDTO> objListProductImagesMAS = null;
            IDbConnection cnn = null;
            IDbCommand cmd = null;
            try
            {
                using (cnn = DataFactory.CreateConnection())
                {
                    cnn.Open();
                    using (cmd = DataFactory.CreateCommand("ListProductImagesMASByItemMAS", cnn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = cmd.ExecuteReader();
                        objListProductImagesMAS = List(reader);
                    }
                }
                return objListProductImagesMAS;
            }
            catch (SqlException er)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception Er)
            {
                throw new Exception(Er.Message, Er);
            }
            finally
            {
                if (cnn.State != ConnectionState.Closed)
                {
                    cnn.Close();
                }
            }
        }
        /// <summary>
        /// Deletes by id through DELETEProductImagesMASByID and returns true only when the
        /// procedure's scalar is positive.
        /// </summary>
        internal  bool Delete(int id)
        {
            IDbConnection cnn = null;
            IDbCommand cmd = null;
            bool isDeleted = false;

            try
            {
                using (cnn = DataFactory.CreateConnection())
                {
                    if (cnn.State == ConnectionState.Closed)
                    {
                        cnn.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("DELETEProductImagesMASByID", cnn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // As in Update, a missing row yields null, which converts to 0 and leaves
                        // isDeleted false.
                        int k = Convert.ToInt32(cmd.ExecuteScalar());
                        if (k > 0)
                        {
                            isDeleted = true;
                        }
                    }
                }
            }
            catch (SqlException er)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception Er)
            {
                throw new Exception(Er.Message, Er);
            }
            finally
            {
                if (cnn.State != ConnectionState.Closed)
                {
                    cnn.Close();
                }
            }
            return isDeleted;
        }
        /// <summary>
        /// Drains the reader into a new list; an empty result gives an empty list, never null. The
        /// calling method supplies the reader and this helper reads it without closing it.
        /// </summary>
        private List<ProductImagesMASDTO> List(IDataReader reader)
        {
            List<ProductImagesMASDTO> listProductImagesMAS = new List<ProductImagesMASDTO>();
            ProductImagesMASDTO objProductImagesMAS = null;
            try
            {
                while (reader.Read())
                {
                    objProductImagesMAS = new ProductImagesMASDTO();
                    
                        // Each column is checked for DBNull and skipped when null, so that
                        // property keeps whatever value a new ProductImagesMASDTO starts with
                        // instead of making Convert throw.
                        if (reader["Id"] != DBNull.Value)
                    {
                        objProductImagesMAS.Id = Convert.ToInt32(reader["Id"]);
                    }
                        if (reader["ItemId"] != DBNull.Value)
                    {
                        objProductImagesMAS.ItemId = Convert.ToInt32(reader["ItemId"]);
                    }
                        if (reader["ImageFile"] != DBNull.Value)
                    {
                        objProductImagesMAS.ImageFile = Convert.ToString(reader["ImageFile"]);
                    }
                        if (reader["CreatedBy"] != DBNull.Value)
                    {
                        objProductImagesMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                        if (reader["CreatedAt"] != DBNull.Value)
                    {
                        objProductImagesMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                        if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        objProductImagesMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }
                        if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        objProductImagesMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }
                        if (reader["IsActive"] != DBNull.Value)
                    {
                        objProductImagesMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                        // Every row adds a new object, so the list holds one entry per row, in the
                        // order the reader returns them.
                        listProductImagesMAS.Add(objProductImagesMAS);
                }
            }
            catch (SqlException er)
            {
                // Read can raise a SqlException partway through the rows. It is replaced here, and
                // the calling method's general catch then wraps this exception again.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception Er)
            {
                throw new Exception(Er.Message, Er);
            }
            // Reached only when every row was read without error, so a partial list is never
            // returned.
            return listProductImagesMAS;
        }
    }
}
