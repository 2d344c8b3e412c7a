/*
 * Reads and writes supplier master records by running named stored procedures through the
 * DataFactory helpers. It moves data between SupplierMASDTO objects and either command parameters
 * or reader columns. Each internal method opens its own connection and command, runs one procedure
 * and closes the connection in a finally block, so calls share no connection and the class holds
 * no fields. Create, Update, Delete and Active read a single scalar back. List and
 * GetSuppliersByStoreId hand their open reader to one private mapper that turns each row into a
 * DTO, while GetByID maps its row inline.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using PlatformBaseLibrary;
using CoreDomain;

#endregion

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Holds no instance state. Each call builds and tears down its own connection, so one instance
    /// can serve any sequence of calls in any order.
    /// </summary>
    public class SupplierMASDBMgr
    {
        /// <summary>
        /// Inserts a supplier by sending the DTO's fields to CREATESupplierMAS and taking the first
        /// column of the first returned row as the new key. That key is written back into
        /// objSupplierMAS.Id, so the caller's object and the return value agree. Example: if the
        /// procedure selects 57, Id becomes 57 and 57 is returned. If it selects no row,
        /// ExecuteScalar yields null, Convert.ToInt32(null) gives 0, and both the DTO Id and the
        /// result become 0.
        /// </summary>
        internal int Create(CoreDomain.SupplierMASDTO objSupplierMAS)
        {
            // Declared outside the try so the finally block can reach the same connection after
            // the using block has ended.
            IDbConnection objConnection = null;

            IDbCommand objCommand = null;

            try
            {
                // The using disposes the connection when the block is left, normally or by
                // exception, before the catch and finally blocks run.
                using (objConnection = DataFactory.CreateConnection())
                {
                    objConnection.Open();

                    using (objCommand = DataFactory.CreateCommand("CREATESupplierMAS",
                                                                   objConnection))
                    {
                        // Makes the provider call the text as a stored procedure and bind the
                        // added parameters to it, instead of running the name as a plain SQL
                        // statement.
                        objCommand.CommandType = CommandType.StoredProcedure;

                        // Each name here has to line up with a parameter the procedure declares.
                        // The Id currently on the DTO is sent as well, even though this method
                        // replaces it with the procedure's result afterward.
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Id", objSupplierMAS.Id));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Code", objSupplierMAS.Code));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Name", objSupplierMAS.Name));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Address", objSupplierMAS.Address));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("City", objSupplierMAS.City));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("State", objSupplierMAS.State));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Pin", objSupplierMAS.Pin));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ContactPerson", objSupplierMAS.ContactPerson));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ContactDesignation", objSupplierMAS.ContactDesignation));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("CreditPeriod", objSupplierMAS.CreditPeriod));
                        // DateOfAssociation is a string on the DTO, so it goes to the procedure in
                        // whatever text form the caller stored.
                        objCommand.Parameters.Add(DataFactory.CreateParameter("DateOfAssociation", objSupplierMAS.DateOfAssociation));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Phone", objSupplierMAS.Phone));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Email", objSupplierMAS.Email));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Web", objSupplierMAS.Web));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("CST", objSupplierMAS.CST));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("MSME", objSupplierMAS.MSME));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("TDS", objSupplierMAS.TDS));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ExciseCode", objSupplierMAS.ExciseCode));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("VATNo", objSupplierMAS.VATNo));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ServiceTaxNo", objSupplierMAS.ServiceTaxNo));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("BankName", objSupplierMAS.BankName));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("BankBranch", objSupplierMAS.BankBranch));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("BankAcNo", objSupplierMAS.BankAcNo));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("DrugLicence", objSupplierMAS.DrugLicence));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Note", objSupplierMAS.Note));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("IncomeTaxNo", objSupplierMAS.IncomeTaxNo));
                        // The audit values, created and modified alike, come from whatever the
                        // caller put on the DTO. This method fills in no timestamps or user ids
                        // itself.
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objSupplierMAS.ModifiedBy));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objSupplierMAS.ModifiedAt));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("StreetName", objSupplierMAS.StreetName));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Landmark", objSupplierMAS.Landmark));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objSupplierMAS.CreatedBy));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objSupplierMAS.CreatedAt));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("HospitalId", objSupplierMAS.HospitalId));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("BranchId", objSupplierMAS.BranchId));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("AccountNo", objSupplierMAS.AccountNo));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Village", objSupplierMAS.Village));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("PayTermsId", objSupplierMAS.PayTermsId));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("RTGSCODE", objSupplierMAS.RTGSCODE));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("SupplierCategory", objSupplierMAS.SupplierCategory));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("IsActive", objSupplierMAS.IsActive));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Country", objSupplierMAS.Country));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("DiscountPer", objSupplierMAS.DiscountPer));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("IFSC", objSupplierMAS.IFSC));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("GSTNO", objSupplierMAS.GSTNO));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ReBankAcNo", objSupplierMAS.ReBankAcNo));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("DeliveryTermsId", objSupplierMAS.DeliveryTermsId));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("OtherTermsId", objSupplierMAS.OtherTermsId));
                        // EntityId is sent only by Create. Update passes no EntityId parameter,
                        // and neither the inline mapping in GetByID nor the shared mapper reads an
                        // EntityId column back.
                        objCommand.Parameters.Add(DataFactory.CreateParameter("EntityId", objSupplierMAS.EntityId));

                        // Convert.ToInt32 accepts whichever numeric type the procedure selects. A
                        // decimal key such as 57.0 becomes 57. A value beyond the int range throws
                        // OverflowException, and a DBNull result throws InvalidCastException; the
                        // general catch below wraps both.
                        objSupplierMAS.Id = Convert.ToInt32(objCommand.ExecuteScalar());
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                // A SqlException is replaced by a new Exception carrying only the shared
                // ERPExceptionlog.DbException message. The original is not attached as
                // InnerException, so its error number and text do not reach the caller.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                // Any other failure, such as a conversion error, is rethrown with the same message
                // and the original kept as InnerException.
                throw new Exception(ex.Message, ex);
            }

            finally
            {
                // Runs after the catch blocks whether or not an exception escaped, and closes the
                // connection only if it still reports a state other than Closed.
                if (objConnection.State != ConnectionState.Closed)
                {
                    objConnection.Close();
                }
            }
            return objSupplierMAS.Id;
        }

        /// <summary>
        /// Sends the DTO's fields to UPDATESupplierMAS and judges success from the scalar the
        /// procedure returns: the first column of the first row is converted to int, and anything
        /// above zero counts as success. Example: a scalar of 1 gives true, while 0, a negative
        /// number, or no row at all (null, which Convert.ToInt32 turns into 0) gives false. A
        /// DBNull scalar throws instead and reaches the caller as a wrapped Exception.
        /// </summary>
        internal bool Update(CoreDomain.SupplierMASDTO objSupplierMAS)
        {
            IDbConnection objConnection = null;

            IDbCommand objCommand = null;
            // Holds the scalar result. It keeps its initial 0 only when ExecuteScalar is never
            // reached, and in that case an exception is already propagating.
            int i = 0;
            try
            {
                using (objConnection = DataFactory.CreateConnection())
                {
                    objConnection.Open();

                    using (objCommand = DataFactory.CreateCommand("UPDATESupplierMAS",
                                                                   objConnection))
                    {
                        objCommand.CommandType = CommandType.StoredProcedure;

                        // Here Id identifies the existing record to change. The list otherwise
                        // repeats Create's, minus EntityId, so a field added to one method's
                        // parameter list must be added to the other by hand.
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Id", objSupplierMAS.Id));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Code", objSupplierMAS.Code));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Name", objSupplierMAS.Name));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Address", objSupplierMAS.Address));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("City", objSupplierMAS.City));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("State", objSupplierMAS.State));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Pin", objSupplierMAS.Pin));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ContactPerson", objSupplierMAS.ContactPerson));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ContactDesignation", objSupplierMAS.ContactDesignation));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("CreditPeriod", objSupplierMAS.CreditPeriod));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("DateOfAssociation", objSupplierMAS.DateOfAssociation));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Phone", objSupplierMAS.Phone));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Email", objSupplierMAS.Email));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Web", objSupplierMAS.Web));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("CST", objSupplierMAS.CST));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("MSME", objSupplierMAS.MSME));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("TDS", objSupplierMAS.TDS));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ExciseCode", objSupplierMAS.ExciseCode));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("VATNo", objSupplierMAS.VATNo));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ServiceTaxNo", objSupplierMAS.ServiceTaxNo));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("BankName", objSupplierMAS.BankName));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("BankBranch", objSupplierMAS.BankBranch));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("BankAcNo", objSupplierMAS.BankAcNo));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("DrugLicence", objSupplierMAS.DrugLicence));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Note", objSupplierMAS.Note));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("IncomeTaxNo", objSupplierMAS.IncomeTaxNo));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedBy", objSupplierMAS.ModifiedBy));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ModifiedAt", objSupplierMAS.ModifiedAt));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("StreetName", objSupplierMAS.StreetName));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Landmark", objSupplierMAS.Landmark));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("CreatedBy", objSupplierMAS.CreatedBy));
                        // CreatedBy and CreatedAt are sent on update too, taken from the DTO as
                        // supplied. What the procedure does with them is decided inside it.
                        objCommand.Parameters.Add(DataFactory.CreateParameter("CreatedAt", objSupplierMAS.CreatedAt));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("HospitalId", objSupplierMAS.HospitalId));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("BranchId", objSupplierMAS.BranchId));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("AccountNo", objSupplierMAS.AccountNo));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Village", objSupplierMAS.Village));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("PayTermsId", objSupplierMAS.PayTermsId));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("RTGSCODE", objSupplierMAS.RTGSCODE));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("SupplierCategory", objSupplierMAS.SupplierCategory));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("IsActive", objSupplierMAS.IsActive));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Country", objSupplierMAS.Country));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("DiscountPer", objSupplierMAS.DiscountPer));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("IFSC", objSupplierMAS.IFSC));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("GSTNO", objSupplierMAS.GSTNO));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("ReBankAcNo", objSupplierMAS.ReBankAcNo));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("DeliveryTermsId", objSupplierMAS.DeliveryTermsId));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("OtherTermsId", objSupplierMAS.OtherTermsId));

                        i = Convert.ToInt32(objCommand.ExecuteScalar());
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            finally
            {
                if (objConnection.State != ConnectionState.Closed)
                {
                    objConnection.Close();
                }
            }
            if (i > 0) return true; return false;
        }

        /// <summary>
        /// Loads one supplier by key through GETSupplierMASByID and maps the reader inline rather
        /// than through the shared mapper. No column here is checked for DBNull. A null string
        /// column becomes an empty string via Convert.ToString, but a null in any int, DateTime,
        /// bool or double column throws InvalidCastException, which reaches the caller wrapped in
        /// an Exception.
        /// </summary>
        internal SupplierMASDTO GetByID(int Id)
        {
            IDbConnection objConnection = null;

            IDbCommand objCommand = null;

            IDataReader objReader = null;

            // Stays null unless at least one row is read, which is how the method reports that no
            // supplier matched.
            SupplierMASDTO objSupplierMAS = null;

            try
            {
                using (objConnection = DataFactory.CreateConnection())
                {
                    // Opens only when the connection is still closed, since Open on an already
                    // open connection throws InvalidOperationException for the standard providers.
                    if (objConnection.State == ConnectionState.Closed)
                    {
                        objConnection.Open();
                    }

                    using (objCommand = DataFactory.CreateCommand("GETSupplierMASByID",
                                                                    objConnection))
                    {
                        objCommand.CommandType = CommandType.StoredProcedure;

                        // The key is the only input. An Id with no matching row is not an error;
                        // it simply leaves the result null.
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Id", Id));

                        objReader = objCommand.ExecuteReader();

                        // A new object is built for every row and replaces the previous one, so if
                        // the procedure returns several rows, only the last one is returned.
                        while (objReader.Read())
                        {
                            objSupplierMAS = new SupplierMASDTO();

                            // Columns are read by name, so the procedure's result set must expose
                            // each of these names, or the reader's indexer throws. This mapping
                            // reads neither IsDeleted nor SupplierCatName, so those DTO properties
                            // keep their defaults on objects returned from here.
                            objSupplierMAS.Id = Convert.ToInt32(objReader["Id"]);
                            objSupplierMAS.Code = Convert.ToString(objReader["Code"]);
                            objSupplierMAS.Name = Convert.ToString(objReader["Name"]);
                            objSupplierMAS.Address = Convert.ToString(objReader["Address"]);
                            // City, State, Village and Country are held as ints on the DTO, so
                            // their columns must hold numeric values that Convert.ToInt32 can
                            // take.
                            objSupplierMAS.City = Convert.ToInt32(objReader["City"]);
                            objSupplierMAS.State = Convert.ToInt32(objReader["State"]);
                            objSupplierMAS.Pin = Convert.ToString(objReader["Pin"]);
                            objSupplierMAS.ContactPerson = Convert.ToString(objReader["ContactPerson"]);
                            objSupplierMAS.ContactDesignation = Convert.ToString(objReader["ContactDesignation"]);
                            objSupplierMAS.CreditPeriod = Convert.ToInt32(objReader["CreditPeriod"]);
                            // If this column is a date type, Convert.ToString formats it with the
                            // current culture, so the text callers see depends on the thread's
                            // culture settings.
                            objSupplierMAS.DateOfAssociation = Convert.ToString(objReader["DateOfAssociation"]);
                            objSupplierMAS.Phone = Convert.ToString(objReader["Phone"]);
                            objSupplierMAS.Email = Convert.ToString(objReader["Email"]);
                            objSupplierMAS.Web = Convert.ToString(objReader["Web"]);
                            objSupplierMAS.CST = Convert.ToString(objReader["CST"]);
                            objSupplierMAS.MSME = Convert.ToString(objReader["MSME"]);
                            objSupplierMAS.TDS = Convert.ToString(objReader["TDS"]);
                            objSupplierMAS.ExciseCode = Convert.ToString(objReader["ExciseCode"]);
                            objSupplierMAS.VATNo = Convert.ToString(objReader["VATNo"]);
                            objSupplierMAS.ServiceTaxNo = Convert.ToString(objReader["ServiceTaxNo"]);
                            objSupplierMAS.BankName = Convert.ToString(objReader["BankName"]);
                            objSupplierMAS.BankBranch = Convert.ToString(objReader["BankBranch"]);
                            objSupplierMAS.BankAcNo = Convert.ToString(objReader["BankAcNo"]);
                            objSupplierMAS.DrugLicence = Convert.ToString(objReader["DrugLicence"]);
                            objSupplierMAS.Note = Convert.ToString(objReader["Note"]);
                            objSupplierMAS.IncomeTaxNo = Convert.ToString(objReader["IncomeTaxNo"]);
                            objSupplierMAS.ModifiedBy = Convert.ToInt32(objReader["ModifiedBy"]);
                            objSupplierMAS.ModifiedAt = Convert.ToDateTime(objReader["ModifiedAt"]);
                            objSupplierMAS.StreetName = Convert.ToString(objReader["StreetName"]);
                            objSupplierMAS.Landmark = Convert.ToString(objReader["Landmark"]);
                            objSupplierMAS.CreatedBy = Convert.ToInt32(objReader["CreatedBy"]);
                            objSupplierMAS.CreatedAt = Convert.ToDateTime(objReader["CreatedAt"]);
                            objSupplierMAS.HospitalId = Convert.ToInt32(objReader["HospitalId"]);
                            objSupplierMAS.BranchId = Convert.ToInt32(objReader["BranchId"]);
                            // AccountNo is an int on the DTO, while BankAcNo and ReBankAcNo are
                            // strings, so a non-numeric value in this column throws rather than
                            // coming back as text.
                            objSupplierMAS.AccountNo = Convert.ToInt32(objReader["AccountNo"]);
                            objSupplierMAS.Village = Convert.ToInt32(objReader["Village"]);
                            objSupplierMAS.PayTermsId = Convert.ToInt32(objReader["PayTermsId"]);
                            objSupplierMAS.RTGSCODE = Convert.ToString(objReader["RTGSCODE"]);
                            objSupplierMAS.SupplierCategory = Convert.ToInt32(objReader["SupplierCategory"]);
                            objSupplierMAS.IsActive = Convert.ToBoolean(objReader["IsActive"]);
                            objSupplierMAS.Country = Convert.ToInt32(objReader["Country"]);
                            objSupplierMAS.DiscountPer = Convert.ToDouble(objReader["DiscountPer"]);
                            objSupplierMAS.IFSC = Convert.ToString(objReader["IFSC"]);
                            objSupplierMAS.GSTNO = Convert.ToString(objReader["GSTNO"]);
                            objSupplierMAS.ReBankAcNo = Convert.ToString(objReader["ReBankAcNo"]);
                            objSupplierMAS.DeliveryTermsId = Convert.ToInt32(objReader["DeliveryTermsId"]);
                            objSupplierMAS.OtherTermsId = Convert.ToInt32(objReader["OtherTermsId"]);

                        }
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            finally
            {
                if (objConnection.State != ConnectionState.Closed)
                {
                    objConnection.Close();
                }
            }
            // Null when no row matched, so callers must check before dereferencing it.
            return objSupplierMAS;
        }
        /// <summary>
        /// Returns every row that ListSupplierMAS yields, mapped by the private List(IDataReader)
        /// overload. Which rows are included, active or not, is up to the procedure. On success the
        /// result is never null, because an empty result set yields an empty list.
        /// </summary>
        internal List<SupplierMASDTO> List()
        {
            List<SupplierMASDTO> listSupplierMAS = null;

            IDbConnection objConnection = null;

            IDbCommand objCommand = null;

            try
            {
                // The using declares its own variable while also assigning the outer
                // objConnection. Both names point at one connection, which lets the finally block
                // check the same object the using disposes.
                using (IDbConnection objConn = objConnection = DataFactory.CreateConnection())
                {
                    objConn.Open();

                    using (IDbCommand objCmd = objCommand = DataFactory.CreateCommand("ListSupplierMAS",
                                                                    objConn))
                    {
                        // objCommand and objCmd refer to the same command, so setting the type
                        // through either is equivalent.
                        objCommand.CommandType = CommandType.StoredProcedure;

                        // The reader has to be fully consumed before the using blocks end, because
                        // closing the connection leaves it unusable. That is why the mapping call
                        // sits inside the block.
                        IDataReader reader = objCommand.ExecuteReader();

                        // Exceptions thrown inside the mapper are already wrapped once there and
                        // get wrapped again by the catch below. A caller may therefore see an
                        // Exception whose InnerException is another Exception with the same
                        // message.
                        listSupplierMAS = List(reader);
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            finally
            {
                if (objConnection.State != ConnectionState.Closed)
                {
                    objConnection.Close();
                }
            }

            return listSupplierMAS;
        }
        /// <summary>
        /// Asks DELETESupplierMASByID to remove the supplier with the given key and treats a
        /// positive scalar as success. Example: a returned 1 yields true, while 0 or no row leaves
        /// the result false. Whether the row is physically removed or only flagged is decided by
        /// the procedure; the shared mapper does read an IsDeleted column back.
        /// </summary>
        internal bool Delete(int id)
        {
            IDbConnection objConnection = null;

            IDbCommand objCommand = null;

            // Starts false so that any run not reaching the positive check reports failure. Errors
            // propagate as exceptions instead of returning this value.
            bool suceess = false;

            try
            {
                using (objConnection = DataFactory.CreateConnection())
                {
                    if (objConnection.State == ConnectionState.Closed)
                    {
                        objConnection.Open();
                    }

                    using (objCommand = DataFactory.CreateCommand("DELETESupplierMASByID",
                                                                    objConnection))
                    {
                        objCommand.CommandType = CommandType.StoredProcedure;

                        objCommand.Parameters.Add(DataFactory.CreateParameter("Id", id));

                        // A DBNull scalar throws InvalidCastException here instead of counting as
                        // failure.
                        if (Convert.ToInt32(objCommand.ExecuteScalar()) > 0)
                        {
                            suceess = true;
                        }
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            finally
            {
                if (objConnection.State != ConnectionState.Closed)
                {
                    objConnection.Close();
                }
            }
            return suceess;
        }
        /// <summary>
        /// Sets the active status of one supplier through ActiveSupplierMASByID, passing Status as
        /// given, so the same call activates (true) and deactivates (false). Success follows
        /// Delete's rule: the scalar must convert to a number above zero, and 0 or no row returns
        /// false.
        /// </summary>
        internal bool Active(int id, bool Status)
        {
            IDbConnection objConnection = null;

            IDbCommand objCommand = null;

            bool suceess = false;

            try
            {
                using (objConnection = DataFactory.CreateConnection())
                {
                    if (objConnection.State == ConnectionState.Closed)
                    {
                        objConnection.Open();
                    }

                    using (objCommand = DataFactory.CreateCommand("ActiveSupplierMASByID",
                                                                    objConnection))
                    {
                        objCommand.CommandType = CommandType.StoredProcedure;

                        objCommand.Parameters.Add(DataFactory.CreateParameter("Id", id));
                        objCommand.Parameters.Add(DataFactory.CreateParameter("Status", Status));

                        if (Convert.ToInt32(objCommand.ExecuteScalar()) > 0)
                        {
                            suceess = true;
                        }
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            finally
            {
                if (objConnection.State != ConnectionState.Closed)
                {
                    objConnection.Close();
                }
            }
            return suceess;
        }
        /// <summary>
        /// Returns the suppliers that the GetSuppliersByStoreId procedure yields for one store,
        /// through the same shared mapper as List(). That procedure's result set must therefore
        /// carry every column the mapper reads, including IsDeleted and SupplierCatName, or the
        /// indexer throws. A store with no suppliers produces an empty list, not null.
        /// </summary>
        internal List<SupplierMASDTO> GetSuppliersByStoreId(int StoreId)
        {
            IDbConnection objConnection = null;

            IDbCommand objCommand = null;

            IDataReader objReader = null;

            List<SupplierMASDTO> listSupplierMAS = null;

            try
            {
                using (objConnection = DataFactory.CreateConnection())
                {
                    if (objConnection.State == ConnectionState.Closed)
                    {
                        objConnection.Open();
                    }

                    using (objCommand = DataFactory.CreateCommand("GetSuppliersByStoreId",
                                                                    objConnection))
                    {
                        objCommand.CommandType = CommandType.StoredProcedure;

                        // StoreId is passed without any range check. Zero or negative values go
                        // straight to the procedure, which decides what they match.
                        objCommand.Parameters.Add(DataFactory.CreateParameter("StoreId", StoreId));

                        objReader = objCommand.ExecuteReader();

                        listSupplierMAS = List(objReader);
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            finally
            {
                if (objConnection.State != ConnectionState.Closed)
                {
                    objConnection.Close();
                }
            }
            return listSupplierMAS;
        }


        /// <summary>
        /// Turns every remaining row of an already executed reader into a SupplierMASDTO, returned
        /// in reader order. It only reads: the caller owns the reader, command and connection and
        /// must keep them open until this returns. Each column is checked against DBNull first, so
        /// a null leaves the property at the default of a new SupplierMASDTO instead of throwing as
        /// the inline mapping in GetByID does.
        /// </summary>
        private List<SupplierMASDTO> List(IDataReader reader)
        {
            // Created before reading, so an empty result set returns an empty list rather than
            // null.
            List<SupplierMASDTO> listSupplierMAS = new List<SupplierMASDTO>();

            // Reassigned to a fresh object for every row. Reusing one instance would make every
            // list entry point at the same object, holding the last row's values.
            SupplierMASDTO objSupplierMAS = null;
            try
            {
                while (reader.Read())
                {
                    objSupplierMAS = new SupplierMASDTO();

                    // The comparison works because DBNull.Value is a single shared instance. A
                    // column missing from the result set still throws here, since the indexer is
                    // evaluated before the comparison.
                    if (reader["Id"] != DBNull.Value)
                        objSupplierMAS.Id = Convert.ToInt32(reader["Id"]);
                    if (reader["Code"] != DBNull.Value)
                        objSupplierMAS.Code = Convert.ToString(reader["Code"]);
                    if (reader["Name"] != DBNull.Value)
                        objSupplierMAS.Name = Convert.ToString(reader["Name"]);
                    if (reader["Address"] != DBNull.Value)
                        objSupplierMAS.Address = Convert.ToString(reader["Address"]);
                    if (reader["City"] != DBNull.Value)
                        objSupplierMAS.City = Convert.ToInt32(reader["City"]);
                    if (reader["State"] != DBNull.Value)
                        objSupplierMAS.State = Convert.ToInt32(reader["State"]);
                    if (reader["Pin"] != DBNull.Value)
                        objSupplierMAS.Pin = Convert.ToString(reader["Pin"]);
                    if (reader["ContactPerson"] != DBNull.Value)
                        objSupplierMAS.ContactPerson = Convert.ToString(reader["ContactPerson"]);
                    if (reader["ContactDesignation"] != DBNull.Value)
                        objSupplierMAS.ContactDesignation = Convert.ToString(reader["ContactDesignation"]);
                    if (reader["CreditPeriod"] != DBNull.Value)
                        objSupplierMAS.CreditPeriod = Convert.ToInt32(reader["CreditPeriod"]);
                    if (reader["DateOfAssociation"] != DBNull.Value)
                        objSupplierMAS.DateOfAssociation = Convert.ToString(reader["DateOfAssociation"]);
                    if (reader["Phone"] != DBNull.Value)
                        objSupplierMAS.Phone = Convert.ToString(reader["Phone"]);
                    if (reader["Email"] != DBNull.Value)
                        objSupplierMAS.Email = Convert.ToString(reader["Email"]);
                    if (reader["Web"] != DBNull.Value)
                        objSupplierMAS.Web = Convert.ToString(reader["Web"]);
                    if (reader["CST"] != DBNull.Value)
                        objSupplierMAS.CST = Convert.ToString(reader["CST"]);
                    if (reader["MSME"] != DBNull.Value)
                        objSupplierMAS.MSME = Convert.ToString(reader["MSME"]);
                    if (reader["TDS"] != DBNull.Value)
                        objSupplierMAS.TDS = Convert.ToString(reader["TDS"]);
                    if (reader["ExciseCode"] != DBNull.Value)
                        objSupplierMAS.ExciseCode = Convert.ToString(reader["ExciseCode"]);
                    if (reader["VATNo"] != DBNull.Value)
                        objSupplierMAS.VATNo = Convert.ToString(reader["VATNo"]);
                    if (reader["ServiceTaxNo"] != DBNull.Value)
                        objSupplierMAS.ServiceTaxNo = Convert.ToString(reader["ServiceTaxNo"]);
                    if (reader["BankName"] != DBNull.Value)
                        objSupplierMAS.BankName = Convert.ToString(reader["BankName"]);
                    if (reader["BankBranch"] != DBNull.Value)
                        objSupplierMAS.BankBranch = Convert.ToString(reader["BankBranch"]);
                    if (reader["BankAcNo"] != DBNull.Value)
                        objSupplierMAS.BankAcNo = Convert.ToString(reader["BankAcNo"]);
                    if (reader["DrugLicence"] != DBNull.Value)
                        objSupplierMAS.DrugLicence = Convert.ToString(reader["DrugLicence"]);
                    if (reader["Note"] != DBNull.Value)
                        objSupplierMAS.Note = Convert.ToString(reader["Note"]);
                    if (reader["IncomeTaxNo"] != DBNull.Value)
                        objSupplierMAS.IncomeTaxNo = Convert.ToString(reader["IncomeTaxNo"]);
                    if (reader["ModifiedBy"] != DBNull.Value)
                        objSupplierMAS.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]);
                    if (reader["ModifiedAt"] != DBNull.Value)
                        objSupplierMAS.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]);
                    if (reader["StreetName"] != DBNull.Value)
                        objSupplierMAS.StreetName = Convert.ToString(reader["StreetName"]);
                    if (reader["Landmark"] != DBNull.Value)
                        objSupplierMAS.Landmark = Convert.ToString(reader["Landmark"]);
                    if (reader["CreatedBy"] != DBNull.Value)
                        objSupplierMAS.CreatedBy = Convert.ToInt32(reader["CreatedBy"]);
                    if (reader["CreatedAt"] != DBNull.Value)
                        objSupplierMAS.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]);
                    if (reader["HospitalId"] != DBNull.Value)
                        objSupplierMAS.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                    if (reader["BranchId"] != DBNull.Value)
                        objSupplierMAS.BranchId = Convert.ToInt32(reader["BranchId"]);
                    if (reader["AccountNo"] != DBNull.Value)
                        objSupplierMAS.AccountNo = Convert.ToInt32(reader["AccountNo"]);
                    if (reader["Village"] != DBNull.Value)
                        objSupplierMAS.Village = Convert.ToInt32(reader["Village"]);
                    if (reader["PayTermsId"] != DBNull.Value)
                        objSupplierMAS.PayTermsId = Convert.ToInt32(reader["PayTermsId"]);
                    if (reader["RTGSCODE"] != DBNull.Value)
                        objSupplierMAS.RTGSCODE = Convert.ToString(reader["RTGSCODE"]);
                    if (reader["SupplierCategory"] != DBNull.Value)
                        objSupplierMAS.SupplierCategory = Convert.ToInt32(reader["SupplierCategory"]);
                    if (reader["IsActive"] != DBNull.Value)
                        objSupplierMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                    // IsDeleted is mapped only by this method; GetByID never sets it.
                    if (reader["IsDeleted"] != DBNull.Value)
                        objSupplierMAS.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                    if (reader["Country"] != DBNull.Value)
                        objSupplierMAS.Country = Convert.ToInt32(reader["Country"]);
                    if (reader["DiscountPer"] != DBNull.Value)
                        objSupplierMAS.DiscountPer = Convert.ToDouble(reader["DiscountPer"]);
                    if (reader["IFSC"] != DBNull.Value)
                        objSupplierMAS.IFSC = Convert.ToString(reader["IFSC"]);
                    if (reader["GSTNO"] != DBNull.Value)
                        objSupplierMAS.GSTNO = Convert.ToString(reader["GSTNO"]);
                    if (reader["ReBankAcNo"] != DBNull.Value)
                        objSupplierMAS.ReBankAcNo = Convert.ToString(reader["ReBankAcNo"]);
                    // SupplierCatName is read only here and no write method sends it, so its value
                    // comes solely from the procedures that feed this mapper.
                    if (reader["SupplierCatName"] != DBNull.Value)
                        objSupplierMAS.SupplierCatName = Convert.ToString(reader["SupplierCatName"]);
                    if (reader["DeliveryTermsId"] != DBNull.Value)
                        objSupplierMAS.DeliveryTermsId = Convert.ToInt32(reader["DeliveryTermsId"]);
                    if (reader["OtherTermsId"] != DBNull.Value)
                        objSupplierMAS.OtherTermsId = Convert.ToInt32(reader["OtherTermsId"]);


                    // Added only after every field is set. A conversion failure part way through a
                    // row leaves that row out and aborts the whole read, so callers never receive
                    // a partial list.
                    listSupplierMAS.Add(objSupplierMAS);
                }
            }
            catch (SqlException sqlEx)
            {
                // A SqlException raised while reading is replaced by the shared database message
                // without the original. The calling method's general catch then wraps that
                // Exception once more.
                throw new Exception(ERPExceptionlog.DbException);
            }

            catch (Exception ex)
            {
                // Other failures, such as an InvalidCastException from a column whose value does
                // not convert, keep their message and the original as InnerException.
                throw new Exception(ex.Message, ex);
            }


            // Holds one DTO per row read, or none when the reader had no rows.
            return listSupplierMAS;
        }
    }
}
