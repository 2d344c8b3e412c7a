/*
 * Moves stock-out master records between StockOutMasterTMDTO objects and a database. Each internal
 * method calls one named stored procedure through DataFactory. Every method opens its own
 * connection and binds DTO fields or arguments as named parameters. It then either reads one
 * scalar (a new id, a count or a flag) or reads a result set into DTOs, either inline in GetByID
 * or through one of three private reader-mapping helpers. The class keeps no fields, so no state
 * passes between calls and no call order is needed. Failures reach the caller as plain Exception
 * objects: a SqlException becomes the generic ERPExceptionlog.DbException text, and anything else
 * is wrapped with its own message and inner exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CoreDomain;
using PlatformBaseLibrary;
namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Holds only methods and no fields. Any two calls share nothing but the database, and each
    /// method builds and releases its own connection, command and reader. The writer methods take
    /// or return a StockOutMasterTMDTO or a plain int or bool. The reader methods build one new DTO
    /// per result row. The caller gets objects that hold no reference to the connection.
    /// </summary>
    public class StockOutMasterTMDBMgr
    {
        /// <summary>
        /// Inserts a master record through CREATEStockOutMasterTM and returns the scalar the
        /// procedure yields. The DTO passed in is changed as a side effect: its Id is overwritten
        /// with that scalar before returning, so a caller holding the same object sees the new
        /// value. Every field the DTO carries for the master row is bound, including Id itself and
        /// IsApproved; CreateHMSStockOutMasterTM binds the same list without IsApproved. On any
        /// failure the exception propagates and Id is left as it was.
        /// </summary>
        internal int Create(StockOutMasterTMDTO objStockOutMasterTM)
        {

            // Declared before the try, rather than only in the using header, so that the finally
            // block below can still reach the connection after the using scope has ended or
            // thrown.
            IDbConnection dbConnection = null;
            IDbCommand dbCommand = null;

            try
            {

                // The using statement disposes the connection when the block is left, normally or
                // by exception. The finally block therefore runs after disposal and closes the
                // connection only if its State still reports something other than Closed.
                using (dbConnection = DataFactory.CreateConnection())
                {

                    // The connection must be open before ExecuteScalar runs on a command bound to
                    // it. Nothing is sent to the database until then, so a failure here is caught
                    // by the same handlers as a failure during execution.
                    dbConnection.Open();

                    using (dbCommand = DataFactory.CreateCommand("CREATEStockOutMasterTM", dbConnection))
                    {

                        // StoredProcedure makes the provider treat the command text as a procedure
                        // name and pass the parameters below as that procedure's arguments by
                        // name, instead of sending the text as an ad hoc batch.
                        dbCommand.CommandType = CommandType.StoredProcedure;


                        // Each CreateParameter call pairs a procedure argument name with the DTO
                        // value. The names must match the procedure's declared arguments, so
                        // renaming a DTO property needs no change here, but renaming a string
                        // does. Id is sent even for an insert, so whatever the DTO holds at call
                        // time, often 0, reaches the procedure.
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("Id", objStockOutMasterTM.Id));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("DocType", objStockOutMasterTM.DocType));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("DocNo", objStockOutMasterTM.DocNo));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("DocDate", objStockOutMasterTM.DocDate));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("StoreId", objStockOutMasterTM.StoreId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("FromStore", objStockOutMasterTM.FromStore));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("ToStore", objStockOutMasterTM.ToStore));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("SupplierId", objStockOutMasterTM.SupplierId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("DcNo", objStockOutMasterTM.DcNo));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("DcDate", objStockOutMasterTM.DcDate));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("InvoiceNo", objStockOutMasterTM.InvoiceNo));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("InvoiceDate", objStockOutMasterTM.InvoiceDate));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("InWardNo", objStockOutMasterTM.InWardNo));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("InWardDate", objStockOutMasterTM.InWardDate));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("Type", objStockOutMasterTM.Type));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("Status", objStockOutMasterTM.Status));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("AuthorizedStatus", objStockOutMasterTM.AuthorizedStatus));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("CancelReason", objStockOutMasterTM.CancelReason));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("Cancelled", objStockOutMasterTM.Cancelled));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("RefId", objStockOutMasterTM.RefId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("RefNo", objStockOutMasterTM.RefNo));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStockOutMasterTM.CreatedBy));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStockOutMasterTM.CreatedAt));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStockOutMasterTM.ModifiedBy));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStockOutMasterTM.ModifiedAt));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("Remarks", objStockOutMasterTM.Remarks));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("SubDetailsAmount", objStockOutMasterTM.SubDetailsAmount));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("TaxAmount", objStockOutMasterTM.TaxAmount));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("DiscountAmount", objStockOutMasterTM.DiscountAmount));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("Amount", objStockOutMasterTM.Amount));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("ClosedReason", objStockOutMasterTM.ClosedReason));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("Closed", objStockOutMasterTM.Closed));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("Subject", objStockOutMasterTM.Subject));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("HospitalId", objStockOutMasterTM.HospitalId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("BranchId", objStockOutMasterTM.BranchId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("GrnPaymentType", objStockOutMasterTM.GrnPaymentType));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("CrNoteAmt", objStockOutMasterTM.CrNoteAmt));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("DueAmount", objStockOutMasterTM.DueAmount));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("PatientId", objStockOutMasterTM.PatientId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("VisitId", objStockOutMasterTM.VisitId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("TempPatientId", objStockOutMasterTM.TempPatientId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("IsActive", objStockOutMasterTM.IsActive));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("UserId", objStockOutMasterTM.UserId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("ConsumptionType", objStockOutMasterTM.ConsumptionType));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("VisitType", objStockOutMasterTM.VisitType));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("BillingNo", objStockOutMasterTM.BillingNo));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("EntityId", objStockOutMasterTM.EntityId));
						// These five bindings, for patient name and code, user name and code, and
						// IsApproved, come after the shared block. The matching procedure must
						// therefore accept them as well; Update binds the first four but not
						// IsApproved.
						dbCommand.Parameters.Add(DataFactory.CreateParameter("PatientName", objStockOutMasterTM.PatientName));
						dbCommand.Parameters.Add(DataFactory.CreateParameter("PatientCode", objStockOutMasterTM.PatientCode));
						dbCommand.Parameters.Add(DataFactory.CreateParameter("UserName", objStockOutMasterTM.UserName));
						dbCommand.Parameters.Add(DataFactory.CreateParameter("UserCode", objStockOutMasterTM.UserCode));
						dbCommand.Parameters.Add(DataFactory.CreateParameter("IsApproved", objStockOutMasterTM.IsApproved));
						


                        // ExecuteScalar returns the first column of the first row the procedure
                        // selects. Convert.ToInt32 maps a null result, meaning no row at all, to 0
                        // instead of throwing, but throws InvalidCastException on DBNull, which
                        // the general catch then wraps. Example: the procedure ends with a select
                        // yielding 57, so Id becomes 57 and the method later returns 57.
                        objStockOutMasterTM.Id = Convert.ToInt32(dbCommand.ExecuteScalar());

                    }

                }

            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {                
                // A SqlException is replaced by a new Exception whose message is
                // ERPExceptionlog.DbException and which has no inner exception. The SQL error
                // number and text therefore do not travel up; callers only see the generic
                // database message. This catch must stay above the general one, because C# rejects
                // a more specific catch placed after a catch of Exception.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {                
                // Any other failure, such as a conversion error or a provider exception that is
                // not a System.Data.SqlClient.SqlException, is rethrown as a new Exception. It
                // keeps the same message and has the original as InnerException, so the type and
                // stack are still available through it.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Runs on every exit path, including after the rethrows above. By this point the
                // using block has already disposed the connection, so this close acts only when
                // the connection still reports a state other than Closed.
                if (dbConnection.State != ConnectionState.Closed)
                {
                    dbConnection.Close();
                }

            }

            // This line is reached only when no exception escaped. It returns the value that
            // ExecuteScalar wrote into the DTO, which is 0 when the procedure produced no row.
            return objStockOutMasterTM.Id;
        }
		
		/// <summary>
		/// Same flow as Create: bind the master fields, run the procedure, write the returned
		/// scalar into Id and return it. It differs in two ways: it calls
		/// CreateHMSStockOutMasterTM, and it binds every field Create binds except IsApproved. The
		/// DTO is changed in the same way, with its Id overwritten by the scalar.
		/// </summary>
		internal int CreateHMSStockOutMasterTM(StockOutMasterTMDTO objStockOutMasterTM)
        {

            // Kept outside the using header so the finally block can test the connection state
            // after the using scope has already disposed it.
            IDbConnection dbConnection = null;
            IDbCommand dbCommand = null;

            try
            {

                using (dbConnection = DataFactory.CreateConnection())
                {

                    dbConnection.Open();

                    using (dbCommand = DataFactory.CreateCommand("CreateHMSStockOutMasterTM", dbConnection))
                    {

                        // The procedure name is the command text; StoredProcedure sends the
                        // parameters below as its named arguments.
                        dbCommand.CommandType = CommandType.StoredProcedure;


                        // The bound names and their order are the same as in Create, up to
                        // UserCode. A procedure written for one will accept the other's arguments
                        // except for IsApproved.
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("Id", objStockOutMasterTM.Id));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("DocType", objStockOutMasterTM.DocType));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("DocNo", objStockOutMasterTM.DocNo));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("DocDate", objStockOutMasterTM.DocDate));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("StoreId", objStockOutMasterTM.StoreId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("FromStore", objStockOutMasterTM.FromStore));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("ToStore", objStockOutMasterTM.ToStore));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("SupplierId", objStockOutMasterTM.SupplierId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("DcNo", objStockOutMasterTM.DcNo));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("DcDate", objStockOutMasterTM.DcDate));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("InvoiceNo", objStockOutMasterTM.InvoiceNo));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("InvoiceDate", objStockOutMasterTM.InvoiceDate));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("InWardNo", objStockOutMasterTM.InWardNo));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("InWardDate", objStockOutMasterTM.InWardDate));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("Type", objStockOutMasterTM.Type));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("Status", objStockOutMasterTM.Status));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("AuthorizedStatus", objStockOutMasterTM.AuthorizedStatus));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("CancelReason", objStockOutMasterTM.CancelReason));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("Cancelled", objStockOutMasterTM.Cancelled));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("RefId", objStockOutMasterTM.RefId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("RefNo", objStockOutMasterTM.RefNo));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStockOutMasterTM.CreatedBy));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStockOutMasterTM.CreatedAt));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStockOutMasterTM.ModifiedBy));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStockOutMasterTM.ModifiedAt));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("Remarks", objStockOutMasterTM.Remarks));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("SubDetailsAmount", objStockOutMasterTM.SubDetailsAmount));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("TaxAmount", objStockOutMasterTM.TaxAmount));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("DiscountAmount", objStockOutMasterTM.DiscountAmount));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("Amount", objStockOutMasterTM.Amount));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("ClosedReason", objStockOutMasterTM.ClosedReason));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("Closed", objStockOutMasterTM.Closed));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("Subject", objStockOutMasterTM.Subject));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("HospitalId", objStockOutMasterTM.HospitalId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("BranchId", objStockOutMasterTM.BranchId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("GrnPaymentType", objStockOutMasterTM.GrnPaymentType));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("CrNoteAmt", objStockOutMasterTM.CrNoteAmt));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("DueAmount", objStockOutMasterTM.DueAmount));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("PatientId", objStockOutMasterTM.PatientId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("VisitId", objStockOutMasterTM.VisitId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("TempPatientId", objStockOutMasterTM.TempPatientId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("IsActive", objStockOutMasterTM.IsActive));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("UserId", objStockOutMasterTM.UserId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("ConsumptionType", objStockOutMasterTM.ConsumptionType));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("VisitType", objStockOutMasterTM.VisitType));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("BillingNo", objStockOutMasterTM.BillingNo));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("EntityId", objStockOutMasterTM.EntityId));
						// Patient and user name and code are passed as plain values next to
						// PatientId and UserId. The procedure receives both the ids and the
						// display values, and does not have to look them up itself.
						dbCommand.Parameters.Add(DataFactory.CreateParameter("PatientName", objStockOutMasterTM.PatientName));
						dbCommand.Parameters.Add(DataFactory.CreateParameter("PatientCode", objStockOutMasterTM.PatientCode));
						dbCommand.Parameters.Add(DataFactory.CreateParameter("UserName", objStockOutMasterTM.UserName));
						dbCommand.Parameters.Add(DataFactory.CreateParameter("UserCode", objStockOutMasterTM.UserCode));
					

                        // The scalar is written into the DTO's Id. A null scalar converts to 0,
                        // and a DBNull scalar throws and is wrapped by the general catch. Example:
                        // a returned 1203 makes both the DTO's Id and the return value 1203.
                        objStockOutMasterTM.Id = Convert.ToInt32(dbCommand.ExecuteScalar());

                    }

                }

            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {                
                // A SqlException is swapped for the generic ERPExceptionlog.DbException text with
                // no inner exception, the same as in Create.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {                
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (dbConnection.State != ConnectionState.Closed)
                {
                    dbConnection.Close();
                }

            }

            return objStockOutMasterTM.Id;
        }
        /// <summary>
        /// Sends one consumable line through CreateHMSConsumable, using a DTO that carries item and
        /// transaction ids rather than the master fields. Several DTO properties go out under
        /// different argument names, so both sides must agree on this mapping. The returned scalar
        /// overwrites the DTO's Id, even though Id itself is never sent, so the caller's object
        /// afterwards holds whatever the procedure yields in place of its earlier Id.
        /// </summary>
        internal int CreateHMSConsumable(StockOutMasterTMDTO objStockOutMasterTM)
        {
            IDbConnection dbConnection = null;
            IDbCommand dbCommand = null;
            try
            {
                using (dbConnection = DataFactory.CreateConnection())
                {
                    dbConnection.Open();
                    using (dbCommand = DataFactory.CreateCommand("CreateHMSConsumable", dbConnection))
                    {
                        dbCommand.CommandType = CommandType.StoredProcedure;
                        // The DTO's ItemId is sent as PackageId, StockOutTransId as BillingNo, and
                        // StockOutDetailId as BillingDtlId. Changing either side of this pairing
                        // without the other silently binds the wrong values, since all three are
                        // ints.
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("PackageId", objStockOutMasterTM.ItemId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("BillingNo", objStockOutMasterTM.StockOutTransId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("BillingDtlId", objStockOutMasterTM.StockOutDetailId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("ItemQuantity", objStockOutMasterTM.ItemQuantity));
                        // VisitId, StoreId, VisitType and the three patient fields keep their DTO
                        // names as argument names, unlike the renamed ids above and below.
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("VisitId", objStockOutMasterTM.VisitId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("StoreId", objStockOutMasterTM.StoreId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("VisitType", objStockOutMasterTM.VisitType));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("PatientId", objStockOutMasterTM.PatientId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("PatientCode", objStockOutMasterTM.PatientCode));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("PatientName", objStockOutMasterTM.PatientName));
                        // The DTO's StockInTransId is sent as RequestId and StockInDetailsId as
                        // RequestDetailsId. Example: a DTO with StockInTransId 8 and
                        // StockInDetailsId 31 reaches the procedure as RequestId 8 and
                        // RequestDetailsId 31.
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("RequestId", objStockOutMasterTM.StockInTransId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("RequestDetailsId", objStockOutMasterTM.StockInDetailsId));


                        // Convert.ToInt32 turns a missing row (null) into 0 and throws on DBNull.
                        // The result replaces the DTO's Id, and the method returns the same value
                        // at the end.
                        objStockOutMasterTM.Id = Convert.ToInt32(dbCommand.ExecuteScalar());

                    }

                }

            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                // Same conversion as the other methods: the SqlException detail is dropped and
                // only the ERPExceptionlog.DbException message is thrown.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Closes the connection only if disposal by the using block left it in a state
                // other than Closed.
                if (dbConnection.State != ConnectionState.Closed)
                {
                    dbConnection.Close();
                }

            }

            return objStockOutMasterTM.Id;
        }

        /// <summary>
        /// Rewrites a master record through UPDATEStockOutMasterTM and reports success as a bool
        /// taken from the procedure's scalar. It binds the same master fields as Create except
        /// BillingNo, EntityId and IsApproved, and it does not change the DTO. The outcome depends
        /// only on whether the procedure selects a positive number, not on the provider's
        /// affected-row count.
        /// </summary>
        internal bool Update(StockOutMasterTMDTO objStockOutMasterTM)
        {
            IDbConnection dbConnection = null;
            IDbCommand dbCommand = null;
            // Starts at 0 so that the comparison after the finally block yields false if nothing
            // assigns it. That comparison is reached only when no exception was thrown.
            int result = 0;
            try
            {
                using (dbConnection = DataFactory.CreateConnection())
                {
                    dbConnection.Open();
                    using (dbCommand = DataFactory.CreateCommand("UPDATEStockOutMasterTM", dbConnection))
                    {
                        dbCommand.CommandType = CommandType.StoredProcedure;

                        // Id identifies the row to update. Every other field, including CreatedBy
                        // and CreatedAt, is sent as it stands in the DTO, so a caller that loaded
                        // the DTO partially sends whatever defaults the missing properties hold.
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("Id", objStockOutMasterTM.Id));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("DocType", objStockOutMasterTM.DocType));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("DocNo", objStockOutMasterTM.DocNo));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("DocDate", objStockOutMasterTM.DocDate));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("StoreId", objStockOutMasterTM.StoreId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("FromStore", objStockOutMasterTM.FromStore));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("ToStore", objStockOutMasterTM.ToStore));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("SupplierId", objStockOutMasterTM.SupplierId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("DcNo", objStockOutMasterTM.DcNo));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("DcDate", objStockOutMasterTM.DcDate));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("InvoiceNo", objStockOutMasterTM.InvoiceNo));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("InvoiceDate", objStockOutMasterTM.InvoiceDate));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("InWardNo", objStockOutMasterTM.InWardNo));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("InWardDate", objStockOutMasterTM.InWardDate));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("Type", objStockOutMasterTM.Type));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("Status", objStockOutMasterTM.Status));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("AuthorizedStatus", objStockOutMasterTM.AuthorizedStatus));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("CancelReason", objStockOutMasterTM.CancelReason));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("Cancelled", objStockOutMasterTM.Cancelled));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("RefId", objStockOutMasterTM.RefId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("RefNo", objStockOutMasterTM.RefNo));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStockOutMasterTM.CreatedBy));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStockOutMasterTM.CreatedAt));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStockOutMasterTM.ModifiedBy));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStockOutMasterTM.ModifiedAt));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("Remarks", objStockOutMasterTM.Remarks));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("SubDetailsAmount", objStockOutMasterTM.SubDetailsAmount));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("TaxAmount", objStockOutMasterTM.TaxAmount));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("DiscountAmount", objStockOutMasterTM.DiscountAmount));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("Amount", objStockOutMasterTM.Amount));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("ClosedReason", objStockOutMasterTM.ClosedReason));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("Closed", objStockOutMasterTM.Closed));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("Subject", objStockOutMasterTM.Subject));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("HospitalId", objStockOutMasterTM.HospitalId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("BranchId", objStockOutMasterTM.BranchId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("GrnPaymentType", objStockOutMasterTM.GrnPaymentType));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("CrNoteAmt", objStockOutMasterTM.CrNoteAmt));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("DueAmount", objStockOutMasterTM.DueAmount));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("PatientId", objStockOutMasterTM.PatientId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("VisitId", objStockOutMasterTM.VisitId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("TempPatientId", objStockOutMasterTM.TempPatientId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("IsActive", objStockOutMasterTM.IsActive));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("UserId", objStockOutMasterTM.UserId));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("ConsumptionType", objStockOutMasterTM.ConsumptionType));
                        dbCommand.Parameters.Add(DataFactory.CreateParameter("VisitType", objStockOutMasterTM.VisitType));
						// The four patient and user display values are bound after VisitType;
						// BillingNo and EntityId from Create have no counterpart here.
						dbCommand.Parameters.Add(DataFactory.CreateParameter("PatientName", objStockOutMasterTM.PatientName));
						dbCommand.Parameters.Add(DataFactory.CreateParameter("PatientCode", objStockOutMasterTM.PatientCode));
						dbCommand.Parameters.Add(DataFactory.CreateParameter("UserName", objStockOutMasterTM.UserName));
						dbCommand.Parameters.Add(DataFactory.CreateParameter("UserCode", objStockOutMasterTM.UserCode));

                        // ExecuteScalar's first column of the first row is converted to int. If
                        // the procedure selects nothing, null converts to 0 and the method returns
                        // false; a DBNull would throw and be wrapped.
                        result = Convert.ToInt32(dbCommand.ExecuteScalar());

                    }

                }

            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {                
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {                
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (dbConnection.State != ConnectionState.Closed)
                {
                    dbConnection.Close();
                }

            }
            // Any positive scalar counts as success. Example: the procedure selects 1, so the
            // method returns true; it selects 0 or nothing, so it returns false; a negative value
            // such as -1 also returns false.
            if (result > 0)
                return true;
            else
                return false;


        }
        /// <summary>
        /// Calls UPDATEStockOutMasterTMCustom and, unlike Update, returns the raw int scalar
        /// instead of a bool, so callers can tell 0 from other values. It binds the Update field
        /// list minus the patient and user display values, plus BillingNo. A missing row gives 0.
        /// </summary>
        internal int UpdateCustom(StockOutMasterTMDTO objStockOutMasterTM)
        {
            IDbConnection dbConnection = null;
            // This method names the command cmd rather than dbCommand, but it is used the same way
            // as in Update.
            IDbCommand cmd = null;
            int result = 0;
            try
            {
                using (dbConnection = DataFactory.CreateConnection())
                {
                    dbConnection.Open();
                    // Opened the same way as the other writers: the connection is opened first,
                    // then the command is created against it inside a nested using.
                    using (cmd = DataFactory.CreateCommand("UPDATEStockOutMasterTMCustom", dbConnection))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", objStockOutMasterTM.Id));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DocType", objStockOutMasterTM.DocType));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DocNo", objStockOutMasterTM.DocNo));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DocDate", objStockOutMasterTM.DocDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("StoreId", objStockOutMasterTM.StoreId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("FromStore", objStockOutMasterTM.FromStore));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ToStore", objStockOutMasterTM.ToStore));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SupplierId", objStockOutMasterTM.SupplierId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DcNo", objStockOutMasterTM.DcNo));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DcDate", objStockOutMasterTM.DcDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("InvoiceNo", objStockOutMasterTM.InvoiceNo));
                        cmd.Parameters.Add(DataFactory.CreateParameter("InvoiceDate", objStockOutMasterTM.InvoiceDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("InWardNo", objStockOutMasterTM.InWardNo));
                        cmd.Parameters.Add(DataFactory.CreateParameter("InWardDate", objStockOutMasterTM.InWardDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Type", objStockOutMasterTM.Type));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Status", objStockOutMasterTM.Status));
                        cmd.Parameters.Add(DataFactory.CreateParameter("AuthorizedStatus", objStockOutMasterTM.AuthorizedStatus));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CancelReason", objStockOutMasterTM.CancelReason));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Cancelled", objStockOutMasterTM.Cancelled));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RefId", objStockOutMasterTM.RefId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("RefNo", objStockOutMasterTM.RefNo));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objStockOutMasterTM.CreatedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objStockOutMasterTM.CreatedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objStockOutMasterTM.ModifiedBy));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objStockOutMasterTM.ModifiedAt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Remarks", objStockOutMasterTM.Remarks));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SubDetailsAmount", objStockOutMasterTM.SubDetailsAmount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TaxAmount", objStockOutMasterTM.TaxAmount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DiscountAmount", objStockOutMasterTM.DiscountAmount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Amount", objStockOutMasterTM.Amount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ClosedReason", objStockOutMasterTM.ClosedReason));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Closed", objStockOutMasterTM.Closed));
                        cmd.Parameters.Add(DataFactory.CreateParameter("Subject", objStockOutMasterTM.Subject));
                        cmd.Parameters.Add(DataFactory.CreateParameter("HospitalId", objStockOutMasterTM.HospitalId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("BranchId", objStockOutMasterTM.BranchId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("GrnPaymentType", objStockOutMasterTM.GrnPaymentType));
                        cmd.Parameters.Add(DataFactory.CreateParameter("CrNoteAmt", objStockOutMasterTM.CrNoteAmt));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DueAmount", objStockOutMasterTM.DueAmount));
                        cmd.Parameters.Add(DataFactory.CreateParameter("PatientId", objStockOutMasterTM.PatientId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("VisitId", objStockOutMasterTM.VisitId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("TempPatientId", objStockOutMasterTM.TempPatientId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("IsActive", objStockOutMasterTM.IsActive));
                        cmd.Parameters.Add(DataFactory.CreateParameter("UserId", objStockOutMasterTM.UserId));
                        cmd.Parameters.Add(DataFactory.CreateParameter("ConsumptionType", objStockOutMasterTM.ConsumptionType));
                        cmd.Parameters.Add(DataFactory.CreateParameter("VisitType", objStockOutMasterTM.VisitType));
                        // BillingNo is bound here but not in Update, which is the main difference
                        // between the two argument lists apart from the patient and user names.
                        cmd.Parameters.Add(DataFactory.CreateParameter("BillingNo", objStockOutMasterTM.BillingNo));
                        // The scalar is returned unchanged. Example: the procedure selects 3, so
                        // the method returns 3; it selects no row, so null converts to 0 and the
                        // method returns 0.
                        result = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {                
                // A SqlException becomes the generic DbException message with no inner exception.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {                
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (dbConnection.State != ConnectionState.Closed)
                {
                    dbConnection.Close();
                }
            }
            // This line is reached only without an exception; it returns whatever int the
            // procedure produced, or 0 for no row.
            return result;


        }
        /// <summary>
        /// Loads one DTO through GETStockOutMasterTMByID. The result set mixes master columns with
        /// item, HSN, package and stock columns, all read into the same flat DTO. If the procedure
        /// returns no rows, the method returns null, not an empty object, so callers must check. If
        /// several rows come back, each replaces the previous DTO and only the last one is
        /// returned.
        /// </summary>
        internal StockOutMasterTMDTO GetByID(int Id)
        {

            IDbConnection cn = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            // Stays null unless at least one row is read, which is how an unknown id shows up to
            // callers.
            StockOutMasterTMDTO objStockOutMasterTM = null;

            try
            {
                using (cn = DataFactory.CreateConnection())
                {
                    // A connection fresh from CreateConnection is expected to be Closed. The check
                    // opens it only in that state, so a connection handed back already open is
                    // used as is.
                    if (cn.State == ConnectionState.Closed)
                    {
                        cn.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("GETStockOutMasterTMByID", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));

                        // The reader is not wrapped in its own using. It is read to the end inside
                        // the connection's using scope, before the connection is disposed.
                        reader = cmd.ExecuteReader();                       
                        // Each pass builds a brand new DTO, so nothing carries over between rows.
                        // With rows for ids A and B, the method returns only the DTO filled from
                        // B.
                        while (reader.Read())
                        {
                            objStockOutMasterTM = new StockOutMasterTMDTO();
                            // None of these conversions is guarded against DBNull, unlike the
                            // private List helpers. Convert.ToString maps DBNull to an empty
                            // string, but Convert.ToInt32, ToDateTime and ToBoolean throw on it,
                            // so any NULL in such a column fails the whole call through the
                            // general catch. A column missing from the result set also throws on
                            // the by-name lookup.
                            objStockOutMasterTM.Id = Convert.ToInt32(reader["Id"]);
                            objStockOutMasterTM.DocType = Convert.ToString(reader["DocType"]);
                            objStockOutMasterTM.DocNo = Convert.ToString(reader["DocNo"]);
                            objStockOutMasterTM.DocDate = Convert.ToDateTime(reader["DocDate"]);
                            objStockOutMasterTM.StoreId = Convert.ToInt32(reader["StoreId"]);
                            objStockOutMasterTM.FromStore = Convert.ToInt32(reader["FromStore"]);
                            objStockOutMasterTM.ToStore = Convert.ToInt32(reader["ToStore"]);
                            objStockOutMasterTM.SupplierId = Convert.ToInt32(reader["SupplierId"]);
                            objStockOutMasterTM.DcNo = Convert.ToString(reader["DcNo"]);
                            objStockOutMasterTM.DcDate = Convert.ToDateTime(reader["DcDate"]);
                            objStockOutMasterTM.InvoiceNo = Convert.ToString(reader["InvoiceNo"]);
                            objStockOutMasterTM.InvoiceDate = Convert.ToDateTime(reader["InvoiceDate"]);
                            objStockOutMasterTM.InWardNo = Convert.ToString(reader["InWardNo"]);
                            objStockOutMasterTM.InWardDate = Convert.ToDateTime(reader["InWardDate"]);
                            objStockOutMasterTM.Type = Convert.ToString(reader["Type"]);
                            objStockOutMasterTM.Status = Convert.ToString(reader["Status"]);
                            // Bit columns convert with Convert.ToBoolean, so the procedure must
                            // return a type Convert accepts as a boolean for AuthorizedStatus,
                            // Cancelled, Closed and IsActive.
                            objStockOutMasterTM.AuthorizedStatus = Convert.ToBoolean(reader["AuthorizedStatus"]);
                            objStockOutMasterTM.CancelReason = Convert.ToString(reader["CancelReason"]);
                            objStockOutMasterTM.Cancelled = Convert.ToBoolean(reader["Cancelled"]);
                            objStockOutMasterTM.RefId = Convert.ToInt32(reader["RefId"]);
                            objStockOutMasterTM.RefNo = Convert.ToString(reader["RefNo"]);
                            objStockOutMasterTM.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                            objStockOutMasterTM.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                            objStockOutMasterTM.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                            objStockOutMasterTM.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                            objStockOutMasterTM.Remarks = Convert.ToString(reader["Remarks"]);
                            objStockOutMasterTM.ClosedReason = Convert.ToString(reader["ClosedReason"]);
                            objStockOutMasterTM.Closed = Convert.ToBoolean(reader["Closed"]);
                            objStockOutMasterTM.Subject = Convert.ToString(reader["Subject"]);
                            objStockOutMasterTM.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                            objStockOutMasterTM.BranchId = Convert.ToInt32(reader["BranchId"]);
                            objStockOutMasterTM.GrnPaymentType = Convert.ToString(reader["GrnPaymentType"]);
                            objStockOutMasterTM.PatientId = Convert.ToInt32(reader["PatientId"]);
                            objStockOutMasterTM.VisitId = Convert.ToInt32(reader["VisitId"]);
                            objStockOutMasterTM.TempPatientId = Convert.ToInt32(reader["TempPatientId"]);
                            objStockOutMasterTM.UserId = Convert.ToInt32(reader["UserId"]);
                            objStockOutMasterTM.IsActive = Convert.ToBoolean(reader["IsActive"]);
                            // From here on the columns describe an item line rather than the
                            // master row: category, item, stock detail ids, HSN and package size.
                            // The procedure must return every one of them by these exact names,
                            // even for a master with no lines, or the lookup throws.
                            objStockOutMasterTM.CategoryId = Convert.ToInt32(reader["CategoryId"]);
                            objStockOutMasterTM.ItemCategory1 = Convert.ToString(reader["ItemCategory1"]);
                            objStockOutMasterTM.ItemId = Convert.ToInt32(reader["ItemId"]);
                            objStockOutMasterTM.ItemCode = Convert.ToString(reader["ItemCode"]);
                            objStockOutMasterTM.StockOutDetailId = Convert.ToInt32(reader["StockOutDetailId"]);
                            objStockOutMasterTM.StockDetailsId = Convert.ToInt32(reader["StockDetailsId"]);
                            objStockOutMasterTM.StockInDetailsId = Convert.ToInt32(reader["StockInDetailsId"]);
                            objStockOutMasterTM.StockInTransId = Convert.ToInt32(reader["StockInTransId"]);
                            objStockOutMasterTM.Itemname1 = Convert.ToString(reader["Itemname1"]);
                            // Quantities are read as int through Convert.ToInt32. A decimal column
                            // value is rounded to the nearest int by Convert, for example 2.5
                            // becomes 2 and 3.5 becomes 4.
                            objStockOutMasterTM.ItemQuantity = Convert.ToInt32(reader["ItemQuantity"]);
                            objStockOutMasterTM.HsnId = Convert.ToInt32(reader["HsnId"]);
                            objStockOutMasterTM.ItemQuantity = Convert.ToInt32(reader["ItemQuantity"]);
                            objStockOutMasterTM.PackageSizeId = Convert.ToInt32(reader["PackageSizeId"]);
                            objStockOutMasterTM.HSNCode = Convert.ToString(reader["HSNCode"]);
                            objStockOutMasterTM.HSNName = Convert.ToString(reader["HSNName"]);
                            objStockOutMasterTM.PackSizename1 = Convert.ToString(reader["PackSizename1"]);
                            objStockOutMasterTM.StockInHand = Convert.ToInt32(reader["StockInHand"]);
                            // ConsumptionType is read as an int here, while the amount fields such
                            // as Amount and TaxAmount are not read by this method at all and keep
                            // their defaults.
                            objStockOutMasterTM.ConsumptionType = Convert.ToInt32(reader["ConsumptionType"]);
                        }

                    }

                }

            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {                
                // SqlExceptions, including those thrown while reading rows, become the generic
                // DbException message.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {                
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Runs after the using block has disposed the connection, so it closes only a
                // connection that still reports a state other than Closed.
                if (cn.State != ConnectionState.Closed)
                {
                    cn.Close();
                }

            }

            // Returns null when no row was read, otherwise the DTO from the last row.
            return objStockOutMasterTM;
        }
        /// <summary>
        /// Returns every row of GETStockOutMasterTMByIDCustom for one id as a list. Unlike GetByID,
        /// a master with several line rows gives one DTO per row, and an unknown id gives an empty
        /// list rather than null, because ListCustomById always creates the list. Mapping is done
        /// by ListCustomById, which guards against DBNull and tolerates optional columns.
        /// </summary>
        internal List<StockOutMasterTMDTO> GetByStockOutId(int Id)
        {

            IDbConnection cn = null;
            IDbCommand cmd = null;
            IDataReader reader = null;
            // Starts as null but is replaced by the helper's list whenever the call gets that far;
            // it stays null only if an exception is thrown, and then the method does not return
            // normally.
            List<StockOutMasterTMDTO> lstStockOutMasterTM = null;

            try
            {
                using (cn = DataFactory.CreateConnection())
                {
                    if (cn.State == ConnectionState.Closed)
                    {
                        cn.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("GETStockOutMasterTMByIDCustom", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));

                        // The reader must be consumed by the helper before this using block ends,
                        // because disposing the command and connection ends the reader's access to
                        // the data.
                        reader = cmd.ExecuteReader();
                        // Exceptions from the helper are already wrapped once there. The general
                        // catch below wraps them again with the same message, so callers may find
                        // the original two InnerException levels down.
                        lstStockOutMasterTM = ListCustomById(reader);
                    }

                }

            }
            catch (System.Data.SqlClient.SqlException sqlException)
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
                {
                    cn.Close();
                }

            }

            return lstStockOutMasterTM;
        }
        /// <summary>
        /// Runs the paged, filtered search ListStockOutMasterTM and maps each row through
        /// ListMaster. All filtering, paging and sorting happens in the procedure; this method only
        /// forwards the arguments by name. Each returned DTO carries rowscount and RowNumber if the
        /// procedure supplies them, which lets a caller show a page together with the total number
        /// of matches.
        /// </summary>
        internal List<StockOutMasterTMDTO> List(string startDate, string endDate, string DocType, int pageNum, int pageSize, string columnName, string columnValue, string columnName1, string columnValue1, string columnName2, string columnValue2, string columnName3, string columnValue3, int Flag, string SearchOption)
        {

            List<StockOutMasterTMDTO> lstStockOutMasterTM = null;

            IDbConnection cn = null;
            IDbCommand cmd = null;
            try
            {
                // Declared at the top of the try and assigned inside the using block; it is read
                // only by ListMaster before the connection is disposed.
                IDataReader dr;
                using (cn = DataFactory.CreateConnection())
                {
                    cn.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockOutMasterTM", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Dates are passed as strings exactly as received, so their format must be
                        // one the procedure can parse; this method does no date conversion or
                        // validation.
                        cmd.Parameters.Add(DataFactory.CreateParameter("startDate", startDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("endDate", endDate));
                        cmd.Parameters.Add(DataFactory.CreateParameter("DocType", DocType));
                        // pageSize is added before pageNum, the reverse of the method's signature.
                        // Binding follows the parameter names, so each value reaches the argument
                        // with the same name. Example: pageNum 2 with pageSize 20 sends pageNum=2
                        // and pageSize=20.
                        cmd.Parameters.Add(DataFactory.CreateParameter("pageSize", pageSize));
                        cmd.Parameters.Add(DataFactory.CreateParameter("pageNum", pageNum));
                        // Up to four column name and value pairs are forwarded for the procedure
                        // to use as filters. This method does not check the names against any
                        // list, and unused pairs are sent as whatever the caller passes, including
                        // null.
                        cmd.Parameters.Add(DataFactory.CreateParameter("columnName", columnName));
                        cmd.Parameters.Add(DataFactory.CreateParameter("columnValue", columnValue));
                        cmd.Parameters.Add(DataFactory.CreateParameter("columnName1", columnName1));
                        cmd.Parameters.Add(DataFactory.CreateParameter("columnValue1", columnValue1));
                        cmd.Parameters.Add(DataFactory.CreateParameter("columnName2", columnName2));
                        cmd.Parameters.Add(DataFactory.CreateParameter("columnValue2", columnValue2));
                        cmd.Parameters.Add(DataFactory.CreateParameter("columnName3", columnName3));
                        cmd.Parameters.Add(DataFactory.CreateParameter("columnValue3", columnValue3));
                        // Flag and SearchOption are forwarded unchanged; how they select the
                        // query's behaviour is decided inside ListStockOutMasterTM.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Flag", Flag));
                        cmd.Parameters.Add(DataFactory.CreateParameter("SearchOption", SearchOption));

                        dr = cmd.ExecuteReader();
                        // ListMaster reads the joined columns (store names, supplier name, counts,
                        // row numbers) that this listing's result set provides. A procedure change
                        // that drops one of its required columns makes every row fail.
                        lstStockOutMasterTM = ListMaster(dr);

                    }

                }

            }
            catch (System.Data.SqlClient.SqlException sqlException)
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
                {
                    cn.Close();
                }

            }

            return lstStockOutMasterTM;
        }
        /// <summary>
        /// Lists master rows linked to the given id through ListStockOutMasterTMByPIId, mapped by
        /// ListMaster. The result set must therefore include the same required columns as the paged
        /// listing, such as rowscount, StockOutTransId, SupplierName, ItemCout, the store names and
        /// ids, and RowNumber. An id with no matches gives an empty list.
        /// </summary>
        internal List<StockOutMasterTMDTO> GetListByPIId(int Id)
        {

            List<StockOutMasterTMDTO> lstStockOutMasterTM = null;

            IDbConnection cn = null;
            IDbCommand cmd = null;
            try
            {
                IDataReader dr;
                using (cn = DataFactory.CreateConnection())
                {
                    cn.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockOutMasterTMByPIId", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));

                        dr = cmd.ExecuteReader();
                        // Mapping through ListMaster gives the same DTO shape as the paged List,
                        // so callers can handle both results alike.
                        lstStockOutMasterTM = ListMaster(dr);

                    }

                }

            }
            catch (System.Data.SqlClient.SqlException sqlException)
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
                {
                    cn.Close();
                }

            }

            return lstStockOutMasterTM;
        }
        /// <summary>
        /// Lists every row from ListStockOutMasterTMCustom with no arguments. It maps only the
        /// plain master columns through the private List(IDataReader) helper, so joined fields such
        /// as store names and rowscount stay at their defaults. An empty result gives an empty
        /// list.
        /// </summary>
        internal List<StockOutMasterTMDTO> ListCustom()
        {

            List<StockOutMasterTMDTO> lstStockOutMasterTM = null;

            IDbConnection cn = null;
            IDbCommand cmd = null;
            try
            {
                IDataReader dr;
                using (cn = DataFactory.CreateConnection())
                {
                    cn.Open();
                    using (cmd = DataFactory.CreateCommand("ListStockOutMasterTMCustom", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;

                        dr = cmd.ExecuteReader();
                        // Overload resolution picks the private List(IDataReader) helper here,
                        // because the single argument is a reader. The internal List method with
                        // fifteen parameters is a different overload.
                        lstStockOutMasterTM = List(dr);

                    }

                }

            }
            catch (System.Data.SqlClient.SqlException sqlException)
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
                {
                    cn.Close();
                }

            }

            return lstStockOutMasterTM;
        }
        /// <summary>
        /// Deletes through DELETEStockOutMasterTMByID and returns true only when the procedure's
        /// scalar converts to a positive int. The provider's affected-row count is not used, so the
        /// procedure must select a value for the result to mean anything.
        /// </summary>
        internal bool Delete(int id)
        {


            IDbConnection cn = null;
            IDbCommand cmd = null;
            // Starts false and is set true only by a positive scalar, so a procedure that selects
            // nothing leaves the result false.
            bool result = false;
            try
            {
                using (cn = DataFactory.CreateConnection())
                {
                    if (cn.State == ConnectionState.Closed)
                    {
                        cn.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("DELETEStockOutMasterTMByID", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", id));

                        // A null scalar (no row selected) converts to 0, and a DBNull throws and
                        // is wrapped. Example: a selected 1 returns true, while a selected 0 or no
                        // row returns false.
                        int val = Convert.ToInt32(cmd.ExecuteScalar());
                        if (val > 0)
                            result = true;

                    }

                }

            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {                
                // The SQL error detail is replaced by the generic DbException message.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {                
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (cn.State != ConnectionState.Closed)
                {
                    cn.Close();
                }

            }
            return result;

        }
        /// <summary>
        /// Calls DELETEStockOutMasterTMByBillNo, passing the method's argument under the procedure
        /// argument name Id. The success rule is the same as Delete: true only for a positive
        /// scalar. The two methods differ only in which procedure receives the value.
        /// </summary>
        internal bool DeleteByBillNo(int Id)
        {


            IDbConnection cn = null;
            IDbCommand cmd = null;
            bool result = false;
            try
            {
                using (cn = DataFactory.CreateConnection())
                {
                    if (cn.State == ConnectionState.Closed)
                    {
                        cn.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("DELETEStockOutMasterTMByBillNo", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The value is bound under the name Id. The procedure's argument must be
                        // named Id as well for the value to reach it.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));

                        // Positive scalar means true, and zero, a negative value or no row means
                        // false, as in Delete.
                        int val = Convert.ToInt32(cmd.ExecuteScalar());
                        if (val > 0)
                            result = true;

                    }

                }

            }
            catch (System.Data.SqlClient.SqlException sqlException)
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
                {
                    cn.Close();
                }

            }
            return result;

        }
        /// <summary>
        /// Sets a record's status through the StockOutStatusChanged procedure, passing the id and
        /// the new status string unchanged. It returns true only when the procedure selects a
        /// positive number. This method does not validate the status text, so any string, including
        /// null or empty, is sent.
        /// </summary>
        internal bool StockOutStatusChanged(int Id, string Status)
        {


            IDbConnection cn = null;
            IDbCommand cmd = null;
            bool result = false;
            try
            {
                using (cn = DataFactory.CreateConnection())
                {
                    if (cn.State == ConnectionState.Closed)
                    {
                        cn.Open();
                    }
                    using (cmd = DataFactory.CreateCommand("StockOutStatusChanged", cn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(DataFactory.CreateParameter("Id", Id));
                        // Status is bound as a string, so the allowed values and their effect are
                        // defined by the procedure, not here.
                        cmd.Parameters.Add(DataFactory.CreateParameter("Status", Status));

                        // Same success rule as the delete methods: Convert.ToInt32 of the scalar
                        // must be above zero.
                        int val = Convert.ToInt32(cmd.ExecuteScalar());
                        if (val > 0)
                            result = true;

                    }

                }

            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {                
                // A SqlException raised by the status procedure becomes the generic DbException
                // message.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {                
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                if (cn.State != ConnectionState.Closed)
                {
                    cn.Close();
                }

            }
            return result;

        }

        /// <summary>
        /// Turns every row of a reader into a DTO holding only the plain master columns, used by
        /// ListCustom. Each column is read only when it is not DBNull, so a NULL leaves the
        /// property at its default, such as 0, null or DateTime.MinValue, instead of throwing.
        /// Every column named here must still exist in the result set, since the by-name lookup is
        /// made before the DBNull test.
        /// </summary>
        private List<StockOutMasterTMDTO> List(IDataReader reader)
        {

            // The list is created before the loop, so an empty result set yields an empty list,
            // never null, unlike GetByID, which returns null.
            List<StockOutMasterTMDTO> lstStockOutMasterTM = new List<StockOutMasterTMDTO>();
            StockOutMasterTMDTO objStockOutMasterTM = null;
            try
            {
                // Reads forward only, once. After this loop the reader is exhausted, and the
                // caller's using block then disposes the command and connection.
                while (reader.Read())
                {
                    objStockOutMasterTM = new StockOutMasterTMDTO();
                    // Each guard compares the raw value with DBNull.Value before converting.
                    // Example: a NULL DocDate leaves DocDate at its default, and a NULL Id leaves
                    // Id at 0, without failing the row.
                    if (reader["Id"] != DBNull.Value)
                    {
                        objStockOutMasterTM.Id = Convert.ToInt32(reader["Id"]);
                    }
                    if (reader["DocType"] != DBNull.Value)
                    {
                        objStockOutMasterTM.DocType = Convert.ToString(reader["DocType"]);
                    }
                    if (reader["DocNo"] != DBNull.Value)
                    {
                        objStockOutMasterTM.DocNo = Convert.ToString(reader["DocNo"]);
                    }
                    if (reader["DocDate"] != DBNull.Value)
                    {
                        objStockOutMasterTM.DocDate = Convert.ToDateTime(reader["DocDate"]);
                    }
                    if (reader["StoreId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.StoreId = Convert.ToInt32(reader["StoreId"]);
                    }
                    if (reader["FromStore"] != DBNull.Value)
                    {
                        objStockOutMasterTM.FromStore = Convert.ToInt32(reader["FromStore"]);
                    }
                    if (reader["ToStore"] != DBNull.Value)
                    {
                        objStockOutMasterTM.ToStore = Convert.ToInt32(reader["ToStore"]);
                    }
                    if (reader["SupplierId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.SupplierId = Convert.ToInt32(reader["SupplierId"]);
                    }
                    if (reader["DcNo"] != DBNull.Value)
                    {
                        objStockOutMasterTM.DcNo = Convert.ToString(reader["DcNo"]);
                    }
                    if (reader["DcDate"] != DBNull.Value)
                    {
                        objStockOutMasterTM.DcDate = Convert.ToDateTime(reader["DcDate"]);
                    }
                    if (reader["InvoiceNo"] != DBNull.Value)
                    {
                        objStockOutMasterTM.InvoiceNo = Convert.ToString(reader["InvoiceNo"]);
                    }
                    if (reader["InvoiceDate"] != DBNull.Value)
                    {
                        objStockOutMasterTM.InvoiceDate = Convert.ToDateTime(reader["InvoiceDate"]);
                    }
                    if (reader["InWardNo"] != DBNull.Value)
                    {
                        objStockOutMasterTM.InWardNo = Convert.ToString(reader["InWardNo"]);
                    }
                    if (reader["InWardDate"] != DBNull.Value)
                    {
                        objStockOutMasterTM.InWardDate = Convert.ToDateTime(reader["InWardDate"]);
                    }
                    if (reader["Type"] != DBNull.Value)
                    {
                        objStockOutMasterTM.Type = Convert.ToString(reader["Type"]);
                    }
                    if (reader["Status"] != DBNull.Value)
                    {
                        objStockOutMasterTM.Status = Convert.ToString(reader["Status"]);
                    }
                    if (reader["AuthorizedStatus"] != DBNull.Value)
                    {
                        objStockOutMasterTM.AuthorizedStatus = Convert.ToBoolean(reader["AuthorizedStatus"]);
                    }
                    if (reader["CancelReason"] != DBNull.Value)
                    {
                        objStockOutMasterTM.CancelReason = Convert.ToString(reader["CancelReason"]);
                    }
                    if (reader["Cancelled"] != DBNull.Value)
                    {
                        objStockOutMasterTM.Cancelled = Convert.ToBoolean(reader["Cancelled"]);
                    }
                    if (reader["RefId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.RefId = Convert.ToInt32(reader["RefId"]);
                    }
                    if (reader["RefNo"] != DBNull.Value)
                    {
                        objStockOutMasterTM.RefNo = Convert.ToString(reader["RefNo"]);
                    }
                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        objStockOutMasterTM.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        objStockOutMasterTM.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        objStockOutMasterTM.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }
                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        objStockOutMasterTM.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }
                    if (reader["Remarks"] != DBNull.Value)
                    {
                        objStockOutMasterTM.Remarks = Convert.ToString(reader["Remarks"]);
                    }
                    // Money columns are read with Convert.ToDecimal, so the procedure may return
                    // any numeric type Convert accepts, and the value is kept without float
                    // rounding.
                    if (reader["SubDetailsAmount"] != DBNull.Value)
                    {
                        objStockOutMasterTM.SubDetailsAmount = Convert.ToDecimal(reader["SubDetailsAmount"]);
                    }
                    if (reader["TaxAmount"] != DBNull.Value)
                    {
                        objStockOutMasterTM.TaxAmount = Convert.ToDecimal(reader["TaxAmount"]);
                    }
                    if (reader["DiscountAmount"] != DBNull.Value)
                    {
                        objStockOutMasterTM.DiscountAmount = Convert.ToDecimal(reader["DiscountAmount"]);
                    }
                    if (reader["Amount"] != DBNull.Value)
                    {
                        objStockOutMasterTM.Amount = Convert.ToDecimal(reader["Amount"]);
                    }
                    if (reader["ClosedReason"] != DBNull.Value)
                    {
                        objStockOutMasterTM.ClosedReason = Convert.ToString(reader["ClosedReason"]);
                    }
                    if (reader["Closed"] != DBNull.Value)
                    {
                        objStockOutMasterTM.Closed = Convert.ToBoolean(reader["Closed"]);
                    }
                    if (reader["Subject"] != DBNull.Value)
                    {
                        objStockOutMasterTM.Subject = Convert.ToString(reader["Subject"]);
                    }
                    if (reader["HospitalId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    }
                    if (reader["BranchId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.BranchId = Convert.ToInt32(reader["BranchId"]);
                    }
                    if (reader["GrnPaymentType"] != DBNull.Value)
                    {
                        objStockOutMasterTM.GrnPaymentType = Convert.ToString(reader["GrnPaymentType"]);
                    }
                    // CrNoteAmt and DueAmount are read here and by ListMaster, but not by GetByID
                    // or ListCustomById.
                    if (reader["CrNoteAmt"] != DBNull.Value)
                    {
                        objStockOutMasterTM.CrNoteAmt = Convert.ToDecimal(reader["CrNoteAmt"]);
                    }
                    if (reader["DueAmount"] != DBNull.Value)
                    {
                        objStockOutMasterTM.DueAmount = Convert.ToDecimal(reader["DueAmount"]);
                    }
                    if (reader["PatientId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.PatientId = Convert.ToInt32(reader["PatientId"]);
                    }
                    if (reader["VisitId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.VisitId = Convert.ToInt32(reader["VisitId"]);
                    }
                    if (reader["TempPatientId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.TempPatientId = Convert.ToInt32(reader["TempPatientId"]);
                    }
                    if (reader["UserId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.UserId = Convert.ToInt32(reader["UserId"]);
                    }
                    if (reader["IsActive"] != DBNull.Value)
                    {
                        objStockOutMasterTM.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    // The DTO is added only after all of its columns are read, so a conversion
                    // failure on any column stops the whole call rather than adding a partly
                    // filled row.
                    lstStockOutMasterTM.Add(objStockOutMasterTM);
                }

            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {                
                // Catches SqlExceptions raised while reading rows. The calling method wraps the
                // resulting Exception again in its general catch, keeping the same message.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {                
                throw new Exception(ex.Message, ex);
            }

            return lstStockOutMasterTM;
        }
        /// <summary>
        /// Maps the listing result sets of List and GetListByPIId. It reads the master columns plus
        /// listing fields such as rowscount, StockOutTransId, SupplierName, ItemCout, store names
        /// and ids, and RowNumber, which must all be present. Further columns for patient and user,
        /// human-readable dates, and brand, model and size are read only if the schema shows them.
        /// One helper can therefore serve procedures that return different column sets.
        /// </summary>
        private List<StockOutMasterTMDTO> ListMaster(IDataReader reader)
        {

            List<StockOutMasterTMDTO> lstStockOutMasterTM = new List<StockOutMasterTMDTO>();
            StockOutMasterTMDTO objStockOutMasterTM = null;
            // GetSchemaTable is called before the first Read and returns one row per result
            // column, with the column's name in its ColumnName field. It is taken once per call
            // and then searched for the optional columns on each row.
            DataTable dtSchema =reader.GetSchemaTable();
            try
            {
                while (reader.Read())
                {
                    objStockOutMasterTM = new StockOutMasterTMDTO();
                    if (reader["Id"] != DBNull.Value)
                    {
                        objStockOutMasterTM.Id = Convert.ToInt32(reader["Id"]);
                    }
                    if (reader["DocType"] != DBNull.Value)
                    {
                        objStockOutMasterTM.DocType = Convert.ToString(reader["DocType"]);
                    }
                    if (reader["DocNo"] != DBNull.Value)
                    {
                        objStockOutMasterTM.DocNo = Convert.ToString(reader["DocNo"]);
                    }
                    if (reader["DocDate"] != DBNull.Value)
                    {
                        objStockOutMasterTM.DocDate = Convert.ToDateTime(reader["DocDate"]);
                    }
                    if (reader["StoreId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.StoreId = Convert.ToInt32(reader["StoreId"]);
                    }
                    if (reader["FromStore"] != DBNull.Value)
                    {
                        objStockOutMasterTM.FromStore = Convert.ToInt32(reader["FromStore"]);
                    }
                    if (reader["ToStore"] != DBNull.Value)
                    {
                        objStockOutMasterTM.ToStore = Convert.ToInt32(reader["ToStore"]);
                    }
                    if (reader["SupplierId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.SupplierId = Convert.ToInt32(reader["SupplierId"]);
                    }
                    if (reader["DcNo"] != DBNull.Value)
                    {
                        objStockOutMasterTM.DcNo = Convert.ToString(reader["DcNo"]);
                    }
                    if (reader["DcDate"] != DBNull.Value)
                    {
                        objStockOutMasterTM.DcDate = Convert.ToDateTime(reader["DcDate"]);
                    }
                    if (reader["InvoiceNo"] != DBNull.Value)
                    {
                        objStockOutMasterTM.InvoiceNo = Convert.ToString(reader["InvoiceNo"]);
                    }
                    if (reader["InvoiceDate"] != DBNull.Value)
                    {
                        objStockOutMasterTM.InvoiceDate = Convert.ToDateTime(reader["InvoiceDate"]);
                    }
                    if (reader["InWardNo"] != DBNull.Value)
                    {
                        objStockOutMasterTM.InWardNo = Convert.ToString(reader["InWardNo"]);
                    }
                    if (reader["InWardDate"] != DBNull.Value)
                    {
                        objStockOutMasterTM.InWardDate = Convert.ToDateTime(reader["InWardDate"]);
                    }
                    if (reader["Type"] != DBNull.Value)
                    {
                        objStockOutMasterTM.Type = Convert.ToString(reader["Type"]);
                    }
                    if (reader["Status"] != DBNull.Value)
                    {
                        objStockOutMasterTM.Status = Convert.ToString(reader["Status"]);
                    }
                    if (reader["AuthorizedStatus"] != DBNull.Value)
                    {
                        objStockOutMasterTM.AuthorizedStatus = Convert.ToBoolean(reader["AuthorizedStatus"]);
                    }
                    if (reader["CancelReason"] != DBNull.Value)
                    {
                        objStockOutMasterTM.CancelReason = Convert.ToString(reader["CancelReason"]);
                    }
                    if (reader["Cancelled"] != DBNull.Value)
                    {
                        objStockOutMasterTM.Cancelled = Convert.ToBoolean(reader["Cancelled"]);
                    }
                    if (reader["RefId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.RefId = Convert.ToInt32(reader["RefId"]);
                    }
                    if (reader["RefNo"] != DBNull.Value)
                    {
                        objStockOutMasterTM.RefNo = Convert.ToString(reader["RefNo"]);
                    }
                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        objStockOutMasterTM.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        objStockOutMasterTM.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        objStockOutMasterTM.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }
                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        objStockOutMasterTM.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }
                    if (reader["Remarks"] != DBNull.Value)
                    {
                        objStockOutMasterTM.Remarks = Convert.ToString(reader["Remarks"]);
                    }
                    if (reader["SubDetailsAmount"] != DBNull.Value)
                    {
                        objStockOutMasterTM.SubDetailsAmount = Convert.ToDecimal(reader["SubDetailsAmount"]);
                    }
                    if (reader["TaxAmount"] != DBNull.Value)
                    {
                        objStockOutMasterTM.TaxAmount = Convert.ToDecimal(reader["TaxAmount"]);
                    }
                    if (reader["DiscountAmount"] != DBNull.Value)
                    {
                        objStockOutMasterTM.DiscountAmount = Convert.ToDecimal(reader["DiscountAmount"]);
                    }
                    if (reader["Amount"] != DBNull.Value)
                    {
                        objStockOutMasterTM.Amount = Convert.ToDecimal(reader["Amount"]);
                    }
                    if (reader["ClosedReason"] != DBNull.Value)
                    {
                        objStockOutMasterTM.ClosedReason = Convert.ToString(reader["ClosedReason"]);
                    }
                    if (reader["Closed"] != DBNull.Value)
                    {
                        objStockOutMasterTM.Closed = Convert.ToBoolean(reader["Closed"]);
                    }
                    if (reader["Subject"] != DBNull.Value)
                    {
                        objStockOutMasterTM.Subject = Convert.ToString(reader["Subject"]);
                    }
                    if (reader["HospitalId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    }
                    if (reader["BranchId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.BranchId = Convert.ToInt32(reader["BranchId"]);
                    }
                    if (reader["GrnPaymentType"] != DBNull.Value)
                    {
                        objStockOutMasterTM.GrnPaymentType = Convert.ToString(reader["GrnPaymentType"]);
                    }
                    if (reader["CrNoteAmt"] != DBNull.Value)
                    {
                        objStockOutMasterTM.CrNoteAmt = Convert.ToDecimal(reader["CrNoteAmt"]);
                    }
                    if (reader["DueAmount"] != DBNull.Value)
                    {
                        objStockOutMasterTM.DueAmount = Convert.ToDecimal(reader["DueAmount"]);
                    }
                    if (reader["PatientId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.PatientId = Convert.ToInt32(reader["PatientId"]);
                    }
                    if (reader["VisitId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.VisitId = Convert.ToInt32(reader["VisitId"]);
                    }
                    if (reader["TempPatientId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.TempPatientId = Convert.ToInt32(reader["TempPatientId"]);
                    }
                    if (reader["UserId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.UserId = Convert.ToInt32(reader["UserId"]);
                    }
                    if (reader["IsActive"] != DBNull.Value)
                    {
                        objStockOutMasterTM.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    // rowscount comes from the procedure and is copied onto every row's DTO, so
                    // callers can read the total match count from any element of a page.
                    if (reader["rowscount"] != DBNull.Value)
                    {
                        objStockOutMasterTM.rowscount = Convert.ToInt32(reader["rowscount"]);
                    }
                    // These listing columns are read without a schema check, so the result set
                    // must contain each of them by name even when the value is NULL.
                    if (reader["StockOutTransId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.StockOutTransId = Convert.ToInt32(reader["StockOutTransId"]);
                    }
                    if (reader["SupplierName"] != DBNull.Value)
                    {
                        objStockOutMasterTM.SupplierName = Convert.ToString(reader["SupplierName"]);
                    }

                    if (reader["ItemCout"] != DBNull.Value)
                    {
                        objStockOutMasterTM.ItemCout = Convert.ToInt32(reader["ItemCout"]);
                    }
                    if (reader["FromStoreName"] != DBNull.Value)
                    {
                        objStockOutMasterTM.FromStoreName = Convert.ToString(reader["FromStoreName"]);
                    }
                    if (reader["ToStoreName"] != DBNull.Value)
                    {
                        objStockOutMasterTM.ToStoreName = Convert.ToString(reader["ToStoreName"]);
                    }
                    // FromStoreId and ToStoreId are separate DTO properties from FromStore and
                    // ToStore, which are read earlier; each is filled only from its own column.
                    if(reader["FromStoreId"]!= DBNull.Value)
                    {
                        objStockOutMasterTM.FromStoreId = Convert.ToInt32(reader["FromStoreId"]);
                    }
                    if (reader["ToStoreId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.ToStoreId = Convert.ToInt32(reader["ToStoreId"]);
                    }
                      // RowNumber is copied as the procedure numbers the rows; this method does
                      // not renumber or reorder them.
                      if (reader["RowNumber"] != DBNull.Value)
                    {
                        objStockOutMasterTM.RowNumber = Convert.ToInt32(reader["RowNumber"]);
                    }
					
					// Two nested ifs without braces: the schema test guards the DBNull test, which
					// guards the assignment. If no schema row has ColumnName equal to PatientCode,
					// the by-name lookup that would throw is skipped and PatientCode keeps its
					// default. The schema is searched again on every row, so the cost grows with
					// rows times optional columns.
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "PatientCode"
					     select drSchema).Any())
					if (reader["PatientCode"] != DBNull.Value)
						{
							objStockOutMasterTM.PatientCode = Convert.ToString(reader["PatientCode"]);
						}
					
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "PatientName"
					     select drSchema).Any())
					if (reader["PatientName"] != DBNull.Value)
						{
							objStockOutMasterTM.PatientName = Convert.ToString(reader["PatientName"]);
						}
					
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "UserCode"
					     select drSchema).Any())
					if (reader["UserCode"] != DBNull.Value)
						{
							objStockOutMasterTM.UserCode = Convert.ToString(reader["UserCode"]);
						}
					
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "UserName"
					     select drSchema).Any())
					if (reader["UserName"] != DBNull.Value)
						{
							objStockOutMasterTM.UserName = Convert.ToString(reader["UserName"]);
						}
					
					// CreatedAtHR and DocDateHR are read as strings with Convert.ToString, so any
					// formatting is done by the procedure; no date parsing happens here.
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "CreatedAtHR"
					     select drSchema).Any())
					if (reader["CreatedAtHR"] != DBNull.Value)
						{
							objStockOutMasterTM.CreatedAtHR = Convert.ToString(reader["CreatedAtHR"]);
						}
					
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "DocDateHR"
					     select drSchema).Any())
					if (reader["DocDateHR"] != DBNull.Value)
						{
							objStockOutMasterTM.DocDateHR = Convert.ToString(reader["DocDateHR"]);
						}
					
					// Brand, ModelNumber and Size are read as ints and their display names as
					// strings further down. Each is optional on its own, so a result with only
					// BrandName still sets BrandName and leaves Brand at 0.
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "Brand"
					     select drSchema).Any())
					if (reader["Brand"] != DBNull.Value)
						{
							objStockOutMasterTM.Brand = Convert.ToInt32(reader["Brand"]);
						}
					
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "ModelNumber"
					     select drSchema).Any())
					if (reader["ModelNumber"] != DBNull.Value)
						{
							objStockOutMasterTM.ModelNumber = Convert.ToInt32(reader["ModelNumber"]);
						}
					
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "Size"
					     select drSchema).Any())
					if (reader["Size"] != DBNull.Value)
						{
							objStockOutMasterTM.Size = Convert.ToInt32(reader["Size"]);
						}
					
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "BrandName"
					     select drSchema).Any())
					if (reader["BrandName"] != DBNull.Value)
						{
							objStockOutMasterTM.BrandName = Convert.ToString(reader["BrandName"]);
						}
					
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "ModelNumberName"
					     select drSchema).Any())
					if (reader["ModelNumberName"] != DBNull.Value)
						{
							objStockOutMasterTM.ModelNumberName = Convert.ToString(reader["ModelNumberName"]);
						}
					
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "SizeName"
					     select drSchema).Any())
					if (reader["SizeName"] != DBNull.Value)
						{
							objStockOutMasterTM.SizeName = Convert.ToString(reader["SizeName"]);
						}
                    // The row's DTO is added after the last optional column is handled; columns
                    // the result set did not provide stay at their defaults.
                    lstStockOutMasterTM.Add(objStockOutMasterTM);
                }

            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {                
                // A SqlException raised during Read is turned into the generic DbException
                // message. The caller's general catch wraps it once more.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {                
                throw new Exception(ex.Message, ex);
            }

            // Returns the list built above, which is empty, not null, when the reader had no rows.
            return lstStockOutMasterTM;
        }
        /// <summary>
        /// Maps the line-level result of GETStockOutMasterTMByIDCustom, one DTO per row, for
        /// GetByStockOutId. It reads a required set of master and item columns, including barcode,
        /// issued and requested quantities, flags and expiry date, and then unit, tax, patient,
        /// user, brand, model, size and unit-of-measure columns only if the schema lists them. Each
        /// DBNull leaves the property at its default.
        /// </summary>
        private List<StockOutMasterTMDTO> ListCustomById(IDataReader reader)
        {

            List<StockOutMasterTMDTO> lstStockOutMasterTM = new List<StockOutMasterTMDTO>();
            // Taken once before reading; each optional column below is looked up in this table by
            // its ColumnName value before the reader is asked for it.
            DataTable dtSchema = reader.GetSchemaTable();
            try
            {
                while (reader.Read())
                {
                    // Declared inside the loop, so every row gets its own object and later rows
                    // cannot overwrite an earlier one already in the list.
                    StockOutMasterTMDTO objStockOutMasterTM = new StockOutMasterTMDTO();
                    if (reader["Id"] != DBNull.Value)
                    {
                        objStockOutMasterTM.Id = Convert.ToInt32(reader["Id"]);
                    }
                    if (reader["DocType"] != DBNull.Value)
                    {
                        objStockOutMasterTM.DocType = Convert.ToString(reader["DocType"]);
                    }
                    if (reader["DocNo"] != DBNull.Value)
                    {
                        objStockOutMasterTM.DocNo = Convert.ToString(reader["DocNo"]);
                    }
                    if (reader["DocDate"] != DBNull.Value)
                    {
                        objStockOutMasterTM.DocDate = Convert.ToDateTime(reader["DocDate"]);
                    }
                    if (reader["StoreId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.StoreId = Convert.ToInt32(reader["StoreId"]);
                    }
                    if (reader["FromStore"] != DBNull.Value)
                    {
                        objStockOutMasterTM.FromStore = Convert.ToInt32(reader["FromStore"]);
                    }
                    if (reader["ToStore"] != DBNull.Value)
                    {
                        objStockOutMasterTM.ToStore = Convert.ToInt32(reader["ToStore"]);
                    }
                    if (reader["SupplierId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.SupplierId = Convert.ToInt32(reader["SupplierId"]);
                    }
                    if (reader["DcNo"] != DBNull.Value)
                    {
                        objStockOutMasterTM.DcNo = Convert.ToString(reader["DcNo"]);
                    }
                    if (reader["DcDate"] != DBNull.Value)
                    {
                        objStockOutMasterTM.DcDate = Convert.ToDateTime(reader["DcDate"]);
                    }
                    if (reader["InvoiceNo"] != DBNull.Value)
                    {
                        objStockOutMasterTM.InvoiceNo = Convert.ToString(reader["InvoiceNo"]);
                    }
                    if (reader["InvoiceDate"] != DBNull.Value)
                    {
                        objStockOutMasterTM.InvoiceDate = Convert.ToDateTime(reader["InvoiceDate"]);
                    }
                    if (reader["InWardNo"] != DBNull.Value)
                    {
                        objStockOutMasterTM.InWardNo = Convert.ToString(reader["InWardNo"]);
                    }
                    if (reader["InWardDate"] != DBNull.Value)
                    {
                        objStockOutMasterTM.InWardDate = Convert.ToDateTime(reader["InWardDate"]);
                    }
                    if (reader["Type"] != DBNull.Value)
                    {
                        objStockOutMasterTM.Type = Convert.ToString(reader["Type"]);
                    }
                    if (reader["Status"] != DBNull.Value)
                    {
                        objStockOutMasterTM.Status = Convert.ToString(reader["Status"]);
                    }
                    if (reader["AuthorizedStatus"] != DBNull.Value)
                    {
                        objStockOutMasterTM.AuthorizedStatus = Convert.ToBoolean(reader["AuthorizedStatus"]);
                    }
                    if (reader["CancelReason"] != DBNull.Value)
                    {
                        objStockOutMasterTM.CancelReason = Convert.ToString(reader["CancelReason"]);
                    }
                    if (reader["Cancelled"] != DBNull.Value)
                    {
                        objStockOutMasterTM.Cancelled = Convert.ToBoolean(reader["Cancelled"]);
                    }
                    if (reader["RefId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.RefId = Convert.ToInt32(reader["RefId"]);
                    }
                    if (reader["RefNo"] != DBNull.Value)
                    {
                        objStockOutMasterTM.RefNo = Convert.ToString(reader["RefNo"]);
                    }
                    if (reader["CreatedBy"] != DBNull.Value)
                    {
                        objStockOutMasterTM.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    }
                    if (reader["CreatedAt"] != DBNull.Value)
                    {
                        objStockOutMasterTM.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    }
                    if (reader["ModifiedBy"] != DBNull.Value)
                    {
                        objStockOutMasterTM.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    }
                    if (reader["ModifiedAt"] != DBNull.Value)
                    {
                        objStockOutMasterTM.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    }
                    if (reader["Remarks"] != DBNull.Value)
                    {
                        objStockOutMasterTM.Remarks = Convert.ToString(reader["Remarks"]);
                    }
                    if (reader["ClosedReason"] != DBNull.Value)
                    {
                        objStockOutMasterTM.ClosedReason = Convert.ToString(reader["ClosedReason"]);
                    }
                    if (reader["Closed"] != DBNull.Value)
                    {
                        objStockOutMasterTM.Closed = Convert.ToBoolean(reader["Closed"]);
                    }
                    if (reader["Subject"] != DBNull.Value)
                    {
                        objStockOutMasterTM.Subject = Convert.ToString(reader["Subject"]);
                    }
                    if (reader["HospitalId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    }
                    if (reader["BranchId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.BranchId = Convert.ToInt32(reader["BranchId"]);
                    }
                    if (reader["GrnPaymentType"] != DBNull.Value)
                    {
                        objStockOutMasterTM.GrnPaymentType = Convert.ToString(reader["GrnPaymentType"]);
                    }
                    if (reader["PatientId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.PatientId = Convert.ToInt32(reader["PatientId"]);
                    }
                    if (reader["VisitId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.VisitId = Convert.ToInt32(reader["VisitId"]);
                    }
                    if (reader["TempPatientId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.TempPatientId = Convert.ToInt32(reader["TempPatientId"]);
                    }
                    if (reader["UserId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.UserId = Convert.ToInt32(reader["UserId"]);
                    }
                    // ConsumptionType and VisitType are read as ints here; ListMaster reads
                    // neither, so only this mapping fills them from a listing.
                    if (reader["ConsumptionType"] != DBNull.Value)
                    {
                        objStockOutMasterTM.ConsumptionType = Convert.ToInt32(reader["ConsumptionType"]);
                    }
                    if (reader["VisitType"] != DBNull.Value)
                    {
                        objStockOutMasterTM.VisitType = Convert.ToInt32(reader["VisitType"]);
                    }
                    if (reader["IsActive"] != DBNull.Value)
                    {
                        objStockOutMasterTM.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    }
                    // The item columns from here on are required in this result set; a row with no
                    // item data must still carry these columns, with NULL values, so that the
                    // lookups do not throw.
                    if (reader["CategoryId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.CategoryId = Convert.ToInt32(reader["CategoryId"]);
                    }
                    if (reader["ItemCategory1"] != DBNull.Value)
                    {
                        objStockOutMasterTM.ItemCategory1 = Convert.ToString(reader["ItemCategory1"]);
                    }
                    if (reader["ItemId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.ItemId = Convert.ToInt32(reader["ItemId"]);
                    }
                    if (reader["ItemCode"] != DBNull.Value)
                    {
                        objStockOutMasterTM.ItemCode = Convert.ToString(reader["ItemCode"]);
                    }
                    if (reader["StockOutDetailId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.StockOutDetailId = Convert.ToInt32(reader["StockOutDetailId"]);
                    }
                    if (reader["StockDetailsId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.StockDetailsId = Convert.ToInt32(reader["StockDetailsId"]);
                    }
                    if (reader["StockInDetailsId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.StockInDetailsId = Convert.ToInt32(reader["StockInDetailsId"]);
                    }
                    if (reader["StockInTransId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.StockInTransId = Convert.ToInt32(reader["StockInTransId"]);
                    }
                    if (reader["Itemname1"] != DBNull.Value)
                    {
                        objStockOutMasterTM.Itemname1 = Convert.ToString(reader["Itemname1"]);
                    }
                    if (reader["ItemQuantity"] != DBNull.Value)
                    {
                        objStockOutMasterTM.ItemQuantity = Convert.ToInt32(reader["ItemQuantity"]);
                    }
                    if (reader["HsnId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.HsnId = Convert.ToInt32(reader["HsnId"]);
                    }
                    // ItemQuantity is read a second time from the same column with the same guard,
                    // which assigns the same value again.
                    if (reader["ItemQuantity"] != DBNull.Value)
                    {
                        objStockOutMasterTM.ItemQuantity = Convert.ToInt32(reader["ItemQuantity"]);
                    }
                    if (reader["PackageSizeId"] != DBNull.Value)
                    {
                        objStockOutMasterTM.PackageSizeId = Convert.ToInt32(reader["PackageSizeId"]);
                    }
                    if (reader["HSNCode"] != DBNull.Value)
                    {
                        objStockOutMasterTM.HSNCode = Convert.ToString(reader["HSNCode"]);
                    }
                    if (reader["HSNName"] != DBNull.Value)
                    {
                        objStockOutMasterTM.HSNName = Convert.ToString(reader["HSNName"]);
                    }
                    if (reader["PackSizename1"] != DBNull.Value)
                    {
                        objStockOutMasterTM.PackSizename1 = Convert.ToString(reader["PackSizename1"]);
                    }
                    if (reader["StockInHand"] != DBNull.Value)
                    {
                        objStockOutMasterTM.StockInHand = Convert.ToInt32(reader["StockInHand"]);
                    }
                    // BarCode is read as a string and BarCodeNo as an int; both must exist as
                    // columns, and a NULL in either leaves the default.
                    if (reader["BarCode"] != DBNull.Value)
                    {
                        objStockOutMasterTM.BarCode = Convert.ToString(reader["BarCode"]);
                    }
                    if (reader["BarCodeNo"] != DBNull.Value)
                    {
                        objStockOutMasterTM.BarCodeNo = Convert.ToInt32(reader["BarCodeNo"]);
                    }
                    // IssuedQty and RequestedQty are converted with Convert.ToInt32, so a decimal
                    // column value is rounded to the nearest int, for example 4.5 becomes 4 and
                    // 5.5 becomes 6.
                    if (reader["IssuedQty"] != DBNull.Value)
                    {
                        objStockOutMasterTM.IssuedQty = Convert.ToInt32(reader["IssuedQty"]);
                    }
                    if (reader["RequestedQty"] != DBNull.Value)
                    {
                        objStockOutMasterTM.RequestedQty = Convert.ToInt32(reader["RequestedQty"]);
                    }
                    // ExpiryDtRequired, BatchRequired and NoMrp are read as booleans; a NULL
                    // leaves them false, the bool default.
                    if (reader["ExpiryDtRequired"] != DBNull.Value)
                    {
                        objStockOutMasterTM.ExpiryDtRequired = Convert.ToBoolean(reader["ExpiryDtRequired"]);
                    }
                    if (reader["BatchRequired"] != DBNull.Value)
                    {
                        objStockOutMasterTM.BatchRequired = Convert.ToBoolean(reader["BatchRequired"]);
                    }
                    if (reader["NoMrp"] != DBNull.Value)
                    {
                        objStockOutMasterTM.NoMrp = Convert.ToBoolean(reader["NoMrp"]);
                    }
                    // ExpiryDate is read as DateTime; a NULL leaves DateTime.MinValue, the
                    // default, rather than throwing.
                    if (reader["ExpiryDate"] != DBNull.Value)
                    {
                        objStockOutMasterTM.ExpiryDate = Convert.ToDateTime(reader["ExpiryDate"]);
                    }
					
					// From here on every column is optional: each is read only when the schema
					// lists it and its value is not DBNull. The same procedure may therefore
					// return a narrower set without breaking the mapping, and any column it omits
					// leaves the DTO property at its default.
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "SalesUnitName"
					     select drSchema).Any())
					if (reader["SalesUnitName"] != DBNull.Value)
						{
							objStockOutMasterTM.SalesUnitName = Convert.ToString(reader["SalesUnitName"]);
						}
					
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "PurchaseUnitName"
					     select drSchema).Any())
					if (reader["PurchaseUnitName"] != DBNull.Value)
						{
							objStockOutMasterTM.PurchaseUnitName = Convert.ToString(reader["PurchaseUnitName"]);
						}
					
					// SalesUnit and PurchaseUnit are int ids read separately from their name
					// columns above; a result set may carry either kind without the other.
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "SalesUnit"
					     select drSchema).Any())
					if (reader["SalesUnit"] != DBNull.Value)
						{
							objStockOutMasterTM.SalesUnit = Convert.ToInt32(reader["SalesUnit"]);
						}
					
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "PurchaseUnit"
					     select drSchema).Any())
					if (reader["PurchaseUnit"] != DBNull.Value)
						{
							objStockOutMasterTM.PurchaseUnit = Convert.ToInt32(reader["PurchaseUnit"]);
						}
					
					// UnitRate, the purchase and sales percentages, and the two tax amounts are
					// read as decimals with Convert.ToDecimal. This method computes nothing from
					// them; each value is copied as the procedure returns it.
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "UnitRate"
					     select drSchema).Any())
					if (reader["UnitRate"] != DBNull.Value)
						{
							objStockOutMasterTM.UnitRate = Convert.ToDecimal(reader["UnitRate"]);
						}
					
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "PurchasePercentage"
					     select drSchema).Any())
					if (reader["PurchasePercentage"] != DBNull.Value)
						{
							objStockOutMasterTM.PurchasePercentage = Convert.ToDecimal(reader["PurchasePercentage"]);
						}
					
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "Purchasetaxamount"
					     select drSchema).Any())
					if (reader["Purchasetaxamount"] != DBNull.Value)
						{
							objStockOutMasterTM.Purchasetaxamount = Convert.ToDecimal(reader["Purchasetaxamount"]);
						}
					
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "SalesPercentage"
					     select drSchema).Any())
					if (reader["SalesPercentage"] != DBNull.Value)
						{
							objStockOutMasterTM.SalesPercentage = Convert.ToDecimal(reader["SalesPercentage"]);
						}
					
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "Salestaxamount"
					     select drSchema).Any())
					if (reader["Salestaxamount"] != DBNull.Value)
						{
							objStockOutMasterTM.Salestaxamount = Convert.ToDecimal(reader["Salestaxamount"]);
						}
					
					// Patient and user codes and names are optional here as in ListMaster. A
					// result set without them leaves these strings null, and one with a NULL value
					// leaves them null as well.
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "PatientCode"
					     select drSchema).Any())
					if (reader["PatientCode"] != DBNull.Value)
						{
							objStockOutMasterTM.PatientCode = Convert.ToString(reader["PatientCode"]);
						}
					
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "PatientName"
					     select drSchema).Any())
					if (reader["PatientName"] != DBNull.Value)
						{
							objStockOutMasterTM.PatientName = Convert.ToString(reader["PatientName"]);
						}
					
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "UserCode"
					     select drSchema).Any())
					if (reader["UserCode"] != DBNull.Value)
						{
							objStockOutMasterTM.UserCode = Convert.ToString(reader["UserCode"]);
						}
					
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "UserName"
					     select drSchema).Any())
					if (reader["UserName"] != DBNull.Value)
						{
							objStockOutMasterTM.UserName = Convert.ToString(reader["UserName"]);
						}
					
					// Brand, ModelNumber and Size ids and their names follow the same optional
					// pattern as in ListMaster, so both helpers fill these fields alike when the
					// columns are present.
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "Brand"
					     select drSchema).Any())
					if (reader["Brand"] != DBNull.Value)
						{
							objStockOutMasterTM.Brand = Convert.ToInt32(reader["Brand"]);
						}
					
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "ModelNumber"
					     select drSchema).Any())
					if (reader["ModelNumber"] != DBNull.Value)
						{
							objStockOutMasterTM.ModelNumber = Convert.ToInt32(reader["ModelNumber"]);
						}
					
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "Size"
					     select drSchema).Any())
					if (reader["Size"] != DBNull.Value)
						{
							objStockOutMasterTM.Size = Convert.ToInt32(reader["Size"]);
						}
					
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "BrandName"
					     select drSchema).Any())
					if (reader["BrandName"] != DBNull.Value)
						{
							objStockOutMasterTM.BrandName = Convert.ToString(reader["BrandName"]);
						}
					
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "ModelNumberName"
					     select drSchema).Any())
					if (reader["ModelNumberName"] != DBNull.Value)
						{
							objStockOutMasterTM.ModelNumberName = Convert.ToString(reader["ModelNumberName"]);
						}
					
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "SizeName"
					     select drSchema).Any())
					if (reader["SizeName"] != DBNull.Value)
						{
							objStockOutMasterTM.SizeName = Convert.ToString(reader["SizeName"]);
						}
					
					// UOM is read as an int id and UOMName as its string, each only when its own
					// column is present.
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "UOM"
					     select drSchema).Any())
					if (reader["UOM"] != DBNull.Value)
						{
							objStockOutMasterTM.UOM = Convert.ToInt32(reader["UOM"]);
						}
					
					if ((from DataRow drSchema in dtSchema.AsEnumerable()
					     where drSchema.Field<string>("ColumnName") == "UOMName"
					     select drSchema).Any())
					if (reader["UOMName"] != DBNull.Value)
						{
							objStockOutMasterTM.UOMName = Convert.ToString(reader["UOMName"]);
						}
					
                    // The DTO is added once every required and optional column of the row is
                    // handled; a conversion error on any column stops the whole call instead.
                    lstStockOutMasterTM.Add(objStockOutMasterTM);
                }

            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {                
                // A SqlException raised while reading becomes the generic DbException message, and
                // GetByStockOutId wraps it again.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {                
                throw new Exception(ex.Message, ex);
            }

            // Returns one DTO per row read, and an empty list when the reader had no rows.
            return lstStockOutMasterTM;
        }

    }
}
