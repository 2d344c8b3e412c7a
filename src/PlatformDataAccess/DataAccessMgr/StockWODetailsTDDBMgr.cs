/*
 * Moves work-order detail rows between StockWODetailsTDDTO objects and a database through stored
 * procedures reached via DataFactory. Each internal method opens its own connection, builds a
 * stored-procedure command, runs it and closes the connection, so no state is shared between calls
 * and they can be made in any order. Writes send the DTO's values as named parameters and read
 * back one scalar. Reads hand the open data reader to one of two private mappers, which turn each
 * row into a DTO and skip database nulls. A SqlException surfaces as a plain Exception carrying
 * ERPExceptionlog.DbException; any other error is rewrapped with the original kept as the inner
 * exception.
 */
namespace PlatformDataAccess.DataAccessMgr
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using CoreDomain;
    using PlatformBaseLibrary;
    /// <summary>
    /// Declares no fields, so nothing is shared between calls made through one instance; each call
    /// owns the connection, command and reader it creates.
    /// </summary>
    public class StockWODetailsTDDBMgr
    {
        /// <summary>
        /// Inserts one detail row through CREATEStockWODetailsTD and returns the key the procedure
        /// reports. The ExecuteScalar result goes through Convert.ToInt32, is written back into
        /// objStockWODetailsTD.Id and is then returned, so the caller's object carries the new key
        /// as well. If the procedure yields no row, ExecuteScalar gives null and
        /// Convert.ToInt32(null) gives 0, so a return of 0 means no key came back. A DBNull scalar
        /// instead throws InvalidCastException, which the general catch rewraps.
        /// </summary>
        internal int Create(StockWODetailsTDDTO objStockWODetailsTD)
        {
            // Declared outside the try so the finally block can still reach the connection after
            // the using block has ended.
            IDbConnection cn = null;
            IDbCommand cmd = null;
            try
            {
                // The using block disposes the connection even when an exception leaves it; the
                // finally below then closes the connection only if it still reports a state other
                // than Closed.
                using (cn = DataFactory.CreateConnection())
                {
                    cn.Open();
                    using (cmd = DataFactory.CreateCommand("CREATEStockWODetailsTD", cn))
                    {
                        // Marks the command text as a procedure name, so the parameters below are
                        // bound as that procedure's arguments and are not spliced into SQL text.
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Id is sent even on insert, taken from whatever the DTO holds at the
                        // time; the scalar the procedure returns replaces it once the call
                        // finishes.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objStockWODetailsTD.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RefId", objStockWODetailsTD.RefId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ItemId", objStockWODetailsTD.ItemId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Qty", objStockWODetailsTD.Qty));
                        cmd.Parameters.Add(DataFactory.CreateParameter("FreeQty", objStockWODetailsTD.FreeQty));
                        cmd.Parameters.Add(DataFactory.CreateParameter("POQty", objStockWODetailsTD.POQty));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PendingQty", objStockWODetailsTD.PendingQty));
                        cmd.Parameters.Add(DataFactory.CreateParameter("AuthorizedQty", objStockWODetailsTD.AuthorizedQty));
                        cmd.Parameters.Add(DataFactory.CreateParameter("AuthorizedAmount", objStockWODetailsTD.AuthorizedAmount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PackSizeId", objStockWODetailsTD.PackSizeId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Rate", objStockWODetailsTD.Rate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("UnitRate", objStockWODetailsTD.UnitRate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DiscountPer", objStockWODetailsTD.DiscountPer));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DiscountAmount", objStockWODetailsTD.DiscountAmount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PurchaseTax", objStockWODetailsTD.PurchaseTax));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PurchaseTaxAmount", objStockWODetailsTD.PurchaseTaxAmount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SaleTax", objStockWODetailsTD.SaleTax));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SaleTaxAmount", objStockWODetailsTD.SaleTaxAmount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("LendingRate", objStockWODetailsTD.LendingRate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("MRP", objStockWODetailsTD.MRP));                       
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStockWODetailsTD.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStockWODetailsTD.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStockWODetailsTD.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStockWODetailsTD.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CancelReason", objStockWODetailsTD.CancelReason));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Cancelled", objStockWODetailsTD.Cancelled));
                        cmd.Parameters.Add(DataFactory.CreateParameter("HSNId", objStockWODetailsTD.HSNId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TaxId", objStockWODetailsTD.TaxId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("WOName", objStockWODetailsTD.WOName));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EffectiveTo", objStockWODetailsTD.EffectiveTo));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objStockWODetailsTD.IsActive));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Description", objStockWODetailsTD.Description));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Brand", objStockWODetailsTD.Brand));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModelNumber", objStockWODetailsTD.ModelNumber));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Size", objStockWODetailsTD.Size));
                        // Only Create sends AutoRequestId; Update sends the same values without
                        // it, so this value cannot be changed through Update.
                        cmd.Parameters.Add(DataFactory.CreateParameter("AutoRequestId", objStockWODetailsTD.AutoRequestId));
                        // ExecuteScalar reads the first column of the first row of the first
                        // result set and ignores anything after it.
                        objStockWODetailsTD.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }          
            catch (SqlException ex)
            {
                // Replaces any SqlException with a new Exception whose message is
                // ERPExceptionlog.DbException. The SqlException is not attached as the inner
                // exception, so its details do not reach the caller. This catch must stay above
                // the general one, because SqlException derives from Exception.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Any other failure, such as a conversion error, is rethrown as a plain Exception
                // with the same message and the original kept as InnerException, so callers
                // receive the base Exception type for every failure.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Runs after the using block has already disposed the connection, and calls Close
                // only when State is anything other than Closed.
                if (cn.State != ConnectionState.Closed)
                    cn.Close();
            }
            // Reached only when no exception escaped; the value is the one written into the DTO
            // above.
            return objStockWODetailsTD.Id;
        }
        /// <summary>
        /// Writes the DTO's values through UPDATEStockWODetailsTD and reports success from the
        /// scalar the procedure returns. The DTO's Id goes out as the Id parameter, as it does in
        /// Create. For example, a scalar of 1 gives iCheck 1 and a result of true. A scalar of 0,
        /// or no row at all (null converts to 0), gives false.
        /// </summary>
        internal bool Update(StockWODetailsTDDTO objStockWODetailsTD)
        {
            IDbConnection cn = null;
            IDbCommand cmd = null;
            // Holds the procedure's scalar after conversion to int and stays 0 until ExecuteScalar
            // succeeds.
            int iCheck = 0;
            try
            {
                using (cn = DataFactory.CreateConnection())
                {
                    cn.Open();
                    using (cmd = DataFactory.CreateCommand("UPDATEStockWODetailsTD", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Uses the same parameter names as Create. If the procedure declares an
                        // argument that is not sent, or gets one it does not declare, the call
                        // fails with a SqlException, and the caller sees only the DbException
                        // message.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objStockWODetailsTD.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RefId", objStockWODetailsTD.RefId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ItemId", objStockWODetailsTD.ItemId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Qty", objStockWODetailsTD.Qty));
                        cmd.Parameters.Add(DataFactory.CreateParameter("FreeQty", objStockWODetailsTD.FreeQty));
                        cmd.Parameters.Add(DataFactory.CreateParameter("POQty", objStockWODetailsTD.POQty));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PendingQty", objStockWODetailsTD.PendingQty));
                        cmd.Parameters.Add(DataFactory.CreateParameter("AuthorizedQty", objStockWODetailsTD.AuthorizedQty));
                        cmd.Parameters.Add(DataFactory.CreateParameter("AuthorizedAmount", objStockWODetailsTD.AuthorizedAmount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PackSizeId", objStockWODetailsTD.PackSizeId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Rate", objStockWODetailsTD.Rate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("UnitRate", objStockWODetailsTD.UnitRate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DiscountPer", objStockWODetailsTD.DiscountPer));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DiscountAmount", objStockWODetailsTD.DiscountAmount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PurchaseTax", objStockWODetailsTD.PurchaseTax));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PurchaseTaxAmount", objStockWODetailsTD.PurchaseTaxAmount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SaleTax", objStockWODetailsTD.SaleTax));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SaleTaxAmount", objStockWODetailsTD.SaleTaxAmount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("LendingRate", objStockWODetailsTD.LendingRate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("MRP", objStockWODetailsTD.MRP));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStockWODetailsTD.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStockWODetailsTD.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStockWODetailsTD.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStockWODetailsTD.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CancelReason", objStockWODetailsTD.CancelReason));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Cancelled", objStockWODetailsTD.Cancelled));
                        cmd.Parameters.Add(DataFactory.CreateParameter("HSNId", objStockWODetailsTD.HSNId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TaxId", objStockWODetailsTD.TaxId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("WOName", objStockWODetailsTD.WOName));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EffectiveTo", objStockWODetailsTD.EffectiveTo));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objStockWODetailsTD.IsActive));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Description", objStockWODetailsTD.Description));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Brand", objStockWODetailsTD.Brand));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModelNumber", objStockWODetailsTD.ModelNumber));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Size", objStockWODetailsTD.Size));
                        // A non-numeric scalar would throw in Convert.ToInt32, and the general
                        // catch would rewrap that error.
                        iCheck = Convert.ToInt32(cmd.ExecuteScalar());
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
                if (cn.State != ConnectionState.Closed)
                    cn.Close();
            }
            // Only a strictly positive value counts as success: 1 or 5 give true, while 0 or -1
            // give false.
            if (iCheck > 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Fetches one detail row through GETStockWODetailsTDByID and maps a fixed subset of its
        /// columns into a new DTO, returning null when the procedure yields no rows. Unlike the
        /// private mappers, it does not test for DBNull. A null in any integer, date or boolean
        /// column makes Convert throw InvalidCastException, which the general catch wraps before it
        /// reaches the caller. Discount, tax, MRP, lending-rate and AuthorizedAmount values are not
        /// read, so they keep the values a new DTO starts with.
        /// </summary>
        internal StockWODetailsTDDTO GetByID(int Id)
        {
            IDbConnection cn = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            StockWODetailsTDDTO objStockWODetailsTD = null;
            try
            {
                using (cn = DataFactory.CreateConnection())
                {
                    // The connection is opened only when it reports Closed, as in Delete; the
                    // other methods open it unconditionally.
                    if (cn.State == ConnectionState.Closed)
                        cn.Open();
                    using (cmd = DataFactory.CreateCommand("GETStockWODetailsTDByID", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        // The reader is consumed directly here and not through List(IDataReader),
                        // so columns such as IssueQty are neither required in the result set nor
                        // filled in.
                        reader = cmd.ExecuteReader();

                        // Every row builds a fresh DTO and overwrites the variable. With several
                        // matching rows, the last one read is returned; with none, the initial
                        // null is returned.
                        while (reader.Read())
                        {
                            objStockWODetailsTD = new StockWODetailsTDDTO();
                            objStockWODetailsTD.Id = Convert.ToInt32(reader["Id"]);
                            objStockWODetailsTD.RefId = Convert.ToInt32(reader["RefId"]);
                            objStockWODetailsTD.ItemId = Convert.ToInt32(reader["ItemId"]);
                            objStockWODetailsTD.Qty = Convert.ToInt32(reader["Qty"]);
                            objStockWODetailsTD.FreeQty = Convert.ToInt32(reader["FreeQty"]);
                            objStockWODetailsTD.POQty = Convert.ToInt32(reader["POQty"]);
                            objStockWODetailsTD.PendingQty = Convert.ToInt32(reader["PendingQty"]);
                            objStockWODetailsTD.AuthorizedQty = Convert.ToInt32(reader["AuthorizedQty"]);
                            objStockWODetailsTD.PackSizeId = Convert.ToInt32(reader["PackSizeId"]);
                            objStockWODetailsTD.CreatedBy =  Convert.ToInt32(reader["CreatedBy"]);
                            objStockWODetailsTD.CreatedAt =  Convert.ToDateTime(reader["CreatedAt"]);
                            objStockWODetailsTD.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objStockWODetailsTD.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            // Convert.ToString turns a database null into an empty string instead
                            // of throwing, so the text columns here come back as empty strings
                            // when the database holds null.
                            objStockWODetailsTD.CancelReason = Convert.ToString(reader["CancelReason"]);
                            objStockWODetailsTD.Cancelled = Convert.ToBoolean(reader["Cancelled"]);
                            objStockWODetailsTD.HSNId = Convert.ToInt32(reader["HSNId"]);
                            objStockWODetailsTD.TaxId = Convert.ToInt32(reader["TaxId"]);
                            objStockWODetailsTD.WOName = Convert.ToString(reader["WOName"]);
                            objStockWODetailsTD.EffectiveTo = Convert.ToDateTime(reader["EffectiveTo"]);
                            objStockWODetailsTD.IsActive = Convert.ToBoolean(reader["IsActive"]);
                            objStockWODetailsTD.Rate = Convert.ToDecimal(reader["Rate"]);
                            objStockWODetailsTD.UnitRate = Convert.ToDecimal(reader["UnitRate"]);
                            objStockWODetailsTD.Description = Convert.ToString(reader["Description"]);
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
                if (cn.State != ConnectionState.Closed)
                    cn.Close();
            }
            // Null here means no row came back, so callers must test for it before using the
            // result.
            return objStockWODetailsTD;
        }
        /// <summary>
        /// Returns every row that ListStockWODetailsTD produces, mapped by the private
        /// List(IDataReader) overload, which C# selects here by its argument type. The list is
        /// empty, not null, when the procedure returns no rows. The return sits inside the try, so
        /// the finally still runs before control leaves.
        /// </summary>
        internal List<StockWODetailsTDDTO> List()
        {
            List<StockWODetailsTDDTO> lstStockWODetailsTD = null;
            IDbConnection cn = null;
            IDbCommand cmd = null;
            try
            {
                using (cn = DataFactory.CreateConnection())
                {
                    // Opened unconditionally, unlike GetByID and Delete, which first check for the
                    // Closed state.
                    cn.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockWODetailsTD", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The reader goes straight to the mapper while the command and connection
                        // are still open; it has to be fully read before the using blocks end and
                        // dispose them.
                        IDataReader reader = cmd.ExecuteReader();
                        lstStockWODetailsTD = List(reader);
                    }
                }
                return lstStockWODetailsTD;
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
                if (cn.State != ConnectionState.Closed)
                    cn.Close();
            }
        }
        /// <summary>
        /// Lists rows for one reference and document type through ListStockWOTransTMByRefId and
        /// maps them with the private ListGetByRefId(IDataReader). That mapper reads supplier,
        /// document, name, terms and reference-count columns as well as the shared detail columns.
        /// The procedure's result set must therefore carry all of those columns; StoreId is the
        /// only one allowed to be missing.
        /// </summary>
        internal List<StockWODetailsTDDTO> ListGetByRefId(int RefId,string DocType)
        {
            List<StockWODetailsTDDTO> lstStockWODetailsTD = null;
            IDbConnection cn = null;
            IDbCommand cmd = null;
            try
            {
                using (cn = DataFactory.CreateConnection())
                {
                    cn.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockWOTransTMByRefId", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("RefId", RefId));
                        // DocType is passed as given, and it is the only string filter any method
                        // here sends.
                        cmd.Parameters.Add(DataFactory.CreateParameter("DocType", DocType));
                        IDataReader reader = cmd.ExecuteReader();
                        lstStockWODetailsTD = ListGetByRefId(reader);
                    }
                }
                return lstStockWODetailsTD;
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
                if (cn.State != ConnectionState.Closed)
                    cn.Close();
            }
        }
        /// <summary>
        /// Follows the same flow as List() but calls ListStockWODetailsTDCustom. Its rows go
        /// through the same List(IDataReader) mapper, so that procedure must return the same
        /// required columns, with Description optional.
        /// </summary>
        internal List<StockWODetailsTDDTO> ListCustom()
        {
            List<StockWODetailsTDDTO> lstStockWODetailsTD = null;
            IDbConnection cn = null;
            IDbCommand cmd = null;
            try
            {
                using (cn = DataFactory.CreateConnection())
                {
                    cn.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockWODetailsTDCustom", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        IDataReader reader = cmd.ExecuteReader();
                        lstStockWODetailsTD = List(reader);
                    }
                }
                return lstStockWODetailsTD;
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
                if (cn.State != ConnectionState.Closed)
                    cn.Close();
            }
        }
        /// <summary>
        /// Lists the detail rows for the given ID through ListStockWODetailsTDByStockWOTransTM and
        /// maps them with List(IDataReader).
        /// </summary>
        internal List<StockWODetailsTDDTO> ListStockWODetailsTDByStockWOTransTMID(int ID)
        {
            List<StockWODetailsTDDTO> lstStockWODetailsTD = null;
            IDbConnection cn = null;
            IDbCommand cmd = null;
            try
            {
                using (cn = DataFactory.CreateConnection())
                {
                    cn.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockWODetailsTDByStockWOTransTM", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The parameter is named ID in upper case here, while GetByID and Delete
                        // send Id.
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        IDataReader reader = cmd.ExecuteReader();
                        lstStockWODetailsTD = List(reader);
                    }
                }
                return lstStockWODetailsTD;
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
                if (cn.State != ConnectionState.Closed)
                    cn.Close();
            }
        }
        /// <summary>
        /// Runs ListStockWODetailsTDByPackSizeMAS with an ID, a date range and paging values, then
        /// maps the rows with List(IDataReader). pageSize and pageNum both default to 0 and are
        /// sent unchanged, so the procedure decides what 0 means and whether the dates are
        /// inclusive. The C# signature lists pageSize before pageNum, so a positional call (5,
        /// start, end, 20, 3) sends PageSize 20 and PageNum 3.
        /// </summary>
        internal List<StockWODetailsTDDTO> ListStockWODetailsTDByPackSizeMASID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            List<StockWODetailsTDDTO> lstStockWODetailsTD = null;
            IDbConnection cn = null;
            IDbCommand cmd = null;
            try
            {
                using (cn = DataFactory.CreateConnection())
                {
                    cn.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockWODetailsTDByPackSizeMAS", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = cmd.ExecuteReader();
                        lstStockWODetailsTD = List(reader);
                    }
                }
                return lstStockWODetailsTD;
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
                if (cn.State != ConnectionState.Closed)
                    cn.Close();
            }
        }
        /// <summary>
        /// Has the same shape as ListStockWODetailsTDByPackSizeMASID but calls
        /// ListStockWODetailsTDByHSNMAS. A call such as (7, start, end, 50, 2) sends ID 7, PageSize
        /// 50 and PageNum 2.
        /// </summary>
        internal List<StockWODetailsTDDTO> ListStockWODetailsTDByHSNMASID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            List<StockWODetailsTDDTO> lstStockWODetailsTD = null;
            IDbConnection cn = null;
            IDbCommand cmd = null;
            try
            {
                using (cn = DataFactory.CreateConnection())
                {
                    cn.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockWODetailsTDByHSNMAS", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = cmd.ExecuteReader();
                        lstStockWODetailsTD = List(reader);
                    }
                }
                return lstStockWODetailsTD;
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
                if (cn.State != ConnectionState.Closed)
                    cn.Close();
            }
        }
        /// <summary>
        /// Follows the same pattern against ListStockWODetailsTDByTaxMAS. Relying on the defaults,
        /// (3, start, end) sends ID 3 with PageNum 0 and PageSize 0.
        /// </summary>
        internal List<StockWODetailsTDDTO> ListStockWODetailsTDByTaxMASID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            List<StockWODetailsTDDTO> lstStockWODetailsTD = null;
            IDbConnection cn = null;
            IDbCommand cmd = null;
            try
            {
                using (cn = DataFactory.CreateConnection())
                {
                    cn.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockWODetailsTDByTaxMAS", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = cmd.ExecuteReader();
                        lstStockWODetailsTD = List(reader);
                    }
                }
                return lstStockWODetailsTD;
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
                if (cn.State != ConnectionState.Closed)
                    cn.Close();
            }
        }
        /// <summary>
        /// Deletes one row through DELETEStockWODetailsTDByID and returns true only when the
        /// procedure's scalar converts to a value above 0. A null scalar converts to 0 and gives
        /// false. A DBNull scalar throws InvalidCastException, which the general catch rewraps.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection cn = null;
            IDbCommand cmd = null;
            // Starts false, so any outcome other than a positive scalar reports that nothing was
            // deleted.
            bool boolDeleted = false;
            try
            {
                using (cn = DataFactory.CreateConnection())
                {
                    if (cn.State == ConnectionState.Closed)
                        cn.Open();
                    using (cmd = DataFactory.CreateCommand("DELETEStockWODetailsTDByID", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            boolDeleted = true;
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
                if (cn.State != ConnectionState.Closed)
                    cn.Close();
            }
            // Returned only after the finally block has run.
            return boolDeleted;
        }
        #region
        /// <summary>
        /// Turns each remaining row of an open reader into a DTO, assigning a property only when
        /// its column is not DBNull; null columns keep whatever a new StockWODetailsTDDTO holds.
        /// Columns are looked up by name, so every column read here except Description must exist
        /// in the result set, including IssueQty. A missing column makes the lookup throw. The
        /// method neither closes nor disposes the reader; the caller's using blocks end its life.
        /// </summary>
        private List<StockWODetailsTDDTO> List(IDataReader reader)
        {
            List<StockWODetailsTDDTO> lstStockWODetailsTD = new List<StockWODetailsTDDTO>();
            StockWODetailsTDDTO objStockWODetailsTD = null;
            // Read once before the loop; its rows describe the result-set columns and serve only
            // the Description check at the end of each row.
            DataTable schemaTable = reader.GetSchemaTable();
            try
            {
                while (reader.Read())
                {
                    objStockWODetailsTD = new StockWODetailsTDDTO();
                    if (reader["Id"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.Id = Convert.ToInt32(reader["Id"]);
                    }
                    if (reader["RefId"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.RefId = Convert.ToInt32(reader["RefId"]);
                    }
                    if (reader["ItemId"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.ItemId = Convert.ToInt32(reader["ItemId"]);
                    }
                    if (reader["Qty"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.Qty = Convert.ToInt32(reader["Qty"]);
                    }
                    // IssueQty is read by both mappers, but Create and Update never send it.
                    if (reader["IssueQty"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.IssueQty = Convert.ToInt32(reader["IssueQty"]);
                    }
                    if (reader["FreeQty"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.FreeQty = Convert.ToInt32(reader["FreeQty"]);
                    }
                    if (reader["POQty"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.POQty = Convert.ToInt32(reader["POQty"]);
                    }
                    if (reader["PendingQty"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.PendingQty = Convert.ToInt32(reader["PendingQty"]);
                    }
                    if (reader["AuthorizedQty"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.AuthorizedQty = Convert.ToInt32(reader["AuthorizedQty"]);
                    }
                    // PackSizeId is assigned only when both AuthorizedAmount and PackSizeId are
                    // non-null. For example, a row with PackSizeId 4 and a null AuthorizedAmount
                    // leaves the DTO's PackSizeId at its default.
                    if (reader["AuthorizedAmount"] != System.DBNull.Value && reader["PackSizeId"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.PackSizeId = Convert.ToInt32(reader["PackSizeId"]);
                    }
                    if (reader["Rate"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.Rate = Convert.ToDecimal(reader["Rate"]);
                    }
                    if (reader["UnitRate"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.UnitRate = Convert.ToDecimal(reader["UnitRate"]);
                    }
                    if (reader["DiscountPer"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.DiscountPer = Convert.ToDecimal(reader["DiscountPer"]);
                    }
                    if (reader["DiscountAmount"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.DiscountAmount = Convert.ToDecimal(reader["DiscountAmount"]);
                    }
                    if (reader["PurchaseTax"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.PurchaseTax = Convert.ToDecimal(reader["PurchaseTax"]);
                    }
                    if (reader["PurchaseTaxAmount"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.PurchaseTaxAmount = Convert.ToDecimal(reader["PurchaseTaxAmount"]);
                    }
                    if (reader["SaleTax"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.SaleTax = Convert.ToDecimal(reader["SaleTax"]);
                    }
                    if (reader["SaleTaxAmount"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.SaleTaxAmount = Convert.ToDecimal(reader["SaleTaxAmount"]);
                    }
                    if (reader["LendingRate"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.LendingRate = Convert.ToDecimal(reader["LendingRate"]);
                    }
                    if (reader["MRP"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.MRP = Convert.ToDecimal(reader["MRP"]);
                    }
                    if (reader["CreatedBy"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (reader["CreatedAt"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    if (reader["ModifiedBy"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }
                    if (reader["ModifiedAt"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }
                    if (reader["CancelReason"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.CancelReason = Convert.ToString(reader["CancelReason"]);
                    }
                    if (reader["Cancelled"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.Cancelled = Convert.ToBoolean(reader["Cancelled"]);
                    }
                    if (reader["HSNId"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.HSNId = Convert.ToInt32(reader["HSNId"]);
                    }
                    if (reader["TaxId"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.TaxId = Convert.ToInt32(reader["TaxId"]);
                    }
                    if (reader["WOName"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.WOName = Convert.ToString(reader["WOName"]);
                    }
                    if (reader["EffectiveTo"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.EffectiveTo = Convert.ToDateTime(reader["EffectiveTo"]);
                    }
                    if (reader["IsActive"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    // Description is the one column checked against the schema first, so result
                    // sets without it still map. The string comparison is exact and
                    // case-sensitive, and Any scans the schema rows again for every data row,
                    // giving the same answer each time.
                    if (schemaTable.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "Description"))
                        if (reader["Description"] != System.DBNull.Value)
                        {
                            objStockWODetailsTD.Description = Convert.ToString(reader["Description"]);
                        }
                    // A row is added only after all of its columns are mapped. If a lookup throws
                    // partway through, the whole call fails and no partial list is returned.
                    lstStockWODetailsTD.Add(objStockWODetailsTD);
                }
            }
            catch (SqlException ex)
            {
                // An error raised while advancing the reader gets the same DbException message as
                // in the internal methods. The calling method's general catch then wraps this
                // Exception again, keeping the message.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // For a missing column, the error is wrapped here and again in the calling method,
                // so the original exception sits two InnerException levels down, with the same
                // message at each level.
                throw new Exception(ex.Message, ex);
            }
            // Never null; the worst case is an empty list.
            return lstStockWODetailsTD;
        }
        /// <summary>
        /// Applies the same null-skipping mapping as List(IDataReader) to the shared columns,
        /// except that Description is not read. It also reads SupplierId, DocDate, DocNo, ItemName,
        /// SupplierName, PaymentTermsDesc, DeliTermsDesc, StockWOTransId and the three reference
        /// counts. Every one of these columns must exist in the result set; StoreId is the only
        /// optional one.
        /// </summary>
        private List<StockWODetailsTDDTO> ListGetByRefId(IDataReader reader)
        {
            List<StockWODetailsTDDTO> lstStockWODetailsTD = new List<StockWODetailsTDDTO>();
            StockWODetailsTDDTO objStockWODetailsTD = null;
            DataTable schemaTable = reader.GetSchemaTable();
            try
            {
                while (reader.Read())
                {
                    objStockWODetailsTD = new StockWODetailsTDDTO();
                    if (reader["Id"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.Id = Convert.ToInt32(reader["Id"]);
                    }
                    if (reader["RefId"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.RefId = Convert.ToInt32(reader["RefId"]);
                    }
                    if (reader["ItemId"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.ItemId = Convert.ToInt32(reader["ItemId"]);
                    }
                    if (reader["Qty"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.Qty = Convert.ToInt32(reader["Qty"]);
                    }
                    if (reader["IssueQty"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.IssueQty = Convert.ToInt32(reader["IssueQty"]);
                    }
                    if (reader["FreeQty"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.FreeQty = Convert.ToInt32(reader["FreeQty"]);
                    }
                    if (reader["POQty"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.POQty = Convert.ToInt32(reader["POQty"]);
                    }
                    if (reader["PendingQty"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.PendingQty = Convert.ToInt32(reader["PendingQty"]);
                    }
                    if (reader["AuthorizedQty"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.AuthorizedQty = Convert.ToInt32(reader["AuthorizedQty"]);
                    }
                    // Same rule as in the other mapper: PackSizeId is set only when
                    // AuthorizedAmount is also non-null.
                    if (reader["AuthorizedAmount"] != System.DBNull.Value && reader["PackSizeId"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.PackSizeId = Convert.ToInt32(reader["PackSizeId"]);
                    }
                    if (reader["Rate"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.Rate = Convert.ToDecimal(reader["Rate"]);
                    }
                    if (reader["UnitRate"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.UnitRate = Convert.ToDecimal(reader["UnitRate"]);
                    }
                    if (reader["DiscountPer"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.DiscountPer = Convert.ToDecimal(reader["DiscountPer"]);
                    }
                    if (reader["DiscountAmount"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.DiscountAmount = Convert.ToDecimal(reader["DiscountAmount"]);
                    }
                    if (reader["PurchaseTax"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.PurchaseTax = Convert.ToDecimal(reader["PurchaseTax"]);
                    }
                    if (reader["PurchaseTaxAmount"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.PurchaseTaxAmount = Convert.ToDecimal(reader["PurchaseTaxAmount"]);
                    }
                    if (reader["SaleTax"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.SaleTax = Convert.ToDecimal(reader["SaleTax"]);
                    }
                    if (reader["SaleTaxAmount"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.SaleTaxAmount = Convert.ToDecimal(reader["SaleTaxAmount"]);
                    }
                    if (reader["LendingRate"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.LendingRate = Convert.ToDecimal(reader["LendingRate"]);
                    }
                    if (reader["MRP"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.MRP = Convert.ToDecimal(reader["MRP"]);
                    }
                    if (reader["CreatedBy"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (reader["CreatedAt"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    if (reader["ModifiedBy"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }
                    if (reader["ModifiedAt"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }
                    if (reader["CancelReason"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.CancelReason = Convert.ToString(reader["CancelReason"]);
                    }
                    if (reader["Cancelled"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.Cancelled = Convert.ToBoolean(reader["Cancelled"]);
                    }
                    if (reader["HSNId"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.HSNId = Convert.ToInt32(reader["HSNId"]);
                    }
                    if (reader["TaxId"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.TaxId = Convert.ToInt32(reader["TaxId"]);
                    }
                    if (reader["WOName"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.WOName = Convert.ToString(reader["WOName"]);
                    }
                    if (reader["EffectiveTo"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.EffectiveTo = Convert.ToDateTime(reader["EffectiveTo"]);
                    }
                    if (reader["IsActive"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    // The columns from here on go beyond those List(IDataReader) reads, so only
                    // ListStockWOTransTMByRefId's result set is expected to carry them.
                    if (reader["SupplierId"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.SupplierId = Convert.ToInt32(reader["SupplierId"]);
                    }
                    if (reader["DocDate"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.DocDate = Convert.ToDateTime(reader["DocDate"]);
                    }
                    if (reader["DocNo"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.DocNo = Convert.ToString(reader["DocNo"]);
                    }
                    if (reader["ItemName"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.ItemName = Convert.ToString(reader["ItemName"]);
                    }
                    if (reader["SupplierName"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.SupplierName = Convert.ToString(reader["SupplierName"]);
                    }
                    if (reader["PaymentTermsDesc"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.PaymentTermsDesc = Convert.ToString(reader["PaymentTermsDesc"]);
                    }
                    if (reader["DeliTermsDesc"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.DeliTermsDesc = Convert.ToString(reader["DeliTermsDesc"]);
                    }
                    if (reader["StockWOTransId"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.StockWOTransId = Convert.ToInt32(reader["StockWOTransId"]);
                    }
                    // These counts are read as int. A decimal column value would be rounded by
                    // Convert.ToInt32 to the nearest even integer on a tie, so 2.5 becomes 2 and
                    // 3.5 becomes 4.
                    if (reader["RefCount"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.RefCount = Convert.ToInt32(reader["RefCount"]);
                    }
                    if (reader["RefQuantity"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.RefQuantity = Convert.ToInt32(reader["RefQuantity"]);
                    }
                    if (reader["RefFreeQuantity"] != System.DBNull.Value)
                    {
                        objStockWODetailsTD.RefFreeQuantity = Convert.ToInt32(reader["RefFreeQuantity"]);
                    }
                    // StoreId is guarded by the schema check, so result sets without it still map.
                    // As with Description in the other mapper, the check is repeated for each row.
                    if (schemaTable.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "StoreId"))
                        if (reader["StoreId"] != System.DBNull.Value)
                        {
                            objStockWODetailsTD.StoreId = Convert.ToInt32(reader["StoreId"]);
                        }
                    // Rows are appended in reader order, so the list keeps the order the procedure
                    // returned.
                    lstStockWODetailsTD.Add(objStockWODetailsTD);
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
            // Returns an empty list, never null, when the reader has no rows.
            return lstStockWODetailsTD;
        }
        #endregion
    }
}
