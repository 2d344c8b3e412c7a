/*
 * Maps stock-in detail rows between StockInDetailsTDDTO objects and the database through stored
 * procedures, using connections, commands and parameters built by PlatformBaseLibrary.DataFactory.
 * Create and Update copy DTO properties into named parameters. GetByID and the list methods read
 * result columns back into new DTOs, and every list method hands its open reader to the private
 * List(IDataReader) overload, which skips NULL columns. Each operation opens its own connection,
 * runs one procedure and closes it, so calls share no state. Database errors are rethrown as a
 * plain Exception whose message is ERPExceptionlog.DbException; other errors are wrapped with
 * their original message and inner exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CoreDomain;
using System.Data.SqlClient;

namespace PlatformDataAccess.DataAccessMgr
{
   /// <summary>
   /// Holds no fields, so one instance can serve any number of calls; every method builds and
   /// disposes its own connection and command.
   /// </summary>
   public class StockInDetailsTDDBMgr
    {
        #region "CREATE"

        /// <summary>
        /// Inserts one detail row by running CREATEStockInDetailsTD with one parameter per DTO
        /// property. It then stores the procedure's scalar result in objStockInDetailsTD.Id and
        /// returns it, so the DTO passed in is changed by the call. The incoming Id is sent as
        /// well, before the new value overwrites it.
        /// </summary>
        internal int Create(StockInDetailsTDDTO objStockInDetailsTD)
        {
            // Declared outside the try so the finally block can still reach the connection after
            // the using block has ended.
            IDbConnection connection = null; IDbCommand command = null;

            try
            {
                // The using disposes the connection when the block ends, even when an exception is
                // thrown, so the finally below usually finds it already closed.
                using (connection = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    // Opened before the command is built, because ExecuteScalar needs an open
                    // connection.
                    connection.Open();
                    using (command = PlatformBaseLibrary.DataFactory.CreateCommand("CREATEStockInDetailsTD", connection))
                    {
                        // With CommandType.StoredProcedure the text given to CreateCommand is a
                        // procedure name, so renaming the procedure means changing this string.
                        command.CommandType = CommandType.StoredProcedure;
                        // Each name here has to match a parameter of CREATEStockInDetailsTD; a
                        // name the procedure does not declare, or a required one left out, makes
                        // the procedure call fail.
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Id", objStockInDetailsTD.Id));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("RefId", objStockInDetailsTD.RefId));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ItemId", objStockInDetailsTD.ItemId));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Qty", objStockInDetailsTD.Qty));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("FreeQty", objStockInDetailsTD.FreeQty));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("POQty", objStockInDetailsTD.POQty));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("PendingQty", objStockInDetailsTD.PendingQty));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("AuthorizedQty", objStockInDetailsTD.AuthorizedQty));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("AuthorizedAmount", objStockInDetailsTD.AuthorizedAmount));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("PackSizeId", objStockInDetailsTD.PackSizeId));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("LotNo", objStockInDetailsTD.LotNo));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("BatchNo", objStockInDetailsTD.BatchNo));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ExpiryDate", objStockInDetailsTD.ExpiryDate));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Rate", objStockInDetailsTD.Rate));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("DiscountPer", objStockInDetailsTD.DiscountPer));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("DiscountAmount", objStockInDetailsTD.DiscountAmount));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("PurchaseTax", objStockInDetailsTD.PurchaseTax));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("PurchaseTaxAmount", objStockInDetailsTD.PurchaseTaxAmount));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("SaleTax", objStockInDetailsTD.SaleTax));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("SaleTaxAmount", objStockInDetailsTD.SaleTaxAmount));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("LendingRate", objStockInDetailsTD.LendingRate));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("UnitRate", objStockInDetailsTD.UnitRate));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("UnitMRP", objStockInDetailsTD.UnitMRP));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("CreatedBy", objStockInDetailsTD.CreatedBy));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("CreatedAt", objStockInDetailsTD.CreatedAt));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ModifiedBy", objStockInDetailsTD.ModifiedBy));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ModifiedAt", objStockInDetailsTD.ModifiedAt));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("CancelReason", objStockInDetailsTD.CancelReason));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Cancelled", objStockInDetailsTD.Cancelled));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("HSNId", objStockInDetailsTD.HSNId));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("TaxId", objStockInDetailsTD.TaxId));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("BillDtlId", objStockInDetailsTD.BillDtlId));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("StockReasonId", objStockInDetailsTD.StockReasonId));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("OtherCharges", objStockInDetailsTD.OtherCharges));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ServiceCharges", objStockInDetailsTD.ServiceCharges));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("TransportCharges", objStockInDetailsTD.TransportCharges));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("TotalValue", objStockInDetailsTD.TotalValue));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("IsActive", objStockInDetailsTD.IsActive));
                        // RefBarCodeNo, ActualQty and IsApproved are sent only on create; Update,
                        // GetByID and the shared list mapper do not touch them.
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("RefBarCodeNo", objStockInDetailsTD.RefBarCodeNo));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ActualQty", objStockInDetailsTD.ActualQty));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Brand", objStockInDetailsTD.Brand));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ModelNumber", objStockInDetailsTD.ModelNumber));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Size", objStockInDetailsTD.Size));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("IsApproved", objStockInDetailsTD.IsApproved));
                        // ExecuteScalar returns the first column of the first row the procedure
                        // selects, and that value becomes the new Id. Convert.ToInt32 yields 0 for
                        // a null result (no rows selected) and throws InvalidCastException for
                        // DBNull, which the generic catch below rewraps.
                        objStockInDetailsTD.Id = Convert.ToInt32(command.ExecuteScalar());
                    }
                }
            }
            catch (SqlException ex)
            {
                // Any SqlException is replaced by an Exception whose message is
                // ERPExceptionlog.DbException; the original SqlException is not attached as inner
                // exception, so its number and text do not reach the caller.
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Non-database failures, such as a conversion error, keep their message and become
                // the inner exception of a new Exception, so callers have to catch Exception
                // rather than a specific type.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Runs on success and on failure; a connection already closed by the using block's
                // disposal is left alone, and any other state is closed here.
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            // Reached only when no exception was thrown, so the returned value is the one taken
            // from the procedure's result.
            return objStockInDetailsTD.Id;
        }

        #endregion "CREATE"

        #region "UPDATE"

        /// <summary>
        /// Overwrites an existing row through UPDATEStockInDetailsTD, keyed by the DTO's Id, and
        /// reports whether the procedure's scalar result is positive. It sends fewer properties
        /// than Create: RefBarCodeNo, ActualQty and IsApproved are not passed.
        /// </summary>
        internal bool Update(StockInDetailsTDDTO objStockInDetailsTD)
        {
            IDbConnection connection = null; IDbCommand command = null;
            // Holds the procedure's scalar result; it is declared outside the try because it is
            // tested after the finally block has run.
            int rowsaffected = 0;
            try
            {
                using (connection = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (command = PlatformBaseLibrary.DataFactory.CreateCommand("UPDATEStockInDetailsTD", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        // Id selects the row the procedure updates. CreatedBy and CreatedAt are
                        // sent too, so whether they get overwritten is up to the procedure.
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Id", objStockInDetailsTD.Id));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("RefId", objStockInDetailsTD.RefId));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ItemId", objStockInDetailsTD.ItemId));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Qty", objStockInDetailsTD.Qty));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("FreeQty", objStockInDetailsTD.FreeQty));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("POQty", objStockInDetailsTD.POQty));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("PendingQty", objStockInDetailsTD.PendingQty));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("AuthorizedQty", objStockInDetailsTD.AuthorizedQty));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("AuthorizedAmount", objStockInDetailsTD.AuthorizedAmount));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("PackSizeId", objStockInDetailsTD.PackSizeId));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("LotNo", objStockInDetailsTD.LotNo));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("BatchNo", objStockInDetailsTD.BatchNo));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ExpiryDate", objStockInDetailsTD.ExpiryDate));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Rate", objStockInDetailsTD.Rate));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("DiscountPer", objStockInDetailsTD.DiscountPer));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("DiscountAmount", objStockInDetailsTD.DiscountAmount));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("PurchaseTax", objStockInDetailsTD.PurchaseTax));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("PurchaseTaxAmount", objStockInDetailsTD.PurchaseTaxAmount));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("SaleTax", objStockInDetailsTD.SaleTax));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("SaleTaxAmount", objStockInDetailsTD.SaleTaxAmount));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("LendingRate", objStockInDetailsTD.LendingRate));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("UnitRate", objStockInDetailsTD.UnitRate));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("UnitMRP", objStockInDetailsTD.UnitMRP));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("CreatedBy", objStockInDetailsTD.CreatedBy));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("CreatedAt", objStockInDetailsTD.CreatedAt));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ModifiedBy", objStockInDetailsTD.ModifiedBy));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ModifiedAt", objStockInDetailsTD.ModifiedAt));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("CancelReason", objStockInDetailsTD.CancelReason));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Cancelled", objStockInDetailsTD.Cancelled));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("HSNId", objStockInDetailsTD.HSNId));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("TaxId", objStockInDetailsTD.TaxId));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("BillDtlId", objStockInDetailsTD.BillDtlId));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("StockReasonId", objStockInDetailsTD.StockReasonId));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("TotalValue", objStockInDetailsTD.TotalValue));

                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("OtherCharges", objStockInDetailsTD.OtherCharges));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ServiceCharges", objStockInDetailsTD.ServiceCharges));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("TransportCharges", objStockInDetailsTD.TransportCharges));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("IsActive", objStockInDetailsTD.IsActive));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Brand", objStockInDetailsTD.Brand));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ModelNumber", objStockInDetailsTD.ModelNumber));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Size", objStockInDetailsTD.Size));
                        // The count comes from the procedure's first selected value, not from
                        // ExecuteNonQuery, so the procedure has to select a number. For example, a
                        // selected 1 gives true, while 0 or an empty result (null, converted to 0)
                        // gives false.
                        rowsaffected = Convert.ToInt32(command.ExecuteScalar());
                    }
                }
            }
            catch (SqlException ex)
            {
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            // Any positive value counts as success, so a procedure that reports 2 gives the same
            // true as one that reports 1.
            if (rowsaffected > 0)
            {
                return true;
            }
            return false;
        }

        #endregion "UPDATE"

        #region "GET"

        /// <summary>
        /// Reads the row with the given Id via GETStockInDetailsTDByID and converts every column
        /// straight into a new DTO. It returns null when the procedure yields no rows; with several
        /// rows, each replaces the previous object and the last one is returned. Unlike the shared
        /// List(IDataReader) mapper, no column is checked for DBNull here.
        /// </summary>
        internal StockInDetailsTDDTO GetByID(int Id)
        {
            IDbConnection connection = null; IDbCommand command = null;
            // Starting at null is what makes an empty result come back as null rather than as an
            // empty DTO.
            IDataReader reader = null; StockInDetailsTDDTO objStockInDetailsTD = null;
            try
            {
                using (connection = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    // Opens the connection only if the factory handed it over closed.
                    if (connection.State == ConnectionState.Closed)
                    {
                        connection.Open();
                    }
                    using (command = PlatformBaseLibrary.DataFactory.CreateCommand("GETStockInDetailsTDByID", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Id", Id));
                        // The reader has no using block of its own; it is read entirely inside the
                        // command's using block, while the connection is still open.
                        reader = command.ExecuteReader();
                        while (reader.Read())
                        {
                            // A new DTO per row keeps fields from different rows apart, so only
                            // the last row's values survive.
                            objStockInDetailsTD = new StockInDetailsTDDTO();
                            // The numeric, date and boolean Convert calls throw
                            // InvalidCastException when their column is DBNull. For example, a row
                            // with a NULL ExpiryDate fails at that line, the generic catch rewraps
                            // it, and the whole lookup fails rather than returning a partial DTO.
                            objStockInDetailsTD.Id = Convert.ToInt32(reader["Id"]);
                            objStockInDetailsTD.RefId = Convert.ToInt32(reader["RefId"]);
                            objStockInDetailsTD.ItemId = Convert.ToInt32(reader["ItemId"]);
                            objStockInDetailsTD.Qty = Convert.ToInt32(reader["Qty"]);
                            objStockInDetailsTD.FreeQty = Convert.ToInt32(reader["FreeQty"]);
                            objStockInDetailsTD.POQty = Convert.ToInt32(reader["POQty"]);
                            objStockInDetailsTD.PendingQty = Convert.ToInt32(reader["PendingQty"]);
                            objStockInDetailsTD.AuthorizedQty = Convert.ToInt32(reader["AuthorizedQty"]);
                            objStockInDetailsTD.AuthorizedAmount = Convert.ToDecimal(reader["AuthorizedAmount"]);
                            objStockInDetailsTD.PackSizeId = Convert.ToInt32(reader["PackSizeId"]);
                            objStockInDetailsTD.LotNo = Convert.ToInt32(reader["LotNo"]);
                            objStockInDetailsTD.BatchNo = Convert.ToString(reader["BatchNo"]);
                            objStockInDetailsTD.ExpiryDate = Convert.ToDateTime(reader["ExpiryDate"]);
                            objStockInDetailsTD.Rate = Convert.ToDecimal(reader["Rate"]);
                            objStockInDetailsTD.DiscountPer = Convert.ToDecimal(reader["DiscountPer"]);
                            objStockInDetailsTD.DiscountAmount = Convert.ToDecimal(reader["DiscountAmount"]);
                            objStockInDetailsTD.PurchaseTax = Convert.ToDecimal(reader["PurchaseTax"]);
                            objStockInDetailsTD.PurchaseTaxAmount = Convert.ToDecimal(reader["PurchaseTaxAmount"]);
                            objStockInDetailsTD.SaleTax = Convert.ToDecimal(reader["SaleTax"]);
                            objStockInDetailsTD.SaleTaxAmount = Convert.ToDecimal(reader["SaleTaxAmount"]);
                            objStockInDetailsTD.LendingRate = Convert.ToDecimal(reader["LendingRate"]);
                            objStockInDetailsTD.UnitRate = Convert.ToDecimal(reader["UnitRate"]);
                            objStockInDetailsTD.UnitMRP = Convert.ToDecimal(reader["UnitMRP"]);
                            objStockInDetailsTD.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objStockInDetailsTD.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objStockInDetailsTD.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objStockInDetailsTD.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            objStockInDetailsTD.CancelReason = Convert.ToString(reader["CancelReason"]);
                            objStockInDetailsTD.Cancelled = Convert.ToBoolean(reader["Cancelled"]);
                            objStockInDetailsTD.HSNId = Convert.ToInt32(reader["HSNId"]);
                            objStockInDetailsTD.TaxId = Convert.ToInt32(reader["TaxId"]);
                            objStockInDetailsTD.BillDtlId = Convert.ToInt32(reader["BillDtlId"]);
                            objStockInDetailsTD.StockReasonId = Convert.ToInt32(reader["StockReasonId"]);

                            // These charge and total columns are read after the reference ids; the
                            // order of reads has no effect because each column is looked up by
                            // name.
                            objStockInDetailsTD.TransportCharges =Convert.ToDecimal( reader["TransportCharges"]);
                            objStockInDetailsTD.ServiceCharges =Convert.ToDecimal( reader["ServiceCharges"]);
                            objStockInDetailsTD.OtherCharges =Convert.ToDecimal( reader["OtherCharges"]);
                            objStockInDetailsTD.TotalValue =Convert.ToDecimal( reader["TotalValue"]);
                            objStockInDetailsTD.IsActive = Convert.ToBoolean(reader["IsActive"]);
                            // Brand, ModelNumber and Size are converted to int, so their columns
                            // must hold values that convert to an integer, or the call fails.
                            objStockInDetailsTD.Brand = Convert.ToInt32(reader["Brand"]);
                            objStockInDetailsTD.ModelNumber = Convert.ToInt32(reader["ModelNumber"]);
                            objStockInDetailsTD.Size = Convert.ToInt32(reader["Size"]);
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            // Null here means no row matched the Id, so callers have to test for it before use.
            return objStockInDetailsTD;
        }

        #endregion "GET"

        #region "LIST"

        /// <summary>
        /// Returns every row that ListStockInDetailsTD selects, mapped by the shared
        /// List(IDataReader) overload. An empty result gives an empty list rather than null,
        /// because the mapper always creates the list.
        /// </summary>
        internal List<StockInDetailsTDDTO> List()
        {
            List<StockInDetailsTDDTO> objStockInDetailsTDs = null;
            IDbConnection connection = null; IDbCommand command = null;
            try
            {
                using (connection = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (command = PlatformBaseLibrary.DataFactory.CreateCommand("ListStockInDetailsTD", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        // The reader has to be consumed here, inside both using blocks, because
                        // once the connection is disposed no further rows can be read.
                        IDataReader reader = command.ExecuteReader();
                        objStockInDetailsTDs = List(reader);
                    }
                }
                // Returning from inside the try still runs the finally block before control leaves
                // the method.
                return objStockInDetailsTDs;
            }
            catch (SqlException ex)
            {
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Same flow as List(), but it runs ListStockInDetailsTDCustom. That procedure's result set
        /// has to carry every column the shared mapper looks up by name, otherwise the lookup fails
        /// and the error surfaces as a wrapped Exception.
        /// </summary>
        internal List<StockInDetailsTDDTO> ListCustom()
        {
            List<StockInDetailsTDDTO> objStockInDetailsTDs = null;
            IDbConnection connection = null; IDbCommand command = null;
            try
            {
                using (connection = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (command = PlatformBaseLibrary.DataFactory.CreateCommand("ListStockInDetailsTDCustom", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        IDataReader reader = command.ExecuteReader();
                        objStockInDetailsTDs = List(reader);
                    }
                }
                return objStockInDetailsTDs;
            }
            catch (SqlException ex)
            {
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
        }


        /// <summary>
        /// Lists the detail rows tied to one master record id via
        /// ListStockInDetailsTDByStockInMasterTM. The id goes out as a parameter named ID, and no
        /// matches give an empty list.
        /// </summary>
        internal List<StockInDetailsTDDTO> ListStockInDetailsTDByStockInMasterTMID(int ID)
        {
            List<StockInDetailsTDDTO> objStockInDetailsTD = null;
            IDbConnection connection = null; IDbCommand command = null;
            try
            {
                using (connection = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (command = PlatformBaseLibrary.DataFactory.CreateCommand("ListStockInDetailsTDByStockInMasterTM", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ID", ID));
                        IDataReader reader = command.ExecuteReader();
                        objStockInDetailsTD = List(reader);
                    }
                }
                return objStockInDetailsTD;
            }
            catch (SqlException ex)
            {
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
        }
        /// <summary>
        /// Runs ListStockInDetailsTDByPackSizeMAS for one id within a date range, passing the
        /// paging values on unchanged. This method does no paging itself, so what a page size or
        /// page number of 0 (the defaults) means is decided by the procedure.
        /// </summary>
        internal List<StockInDetailsTDDTO>ListStockInDetailsTDByPackSizeMASID(int ID, DateTime startDate, DateTime endDate,int pageSize=0, int pageNum=0)
        {
            List<StockInDetailsTDDTO> objStockInDetailsTD = null;
            IDbConnection connection = null; IDbCommand command = null;
            try
            {
                using (connection = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (command = PlatformBaseLibrary.DataFactory.CreateCommand("ListStockInDetailsTDByPackSizeMAS", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ID", ID));
                        // startDate and endDate are passed as given; whether the range includes
                        // its ends, and how time-of-day parts are treated, is left to the
                        // procedure.
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("StartDate", startDate));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("EndDate", endDate));
                        // Parameters are added as PageNum then PageSize, although the signature
                        // takes pageSize first. Each value still goes to the parameter of the same
                        // name, so ListStockInDetailsTDByPackSizeMASID(7, from, to, 20, 3) sends
                        // PageSize 20 and PageNum 3.
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("PageNum", pageNum));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = command.ExecuteReader();
                        objStockInDetailsTD = List(reader);
                    }
                }
                return objStockInDetailsTD;
            }
            catch (SqlException ex)
            {
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Same shape as the pack-size query, but filters through ListStockInDetailsTDByHSNMAS.
        /// Positional callers give pageSize before pageNum, so (3, from, to, 50, 1) sends PageSize
        /// 50 and PageNum 1.
        /// </summary>
        internal List<StockInDetailsTDDTO> ListStockInDetailsTDByHSNMASID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            List<StockInDetailsTDDTO> objStockInDetailsTD = null;
            IDbConnection connection = null; IDbCommand command = null;
            try
            {
                using (connection = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (command = PlatformBaseLibrary.DataFactory.CreateCommand("ListStockInDetailsTDByHSNMAS", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ID", ID));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("StartDate", startDate));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("EndDate", endDate));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("PageNum", pageNum));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = command.ExecuteReader();
                        objStockInDetailsTD = List(reader);
                    }
                }
                return objStockInDetailsTD;
            }
            catch (SqlException ex)
            {
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Date-ranged, paged list filtered through ListStockInDetailsTDByTaxMAS. The ID parameter
        /// carries the caller's id, and both paging values default to 0 when omitted.
        /// </summary>
        internal List<StockInDetailsTDDTO> ListStockInDetailsTDByTaxMASID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            List<StockInDetailsTDDTO> objStockInDetailsTD = null;
            IDbConnection connection = null; IDbCommand command = null;
            try
            {
                using (connection = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (command = PlatformBaseLibrary.DataFactory.CreateCommand("ListStockInDetailsTDByTaxMAS", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ID", ID));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("StartDate", startDate));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("EndDate", endDate));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("PageNum", pageNum));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = command.ExecuteReader();
                        objStockInDetailsTD = List(reader);
                    }
                }
                return objStockInDetailsTD;
            }
            catch (SqlException ex)
            {
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Date-ranged, paged list filtered through ListStockInDetailsTDByStockReasonMAS. Like the
        /// other filtered lists it builds no query text itself, so changing the filter means
        /// changing the procedure.
        /// </summary>
        internal List<StockInDetailsTDDTO> ListStockInDetailsTDByStockReasonMASID(int ID, DateTime startDate, DateTime endDate, int pageSize = 0, int pageNum = 0)
        {
            List<StockInDetailsTDDTO> objStockInDetailsTD = null;
            IDbConnection connection = null; IDbCommand command = null;
            try
            {
                using (connection = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    connection.Open();
                    using (command = PlatformBaseLibrary.DataFactory.CreateCommand("ListStockInDetailsTDByStockReasonMAS", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("ID", ID));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("StartDate", startDate));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("EndDate", endDate));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("PageNum", pageNum));
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("PageSize", pageSize));
                        IDataReader reader = command.ExecuteReader();
                        objStockInDetailsTD = List(reader);
                    }
                }
                return objStockInDetailsTD;
            }
            catch (SqlException ex)
            {
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
        }

        #endregion "LIST"

        /// <summary>
        /// Removes the row with the given id through DELETEStockInDetailsTDByID and returns true
        /// only when the procedure's scalar result is positive. An id with no row, a procedure that
        /// selects 0, or one that selects nothing all give false.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection connection = null; IDbCommand command = null;
            bool isDeleted = false;
            try
            {
                using (connection = PlatformBaseLibrary.DataFactory.CreateConnection())
                {
                    // Same open-only-when-closed guard as GetByID.
                    if (connection.State == ConnectionState.Closed)
                    {
                        connection.Open();
                    }
                    using (command = PlatformBaseLibrary.DataFactory.CreateCommand("DELETEStockInDetailsTDByID", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(PlatformBaseLibrary.DataFactory.CreateParameter("Id", id));
                        // As in Update, the count is the procedure's first selected value; a null
                        // result converts to 0, while a DBNull result throws and is rewrapped by
                        // the generic catch.
                        int rowsaffected = Convert.ToInt32(command.ExecuteScalar());
                        if (rowsaffected > 0)
                        {
                            isDeleted = true;
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            // Stays false for a scalar of 0 or less, since isDeleted is set only on a positive
            // count.
            return isDeleted;
        }

        #region "Private Method"

        /// <summary>
        /// Turns every remaining row of an open reader into a StockInDetailsTDDTO, in reader order,
        /// and always returns a list, which is empty when there are no rows. A DBNull column is
        /// skipped, so that property keeps whatever a new DTO starts with. The reader is not closed
        /// here; the callers' using blocks end it. RefBarCodeNo, ActualQty and IsApproved are not
        /// mapped.
        /// </summary>
        private List<StockInDetailsTDDTO> List(IDataReader reader)
        {
            List<StockInDetailsTDDTO> objStockInDetailsTDs = new List<StockInDetailsTDDTO>();
            StockInDetailsTDDTO objStockInDetailsTD = null;
            try
            {
                // Read advances one row at a time, so this loop has to run while the caller's
                // connection is still open.
                while (reader.Read())
                {
                    // A new object per row matters because skipped NULL columns would otherwise
                    // carry over the previous row's value.
                    objStockInDetailsTD = new StockInDetailsTDDTO();

                    // Each column is looked up by name even when it is NULL, so a result set
                    // missing any of these columns fails at the first missing one. A NULL only
                    // leaves the default: a row with RefId NULL gives a DTO whose RefId stays at
                    // its initial value.
                    if (reader["Id"] != DBNull.Value)
                        objStockInDetailsTD.Id = Convert.ToInt32(reader["Id"]);

                    if (reader["RefId"] != DBNull.Value)
                        objStockInDetailsTD.RefId = Convert.ToInt32(reader["RefId"]);

                    if (reader["ItemId"] != DBNull.Value)
                        objStockInDetailsTD.ItemId = Convert.ToInt32(reader["ItemId"]);

                    if (reader["Qty"] != DBNull.Value)
                        objStockInDetailsTD.Qty = Convert.ToInt32(reader["Qty"]);

                    if (reader["FreeQty"] != DBNull.Value)
                        objStockInDetailsTD.FreeQty = Convert.ToInt32(reader["FreeQty"]);

                    if (reader["POQty"] != DBNull.Value)
                        objStockInDetailsTD.POQty = Convert.ToInt32(reader["POQty"]);

                    if (reader["PendingQty"] != DBNull.Value)
                        objStockInDetailsTD.PendingQty = Convert.ToInt32(reader["PendingQty"]);

                    if (reader["AuthorizedQty"] != DBNull.Value)
                        objStockInDetailsTD.AuthorizedQty = Convert.ToInt32(reader["AuthorizedQty"]);

                    if (reader["AuthorizedAmount"] != DBNull.Value)
                        objStockInDetailsTD.AuthorizedAmount = Convert.ToDecimal(reader["AuthorizedAmount"]);

                    if (reader["PackSizeId"] != DBNull.Value)
                        objStockInDetailsTD.PackSizeId = Convert.ToInt32(reader["PackSizeId"]);

                    if (reader["LotNo"] != DBNull.Value)
                        objStockInDetailsTD.LotNo = Convert.ToInt32(reader["LotNo"]);

                    // Convert.ToString is guarded as well, so a NULL BatchNo leaves the property
                    // as the new DTO has it instead of assigning a converted value.
                    if (reader["BatchNo"] != DBNull.Value)
                        objStockInDetailsTD.BatchNo = Convert.ToString(reader["BatchNo"]);

                    if (reader["ExpiryDate"] != DBNull.Value)
                        objStockInDetailsTD.ExpiryDate = Convert.ToDateTime(reader["ExpiryDate"]);

                    if (reader["Rate"] != DBNull.Value)
                        objStockInDetailsTD.Rate = Convert.ToDecimal(reader["Rate"]);

                    if (reader["DiscountPer"] != DBNull.Value)
                        objStockInDetailsTD.DiscountPer = Convert.ToDecimal(reader["DiscountPer"]);

                    if (reader["DiscountAmount"] != DBNull.Value)
                        objStockInDetailsTD.DiscountAmount = Convert.ToDecimal(reader["DiscountAmount"]);

                    // The charge and total columns are read before the tax columns here, a
                    // different order from GetByID; the order does not matter because each read is
                    // by name.
                    if (reader["TransportCharges"] != DBNull.Value)
                        objStockInDetailsTD.TransportCharges = Convert.ToDecimal(reader["TransportCharges"]);

                    if (reader["ServiceCharges"] != DBNull.Value)
                        objStockInDetailsTD.ServiceCharges = Convert.ToDecimal(reader["ServiceCharges"]);

                    if (reader["OtherCharges"] != DBNull.Value)
                        objStockInDetailsTD.OtherCharges = Convert.ToDecimal(reader["OtherCharges"]);

                    if (reader["TotalValue"] != DBNull.Value)
                        objStockInDetailsTD.TotalValue = Convert.ToDecimal(reader["TotalValue"]);

                    if (reader["PurchaseTax"] != DBNull.Value)
                        objStockInDetailsTD.PurchaseTax = Convert.ToDecimal(reader["PurchaseTax"]);

                    if (reader["PurchaseTaxAmount"] != DBNull.Value)
                        objStockInDetailsTD.PurchaseTaxAmount = Convert.ToDecimal(reader["PurchaseTaxAmount"]);

                    if (reader["SaleTax"] != DBNull.Value)
                        objStockInDetailsTD.SaleTax = Convert.ToDecimal(reader["SaleTax"]);

                    if (reader["SaleTaxAmount"] != DBNull.Value)
                        objStockInDetailsTD.SaleTaxAmount = Convert.ToDecimal(reader["SaleTaxAmount"]);

                    if (reader["LendingRate"] != DBNull.Value)
                        objStockInDetailsTD.LendingRate = Convert.ToDecimal(reader["LendingRate"]);

                    if (reader["UnitRate"] != DBNull.Value)
                        objStockInDetailsTD.UnitRate = Convert.ToDecimal(reader["UnitRate"]);

                    if (reader["UnitMRP"] != DBNull.Value)
                        objStockInDetailsTD.UnitMRP = Convert.ToDecimal(reader["UnitMRP"]);

                    if (reader["CreatedBy"] != DBNull.Value)
                        objStockInDetailsTD.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);

                    if (reader["CreatedAt"] != DBNull.Value)
                        objStockInDetailsTD.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);

                    if (reader["ModifiedBy"] != DBNull.Value)
                        objStockInDetailsTD.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);

                    if (reader["ModifiedAt"] != DBNull.Value)
                        objStockInDetailsTD.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);

                    if (reader["CancelReason"] != DBNull.Value)
                        objStockInDetailsTD.CancelReason = Convert.ToString(reader["CancelReason"]);

                    if (reader["Cancelled"] != DBNull.Value)
                        objStockInDetailsTD.Cancelled = Convert.ToBoolean(reader["Cancelled"]);

                    if (reader["HSNId"] != DBNull.Value)
                        objStockInDetailsTD.HSNId = Convert.ToInt32(reader["HSNId"]);

                    if (reader["TaxId"] != DBNull.Value)
                        objStockInDetailsTD.TaxId = Convert.ToInt32(reader["TaxId"]);

                    if (reader["BillDtlId"] != DBNull.Value)
                        objStockInDetailsTD.BillDtlId = Convert.ToInt32(reader["BillDtlId"]);

                    if (reader["StockReasonId"] != DBNull.Value)
                        objStockInDetailsTD.StockReasonId = Convert.ToInt32(reader["StockReasonId"]);

                    if (reader["IsActive"] != DBNull.Value)
                        objStockInDetailsTD.IsActive = Convert.ToBoolean(reader["IsActive"]);

                    if (reader["Brand"] != DBNull.Value)
                        objStockInDetailsTD.Brand = Convert.ToInt32(reader["Brand"]);

                    if (reader["ModelNumber"] != DBNull.Value)
                        objStockInDetailsTD.ModelNumber = Convert.ToInt32(reader["ModelNumber"]);

                    if (reader["Size"] != DBNull.Value)
                        objStockInDetailsTD.Size = Convert.ToInt32(reader["Size"]);

                    // Added only after every column is mapped, so a conversion failure partway
                    // through a row leaves that row out and ends the whole call with an exception.
                    objStockInDetailsTDs.Add(objStockInDetailsTD);
                }
            }
            catch (SqlException ex)
            {
                // Only a SqlException raised while reading rows lands here, since the command
                // already ran in the caller. The caller's generic catch then wraps this Exception
                // a second time.
                throw new Exception(PlatformBaseLibrary.ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Non-SQL errors, such as an InvalidCastException from a value that cannot
                // convert, keep their message here. The caller wraps them once more, so the
                // original error sits two levels down in InnerException.
                throw new Exception(ex.Message, ex);
            }
            // An empty list, not null, reaches callers when the reader had no rows.
            return objStockInDetailsTDs;
        }

        #endregion "Private Method"
    }
}
