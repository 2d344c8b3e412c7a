/*
 * Reads and writes package item master records through stored procedures, mapping each row to and
 * from a PackageItemMASDTO. Every method creates its own connection from DataFactory, opens it,
 * runs one named procedure and closes it again, so calls share no state and can be made in any
 * order. Create and Update send the whole DTO as parameters and copy Id and Service_id back from
 * the returned row. GetByID and List map result rows onto new DTOs, while Delete and Active turn a
 * scalar result into a bool. Database errors come out as a plain Exception carrying
 * ERPExceptionlog.DbException, and any other error is rewrapped with its message kept.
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
    /// Has no fields, so an instance holds nothing between calls. All its entry points are
    /// internal, so only code in the same assembly can call them.
    /// </summary>
    public class PackageItemMASDBMgr
    {
        /// <summary>
        /// Inserts a package through CREATEPackageMAS and returns the same DTO instance it was
        /// given, with Id and Service_id overwritten from the row the procedure returns. If the
        /// procedure returns no row, those two fields keep the values the caller sent.
        /// </summary>
        internal PackageItemMASDTO Create(PackageItemMASDTO objPackageMAS)
        {
            // These are declared outside the try so the finally block can still reach objDBConn
            // after the using block has ended.
            IDbConnection objDBConn = null;
            IDbCommand command = null;
            IDataReader dataReaderRead = null;

            try
            {
                // The using disposes the connection at the end of the block, and that happens
                // before the finally block below checks its state.
                using (objDBConn = DataFactory.CreateConnection())
                {
                    objDBConn.Open();

                    // The procedure name is a plain string, so renaming the procedure in the
                    // database means changing this literal as well.
                    using (command = DataFactory.CreateCommand("CREATEPackageMAS", objDBConn))
                    {
                        command.CommandType = CommandType.StoredProcedure;

                        // Every DTO field is sent as a parameter, including Id and Service_id,
                        // whose values are later replaced by the result row. Update sends the same
                        // fifty parameters in the same order, so a field added to the DTO must be
                        // added to both lists.
                        command.Parameters.Add(DataFactory.CreateParameter("Id", objPackageMAS.Id));
                        command.Parameters.Add(DataFactory.CreateParameter("Code", objPackageMAS.Code));
                        command.Parameters.Add(DataFactory.CreateParameter("PackageId", objPackageMAS.PackageId));
                        command.Parameters.Add(DataFactory.CreateParameter("PackageValidityDate", objPackageMAS.PackageValidityDate));
                        command.Parameters.Add(DataFactory.CreateParameter("Price", objPackageMAS.Price));
                        command.Parameters.Add(DataFactory.CreateParameter("Discount", objPackageMAS.Discount));
                        command.Parameters.Add(DataFactory.CreateParameter("PackageStatus", objPackageMAS.PackageStatus));
                        command.Parameters.Add(DataFactory.CreateParameter("PackageName", objPackageMAS.PackageName));
                        command.Parameters.Add(DataFactory.CreateParameter("DisplayName", objPackageMAS.DisplayName));
                        command.Parameters.Add(DataFactory.CreateParameter("Description", objPackageMAS.Description));
                        command.Parameters.Add(DataFactory.CreateParameter("ValidityPeriodDays", objPackageMAS.ValidityPeriodDays));
                        command.Parameters.Add(DataFactory.CreateParameter("PackageImageUrl", objPackageMAS.PackageImageUrl));
                        command.Parameters.Add(DataFactory.CreateParameter("DiscountType", objPackageMAS.DiscountType));
                        command.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objPackageMAS.CreatedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("CreatedOn", objPackageMAS.CreatedOn));
                        command.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objPackageMAS.ModifiedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objPackageMAS.ModifiedAt));
                        command.Parameters.Add(DataFactory.CreateParameter("PackageType", objPackageMAS.PackageType));
                        command.Parameters.Add(DataFactory.CreateParameter("PackageCategory", objPackageMAS.PackageCategory));
                        command.Parameters.Add(DataFactory.CreateParameter("NeverExpiry", objPackageMAS.NeverExpiry));
                        command.Parameters.Add(DataFactory.CreateParameter("ValidityPeriodDate", objPackageMAS.ValidityPeriodDate));
                        command.Parameters.Add(DataFactory.CreateParameter("MasterCategoryId", objPackageMAS.MasterCategoryId));
                        command.Parameters.Add(DataFactory.CreateParameter("MasterSubCategoryId", objPackageMAS.MasterSubCategoryId));
                        command.Parameters.Add(DataFactory.CreateParameter("MasterDepartmentId", objPackageMAS.MasterDepartmentId));
                        command.Parameters.Add(DataFactory.CreateParameter("SubDepartmentId", objPackageMAS.SubDepartmentId));
                        command.Parameters.Add(DataFactory.CreateParameter("DisplayOnMobile", objPackageMAS.DisplayOnMobile));
                        command.Parameters.Add(DataFactory.CreateParameter("Remarks", objPackageMAS.Remarks));
                        command.Parameters.Add(DataFactory.CreateParameter("ValidityFromDate", objPackageMAS.ValidityFromDate));
                        command.Parameters.Add(DataFactory.CreateParameter("ValidityToDate", objPackageMAS.ValidityToDate));
                        command.Parameters.Add(DataFactory.CreateParameter("Isvalid", objPackageMAS.Isvalid));
                        command.Parameters.Add(DataFactory.CreateParameter("Highlights", objPackageMAS.Highlights));
                        command.Parameters.Add(DataFactory.CreateParameter("SalesText", objPackageMAS.SalesText));
                        command.Parameters.Add(DataFactory.CreateParameter("HighlightsDescription", objPackageMAS.HighlightsDescription));
                        command.Parameters.Add(DataFactory.CreateParameter("TermsAndCondition", objPackageMAS.TermsAndCondition));
                        command.Parameters.Add(DataFactory.CreateParameter("IsSurgical", objPackageMAS.IsSurgical));
                        command.Parameters.Add(DataFactory.CreateParameter("IsActivate", objPackageMAS.IsActivate));
                        command.Parameters.Add(DataFactory.CreateParameter("IsConsumable", objPackageMAS.IsConsumable));
                        command.Parameters.Add(DataFactory.CreateParameter("PkgShortName", objPackageMAS.PkgShortName));
                        command.Parameters.Add(DataFactory.CreateParameter("BaseAmountType", objPackageMAS.BaseAmountType));
                        command.Parameters.Add(DataFactory.CreateParameter("BaseAmount", objPackageMAS.BaseAmount));
                        command.Parameters.Add(DataFactory.CreateParameter("RangeMin", objPackageMAS.RangeMin));
                        command.Parameters.Add(DataFactory.CreateParameter("RangeMax", objPackageMAS.RangeMax));     
                        command.Parameters.Add(DataFactory.CreateParameter("IsActive", objPackageMAS.IsActive));
                        command.Parameters.Add(DataFactory.CreateParameter("IsDeleted", objPackageMAS.IsDeleted));
                        command.Parameters.Add(DataFactory.CreateParameter("EntityId", objPackageMAS.EntityId));
                        command.Parameters.Add(DataFactory.CreateParameter("HospitalId", objPackageMAS.HospitalId));
                        command.Parameters.Add(DataFactory.CreateParameter("BranchId", objPackageMAS.BranchId));
                        command.Parameters.Add(DataFactory.CreateParameter("StoreId", objPackageMAS.StoreId));
                        command.Parameters.Add(DataFactory.CreateParameter("EntityOperationId", objPackageMAS.EntityOperationId));
                        command.Parameters.Add(DataFactory.CreateParameter("Service_id", objPackageMAS.Service_id));
						
                        // The reader is read to its end. If the procedure returns several rows,
                        // the last row's Id and Service_id are the ones kept on the DTO.
                        dataReaderRead = command.ExecuteReader();
                        while (dataReaderRead.Read())
                        {
                            // Convert.ToInt32 throws InvalidCastException when the column holds
                            // DBNull. The general catch below then wraps that exception.
                            objPackageMAS.Id = Convert.ToInt32(dataReaderRead["Id"]);
                            objPackageMAS.Service_id = Convert.ToInt32(dataReaderRead["Service_id"]);
                        }
                    }
                }
            }
            catch (SqlException SQLException)
            {
                // The SqlException is not attached as the inner exception, so callers see only the
                // ERPExceptionlog.DbException message and not the server's error text.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception e)
            {
                // Non-SQL failures, such as a failed conversion of a result column, are rewrapped
                // with the same message, and the original exception is kept as the inner
                // exception.
                throw new Exception(e.Message, e);
            }
            finally
            {
                // This closes the connection only if it is still open. On the normal path the
                // using block has already disposed it by this point.
                if (objDBConn.State != System.Data.ConnectionState.Closed)
                {
                    objDBConn.Close();
                }
            }
            // The method returns the caller's own object, now updated, and not a copy.
            return objPackageMAS;
        }


        /// <summary>
        /// Sends the full DTO to UPDATEPackageMAS and, like Create, copies Id and Service_id from
        /// any returned row back onto the same instance before returning it.
        /// </summary>
        internal PackageItemMASDTO Update(PackageItemMASDTO objPackageMAS)
        {
            IDbConnection objDBConn = null;
            IDbCommand command = null;
            int i = 0;
            IDataReader dataReaderRead = null;

            try
            {
                using (objDBConn = DataFactory.CreateConnection())
                {
                    objDBConn.Open();

                    // Apart from the procedure name, this command is built exactly like the one in
                    // Create. Which row gets changed is decided by the procedure from the
                    // parameters it receives.
                    using (command = DataFactory.CreateCommand("UPDATEPackageMAS", objDBConn))
                    {
                        command.CommandType = CommandType.StoredProcedure;

                        command.Parameters.Add(DataFactory.CreateParameter("Id", objPackageMAS.Id));
                        command.Parameters.Add(DataFactory.CreateParameter("Code", objPackageMAS.Code));
                        command.Parameters.Add(DataFactory.CreateParameter("PackageId", objPackageMAS.PackageId));
                        command.Parameters.Add(DataFactory.CreateParameter("PackageValidityDate", objPackageMAS.PackageValidityDate));
                        command.Parameters.Add(DataFactory.CreateParameter("Price", objPackageMAS.Price));
                        command.Parameters.Add(DataFactory.CreateParameter("Discount", objPackageMAS.Discount));
                        command.Parameters.Add(DataFactory.CreateParameter("PackageStatus", objPackageMAS.PackageStatus));
                        command.Parameters.Add(DataFactory.CreateParameter("PackageName", objPackageMAS.PackageName));
                        command.Parameters.Add(DataFactory.CreateParameter("DisplayName", objPackageMAS.DisplayName));
                        command.Parameters.Add(DataFactory.CreateParameter("Description", objPackageMAS.Description));
                        command.Parameters.Add(DataFactory.CreateParameter("ValidityPeriodDays", objPackageMAS.ValidityPeriodDays));
                        command.Parameters.Add(DataFactory.CreateParameter("PackageImageUrl", objPackageMAS.PackageImageUrl));
                        command.Parameters.Add(DataFactory.CreateParameter("DiscountType", objPackageMAS.DiscountType));
                        command.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objPackageMAS.CreatedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("CreatedOn", objPackageMAS.CreatedOn));
                        command.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objPackageMAS.ModifiedBy));
                        command.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objPackageMAS.ModifiedAt));
                        command.Parameters.Add(DataFactory.CreateParameter("PackageType", objPackageMAS.PackageType));
                        command.Parameters.Add(DataFactory.CreateParameter("PackageCategory", objPackageMAS.PackageCategory));
                        command.Parameters.Add(DataFactory.CreateParameter("NeverExpiry", objPackageMAS.NeverExpiry));
                        command.Parameters.Add(DataFactory.CreateParameter("ValidityPeriodDate", objPackageMAS.ValidityPeriodDate));
                        command.Parameters.Add(DataFactory.CreateParameter("MasterCategoryId", objPackageMAS.MasterCategoryId));
                        command.Parameters.Add(DataFactory.CreateParameter("MasterSubCategoryId", objPackageMAS.MasterSubCategoryId));
                        command.Parameters.Add(DataFactory.CreateParameter("MasterDepartmentId", objPackageMAS.MasterDepartmentId));
                        command.Parameters.Add(DataFactory.CreateParameter("SubDepartmentId", objPackageMAS.SubDepartmentId));
                        command.Parameters.Add(DataFactory.CreateParameter("DisplayOnMobile", objPackageMAS.DisplayOnMobile));
                        command.Parameters.Add(DataFactory.CreateParameter("Remarks", objPackageMAS.Remarks));
                        command.Parameters.Add(DataFactory.CreateParameter("ValidityFromDate", objPackageMAS.ValidityFromDate));
                        command.Parameters.Add(DataFactory.CreateParameter("ValidityToDate", objPackageMAS.ValidityToDate));
                        command.Parameters.Add(DataFactory.CreateParameter("Isvalid", objPackageMAS.Isvalid));
                        command.Parameters.Add(DataFactory.CreateParameter("Highlights", objPackageMAS.Highlights));
                        command.Parameters.Add(DataFactory.CreateParameter("SalesText", objPackageMAS.SalesText));
                        command.Parameters.Add(DataFactory.CreateParameter("HighlightsDescription", objPackageMAS.HighlightsDescription));
                        command.Parameters.Add(DataFactory.CreateParameter("TermsAndCondition", objPackageMAS.TermsAndCondition));
                        command.Parameters.Add(DataFactory.CreateParameter("IsSurgical", objPackageMAS.IsSurgical));
                        command.Parameters.Add(DataFactory.CreateParameter("IsActivate", objPackageMAS.IsActivate));
                        command.Parameters.Add(DataFactory.CreateParameter("IsConsumable", objPackageMAS.IsConsumable));
                        command.Parameters.Add(DataFactory.CreateParameter("PkgShortName", objPackageMAS.PkgShortName));
                        command.Parameters.Add(DataFactory.CreateParameter("BaseAmountType", objPackageMAS.BaseAmountType));
                        command.Parameters.Add(DataFactory.CreateParameter("BaseAmount", objPackageMAS.BaseAmount));
                        command.Parameters.Add(DataFactory.CreateParameter("RangeMin", objPackageMAS.RangeMin));
                        command.Parameters.Add(DataFactory.CreateParameter("RangeMax", objPackageMAS.RangeMax));
                        command.Parameters.Add(DataFactory.CreateParameter("IsActive", objPackageMAS.IsActive));
                        command.Parameters.Add(DataFactory.CreateParameter("IsDeleted", objPackageMAS.IsDeleted));
                        command.Parameters.Add(DataFactory.CreateParameter("EntityId", objPackageMAS.EntityId));
                        command.Parameters.Add(DataFactory.CreateParameter("HospitalId", objPackageMAS.HospitalId));
                        command.Parameters.Add(DataFactory.CreateParameter("BranchId", objPackageMAS.BranchId));
                        command.Parameters.Add(DataFactory.CreateParameter("StoreId", objPackageMAS.StoreId));
                        command.Parameters.Add(DataFactory.CreateParameter("EntityOperationId", objPackageMAS.EntityOperationId));
                        command.Parameters.Add(DataFactory.CreateParameter("Service_id", objPackageMAS.Service_id));

                        // If the procedure returns no rows, the DTO comes back unchanged. If it
                        // returns several rows, the last row's values win.
                        dataReaderRead = command.ExecuteReader();
                        while (dataReaderRead.Read())
                        {
                            objPackageMAS.Id = Convert.ToInt32(dataReaderRead["Id"]);
                            objPackageMAS.Service_id = Convert.ToInt32(dataReaderRead["Service_id"]);
                        }
                    }
                }
            }
            catch (SqlException SQLException)
            {
                // As in Create, only the DbException message reaches the caller for SQL errors.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            finally
            {
                if (objDBConn.State != System.Data.ConnectionState.Closed)
                {
                    objDBConn.Close();
                }
            }
            // Callers get back the same object they passed in.
            return objPackageMAS;
        }

        /// <summary>
        /// Loads one package by Id through GetPackageMASById. It returns null when the procedure
        /// yields no row, and returns a DTO built from the last row when it yields several.
        /// </summary>
        internal PackageItemMASDTO GetByID(int Id)
        {
            IDbConnection objDBConn = null;
            IDbCommand command = null;
            IDataReader dataReaderRead = null;
            // This stays null unless at least one row is read, which is how callers can tell that
            // no package was found.
            PackageItemMASDTO objPackageMAS = null;
            try
            {
                using (objDBConn = DataFactory.CreateConnection())
                {
                    // The connection was just created, so it is expected to be closed here. The
                    // check only avoids calling Open on a connection that is already open.
                    if (objDBConn.State == System.Data.ConnectionState.Closed)
                    {
                        objDBConn.Open();
                    }
                    using (command = DataFactory.CreateCommand("GetPackageMASById", objDBConn))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("Id", Id));

                        // The reader is not closed explicitly. It goes out of use when the command
                        // and connection are disposed at the end of their using blocks.
                        dataReaderRead = command.ExecuteReader();

                        while (dataReaderRead.Read())
                        {

							// A new DTO is built for every row. A later row replaces the earlier
							// object instead of merging into it.
							objPackageMAS = new PackageItemMASDTO();
							
							// Unlike the List(IDataReader) helper, no column is checked for DBNull
							// here. A NULL in any Int32, DateTime, Decimal or Boolean column makes
							// the conversion throw, and the general catch rewraps that error.
							// String columns become empty strings instead.
							objPackageMAS.BranchId = Convert.ToInt32(dataReaderRead["BranchId"]);					
							objPackageMAS.Id = Convert.ToInt32(dataReaderRead["Id"]);				
							objPackageMAS.Code = Convert.ToString(dataReaderRead["Code"]);				
							objPackageMAS.PackageId = Convert.ToString(dataReaderRead["PackageId"]);				
							// The column must hold a value Convert.ToDateTime accepts, meaning a
							// date value or a parseable date string.
							objPackageMAS.PackageValidityDate = Convert.ToDateTime(dataReaderRead["PackageValidityDate"]);				
							objPackageMAS.Price = Convert.ToDecimal(dataReaderRead["Price"]);				
							objPackageMAS.PackageName = Convert.ToString(dataReaderRead["PackageName"]);				
							objPackageMAS.DisplayName = Convert.ToString(dataReaderRead["DisplayName"]);				
							objPackageMAS.Description = Convert.ToString(dataReaderRead["Description"]);				
							// Discount is read as a string here, even though Price next to it is a
							// decimal. Any numeric use of it has to parse it first.
							objPackageMAS.Discount = Convert.ToString(dataReaderRead["Discount"]);				
							objPackageMAS.PackageStatus = Convert.ToString(dataReaderRead["PackageStatus"]);				
							objPackageMAS.PackageImageUrl = Convert.ToString(dataReaderRead["PackageImageUrl"]);				
							objPackageMAS.DiscountType = Convert.ToInt32(dataReaderRead["DiscountType"]);				
							objPackageMAS.PackageType = Convert.ToInt32(dataReaderRead["PackageType"]);				
							objPackageMAS.PackageCategory = Convert.ToString(dataReaderRead["PackageCategory"]);				
							objPackageMAS.ValidityPeriodDays = Convert.ToString(dataReaderRead["ValidityPeriodDays"]);				
							objPackageMAS.Remarks = Convert.ToString(dataReaderRead["Remarks"]);				
							objPackageMAS.Highlights = Convert.ToString(dataReaderRead["Highlights"]);				
							objPackageMAS.SalesText = Convert.ToString(dataReaderRead["SalesText"]);				
							objPackageMAS.ValidityPeriodDays = Convert.ToString(dataReaderRead["ValidityPeriodDays"]);				
							objPackageMAS.HighlightsDescription = Convert.ToString(dataReaderRead["HighlightsDescription"]);				
							objPackageMAS.TermsAndCondition = Convert.ToString(dataReaderRead["TermsAndCondition"]);				
							objPackageMAS.PkgShortName = Convert.ToString(dataReaderRead["PkgShortName"]);				
							objPackageMAS.NeverExpiry = Convert.ToInt32(dataReaderRead["NeverExpiry"]);				
							// ValidityPeriodDate is stored on the DTO as a string, while
							// ValidityFromDate and ValidityToDate are converted to DateTime.
							objPackageMAS.ValidityPeriodDate = Convert.ToString(dataReaderRead["ValidityPeriodDate"]);				
							objPackageMAS.MasterCategoryId = Convert.ToInt32(dataReaderRead["MasterCategoryId"]);				
							objPackageMAS.MasterSubCategoryId = Convert.ToInt32(dataReaderRead["MasterSubCategoryId"]);				
							objPackageMAS.MasterDepartmentId = Convert.ToInt32(dataReaderRead["MasterDepartmentId"]);				
							objPackageMAS.SubDepartmentId = Convert.ToInt32(dataReaderRead["SubDepartmentId"]);				
							objPackageMAS.DisplayOnMobile = Convert.ToInt32(dataReaderRead["DisplayOnMobile"]);				
							objPackageMAS.ValidityFromDate = Convert.ToDateTime(dataReaderRead["ValidityFromDate"]);				
							objPackageMAS.ValidityToDate = Convert.ToDateTime(dataReaderRead["ValidityToDate"]);				
							objPackageMAS.Isvalid = Convert.ToInt32(dataReaderRead["Isvalid"]);				
							objPackageMAS.IsSurgical = Convert.ToInt32(dataReaderRead["IsSurgical"]);				
							objPackageMAS.IsActivate = Convert.ToInt32(dataReaderRead["IsActivate"]);				
							objPackageMAS.IsConsumable = Convert.ToInt32(dataReaderRead["IsConsumable"]);				
							objPackageMAS.BaseAmountType = Convert.ToInt32(dataReaderRead["BaseAmountType"]);				
							objPackageMAS.BaseAmount = Convert.ToString(dataReaderRead["BaseAmount"]);				
							objPackageMAS.RangeMin = Convert.ToString(dataReaderRead["RangeMin"]);				
							objPackageMAS.RangeMax = Convert.ToString(dataReaderRead["RangeMax"]);					
							// Convert.ToBoolean accepts a bit or boolean column, and also numbers,
							// where any non-zero value becomes true. A DBNull value throws.
							objPackageMAS.IsActive = Convert.ToBoolean(dataReaderRead["IsActive"]);				
							objPackageMAS.ModifiedBy = Convert.ToInt32(dataReaderRead["ModifiedBy"]);				
							objPackageMAS.ModifiedAt = Convert.ToDateTime(dataReaderRead["ModifiedAt"]);				
							objPackageMAS.CreatedBy = Convert.ToInt32(dataReaderRead["CreatedBy"]);				
							objPackageMAS.CreatedOn = Convert.ToDateTime(dataReaderRead["CreatedOn"]);				
							objPackageMAS.EntityId = Convert.ToInt32(dataReaderRead["EntityId"]);				
							objPackageMAS.HospitalId = Convert.ToInt32(dataReaderRead["HospitalId"]);				
							objPackageMAS.BranchId = Convert.ToInt32(dataReaderRead["BranchId"]);				
							objPackageMAS.StoreId = Convert.ToInt32(dataReaderRead["StoreId"]);				
							objPackageMAS.EntityOperationId = Convert.ToInt32(dataReaderRead["EntityOperationId"]);				
							// The last field read is Service_id, which is also the value Create
							// and Update copy back from their result rows.
							objPackageMAS.Service_id = Convert.ToInt32(dataReaderRead["Service_id"]);                           


						}
                    }
                }
            }
            catch (SqlException SQLException)
            {
                // The SqlException is replaced by the ERPExceptionlog.DbException message, without
                // the original as inner exception.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            finally
            {
                // This runs after the using block has disposed the connection, and closes it only
                // if it is somehow still open.
                if (objDBConn.State != System.Data.ConnectionState.Closed)
                {
                    objDBConn.Close();
                }
            }
            // Returns null when no package matched the Id.
            return objPackageMAS;
        }

        /// <summary>
        /// Returns every row produced by ListPackageMAS, mapped by the private List(IDataReader)
        /// overload. The result is an empty list, never null, when the procedure returns no rows.
        /// </summary>
        internal List<PackageItemMASDTO> List()
        {
            List<PackageItemMASDTO> objPackageMASList = null;
            IDbConnection objDBConn = null;
            IDbCommand command = null; ;

            try
            {
                using (objDBConn = DataFactory.CreateConnection())
                {
                    objDBConn.Open();
                    using (command = DataFactory.CreateCommand("ListPackageMAS", objDBConn))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        // The helper below must read all rows before this using block ends,
                        // because disposing the command and connection makes the reader unusable.
                        IDataReader dataReaderRead = command.ExecuteReader();
                        // The SqlException and Exception catches inside the helper already wrap
                        // its errors. The catches here wrap them again while keeping the message.
                        objPackageMASList = List(dataReaderRead);

                    }
                }
                // The return inside the try still lets the finally block run before control leaves
                // the method.
                return objPackageMASList;
            }

            catch (SqlException SQLException)
            {
                // The error message becomes ERPExceptionlog.DbException for SQL errors raised by
                // ExecuteReader or Open in this method.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception e)
            {
                // An exception thrown by the helper arrives here already wrapped. It is wrapped
                // once more, so the original sits two InnerException levels down, and the message
                // stays the same.
                throw new Exception(e.Message, e);
            }
            finally
            {
                // This is the same state-checked close used by every method in this class.
                if (objDBConn.State != System.Data.ConnectionState.Closed)
                {
                    objDBConn.Close();
                }
            }
        }

        /// <summary>
        /// Calls DELETEPackageMASByID and returns true only when the procedure's scalar result
        /// converts to a number greater than zero.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection objDBConn = null;
            IDbCommand command = null;
            bool isDeleted = false;

            try
            {
                using (objDBConn = DataFactory.CreateConnection())
                {
                    // The connection is opened only if it is closed, as it is right after
                    // creation.
                    if (objDBConn.State == System.Data.ConnectionState.Closed)
                    {
                        objDBConn.Open();
                    }
                    using (command = DataFactory.CreateCommand("DELETEPackageMASByID", objDBConn))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // ExecuteScalar returns the first column of the first row. For example, a
                        // result of 1 gives true, and 0 or a negative number gives false. No row
                        // gives null, which Convert.ToInt32 turns into 0, so the result is false.
                        // A DBNull value makes the conversion throw.
                        if (Convert.ToInt32(command.ExecuteScalar()) > 0)
                        {
                            // The flag stays false in every other case, including when the
                            // procedure returns no result set.
                            isDeleted = true;
                        }
                    }
                }
            }
            catch (SqlException SQLException)
            {
                // For SQL errors, callers receive only the ERPExceptionlog.DbException message.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            finally
            {
                if (objDBConn.State != System.Data.ConnectionState.Closed)
                {
                    objDBConn.Close();
                }
            }
            // False here does not tell the caller whether the row was missing or simply not
            // counted by the procedure. It only means the scalar was not positive.
            return isDeleted;
        }

        /// <summary>
        /// Sends an Id and a Status flag to ActivePackageMASByID, then reads the scalar result with
        /// the same greater-than-zero rule that Delete uses.
        /// </summary>
        internal bool Active(int id, bool Status)
        {
            IDbConnection objDBConn = null;
            IDbCommand command = null;
            // In this method isDeleted holds whether the procedure reported a positive count. It
            // does not indicate a deletion.
            bool isDeleted = false;

            try
            {
                using (objDBConn = DataFactory.CreateConnection())
                {
                    if (objDBConn.State == System.Data.ConnectionState.Closed)
                    {
                        objDBConn.Open();
                    }
                    using (command = DataFactory.CreateCommand("ActivePackageMASByID", objDBConn))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        // Status is passed as a bool. How it is stored, for example as 1 or 0,
                        // depends on the parameter that DataFactory builds.
                        command.Parameters.Add(DataFactory.CreateParameter("Status", Status));
                        // A scalar of 2 gives true, while 0, no row, or a negative number gives
                        // false. A DBNull value throws and is rewrapped below.
                        if (Convert.ToInt32(command.ExecuteScalar()) > 0)
                        {
                            isDeleted = true;
                        }
                    }
                }
            }
            catch (SqlException SQLException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            finally
            {
                if (objDBConn.State != System.Data.ConnectionState.Closed)
                {
                    objDBConn.Close();
                }
            }
            // The method returns whether the call succeeded by the count rule, not the resulting
            // status value.
            return isDeleted;
        }

        /// <summary>
        /// Turns every remaining row of an open reader into a DTO. A column holding DBNull is
        /// skipped, so that field keeps whatever value a new PackageItemMASDTO starts with. Every
        /// column named below must still exist in the result set, or the indexer throws.
        /// </summary>
        private List<PackageItemMASDTO> List(IDataReader reader)
        {
            // The list is created before any read, so a reader with no rows produces an empty list
            // rather than null.
            List<PackageItemMASDTO> PackageMASList = new List<PackageItemMASDTO>();
            PackageItemMASDTO objPackageMAS = null;

            try
            {
                // This reads to the end of the reader. The reader must still be open, so the
                // caller has to call this while its command and connection are alive.
                while (reader.Read())
                {
                    // A fresh DTO for each row keeps values from one row from leaking into the
                    // next when a column is NULL.
                    objPackageMAS = new PackageItemMASDTO();


	               // Each column is looked up twice, once for the DBNull test and once for the
	               // conversion. A column that is present but holds a value of the wrong type
	               // still throws.
	               if( reader["Id"] != DBNull.Value )
                    { 
						objPackageMAS.Id = Convert.ToInt32(reader["Id"]); 
					}
					
					if( reader["Code"] != DBNull.Value )
                    { 
						objPackageMAS.Code = Convert.ToString(reader["Code"]); 
					}
					
					// A non-null IsActive accepts a bit or a number, where non-zero becomes true.
					// IsDeleted below uses the same rule.
					if( reader["IsActive"] != DBNull.Value )
                    { 
						objPackageMAS.IsActive = Convert.ToBoolean(reader["IsActive"]); 
					}
					
					if( reader["IsDeleted"] != DBNull.Value )
                    { 
						objPackageMAS.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]); 
					}
					
					if( reader["ModifiedBy"] != DBNull.Value )
                    { 
						objPackageMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]); 
					}
					
					if( reader["ModifiedAt"] != DBNull.Value )
                    { 
						objPackageMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]); 
					}
					
					// CreatedOn is not read in this mapping, so listed DTOs keep its initial value
					// even though GetByID fills it.
					if( reader["CreatedBy"] != DBNull.Value )
                    { 
						objPackageMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]); 
					}
					
					if( reader["HospitalId"] != DBNull.Value )
                    { 
						objPackageMAS.HospitalId = Convert.ToInt32(reader["HospitalId"]); 
					}
					
					if( reader["BranchId"] != DBNull.Value )
                    { 
						objPackageMAS.BranchId = Convert.ToInt32(reader["BranchId"]); 
					}
					
					if( reader["PackageId"] != DBNull.Value )
                    { 
						objPackageMAS.PackageId = Convert.ToString(reader["PackageId"]); 
					}
					
					if( reader["PackageValidityDate"] != DBNull.Value )
                    { 
						objPackageMAS.PackageValidityDate = Convert.ToDateTime(reader["PackageValidityDate"]); 
					}
					
					// Price is converted to decimal here, as it is in GetByID, while Discount and
					// BaseAmount are kept as strings.
					if( reader["Price"] != DBNull.Value )
                    { 
						objPackageMAS.Price = Convert.ToDecimal(reader["Price"]); 
					}
					
					if( reader["PackageName"] != DBNull.Value )
                    { 
						objPackageMAS.PackageName = Convert.ToString(reader["PackageName"]); 
					}
					
					if( reader["DisplayName"] != DBNull.Value )
                    { 
						objPackageMAS.DisplayName = Convert.ToString(reader["DisplayName"]); 
					}
					
					if( reader["Description"] != DBNull.Value )
                    { 
						objPackageMAS.Description = Convert.ToString(reader["Description"]); 
					}
					
					if( reader["Discount"] != DBNull.Value )
                    { 
						objPackageMAS.Discount = Convert.ToString(reader["Discount"]); 
					}
					
					if( reader["PackageStatus"] != DBNull.Value )
                    { 
						objPackageMAS.PackageStatus = Convert.ToString(reader["PackageStatus"]); 
					}
					
					if( reader["PackageImageUrl"] != DBNull.Value )
                    { 
						objPackageMAS.PackageImageUrl = Convert.ToString(reader["PackageImageUrl"]); 
					}
					
					if( reader["DiscountType"] != DBNull.Value )
                    { 
						objPackageMAS.DiscountType = Convert.ToInt32(reader["DiscountType"]); 
					}
					
					if( reader["PackageType"] != DBNull.Value )
                    { 
						objPackageMAS.PackageType = Convert.ToInt32(reader["PackageType"]); 
					}
					
					if( reader["PackageCategory"] != DBNull.Value )
                    { 
						objPackageMAS.PackageCategory = Convert.ToString(reader["PackageCategory"]); 
					}
					
					if( reader["Remarks"] != DBNull.Value )
                    { 
						objPackageMAS.Remarks = Convert.ToString(reader["Remarks"]); 
					}
					
					if( reader["Highlights"] != DBNull.Value )
                    { 
						objPackageMAS.Highlights = Convert.ToString(reader["Highlights"]); 
					}
					
					if( reader["SalesText"] != DBNull.Value )
                    { 
						objPackageMAS.SalesText = Convert.ToString(reader["SalesText"]); 
					}
					
					if( reader["HighlightsDescription"] != DBNull.Value )
                    { 
						objPackageMAS.HighlightsDescription = Convert.ToString(reader["HighlightsDescription"]); 
					}
					
					if( reader["TermsAndCondition"] != DBNull.Value )
                    { 
						objPackageMAS.TermsAndCondition = Convert.ToString(reader["TermsAndCondition"]); 
					}
					
					if( reader["PkgShortName"] != DBNull.Value )
                    { 
						objPackageMAS.PkgShortName = Convert.ToString(reader["PkgShortName"]); 
					}
					
					if( reader["NeverExpiry"] != DBNull.Value )
                    { 
						objPackageMAS.NeverExpiry = Convert.ToInt32(reader["NeverExpiry"]); 
					}
					
					// The value stays a string, so whatever text form the database returns is
					// stored unchanged.
					if( reader["ValidityPeriodDate"] != DBNull.Value )
                    { 
						objPackageMAS.ValidityPeriodDate = Convert.ToString(reader["ValidityPeriodDate"]); 
					}
					
					if( reader["MasterCategoryId"] != DBNull.Value )
                    { 
						objPackageMAS.MasterCategoryId = Convert.ToInt32(reader["MasterCategoryId"]); 
					}
					
					if( reader["MasterSubCategoryId"] != DBNull.Value )
                    { 
						objPackageMAS.MasterSubCategoryId = Convert.ToInt32(reader["MasterSubCategoryId"]); 
					}
					
					if( reader["MasterDepartmentId"] != DBNull.Value )
                    { 
						objPackageMAS.MasterDepartmentId = Convert.ToInt32(reader["MasterDepartmentId"]); 
					}
					
					if( reader["SubDepartmentId"] != DBNull.Value )
                    { 
						objPackageMAS.SubDepartmentId = Convert.ToInt32(reader["SubDepartmentId"]); 
					}
					
					if( reader["DisplayOnMobile"] != DBNull.Value )
                    { 
						objPackageMAS.DisplayOnMobile = Convert.ToInt32(reader["DisplayOnMobile"]); 
					}
					
					if( reader["ValidityFromDate"] != DBNull.Value )
                    { 
						objPackageMAS.ValidityFromDate = Convert.ToDateTime(reader["ValidityFromDate"]); 
					}
					
					if( reader["ValidityToDate"] != DBNull.Value )
                    { 
						objPackageMAS.ValidityToDate = Convert.ToDateTime(reader["ValidityToDate"]); 
					}
					
					if( reader["Isvalid"] != DBNull.Value )
                    { 
						objPackageMAS.Isvalid = Convert.ToInt32(reader["Isvalid"]); 
					}
					
					if( reader["IsSurgical"] != DBNull.Value )
                    { 
						objPackageMAS.IsSurgical = Convert.ToInt32(reader["IsSurgical"]); 
					}
					
					if( reader["IsActivate"] != DBNull.Value )
                    { 
						objPackageMAS.IsActivate = Convert.ToInt32(reader["IsActivate"]); 
					}
					
					if( reader["IsConsumable"] != DBNull.Value )
                    { 
						objPackageMAS.IsConsumable = Convert.ToInt32(reader["IsConsumable"]); 
					}
					
					if( reader["BaseAmountType"] != DBNull.Value )
                    { 
						objPackageMAS.BaseAmountType = Convert.ToInt32(reader["BaseAmountType"]); 
					}
					
					if( reader["BaseAmount"] != DBNull.Value )
                    { 
						objPackageMAS.BaseAmount = Convert.ToString(reader["BaseAmount"]); 
					}
					
					if( reader["RangeMin"] != DBNull.Value )
                    { 
						objPackageMAS.RangeMin = Convert.ToString(reader["RangeMin"]); 
					}
					
					if( reader["RangeMax"] != DBNull.Value )
                    { 
						objPackageMAS.RangeMax = Convert.ToString(reader["RangeMax"]); 
					}
					
					if( reader["EntityId"] != DBNull.Value )
                    { 
						objPackageMAS.EntityId = Convert.ToInt32(reader["EntityId"]); 
					}
					
					if( reader["StoreId"] != DBNull.Value )
                    { 
						objPackageMAS.StoreId = Convert.ToInt32(reader["StoreId"]); 
					}
					
					if( reader["EntityOperationId"] != DBNull.Value )
                    { 
						objPackageMAS.EntityOperationId = Convert.ToInt32(reader["EntityOperationId"]); 
					}
					
					// Service_id is the last column mapped. Any new column needs its own DBNull
					// check and conversion block added in the same way.
					if( reader["Service_id"] != DBNull.Value )
                    { 
						objPackageMAS.Service_id = Convert.ToInt32(reader["Service_id"]); 
					}

					// A row is added only after all its columns convert successfully. The first
					// failing row aborts the whole list through the catch.
					PackageMASList.Add(objPackageMAS);
                }
            }

            catch (SqlException SQLException)
            {
                // A SqlException thrown while reading is reduced to the DbException message here.
                // The public List() then wraps it again with that same message.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception e)
            {
                // A conversion or missing-column error is rewrapped here with its message kept,
                // and the original is kept as the inner exception.
                throw new Exception(e.Message, e);
            }

            // Returns the list in the order the reader produced the rows.
            return PackageMASList;
        }
    }
}
