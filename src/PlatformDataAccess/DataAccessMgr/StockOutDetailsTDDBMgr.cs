/*
 * Moves stock-out detail rows between StockOutDetailsTDDTO objects and stored procedures, using
 * connections, commands and parameters that DataFactory builds. Each public method opens its own
 * connection, runs one procedure and lets its using blocks dispose the command and connection, so
 * calls share no state and need no set order. Writes send the DTO's properties as named parameters
 * and read back one scalar. Most reads pass the open reader to the private List(IDataReader)
 * overload, which turns each row into a DTO, while GetByID maps its row inline. A SqlException
 * comes back as a plain Exception carrying ERPExceptionlog.DbException, and any other error is
 * rewrapped with its own message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// The class has no fields, so one instance can serve any number of calls, each on its own
    /// connection. Every member is internal or private, so nothing here is part of a public API.
    /// </summary>
    public class StockOutDetailsTDDBMgr
    {
        #region Methods

        #region  Public Methods
        /// <summary>
        /// This method create StockOutDetailsTD
        /// </summary>
        /// <param name="StockOutDetailsTDDTO"></param>
        /// <returns></returns>
        internal int Create(StockOutDetailsTDDTO objStockOutDetailsTD)
        {
            // Both locals are declared before the try so that the finally block can still reach
            // the connection. They start as null, and the using statements below assign them.
            IDbConnection con = null;
            IDbCommand cmd = null;
            try
            {
                // The using statement stores the new connection in con and disposes it when the
                // block exits, whether it ends normally or by exception. That disposal happens
                // before the catch and finally blocks below run.
                using (con = DataFactory.CreateConnection())
                {
                    // The connection must be open before ExecuteScalar runs. No transaction is
                    // started here, so this insert is not grouped with any other call made for the
                    // same stock-out.
                    con.Open();
                    // Each value is paired with a name through DataFactory.CreateParameter. If a
                    // DTO property or a procedure parameter is renamed, the string here must
                    // change with it.
                    using (cmd = DataFactory.CreateCommand("CREATEStockOutDetailsTD", con))
                    {
                        // With CommandType.StoredProcedure the command text is taken as a
                        // procedure name rather than as SQL, so the parameters added below reach
                        // the procedure as its arguments.
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Id is sent even though this is an insert. After the call, the DTO's Id
                        // is overwritten with the scalar the procedure returns.
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("Id", objStockOutDetailsTD.Id));
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("RefId", objStockOutDetailsTD.RefId));
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("ItemId", objStockOutDetailsTD.ItemId));
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("Qty", objStockOutDetailsTD.Qty));
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("FreeQty", objStockOutDetailsTD.FreeQty));
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("POQty", objStockOutDetailsTD.POQty));
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("PendingQty", objStockOutDetailsTD.PendingQty));
                        // No quantity or amount is checked or recalculated here. Whatever the DTO
                        // holds for Qty, FreeQty, the discount and tax figures and the rates is
                        // passed straight to the procedure, so a derived value such as
                        // DiscountAmount or SaleTaxAmount must already be worked out by the
                        // caller.
                        cmd.Parameters.Add(DataFactory.
                           CreateParameter("AuthorizedQty", objStockOutDetailsTD.AuthorizedQty));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("AuthorizedAmount", objStockOutDetailsTD.AuthorizedAmount));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("PackSizeId", objStockOutDetailsTD.PackSizeId));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("LotNo", objStockOutDetailsTD.LotNo));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("BatchNo", objStockOutDetailsTD.BatchNo));
                        // ExpiryDate is passed exactly as the DTO holds it. Nothing here fills in
                        // a default date or the current time, and nothing checks that the date
                        // lies in the future.
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("ExpiryDate", objStockOutDetailsTD.ExpiryDate));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("Rate", objStockOutDetailsTD.Rate));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("DiscountPer", objStockOutDetailsTD.DiscountPer));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("DiscountAmount", objStockOutDetailsTD.DiscountAmount));
                        cmd.Parameters.Add(DataFactory.
                           CreateParameter("PurchaseTax", objStockOutDetailsTD.PurchaseTax));
                        cmd.Parameters.Add(DataFactory.
                           CreateParameter("PurchaseTaxAmount", objStockOutDetailsTD.PurchaseTaxAmount));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("SaleTax", objStockOutDetailsTD.SaleTax));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("SaleTaxAmount", objStockOutDetailsTD.SaleTaxAmount));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("LendingRate", objStockOutDetailsTD.LendingRate));
                        cmd.Parameters.Add(DataFactory.
                         CreateParameter("UnitRate", objStockOutDetailsTD.UnitRate));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("UnitMRP", objStockOutDetailsTD.UnitMRP));
                        // CreatedBy, CreatedAt, ModifiedBy and ModifiedAt all come from the DTO.
                        // This method does not stamp the current user or time, so the caller must
                        // set them before calling.
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("CreatedBy", objStockOutDetailsTD.CreatedBy));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("CreatedAt", objStockOutDetailsTD.CreatedAt));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("ModifiedBy", objStockOutDetailsTD.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("ModifiedAt", objStockOutDetailsTD.ModifiedAt));
                        // CancelReason and Cancelled are sent on insert as well, so whatever
                        // cancellation state the DTO carries goes to the procedure unchanged.
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("CancelReason", objStockOutDetailsTD.CancelReason));
                        cmd.Parameters.Add(DataFactory.
                           CreateParameter("Cancelled", objStockOutDetailsTD.Cancelled));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("HSNId", objStockOutDetailsTD.HSNId));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("TaxId", objStockOutDetailsTD.TaxId));
                        // BillDtlId, StockReasonId, HSNId and TaxId are plain integers taken from
                        // the DTO. Nothing here looks them up to confirm they refer to existing
                        // records before the insert.
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("BillDtlId", objStockOutDetailsTD.BillDtlId));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("StockReasonId", objStockOutDetailsTD.StockReasonId));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("IsActive", objStockOutDetailsTD.IsActive));
                        // StockWoDetailId, BarCode and BarCodeNo are passed through as the DTO
                        // holds them, with no formatting or trimming of the barcode values.
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("StockWoDetailId", objStockOutDetailsTD.StockWoDetailId));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("BarCode", objStockOutDetailsTD.BarCode));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("BarCodeNo", objStockOutDetailsTD.BarCodeNo));
                        // Create, CreateStockOutDetailsByBilling and Update all send UOM, Brand,
                        // ModelNumber and Size, but CreateHMSStockOutDetailsTD does not. Adding a
                        // parameter to one of these procedures means adding it to every method
                        // that calls that procedure.
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("UOM", objStockOutDetailsTD.UOM));
						
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("Brand", objStockOutDetailsTD.Brand));
						cmd.Parameters.Add(DataFactory.
                            CreateParameter("ModelNumber", objStockOutDetailsTD.ModelNumber));
						cmd.Parameters.Add(DataFactory.
                            CreateParameter("Size", objStockOutDetailsTD.Size));
						
                        // Create is the only method in this class that passes IsApproved. Neither
                        // GetByID nor List(IDataReader) fills it back in.
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("IsApproved", objStockOutDetailsTD.IsApproved));
                        // ExecuteScalar returns the first column of the first row the procedure
                        // selects. If the procedure selects no row, the result is null and
                        // Convert.ToInt32 turns it into 0, while a DBNull value makes
                        // Convert.ToInt32 throw. The converted value replaces the caller's Id on
                        // the same DTO object, so the caller sees the new key even without using
                        // the return value.
                        objStockOutDetailsTD.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException sqlex)
            {
                // A SqlException from opening the connection or running the procedure is replaced
                // by a new Exception whose message is ERPExceptionlog.DbException. The
                // SqlException is not attached as its inner exception, so its number and text do
                // not reach the caller.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Any other exception, such as one from DataFactory or from Convert.ToInt32, is
                // thrown again as a plain Exception with the same message and the original kept as
                // InnerException. Callers therefore cannot catch specific exception types from
                // this class and must look at InnerException.
                throw new Exception(ex.Message, ex); ;
            }
            finally
            {
                // This runs after the using blocks have already disposed the connection, on both
                // the success and the failure path. It calls Close only if the state is still
                // something other than Closed.
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
            // Returns the same Id just stored on the DTO. It is 0 when the procedure selected no
            // row or returned 0 itself.
            return objStockOutDetailsTD.Id;
        }
		/// <summary>
        /// This method create StockOutDetailsTD
        /// </summary>
        /// <param name="StockOutDetailsTDDTO"></param>
        /// <returns></returns>
        internal int CreateHMSStockOutDetailsTD(StockOutDetailsTDDTO objStockOutDetailsTD)
        {
            // Follows the same pattern as Create but runs CreateHMSStockOutDetailsTD with a
            // shorter parameter set. It stops at BarCodeNo and leaves out UOM, Brand, ModelNumber,
            // Size and IsApproved, so this call does not pass any value the DTO holds for those
            // fields.
            IDbConnection con = null;
            IDbCommand cmd = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    // Each call builds a fresh command on the connection it has just opened, and
                    // nothing from an earlier call is reused.
                    using (cmd = DataFactory.CreateCommand("CreateHMSStockOutDetailsTD", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Id is sent as input here too. Whatever the procedure does with it, the
                        // scalar it returns is the value that ends up in the DTO.
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("Id", objStockOutDetailsTD.Id));
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("RefId", objStockOutDetailsTD.RefId));
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("ItemId", objStockOutDetailsTD.ItemId));
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("Qty", objStockOutDetailsTD.Qty));
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("FreeQty", objStockOutDetailsTD.FreeQty));
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("POQty", objStockOutDetailsTD.POQty));
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("PendingQty", objStockOutDetailsTD.PendingQty));
                        cmd.Parameters.Add(DataFactory.
                           CreateParameter("AuthorizedQty", objStockOutDetailsTD.AuthorizedQty));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("AuthorizedAmount", objStockOutDetailsTD.AuthorizedAmount));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("PackSizeId", objStockOutDetailsTD.PackSizeId));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("LotNo", objStockOutDetailsTD.LotNo));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("BatchNo", objStockOutDetailsTD.BatchNo));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("ExpiryDate", objStockOutDetailsTD.ExpiryDate));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("Rate", objStockOutDetailsTD.Rate));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("DiscountPer", objStockOutDetailsTD.DiscountPer));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("DiscountAmount", objStockOutDetailsTD.DiscountAmount));
                        cmd.Parameters.Add(DataFactory.
                           CreateParameter("PurchaseTax", objStockOutDetailsTD.PurchaseTax));
                        cmd.Parameters.Add(DataFactory.
                           CreateParameter("PurchaseTaxAmount", objStockOutDetailsTD.PurchaseTaxAmount));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("SaleTax", objStockOutDetailsTD.SaleTax));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("SaleTaxAmount", objStockOutDetailsTD.SaleTaxAmount));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("LendingRate", objStockOutDetailsTD.LendingRate));
                        cmd.Parameters.Add(DataFactory.
                         CreateParameter("UnitRate", objStockOutDetailsTD.UnitRate));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("UnitMRP", objStockOutDetailsTD.UnitMRP));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("CreatedBy", objStockOutDetailsTD.CreatedBy));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("CreatedAt", objStockOutDetailsTD.CreatedAt));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("ModifiedBy", objStockOutDetailsTD.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("ModifiedAt", objStockOutDetailsTD.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("CancelReason", objStockOutDetailsTD.CancelReason));
                        cmd.Parameters.Add(DataFactory.
                           CreateParameter("Cancelled", objStockOutDetailsTD.Cancelled));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("HSNId", objStockOutDetailsTD.HSNId));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("TaxId", objStockOutDetailsTD.TaxId));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("BillDtlId", objStockOutDetailsTD.BillDtlId));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("StockReasonId", objStockOutDetailsTD.StockReasonId));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("IsActive", objStockOutDetailsTD.IsActive));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("StockWoDetailId", objStockOutDetailsTD.StockWoDetailId));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("BarCode", objStockOutDetailsTD.BarCode));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("BarCodeNo", objStockOutDetailsTD.BarCodeNo));
                        // As in Create, the returned scalar overwrites objStockOutDetailsTD.Id,
                        // and a null result gives 0. If ExecuteScalar throws, the assignment never
                        // happens and the DTO keeps the Id it came in with.
                        objStockOutDetailsTD.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException sqlex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex); ;
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
            // Returns the key read back from CreateHMSStockOutDetailsTD, or 0 when the procedure
            // selected nothing.
            return objStockOutDetailsTD.Id;
        }

        /// <summary>
        /// This method create StockOutDetailsTD from Billing
        /// </summary>
        /// <param name="StockOutDetailsTDDTO"></param>
        /// <returns></returns>
        internal int CreateStockOutDetailsByBilling(StockOutDetailsTDDTO objStockOutDetailsTD)
        {
            // Runs CreateStockOutDetailsTDCustom with every column Create sends except IsApproved.
            // UOM, Brand, ModelNumber, Size and BarCodeNo are included, but in a different order
            // from Create.
            IDbConnection con = null;
            IDbCommand cmd = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    // If opening fails with a SqlException, the caller receives only the
                    // DbException message, just as it would for a failure inside the procedure.
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("CreateStockOutDetailsTDCustom", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("Id", objStockOutDetailsTD.Id));
                        // RefId and BillDtlId are passed exactly as set on the DTO, with no check
                        // that they are non-zero. A default of 0 goes to the procedure unchanged.
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("RefId", objStockOutDetailsTD.RefId));
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("ItemId", objStockOutDetailsTD.ItemId));
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("Qty", objStockOutDetailsTD.Qty));
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("FreeQty", objStockOutDetailsTD.FreeQty));
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("POQty", objStockOutDetailsTD.POQty));
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("PendingQty", objStockOutDetailsTD.PendingQty));
                        cmd.Parameters.Add(DataFactory.
                           CreateParameter("AuthorizedQty", objStockOutDetailsTD.AuthorizedQty));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("AuthorizedAmount", objStockOutDetailsTD.AuthorizedAmount));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("PackSizeId", objStockOutDetailsTD.PackSizeId));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("LotNo", objStockOutDetailsTD.LotNo));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("BatchNo", objStockOutDetailsTD.BatchNo));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("ExpiryDate", objStockOutDetailsTD.ExpiryDate));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("Rate", objStockOutDetailsTD.Rate));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("DiscountPer", objStockOutDetailsTD.DiscountPer));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("DiscountAmount", objStockOutDetailsTD.DiscountAmount));
                        cmd.Parameters.Add(DataFactory.
                           CreateParameter("PurchaseTax", objStockOutDetailsTD.PurchaseTax));
                        cmd.Parameters.Add(DataFactory.
                           CreateParameter("PurchaseTaxAmount", objStockOutDetailsTD.PurchaseTaxAmount));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("SaleTax", objStockOutDetailsTD.SaleTax));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("SaleTaxAmount", objStockOutDetailsTD.SaleTaxAmount));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("LendingRate", objStockOutDetailsTD.LendingRate));
                        cmd.Parameters.Add(DataFactory.
                         CreateParameter("UnitRate", objStockOutDetailsTD.UnitRate));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("UnitMRP", objStockOutDetailsTD.UnitMRP));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("CreatedBy", objStockOutDetailsTD.CreatedBy));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("CreatedAt", objStockOutDetailsTD.CreatedAt));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("ModifiedBy", objStockOutDetailsTD.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("ModifiedAt", objStockOutDetailsTD.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("CancelReason", objStockOutDetailsTD.CancelReason));
                        cmd.Parameters.Add(DataFactory.
                           CreateParameter("Cancelled", objStockOutDetailsTD.Cancelled));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("HSNId", objStockOutDetailsTD.HSNId));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("TaxId", objStockOutDetailsTD.TaxId));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("BillDtlId", objStockOutDetailsTD.BillDtlId));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("StockReasonId", objStockOutDetailsTD.StockReasonId));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("IsActive", objStockOutDetailsTD.IsActive));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("StockWoDetailId", objStockOutDetailsTD.StockWoDetailId));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("BarCode", objStockOutDetailsTD.BarCode));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("Brand", objStockOutDetailsTD.Brand));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("ModelNumber", objStockOutDetailsTD.ModelNumber));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("Size", objStockOutDetailsTD.Size));
                         cmd.Parameters.Add(DataFactory.
                            CreateParameter("UOM", objStockOutDetailsTD.UOM));
                       cmd.Parameters.Add(DataFactory.
                          CreateParameter("BarCodeNo", objStockOutDetailsTD.BarCodeNo));
                        // The key is read back as in Create: the first column of the first row
                        // becomes the DTO's Id, and a null result converts to 0.
                        objStockOutDetailsTD.Id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException sqlex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex); ;
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
            // The caller gets the procedure's key, or 0 when it selected no row.
            return objStockOutDetailsTD.Id;
        }
        /// <summary>
        /// This method update StockOutDetailsTD
        /// </summary>
        /// <param name="StockOutDetailsTDDTO"></param>
        /// <returns></returns>
        internal bool Update(StockOutDetailsTDDTO objStockOutDetailsTD)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            // iRetVal starts at 0 and keeps that value unless ExecuteScalar completes and returns
            // something that converts to another number.
            int iRetVal = 0;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    // UPDATEStockOutDetailsTD receives every column Create sends except
                    // IsApproved, including CreatedBy and CreatedAt. Those creation fields are
                    // sent as whatever the DTO holds, so the caller should carry the stored values
                    // forward.
                    using (cmd = DataFactory.CreateCommand("UPDATEStockOutDetailsTD", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Id picks the row to update. This method does not check that it is
                        // positive before calling the procedure.
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("Id", objStockOutDetailsTD.Id));
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("RefId", objStockOutDetailsTD.RefId));
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("ItemId", objStockOutDetailsTD.ItemId));
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("Qty", objStockOutDetailsTD.Qty));
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("FreeQty", objStockOutDetailsTD.FreeQty));
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("POQty", objStockOutDetailsTD.POQty));
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("PendingQty", objStockOutDetailsTD.PendingQty));
                        cmd.Parameters.Add(DataFactory.
                           CreateParameter("AuthorizedQty", objStockOutDetailsTD.AuthorizedQty));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("AuthorizedAmount", objStockOutDetailsTD.AuthorizedAmount));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("PackSizeId", objStockOutDetailsTD.PackSizeId));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("LotNo", objStockOutDetailsTD.LotNo));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("BatchNo", objStockOutDetailsTD.BatchNo));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("ExpiryDate", objStockOutDetailsTD.ExpiryDate));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("Rate", objStockOutDetailsTD.Rate));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("DiscountPer", objStockOutDetailsTD.DiscountPer));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("DiscountAmount", objStockOutDetailsTD.DiscountAmount));
                        cmd.Parameters.Add(DataFactory.
                           CreateParameter("PurchaseTax", objStockOutDetailsTD.PurchaseTax));
                        cmd.Parameters.Add(DataFactory.
                           CreateParameter("PurchaseTaxAmount", objStockOutDetailsTD.PurchaseTaxAmount));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("SaleTax", objStockOutDetailsTD.SaleTax));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("SaleTaxAmount", objStockOutDetailsTD.SaleTaxAmount));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("LendingRate", objStockOutDetailsTD.LendingRate));
                        cmd.Parameters.Add(DataFactory.
                         CreateParameter("UnitRate", objStockOutDetailsTD.UnitRate));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("UnitMRP", objStockOutDetailsTD.UnitMRP));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("CreatedBy", objStockOutDetailsTD.CreatedBy));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("CreatedAt", objStockOutDetailsTD.CreatedAt));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("ModifiedBy", objStockOutDetailsTD.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("ModifiedAt", objStockOutDetailsTD.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("CancelReason", objStockOutDetailsTD.CancelReason));
                        cmd.Parameters.Add(DataFactory.
                           CreateParameter("Cancelled", objStockOutDetailsTD.Cancelled));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("HSNId", objStockOutDetailsTD.HSNId));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("TaxId", objStockOutDetailsTD.TaxId));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("BillDtlId", objStockOutDetailsTD.BillDtlId));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("StockReasonId", objStockOutDetailsTD.StockReasonId));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("IsActive", objStockOutDetailsTD.IsActive));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("StockWoDetailId", objStockOutDetailsTD.StockWoDetailId));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("BarCode", objStockOutDetailsTD.BarCode));
                        cmd.Parameters.Add(DataFactory.
                          CreateParameter("BarCodeNo", objStockOutDetailsTD.BarCodeNo));
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("UOM", objStockOutDetailsTD.UOM));
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("Brand", objStockOutDetailsTD.Brand));
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("ModelNumber", objStockOutDetailsTD.ModelNumber));
                        cmd.Parameters.Add(DataFactory.
                            CreateParameter("Size", objStockOutDetailsTD.Size));
                        // The procedure's scalar is taken as the update result. For example, if
                        // the procedure selects 1, iRetVal becomes 1 and the method returns true;
                        // if it selects nothing, the null converts to 0 and the method returns
                        // false.
                        iRetVal = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (SqlException sqlex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex); ;
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
            // Only a positive scalar counts as success, so both 0 and negative values give false.
            // No exception is thrown for a false result, so callers must check the return value
            // themselves.
            if (iRetVal > 0)
                return true;
            return false;
        }
        /// <summary>
        /// This method get StockOutDetailsTD by Id
        /// </summary>
        /// <param name="int Id"></param>
        /// <returns>StockOutDetailsTDDTO</returns>
        internal StockOutDetailsTDDTO GetByID(int Id)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            // This stays null unless the procedure returns at least one row. An Id with no
            // matching row therefore gives null rather than an exception, and callers must test
            // for null.
            StockOutDetailsTDDTO objStockOutDetailsTD = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    // A freshly created connection is normally closed, so this check normally
                    // leads to Open. It skips Open only when DataFactory hands back a connection
                    // that is already open.
                    if (con.State != ConnectionState.Open)
                        con.Open();
                    using (cmd = DataFactory.CreateCommand("GETStockOutDetailsTDByID", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The single Id parameter is the only input, and the procedure decides
                        // which row and which columns come back.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        reader = cmd.ExecuteReader();


                        // Each row builds a new DTO that replaces the previous one, so if the
                        // procedure returns more than one row, the last row wins. With zero rows
                        // the loop body never runs.
                        while (reader.Read())
                        {
                            objStockOutDetailsTD = new StockOutDetailsTDDTO();
                            // Unlike List(IDataReader), these reads do not test for DBNull.
                            // Convert.ToInt32, Convert.ToDecimal, Convert.ToDateTime and
                            // Convert.ToBoolean throw InvalidCastException on DBNull, and the
                            // general catch rewraps it, so a null in any of those columns makes
                            // the whole call fail. Convert.ToString returns an empty string for
                            // DBNull, so BatchNo and CancelReason come through a null as empty
                            // strings.
                            objStockOutDetailsTD.Id = Convert.ToInt32(reader["Id"]);
                            objStockOutDetailsTD.RefId = Convert.ToInt32(reader["RefId"]);
                            objStockOutDetailsTD.ItemId = Convert.ToInt32(reader["ItemId"]);
                            objStockOutDetailsTD.Qty = Convert.ToInt32(reader["Qty"]);
                            objStockOutDetailsTD.FreeQty = Convert.ToInt32(reader["FreeQty"]);
                            objStockOutDetailsTD.POQty = Convert.ToInt32(reader["POQty"]);
                            objStockOutDetailsTD.PendingQty = Convert.ToInt32(reader["PendingQty"]);
                            objStockOutDetailsTD.AuthorizedQty = Convert.ToInt32(reader["AuthorizedQty"]);
                            objStockOutDetailsTD.AuthorizedAmount = Convert.ToDecimal(reader["AuthorizedAmount"]);
                            objStockOutDetailsTD.PackSizeId = Convert.ToInt32(reader["PackSizeId"]);
                            // LotNo goes through Convert.ToInt32 while BatchNo goes through
                            // Convert.ToString. If the LotNo column ever holds non-numeric text,
                            // the conversion throws a FormatException, which surfaces as a wrapped
                            // Exception.
                            objStockOutDetailsTD.LotNo = Convert.ToInt32(reader["LotNo"]);
                            objStockOutDetailsTD.BatchNo = Convert.ToString(reader["BatchNo"]);
                            objStockOutDetailsTD.ExpiryDate = Convert.ToDateTime(reader["ExpiryDate"]);
                            objStockOutDetailsTD.Rate = Convert.ToDecimal(reader["Rate"]);
                            objStockOutDetailsTD.DiscountPer = Convert.ToDecimal(reader["DiscountPer"]);
                            objStockOutDetailsTD.DiscountAmount = Convert.ToDecimal(reader["DiscountAmount"]);
                            objStockOutDetailsTD.PurchaseTax = Convert.ToDecimal(reader["PurchaseTax"]);
                            objStockOutDetailsTD.PurchaseTaxAmount = Convert.ToDecimal(reader["PurchaseTaxAmount"]);
                            objStockOutDetailsTD.SaleTax = Convert.ToDecimal(reader["SaleTax"]);
                            objStockOutDetailsTD.SaleTaxAmount = Convert.ToDecimal(reader["SaleTaxAmount"]);
                            objStockOutDetailsTD.LendingRate = Convert.ToDecimal(reader["LendingRate"]);
                            objStockOutDetailsTD.UnitRate = Convert.ToDecimal(reader["UnitRate"]);
                            objStockOutDetailsTD.UnitMRP = Convert.ToDecimal(reader["UnitMRP"]);
                            objStockOutDetailsTD.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objStockOutDetailsTD.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objStockOutDetailsTD.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objStockOutDetailsTD.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            objStockOutDetailsTD.CancelReason = Convert.ToString(reader["CancelReason"]);
                            objStockOutDetailsTD.Cancelled = Convert.ToBoolean(reader["Cancelled"]);
                            objStockOutDetailsTD.HSNId = Convert.ToInt32(reader["HSNId"]);
                            objStockOutDetailsTD.TaxId = Convert.ToInt32(reader["TaxId"]);
                            objStockOutDetailsTD.BillDtlId = Convert.ToInt32(reader["BillDtlId"]);
                            objStockOutDetailsTD.StockReasonId = Convert.ToInt32(reader["StockReasonId"]);
                            // IsActive is the last column read. StockWoDetailId, BarCode,
                            // BarCodeNo, UOM, Brand, ModelNumber, Size and IsApproved are sent by
                            // the write methods but keep their defaults on the DTO returned here.
                            objStockOutDetailsTD.IsActive = Convert.ToBoolean(reader["IsActive"]);
                        }
                    }
                }
            }
            catch (SqlException sqlex)
            {
                // The catch sits outside the reader loop, so a failure on any column throws away
                // the partly filled DTO. The caller gets the exception, never a partial object.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex); ;
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
            // Returns the DTO built from the last row read, or null when no row matched.
            return objStockOutDetailsTD;
        }

        /// <summary>
        /// This method get all StockOutDetailsTD
        /// </summary>
        /// <param></param>
        /// <returns>List<StockOutDetailsTDDTO></returns>
        internal List<StockOutDetailsTDDTO> List()
        {
            // This starts as null and is replaced by the list from List(IDataReader), which never
            // returns null. It stays null only when an exception is thrown, and in that case
            // nothing is returned.
            List<StockOutDetailsTDDTO> lstStockOutDetailsTD = null;
            IDbConnection con = null;
            IDbCommand cmd = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    // ListStockOutDetailsTD takes no parameters, so every row the procedure
                    // selects is loaded into memory at once.
                    using (cmd = DataFactory.CreateCommand("ListStockOutDetailsTD", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The reader is handed over while the command and connection are still
                        // open. It must be read to the end inside these using blocks, because
                        // disposing the connection ends the reader as well.
                        IDataReader reader = cmd.ExecuteReader();
                        // This call goes to the private List(IDataReader) overload, not back into
                        // this method, because it passes an argument.
                        lstStockOutDetailsTD = List(reader);
                    }
                }
                // Returning from inside the try still runs the using disposals and the finally
                // block before control reaches the caller.
                return lstStockOutDetailsTD;
            }
            catch (SqlException sqlex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex); ;
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
        }


        /// <summary>
        /// This method get all StockOutDetailsTD
        /// </summary>
        /// <param></param>
        /// <returns>List<StockOutDetailsTDDTO></returns>
        internal List<StockOutDetailsTDDTO> ListCustom()
        {
            // Identical to List() apart from the procedure name, ListStockOutDetailsTDCustom. Its
            // result set must still contain every column that List(IDataReader) reads by name,
            // because asking the reader for a column it does not have throws.
            List<StockOutDetailsTDDTO> lstStockOutDetailsTD = null;
            IDbConnection con = null;
            IDbCommand cmd = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockOutDetailsTDCustom", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        IDataReader reader = cmd.ExecuteReader();
                        lstStockOutDetailsTD = List(reader);
                    }
                }
                return lstStockOutDetailsTD;
            }
            catch (SqlException sqlex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex); ;
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
        }




        /// <summary>
        /// This method get all StockOutDetailsTD
        /// </summary>
        /// <param name="int ID"></param>
        /// <returns>List<StockOutDetailsTDDTO></returns>
        internal List<StockOutDetailsTDDTO> ListStockOutDetailsTDByStockOutMasterTMID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            // Filters by an ID together with a date range and paging values. The four methods that
            // follow differ from this one only in the procedure they call.
            List<StockOutDetailsTDDTO> lstStockOutDetailsTD = null;
            IDbConnection con = null;
            IDbCommand cmd = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    // ListStockOutDetailsTDByStockOutMasterTM receives ID, StartDate, EndDate,
                    // PageNum and PageSize. The procedure decides how the dates limit the rows and
                    // how paging works.
                    using (cmd = DataFactory.CreateCommand("ListStockOutDetailsTDByStockOutMasterTM", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        // PageNum is added before PageSize, although the signature takes pageSize
                        // first, so callers passing them by position must give the size first:
                        // (id, from, to, 20, 3) asks for page 3 with a size of 20. Both default to
                        // 0, and 0 is sent as it is without being replaced by some other default.
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = cmd.ExecuteReader();
                        // Rows with null columns are still returned, and List(IDataReader) leaves
                        // those properties at the DTO's defaults.
                        lstStockOutDetailsTD = List(reader);
                    }
                }
                return lstStockOutDetailsTD;
            }
            catch (SqlException sqlex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex); ;
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
        }



        /// <summary>
        /// This method get all StockOutDetailsTD
        /// </summary>
        /// <param name="int ID"></param>
        /// <returns>List<StockOutDetailsTDDTO></returns>
        internal List<StockOutDetailsTDDTO> ListStockOutDetailsTDByPackSizeMASID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            // Same shape as ListStockOutDetailsTDByStockOutMasterTMID but calls
            // ListStockOutDetailsTDByPackSizeMAS. ID is not checked, so 0 or a negative value goes
            // to the procedure as given.
            List<StockOutDetailsTDDTO> lstStockOutDetailsTD = null;
            IDbConnection con = null;
            IDbCommand cmd = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockOutDetailsTDByPackSizeMAS", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        // The dates are passed without changes. No time-of-day trimming or
                        // ordering check is done, so a startDate later than endDate is sent as
                        // given.
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = cmd.ExecuteReader();
                        lstStockOutDetailsTD = List(reader);
                    }
                }
                return lstStockOutDetailsTD;
            }
            catch (SqlException sqlex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex); ;
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
        }



        /// <summary>
        /// This method get all StockOutDetailsTD
        /// </summary>
        /// <param name="int ID"></param>
        /// <returns>List<StockOutDetailsTDDTO></returns>
        internal List<StockOutDetailsTDDTO> ListStockOutDetailsTDByHSNMASID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            // Same pattern but calls ListStockOutDetailsTDByHSNMAS. The result is a new list each
            // time, and it is empty when the procedure selects no rows.
            List<StockOutDetailsTDDTO> lstStockOutDetailsTD = null;
            IDbConnection con = null;
            IDbCommand cmd = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockOutDetailsTDByHSNMAS", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = cmd.ExecuteReader();
                        lstStockOutDetailsTD = List(reader);
                    }
                }
                return lstStockOutDetailsTD;
            }
            catch (SqlException sqlex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex); ;
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
        }



        /// <summary>
        /// This method get all StockOutDetailsTD
        /// </summary>
        /// <param name="int ID"></param>
        /// <returns>List<StockOutDetailsTDDTO></returns>
        internal List<StockOutDetailsTDDTO> ListStockOutDetailsTDByTaxMASID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            // Same pattern but calls ListStockOutDetailsTDByTaxMAS. The ID, dates and page values
            // reach the procedure unchanged.
            List<StockOutDetailsTDDTO> lstStockOutDetailsTD = null;
            IDbConnection con = null;
            IDbCommand cmd = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockOutDetailsTDByTaxMAS", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = cmd.ExecuteReader();
                        lstStockOutDetailsTD = List(reader);
                    }
                }
                return lstStockOutDetailsTD;
            }
            catch (SqlException sqlex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex); ;
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
        }



        /// <summary>
        /// This method get all StockOutDetailsTD
        /// </summary>
        /// <param name="int ID"></param>
        /// <returns>List<StockOutDetailsTDDTO></returns>
        internal List<StockOutDetailsTDDTO> ListStockOutDetailsTDByStockReasonMASID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            // Same pattern but calls ListStockOutDetailsTDByStockReasonMAS. Like the other
            // filtered reads, it returns an empty list rather than null when nothing matches.
            List<StockOutDetailsTDDTO> lstStockOutDetailsTD = null;
            IDbConnection con = null;
            IDbCommand cmd = null;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    con.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockOutDetailsTDByStockReasonMAS", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("ID", ID));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StartDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("EndDate", endDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageNum", pageNum));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = cmd.ExecuteReader();
                        lstStockOutDetailsTD = List(reader);
                    }
                }
                return lstStockOutDetailsTD;
            }
            catch (SqlException sqlex)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex); ;
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
        }



        /// <summary>
        /// This methos is delete the row based on the Id
        /// </summary>
        /// <param name="id"></param>
        internal bool Delete(int id)
        {
            IDbConnection con = null;
            IDbCommand cmd = null;
            // isSuccess becomes true only when the procedure's scalar converts to a value above 0.
            // Any other result that does not throw returns false.
            bool isSuccess = false;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    if (con.State != ConnectionState.Open)
                        con.Open();
                    // DELETEStockOutDetailsTDByID decides what happens to the row. This method
                    // only interprets the scalar that procedure returns.
                    using (cmd = DataFactory.CreateCommand("DELETEStockOutDetailsTDByID", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // For example, a scalar of 1 sets isSuccess, while 0, a negative number or
                        // a null result (which converts to 0) leaves it false. A DBNull result
                        // makes Convert.ToInt32 throw, so the call fails with an exception instead
                        // of returning false.
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            isSuccess = true;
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
                throw new Exception(ex.Message, ex); ;
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
            // A false result carries no reason: no matching row and a procedure returning 0 look
            // the same to the caller.
            return isSuccess;
        }
        /// <summary>
        /// This methos is delete the Custom row based on the Id
        /// </summary>
        /// <param name="id"></param>
        internal bool DeleteCustom(int Id)
        {
            // Same as Delete but runs DELETEStockOutDetailsTDByIDCustom. The parameter is still
            // named Id, so both procedures must accept that name.
            IDbConnection con = null;
            IDbCommand cmd = null;
            bool isSuccess = false;
            try
            {
                using (con = DataFactory.CreateConnection())
                {
                    if (con.State != ConnectionState.Open)
                        con.Open();
                    using (cmd = DataFactory.CreateCommand("DELETEStockOutDetailsTDByIDCustom", con))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        // Success is judged the same way as in Delete: the scalar must be greater
                        // than 0.
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            isSuccess = true;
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
                throw new Exception(ex.Message, ex); ;
            }
            finally
            {
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
            return isSuccess;
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// This method is used to convert the IDataReader  object to StockOutDetailsTDDTO
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>

        private List<StockOutDetailsTDDTO> List(IDataReader reader)
        {
            // The list is created before the loop, so the method returns an empty list, not null,
            // when the reader has no rows.
            List<StockOutDetailsTDDTO> lstStockOutDetailsTD = new List<StockOutDetailsTDDTO>();
            StockOutDetailsTDDTO objStockOutDetailsTD = null;
            try
            {
                // Reads forward until the reader runs out of rows. The reader is not closed here,
                // so its use ends when the caller's using blocks dispose the command and
                // connection.
                while (reader.Read())
                {
                    // A new DTO is built for each row, so no list entry shares an object with
                    // another.
                    objStockOutDetailsTD = new StockOutDetailsTDDTO();
                    // Each column is checked against DBNull before it is converted. A null column
                    // leaves that property at whatever value a new StockOutDetailsTDDTO gives it,
                    // so a null cannot be told apart from a stored value equal to that default.
                    if (reader["Id"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.Id = Convert.ToInt32(reader["Id"]);
                    }
                    if (reader["RefId"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.RefId = Convert.ToInt32(reader["RefId"]);
                    }
                    if (reader["ItemId"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.ItemId = Convert.ToInt32(reader["ItemId"]);
                    }
                    if (reader["Qty"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.Qty = Convert.ToInt32(reader["Qty"]);
                    }
                    if (reader["FreeQty"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.FreeQty = Convert.ToInt32(reader["FreeQty"]);
                    }
                    if (reader["POQty"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.POQty = Convert.ToInt32(reader["POQty"]);
                    }
                    if (reader["PendingQty"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.PendingQty = Convert.ToInt32(reader["PendingQty"]);
                    }
                    if (reader["AuthorizedQty"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.AuthorizedQty = Convert.ToInt32(reader["AuthorizedQty"]);
                    }
                    if (reader["AuthorizedAmount"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.AuthorizedAmount = Convert.ToDecimal(reader["AuthorizedAmount"]);
                    }
                    if (reader["PackSizeId"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.PackSizeId = Convert.ToInt32(reader["PackSizeId"]);
                    }
                    if (reader["LotNo"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.LotNo = Convert.ToInt32(reader["LotNo"]);
                    }
                    // BatchNo and CancelReason also get the DBNull check, even though
                    // Convert.ToString would return an empty string for DBNull. With the check,
                    // the property keeps its default instead of becoming an empty string.
                    if (reader["BatchNo"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.BatchNo = Convert.ToString(reader["BatchNo"]);
                    }
                    if (reader["ExpiryDate"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.ExpiryDate = Convert.ToDateTime(reader["ExpiryDate"]);
                    }
                    if (reader["Rate"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.Rate = Convert.ToDecimal(reader["Rate"]);
                    }
                    if (reader["DiscountPer"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.DiscountPer = Convert.ToDecimal(reader["DiscountPer"]);
                    }
                    if (reader["DiscountAmount"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.DiscountAmount = Convert.ToDecimal(reader["DiscountAmount"]);
                    }
                    if (reader["PurchaseTax"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.PurchaseTax = Convert.ToDecimal(reader["PurchaseTax"]);
                    }
                    if (reader["PurchaseTaxAmount"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.PurchaseTaxAmount = Convert.ToDecimal(reader["PurchaseTaxAmount"]);
                    }
                    if (reader["SaleTax"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.SaleTax = Convert.ToDecimal(reader["SaleTax"]);
                    }
                    if (reader["SaleTaxAmount"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.SaleTaxAmount = Convert.ToDecimal(reader["SaleTaxAmount"]);
                    }
                    if (reader["LendingRate"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.LendingRate = Convert.ToDecimal(reader["LendingRate"]);
                    }
                    if (reader["UnitRate"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.UnitRate = Convert.ToDecimal(reader["UnitRate"]);
                    }
                    if (reader["UnitMRP"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.UnitMRP = Convert.ToDecimal(reader["UnitMRP"]);
                    }
                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }
                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }
                    if (reader["CancelReason"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.CancelReason = Convert.ToString(reader["CancelReason"]);
                    }
                    if (reader["Cancelled"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.Cancelled = Convert.ToBoolean(reader["Cancelled"]);
                    }
                    if (reader["HSNId"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.HSNId = Convert.ToInt32(reader["HSNId"]);
                    }
                    if (reader["TaxId"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.TaxId = Convert.ToInt32(reader["TaxId"]);
                    }
                    if (reader["BillDtlId"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.BillDtlId = Convert.ToInt32(reader["BillDtlId"]);
                    }
                    if (reader["StockReasonId"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.StockReasonId = Convert.ToInt32(reader["StockReasonId"]);
                    }
                    // IsActive is the last column mapped, and this method reads the same set of
                    // columns as GetByID. Every procedure that feeds this method must return at
                    // least these column names; any extra columns are ignored.
                    if (reader["IsActive"] != DBNull.Value)
                    {
                        objStockOutDetailsTD.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    lstStockOutDetailsTD.Add(objStockOutDetailsTD);
                }
            }
            catch (SqlException sqlex)
            {
                // When this method is called from the list methods, the Exception thrown here is
                // caught again by their general catch and wrapped once more. The caller then sees
                // two layers that both carry the DbException message.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex); ;
            }
            // The list comes back in the order the reader produced the rows. No sorting or removal
            // of duplicates is done, so duplicate rows from a procedure become duplicate DTOs.
            return lstStockOutDetailsTD;
        }

        #endregion
        #endregion
    }
}
