/*
 * Reads and writes item-to-store mapping records by calling named stored procedures. Each of the
 * seven internal methods opens its own connection and command and releases both before returning.
 * Create, Update, Delete and ItemDeleteByStoreIdCategoryId bind DTO fields or ids as parameters
 * and read one scalar back. GetByID, List and GetReOrderLevelItemCustom run readers and build
 * DTOs; the last two pass the reader to the private mappers List(IDataReader) and ListCustom. No
 * state is kept between calls, and every method turns a SqlException into an Exception carrying
 * ERPExceptionlog.DbException and rewraps any other exception with its message kept.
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
    /// Holds no fields; every method works only on its own local connection, command and reader, so
    /// calls can come in any order.
    /// </summary>
    public class ItemStoreMappingMAPDBMgr  
    {

        /// <summary>
        ///  Method to Create
        /// </summary>
        /// <param name="objItemStoreMappingDTO">DTO object</param>
        /// <returns></returns>
        internal int Create(ItemStoreMappingMAPDTO objItemStoreMappingDTO)
        {
            // Declared outside the try so the finally block can still reach con after the using
            // statement ends.
            IDbConnection con = null;
            IDbCommand cmd = null;

            try
            {

                // The using disposes the connection on leaving, even when an exception is thrown,
                // and that happens before the finally below runs.
                using (con = DataFactory.CreateConnection())
                {

                    con.Open();

                    // The command is disposed at the end of this inner block, before its
                    // connection.
                    using (cmd = DataFactory.CreateCommand("CREATEItemStoreMappingMAP", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;

                        // Seventeen parameters are bound, EntityId last; Id is sent too, but its
                        // value is replaced by the scalar read back below.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objItemStoreMappingDTO.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StoreId", objItemStoreMappingDTO.StoreId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ItemCategoryId", objItemStoreMappingDTO.ItemCategoryId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ItemId", objItemStoreMappingDTO.ItemId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RoomId", objItemStoreMappingDTO.RoomId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RackId", objItemStoreMappingDTO.RackId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RowId", objItemStoreMappingDTO.RowId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("BoxId", objItemStoreMappingDTO.BoxId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ReOrderLevel", objItemStoreMappingDTO.ReOrderLevel));
                        cmd.Parameters.Add(DataFactory.CreateParameter("HospitalId", objItemStoreMappingDTO.HospitalId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("BranchId", objItemStoreMappingDTO.BranchId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objItemStoreMappingDTO.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objItemStoreMappingDTO.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objItemStoreMappingDTO.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objItemStoreMappingDTO.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objItemStoreMappingDTO.IsActive));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EntityId", objItemStoreMappingDTO.EntityId));
                        // ExecuteScalar gives the first column of the first row. Convert.ToInt32
                        // turns a null result into 0, so a procedure that selects nothing sets Id
                        // to 0, while a DBNull value throws InvalidCastException and is rewrapped
                        // below. Example: a result of 42 sets Id to 42 and Create returns 42.
                        objItemStoreMappingDTO.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException sqlex)
            {
                // The caller gets only the ERPExceptionlog.DbException message here, with no inner
                // exception attached.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Any other failure, such as a conversion error, is rethrown with the same message
                // and the original as its inner exception.
                throw new Exception(ex.Message, ex);                
            }
            finally
            {
                // Runs on success and on failure, and closes con unless its State already reads
                // Closed.
                if (con.State != ConnectionState.Closed)
                    con.Close();                
            }
            
            // Returns the value just written into the DTO, so the caller's object and the return
            // value agree.
            return objItemStoreMappingDTO.Id;
        }

        /// <summary>
        ///  Method to Update
        /// </summary>
        /// <param name="objItemStoreMappingDTO">DTO object</param>
        /// <returns></returns>
        internal bool Update(ItemStoreMappingMAPDTO objItemStoreMappingDTO)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            // Holds the procedure's scalar, and stays 0 unless execution returns a value.
            int i = 0;
            try
            {

                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    // Uses the update procedure with the same connection and command pattern as
                    // Create.
                    using (cmd = DataFactory.CreateCommand("UPDATEItemStoreMappingMAP", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Sixteen parameters: the same fields as Create except EntityId, which
                        // Update does not send; unlike Create, the DTO's Id is never overwritten.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objItemStoreMappingDTO.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StoreId", objItemStoreMappingDTO.StoreId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ItemCategoryId", objItemStoreMappingDTO.ItemCategoryId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ItemId", objItemStoreMappingDTO.ItemId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RoomId", objItemStoreMappingDTO.RoomId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RackId", objItemStoreMappingDTO.RackId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RowId", objItemStoreMappingDTO.RowId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("BoxId", objItemStoreMappingDTO.BoxId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ReOrderLevel", objItemStoreMappingDTO.ReOrderLevel));
                        cmd.Parameters.Add(DataFactory.CreateParameter("HospitalId", objItemStoreMappingDTO.HospitalId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("BranchId", objItemStoreMappingDTO.BranchId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objItemStoreMappingDTO.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objItemStoreMappingDTO.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objItemStoreMappingDTO.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objItemStoreMappingDTO.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objItemStoreMappingDTO.IsActive));
                        // Whatever the procedure selects first is converted here; a null result
                        // converts to 0 and so leads to false.
                        i = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
               
            }
            catch (SqlException sqlex)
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

            // Any positive scalar counts as success: 1 or 5 give true, while 0 or a negative value
            // give false.
            if (i > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        ///  Method to Get By ID
        /// </summary>
        /// <param name="id">id</param>
        /// <returns></returns>
        internal ItemStoreMappingMAPDTO GetByID(int Id)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            // Stays null when the procedure returns no row, and that null is what the caller
            // receives.
            ItemStoreMappingMAPDTO objItemStoreMappingDTO = null;
             

            try
            {
               
                using (con = DataFactory.CreateConnection())
                {
                    // Open is skipped only if the connection the factory hands back already
                    // reports Open.
                    if (con.State != ConnectionState.Open)
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("GETItemStoreMappingMAPByID", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        reader = cmd.ExecuteReader();
                       
                        // Each row replaces the previous object, so when several rows come back
                        // the last one wins.
                        while (reader.Read())
                        {
                            objItemStoreMappingDTO = new ItemStoreMappingMAPDTO();
                            // Unlike List(IDataReader), nothing is checked for DBNull here: a null
                            // in any of these columns makes Convert throw InvalidCastException,
                            // which surfaces as a wrapped Exception. IsDeleted, StockInHand and
                            // StockValue are not read.
                            objItemStoreMappingDTO.Id = Convert.ToInt32(reader["Id"]);
                            objItemStoreMappingDTO.StoreId = Convert.ToInt32(reader["StoreId"]);
                            objItemStoreMappingDTO.ItemCategoryId = Convert.ToInt32(reader["ItemCategoryId"]);
                            objItemStoreMappingDTO.ItemId = Convert.ToInt32(reader["ItemId"]);
                            objItemStoreMappingDTO.RoomId = Convert.ToInt32(reader["RoomId"]);
                            objItemStoreMappingDTO.RackId = Convert.ToInt32(reader["RackId"]);
                            objItemStoreMappingDTO.RowId = Convert.ToInt32(reader["RowId"]);
                            objItemStoreMappingDTO.BoxId = Convert.ToInt32(reader["BoxId"]);
                            objItemStoreMappingDTO.ReOrderLevel = Convert.ToInt32(reader["ReOrderLevel"]);
                            objItemStoreMappingDTO.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                            objItemStoreMappingDTO.BranchId = Convert.ToInt32(reader["BranchId"]);
                            objItemStoreMappingDTO.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objItemStoreMappingDTO.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objItemStoreMappingDTO.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objItemStoreMappingDTO.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            objItemStoreMappingDTO.IsActive = Convert.ToBoolean(reader["IsActive"]);
                        }
                        
                    }
                }
            }
            catch (SqlException sqlex)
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


            
            // Null when the procedure returned no rows, so callers must check before using the
            // result.
            return objItemStoreMappingDTO;
        }

        /// <summary>
        ///  Method to List
        /// </summary>
        /// <returns></returns>
        internal List<ItemStoreMappingMAPDTO> List() 
        {
            // Remains null only when an exception leaves the method; a normal return always
            // carries a list, possibly empty.
            List<ItemStoreMappingMAPDTO> lstItemStoreMappingMAP = null;
            IDbConnection con = null;
            IDbCommand cmd = null;
            try
            {

                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    // Takes no parameters, so it returns whatever rows the list procedure selects.
                    using (cmd = DataFactory.CreateCommand("ListItemStoreMappingMAP", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The reader goes straight to the private mapper, which reads every row
                        // before the command and connection are disposed.
                        IDataReader reader = cmd.ExecuteReader();
                        // Resolves to the private List(IDataReader) overload because a reader
                        // argument is passed.
                        lstItemStoreMappingMAP = List(reader);
                    }

                }
            }
            catch (SqlException sqlex)
            {
                // A SqlException raised while the mapper reads is already rewrapped inside it, so
                // it arrives here as a plain Exception and takes the next branch.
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
            return lstItemStoreMappingMAP;
        }

        /// <summary>
        ///  Method to Delete
        /// </summary>
        /// <param name="id">id</param>
        /// <returns></returns>
        internal bool Delete(int id)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            // Stays false unless the procedure's scalar is positive.
            bool result = false;
            try
            {
                
                using (con = DataFactory.CreateConnection())
                {
                    if (con.State != ConnectionState.Open)
                        con.Open();

                    // Only the Id is sent to the delete procedure.
                    using (cmd = DataFactory.CreateCommand("DELETEItemStoreMappingMAPByID", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));

                        // Example: a scalar of 1 sets result to true; a null or 0 leaves it false,
                        // so a procedure that reports nothing yields false rather than an error.
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                            result = true;
                    }

                }
           }
            catch (SqlException sqlex)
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
            return result;
        }
        /// <summary>
        /// Deletes by a store and category pair rather than by Id, through a separate procedure,
        /// and returns true only when that procedure's scalar is positive.
        /// </summary>
        internal bool ItemDeleteByStoreIdCategoryId(int StoreId, int categoryId)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            bool result = false;
            try
            {

                using (con = DataFactory.CreateConnection())
                {
                    if (con.State != ConnectionState.Open)
                        con.Open();

                    using (cmd = DataFactory.CreateCommand("DELETEItemStoreMappingByStoreIdCategoryId", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("StoreId", StoreId));
                        // The parameter is named CategoryId, while the DTO field bound elsewhere
                        // is ItemCategoryId.
                        cmd.Parameters.Add(DataFactory.CreateParameter("CategoryId", categoryId));
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                            result = true;
                    }

                }
            }
            catch (SqlException sqlex)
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
            return result;
        }
        /// <summary>
        /// Reads rows for one store into the wider custom DTO through ListCustom; StoreId is the
        /// only value sent.
        /// </summary>
        internal List<ItemStoreMappingMAPDTOCustom> GetReOrderLevelItemCustom(int StoreId)
        {
            List<ItemStoreMappingMAPDTOCustom> lstItemStoreMappingMAP = null;
            IDbConnection con = null;
            IDbCommand cmd = null;           
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("GetReOrderLevelItemCustom", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;                       
                        cmd.Parameters.Add(DataFactory.CreateParameter("StoreId", StoreId));                        
                        IDataReader reader = cmd.ExecuteReader();
                        // ListCustom needs every column it reads to be in the result set; a column
                        // that is missing altogether is not treated like DBNull.
                        lstItemStoreMappingMAP = ListCustom(reader);
                    }

                }
            }
            catch (SqlException sqlex)
            {
                // The same SqlException handling as the other methods; errors raised inside
                // ListCustom arrive here already rewrapped.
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
            return lstItemStoreMappingMAP;
        }
         
        /// <summary>
        ///  Method to Map
        /// </summary>
        /// <param name="reader">reader</param>
        /// <returns></returns>
        private List<ItemStoreMappingMAPDTO> List(IDataReader reader)
        {
            // Created before reading, so an empty result set gives an empty list, not null.
            List<ItemStoreMappingMAPDTO> lstItemStoreMappingMAP = new List<ItemStoreMappingMAPDTO>();
            ItemStoreMappingMAPDTO objItemStoreMappingDTO = null;
            try
            {
                while (reader.Read())
                {
                    // A fresh DTO for each row; a field whose column is DBNull keeps the DTO's
                    // default value.
                    objItemStoreMappingDTO = new ItemStoreMappingMAPDTO();
                    // Each column must exist in the result set even when its value is null,
                    // because the indexer is read before the DBNull comparison.
                    if (reader["Id"] != DBNull.Value)
                        objItemStoreMappingDTO.Id = Convert.ToInt32(reader["Id"]);
                    if (reader["StoreId"] != DBNull.Value)
                        objItemStoreMappingDTO.StoreId = Convert.ToInt32(reader["StoreId"]);
                    if (reader["ItemCategoryId"] != DBNull.Value)
                        objItemStoreMappingDTO.ItemCategoryId = Convert.ToInt32(reader["ItemCategoryId"]);
                    if (reader["ItemId"] != DBNull.Value)
                        objItemStoreMappingDTO.ItemId = Convert.ToInt32(reader["ItemId"]);
                    if (reader["RoomId"] != DBNull.Value)
                        objItemStoreMappingDTO.RoomId = Convert.ToInt32(reader["RoomId"]);

                    if (reader["RackId"] != DBNull.Value)
                        objItemStoreMappingDTO.RackId = Convert.ToInt32(reader["RackId"]);
                    if (reader["RowId"] != DBNull.Value)
                        objItemStoreMappingDTO.RowId = Convert.ToInt32(reader["RowId"]);
                    if (reader["BoxId"] != DBNull.Value)
                        objItemStoreMappingDTO.BoxId = Convert.ToInt32(reader["BoxId"]);
                    if (reader["ReOrderLevel"] != DBNull.Value)
                        objItemStoreMappingDTO.ReOrderLevel = Convert.ToInt32(reader["ReOrderLevel"]);
                    if (reader["HospitalId"] != DBNull.Value)
                        objItemStoreMappingDTO.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    if (reader["BranchId"] != DBNull.Value)
                        objItemStoreMappingDTO.BranchId = Convert.ToInt32(reader["BranchId"]);
                    if (reader["CreatedBy"] != DBNull.Value)
                        objItemStoreMappingDTO.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    if (reader["CreatedAt"] != DBNull.Value)
                        objItemStoreMappingDTO.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    if (reader["ModifiedBy"] != DBNull.Value)
                        objItemStoreMappingDTO.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    if (reader["ModifiedAt"] != DBNull.Value)
                        objItemStoreMappingDTO.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    if (reader["IsActive"] != DBNull.Value)
                        objItemStoreMappingDTO.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    // IsDeleted, StockInHand and StockValue are read only in this mapper, so the
                    // list procedure must return them, while GetByID never reads them.
                    if (reader["IsDeleted"] != DBNull.Value)
                        objItemStoreMappingDTO.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                    // If the column holds a non-integer value, Convert.ToInt32 rounds to the
                    // nearest even integer, so 2.5 becomes 2 and 3.5 becomes 4.
                    if (reader["StockInHand"] != DBNull.Value)
                        objItemStoreMappingDTO.StockInHand = Convert.ToInt32(reader["StockInHand"]);
                    // StockValue keeps its fractional part because it goes through
                    // Convert.ToDecimal.
                    if (reader["StockValue"] != DBNull.Value)
                        objItemStoreMappingDTO.StockValue = Convert.ToDecimal(reader["StockValue"]);
                   

                    lstItemStoreMappingMAP.Add(objItemStoreMappingDTO);
                }
            }
            catch (SqlException sqlex)
            {
                // Reached when a read fails at the database; it is rethrown with only the
                // ERPExceptionlog.DbException message, and the calling List rewraps it once more.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Wraps conversion errors such as InvalidCastException, keeping the original as
                // the inner exception.
                throw new Exception(ex.Message, ex);
            }
            return lstItemStoreMappingMAP;
        }

        /// <summary>
        /// Maps reader rows onto ItemStoreMappingMAPDTOCustom with the same DBNull-guarded pattern
        /// as List(IDataReader), but over item, unit, price, category and stock columns.
        /// </summary>
        private List<ItemStoreMappingMAPDTOCustom> ListCustom(IDataReader reader)
        {
            // Created up front, so a store with no returned rows yields an empty list rather than
            // null.
            List<ItemStoreMappingMAPDTOCustom> lstItemStoreMappingMAP = new List<ItemStoreMappingMAPDTOCustom>();
            ItemStoreMappingMAPDTOCustom objItemStoreMappingDTO = null;
            try
            {
                while (reader.Read())
                {
                    objItemStoreMappingDTO = new ItemStoreMappingMAPDTOCustom();
                    // String columns go through Convert.ToString. A DBNull column is skipped, so
                    // the property keeps its default instead of getting the empty string that
                    // Convert.ToString would give for DBNull.
                    if (reader["ItemCode"] != DBNull.Value)
                        objItemStoreMappingDTO.ItemCode = Convert.ToString(reader["ItemCode"]);
                    if (reader["HSNCode"] != DBNull.Value)
                        objItemStoreMappingDTO.HSNCode = Convert.ToString(reader["HSNCode"]);
                    if (reader["ReOrderLevel"] != DBNull.Value)
                        objItemStoreMappingDTO.ReOrderLevel = Convert.ToInt32(reader["ReOrderLevel"]);
                    // MRP and the other price and percentage columns are read as decimals, so no
                    // rounding happens to them.
                    if (reader["MRP"] != DBNull.Value)
                        objItemStoreMappingDTO.MRP = Convert.ToDecimal(reader["MRP"]);
                    if (reader["PackSizeId"] != DBNull.Value)
                        objItemStoreMappingDTO.PackSizeId = Convert.ToInt32(reader["PackSizeId"]);
                    if (reader["HSNId"] != DBNull.Value)
                        objItemStoreMappingDTO.HSNId = Convert.ToInt32(reader["HSNId"]);
                    // Each unit is read twice, as an integer id and as a separate name column, and
                    // both must be present in the result set.
                    if (reader["SalesUnit"] != DBNull.Value)
                        objItemStoreMappingDTO.SalesUnit = Convert.ToInt32(reader["SalesUnit"]);
                    if (reader["SalesUnitName"] != DBNull.Value)
                        objItemStoreMappingDTO.SalesUnitName = Convert.ToString(reader["SalesUnitName"]);
                    if (reader["PurchaseUnit"] != DBNull.Value)
                        objItemStoreMappingDTO.PurchaseUnit = Convert.ToInt32(reader["PurchaseUnit"]);
                    if (reader["PurchaseUnitName"] != DBNull.Value)
                        objItemStoreMappingDTO.PurchaseUnitName = Convert.ToString(reader["PurchaseUnitName"]);
                    if (reader["SalesPrice"] != DBNull.Value)
                        objItemStoreMappingDTO.SalesPrice = Convert.ToDecimal(reader["SalesPrice"]);
                    if (reader["PurchasePrice"] != DBNull.Value)
                        objItemStoreMappingDTO.PurchasePrice = Convert.ToDecimal(reader["PurchasePrice"]);
                    if (reader["ItemId"] != DBNull.Value)
                        objItemStoreMappingDTO.ItemId = Convert.ToInt32(reader["ItemId"]);
                    // Column names ending in 1, such as Itemname1, ItemCategory1 and
                    // PackSizename1, must match the procedure's result column names exactly.
                    if (reader["Itemname1"] != DBNull.Value)
                        objItemStoreMappingDTO.Itemname1 = Convert.ToString(reader["Itemname1"]);
                    if (reader["CategoryId"] != DBNull.Value)
                        objItemStoreMappingDTO.CategoryId = Convert.ToInt32(reader["CategoryId"]);
                    if (reader["ItemCategory1"] != DBNull.Value)
                        objItemStoreMappingDTO.ItemCategory1 = Convert.ToString(reader["ItemCategory1"]);
                    if (reader["UnitRate"] != DBNull.Value)
                        objItemStoreMappingDTO.UnitRate = Convert.ToDecimal(reader["UnitRate"]);
                    if (reader["StockIn"] != DBNull.Value)
                        objItemStoreMappingDTO.StockIn = Convert.ToInt32(reader["StockIn"]);
                    if (reader["PurchasePercentage"] != DBNull.Value)
                        objItemStoreMappingDTO.PurchasePercentage = Convert.ToDecimal(reader["PurchasePercentage"]);
                    if (reader["SalesPercentage"] != DBNull.Value) 
                      objItemStoreMappingDTO.SalesPercentage = Convert.ToDecimal(reader["SalesPercentage"]);
                    if (reader["PackSizename1"] != DBNull.Value)
                        objItemStoreMappingDTO.PackSizename1 = Convert.ToString(reader["PackSizename1"]);
                    // StockIn, StockOut and StockInHand are each copied as returned; nothing here
                    // derives one from the others.
                    if (reader["StockOut"] != DBNull.Value)
                        objItemStoreMappingDTO.StockOut = Convert.ToInt32(reader["StockOut"]);
                    if (reader["StockInHand"] != DBNull.Value)
                        objItemStoreMappingDTO.StockInHand = Convert.ToInt32(reader["StockInHand"]);
                    if (reader["ItemQuantity"] != DBNull.Value)
                        objItemStoreMappingDTO.ItemQuantity = Convert.ToInt32(reader["ItemQuantity"]);
                    if (reader["RateContractCount"] != DBNull.Value)
                        objItemStoreMappingDTO.RateContractCount = Convert.ToInt32(reader["RateContractCount"]);
                    // ItemProductId is read as text, while the other ids here are read as
                    // integers.
                    if (reader["ItemProductId"] != DBNull.Value)
                        objItemStoreMappingDTO.ItemProductId = Convert.ToString(reader["ItemProductId"]); 
                    lstItemStoreMappingMAP.Add(objItemStoreMappingDTO);
                }
            }
            catch (SqlException sqlex)
            {
                // The same SqlException handling as List(IDataReader); GetReOrderLevelItemCustom
                // then rewraps the resulting Exception.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            // Returns the list in reader order, one DTO per row.
            return lstItemStoreMappingMAP;
        }
        
        
        

    }
}
