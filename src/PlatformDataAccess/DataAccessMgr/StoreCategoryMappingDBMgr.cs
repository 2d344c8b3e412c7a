/*
 * Reads and writes store-to-item-category mapping rows through stored procedures, with its own
 * DataFactory connection and command for each internal call. Create and Update send a
 * StoreCategoryMappingDTO's fields as named parameters and read back one scalar. GetByID fills a
 * DTO straight from the reader, while List hands its reader to the private List(IDataReader)
 * overload, which skips DBNull columns. Every method, the helper included, turns a SqlException
 * into a plain Exception carrying ERPExceptionlog.DbException and rewraps any other exception with
 * its message and the original as inner exception.
 */
using CoreDomain;
using PlatformBaseLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace PlatformDataAccess.DataAccessMgr
{
    public class StoreCategoryMappingDBMgr
    {
		#region
		/// <summary>
		/// CreateStoreCategoryMapping 
		/// </summary>
		internal int Create(StoreCategoryMappingDTO objStoreCategoryMapping)
		{
			IDbConnection conn = null;
			IDbCommand cmd = null;
			try
			{
				using (conn = DataFactory.CreateConnection())
				{
					conn.Open();
					using (cmd = DataFactory.CreateCommand("CreateStoreCategoryMapping", conn))
					{
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.Parameters.Add(DataFactory.CreateParameter("Id", objStoreCategoryMapping.Id));
cmd.Parameters.Add(DataFactory.CreateParameter("StoreId", objStoreCategoryMapping.StoreId));
cmd.Parameters.Add(DataFactory.CreateParameter("ItemCategoryId", objStoreCategoryMapping.ItemCategoryId));
cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStoreCategoryMapping.ModifiedBy));
cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStoreCategoryMapping.ModifiedAt));
cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStoreCategoryMapping.CreatedBy));
cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStoreCategoryMapping.CreatedAt));
cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objStoreCategoryMapping.IsActive));
cmd.Parameters.Add(DataFactory.CreateParameter("EntityId", objStoreCategoryMapping.EntityId));

						// The returned scalar is written back into the DTO's Id, so the caller's
						// object changes as well as the return value. Convert.ToInt32 turns a null
						// scalar (no result row) into 0, while a DBNull scalar throws
						// InvalidCastException and leaves through the general catch.
						objStoreCategoryMapping.Id = Convert.ToInt32(cmd.ExecuteScalar());
					}
				}
			}
			catch (SqlException sqlexception)
			{
				// The caller sees only the fixed ERPExceptionlog.DbException text, not the
				// SqlException's own message. This clause has to come before catch (Exception),
				// because C# rejects a derived-type catch that follows its base type.
				throw new Exception(ERPExceptionlog.DbException);
			}
			catch (Exception exception)
			{
				// Any other failure, such as a conversion error, is rethrown with the same message
				// and the original kept as InnerException.
				throw new Exception(exception.Message, exception);
			}
			finally
			{
				//close the connection
				if (conn.State != ConnectionState.Closed)
				{
					conn.Close();
				}
			}
			return objStoreCategoryMapping.Id;
		}

		/// <summary>
		/// UpdateStoreCategoryMapping 
		/// </summary>
		internal bool Update(StoreCategoryMappingDTO objStoreCategoryMapping)
		{
			IDbConnection conn = null;
			IDbCommand cmd = null;
			int result = 0;
			try
			{
				using (conn = DataFactory.CreateConnection())
				{
					conn.Open();
					using (cmd = DataFactory.CreateCommand("UpdateStoreCategoryMapping", conn))
					{
						cmd.CommandType = CommandType.StoredProcedure;
						// Update sends the same fields as Create except EntityId, which is not
						// passed here.
						cmd.Parameters.Add(DataFactory.CreateParameter("Id", objStoreCategoryMapping.Id));
cmd.Parameters.Add(DataFactory.CreateParameter("StoreId", objStoreCategoryMapping.StoreId));
cmd.Parameters.Add(DataFactory.CreateParameter("ItemCategoryId", objStoreCategoryMapping.ItemCategoryId));
cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objStoreCategoryMapping.IsActive));
cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStoreCategoryMapping.ModifiedBy));
cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStoreCategoryMapping.ModifiedAt));
cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStoreCategoryMapping.CreatedBy));
cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStoreCategoryMapping.CreatedAt));

						// Only the first column of the first row counts; a null scalar becomes 0
						// and so counts as not updated.
						result = Convert.ToInt32(cmd.ExecuteScalar());
					}

				}
			}
			catch (SqlException sqlexception)
			{
				throw new Exception(ERPExceptionlog.DbException);
			}
			catch (Exception exception)
			{
				throw new Exception(exception.Message, exception);
			}
			finally
			{
				//close the connection
				if (conn.State != ConnectionState.Closed)
				{
					conn.Close();
				}
			}

			// For example, a scalar of 1 gives true, while 0 or any negative value gives false.
			if (result > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// GetStoreCategoryMappingByID 
		/// </summary>
		internal StoreCategoryMappingDTO GetByID(int Id)
		{
			IDbConnection conn = null;
			IDbCommand cmd = null;
			IDataReader reader = null;
			StoreCategoryMappingDTO objStoreCategoryMapping = null;
			try
			{
				using (conn = DataFactory.CreateConnection())
				{
					if (conn.State == ConnectionState.Closed)
					{
						conn.Open();
					}
					using (cmd = DataFactory.CreateCommand("GetStoreCategoryMappingById", conn))
					{
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
						reader = cmd.ExecuteReader();
						// If the procedure returns several rows, each one builds a fresh DTO and
						// the last one read is returned; with no rows the variable stays null.
						while (reader.Read())
						{
							objStoreCategoryMapping = new StoreCategoryMappingDTO();
							// Unlike the List helper, this path has no DBNull checks: a null
							// column makes Convert.ToInt32 or Convert.ToDateTime throw
							// InvalidCastException, which reaches the caller wrapped. IsDeleted
							// and EntityId are not read here.
							objStoreCategoryMapping.Id = Convert.ToInt32(reader["Id"]);
objStoreCategoryMapping.StoreId = Convert.ToInt32(reader["StoreId"]);
objStoreCategoryMapping.ItemCategoryId = Convert.ToInt32(reader["ItemCategoryId"]);
objStoreCategoryMapping.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
objStoreCategoryMapping.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
objStoreCategoryMapping.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
objStoreCategoryMapping.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
objStoreCategoryMapping.IsActive = Convert.ToBoolean(reader["IsActive"]);

						}
					}
				}
			}
			catch (SqlException sqlexception)
			{
				throw new Exception(ERPExceptionlog.DbException);
			}
			catch (Exception exception)
			{
				throw new Exception(exception.Message, exception);
			}
			finally
			{
				//close the connection
				if (conn.State != ConnectionState.Closed)
				{
					conn.Close();
				}
			}
			// Callers must handle null when no row matches the Id.
			return objStoreCategoryMapping;
		}

		/// <summary>
		/// ListStoreCategoryMapping 
		/// </summary>
		internal List<StoreCategoryMappingDTO> List()
		{
			List<StoreCategoryMappingDTO> objList = null;
			IDbConnection conn = null;
			IDbCommand cmd = null;
			try
			{
				using (conn = DataFactory.CreateConnection())
				{
					conn.Open();
					using (cmd = DataFactory.CreateCommand("ListStoreCategoryMapping", conn))
					{
						cmd.CommandType = CommandType.StoredProcedure;
						IDataReader reader = cmd.ExecuteReader();
						// The helper reads the reader to the end here, while the command and
						// connection are still open.
						objList = List(reader);
					}
				}
			}
			catch (SqlException sqlexception)
			{
				throw new Exception(ERPExceptionlog.DbException);
			}
			catch (Exception exception)
			{
				throw new Exception(exception.Message, exception);
			}
			finally
			{
				//close the connection
				if (conn.State != ConnectionState.Closed)
				{
					conn.Close();
				}
			}
			return objList;
		}

		/// <summary>
		/// DeleteStoreCategoryMappingByID 
		/// </summary>
		internal bool Delete(int id)
		{
			IDbConnection conn = null;
			IDbCommand cmd = null;
			bool deleted = false;
			try
			{
				using (conn = DataFactory.CreateConnection())
				{
					if (conn.State == ConnectionState.Closed)
					{
						conn.Open();
					}
					using (cmd = DataFactory.CreateCommand("DeleteStoreCategoryMappingByID", conn))
					{
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
						// The procedure's scalar decides the result: any value above 0 means
						// deleted, and 0, a negative value or a null scalar leaves deleted false.
						if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
						{
							deleted = true;
						}
					}
				}
			}
			catch (SqlException sqlexception)
			{
				throw new Exception(ERPExceptionlog.DbException);
			}
			catch (Exception exception)
			{
				throw new Exception(exception.Message, exception);
			}
			finally
			{
				//close the connection
				if (conn.State != ConnectionState.Closed)
				{
					conn.Close();
				}
			}
			return deleted;
		}

		/// <summary>
		/// Turns every remaining row of an already executed reader into a DTO. It does not close
		/// anything, so the caller keeps ownership of the reader and its connection. An empty
		/// result gives an empty list, never null.
		/// </summary>
		private List<StoreCategoryMappingDTO> List(IDataReader reader)
		{
			List<StoreCategoryMappingDTO> objList = new List<StoreCategoryMappingDTO>();
			StoreCategoryMappingDTO objStoreCategoryMapping = null;
			try
			{
				while (reader.Read())
				{
					objStoreCategoryMapping = new StoreCategoryMappingDTO();
					// Each column is copied only when it is not DBNull, so a null column leaves
					// the property at whatever value a new StoreCategoryMappingDTO has.
					if (reader["Id"] != DBNull.Value)
					{
						objStoreCategoryMapping.Id = Convert.ToInt32(reader["Id"]);
					}
					if (reader["StoreId"] != DBNull.Value)
					{
						objStoreCategoryMapping.StoreId = Convert.ToInt32(reader["StoreId"]);
					}
					if (reader["ItemCategoryId"] != DBNull.Value)
					{
						objStoreCategoryMapping.ItemCategoryId = Convert.ToInt32(reader["ItemCategoryId"]);
					}
					if (reader["IsActive"] != DBNull.Value)
					{
						objStoreCategoryMapping.IsActive = Convert.ToBoolean(reader["IsActive"]);
					}
					// IsDeleted is read here but not in GetByID. Every column named in this loop,
					// IsDeleted included, must exist in the result, or the reader's indexer
					// throws.
					if (reader["IsDeleted"] != DBNull.Value)
					{
						objStoreCategoryMapping.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
					}
					if (reader["ModifiedBy"] != DBNull.Value)
					{
						objStoreCategoryMapping.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
					}
					if (reader["ModifiedAt"] != DBNull.Value)
					{
						objStoreCategoryMapping.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
					}
					if (reader["CreatedBy"] != DBNull.Value)
					{
						objStoreCategoryMapping.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
					}
					if (reader["CreatedAt"] != DBNull.Value)
					{
						objStoreCategoryMapping.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
					}

					objList.Add(objStoreCategoryMapping);
				}
			}
			catch (SqlException sqlexception)
			{
				// Errors raised while reading are wrapped here and then wrapped again by the
				// calling List(). For example, an InvalidCastException ends up two Exception
				// layers deep, with the same message at each level.
				throw new Exception(ERPExceptionlog.DbException);
			}
			catch (Exception exception)
			{
				throw new Exception(exception.Message, exception);
			}
			return objList;
		}
		#endregion
	}
}
