/*
 * Reads and writes manufacturer master records through stored procedures, with ManufactureMASDTO
 * as the in-memory shape of one record. Each internal method opens its own connection from
 * DataFactory, builds a stored-procedure command, runs it and closes the connection. No connection
 * or state is shared between calls, so they can be made in any order. Create and Update send the
 * DTO fields as named parameters; GetByID maps one result row directly, while List hands the
 * reader to a private overload that skips NULL columns and tolerates four optional columns. Every
 * method turns a SqlException into a plain Exception carrying ERPExceptionlog.DbException, and
 * rewraps any other error with its message kept.
 */
using CoreDomain;
using PlatformBaseLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Holds no fields: every method is self-contained and opens and releases its own connection,
    /// so one instance can serve any number of calls.
    /// </summary>
    public class ManufactureMASDBMgr{
        /// <summary>
        /// Inserts a record through CREATEManufactureMAS and returns the number the procedure hands
        /// back as its scalar result. That number is also written into objManufactureMAS.Id, so the
        /// caller's DTO is changed in place. The incoming Id is still sent as a parameter, but
        /// whatever it holds, the scalar result replaces it.
        /// </summary>
        internal int Create(ManufactureMASDTO objManufactureMAS)
        {
            // Declared outside the try so that the finally block can still reach the connection
            // after the using block has ended.
            IDbConnection dbConnection = null;
            IDbCommand dbCmd = null;
            try
            {
                
                // The using disposes the connection when the block ends, whether it ends normally
                // or by an exception.
                using (dbConnection = DataFactory.CreateConnection())
                {
                    dbConnection.Open();
                    
                    using (dbCmd = DataFactory.CreateCommand("CREATEManufactureMAS", dbConnection))
                    {
                        // Each value is passed under the string name given here. Renaming a DTO
                        // property does not change what the procedure receives, but changing the
                        // string does.
                        dbCmd.CommandType = CommandType.StoredProcedure; 
            	  		dbCmd.Parameters.Add(DataFactory.CreateParameter("Id",  objManufactureMAS.Id ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("Code",  objManufactureMAS.Code ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("Name",  objManufactureMAS.Name ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("Address",  objManufactureMAS.Address ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("StreetName",  objManufactureMAS.StreetName ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("Landmark",  objManufactureMAS.Landmark ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("Country",  objManufactureMAS.Country ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("City",  objManufactureMAS.City ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("State",  objManufactureMAS.State ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("Pin",  objManufactureMAS.Pin ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("ContactPerson",  objManufactureMAS.ContactPerson ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("ContactDesignation",  objManufactureMAS.ContactDesignation ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("Phone",  objManufactureMAS.Phone ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("Email",  objManufactureMAS.Email ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("Web",  objManufactureMAS.Web ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("BankName",  objManufactureMAS.BankName ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("BankBranch",  objManufactureMAS.BankBranch ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("BankAcNo",  objManufactureMAS.BankAcNo ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("IFSC",  objManufactureMAS.IFSC ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("Note",  objManufactureMAS.Note ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy",  objManufactureMAS.ModifiedBy ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt",  objManufactureMAS.ModifiedAt ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy",  objManufactureMAS.CreatedBy ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt",  objManufactureMAS.CreatedAt ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("HospitalId",  objManufactureMAS.HospitalId ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("BranchId",  objManufactureMAS.BranchId ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("IsActive",  objManufactureMAS.IsActive ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("ReBankAcNo",  objManufactureMAS.ReBankAcNo ));
				// EntityId is sent only on insert; Update below does not pass it.
				dbCmd.Parameters.Add(DataFactory.CreateParameter("EntityId",  objManufactureMAS.EntityId ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("SwiftCode",  objManufactureMAS.SwiftCode ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("IecCode",  objManufactureMAS.IecCode ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("CdscApproval",  objManufactureMAS.CdscApproval ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("TagUnit",  objManufactureMAS.TagUnit ));
				

                        // ExecuteScalar yields the first column of the first row. If the procedure
                        // returns no row it yields null, which Convert.ToInt32 turns into 0, so Id
                        // becomes 0. A DBNull value there would instead make Convert throw, and
                        // that lands in the general catch.
                        objManufactureMAS.Id = Convert.ToInt32(dbCmd.ExecuteScalar());
                        
                    }
                }
                
            }
            catch (SqlException dbException)
            {
                // SqlException is caught first because it derives from Exception. The replacement
                // carries only the message from ERPExceptionlog.DbException and no inner
                // exception, so the server's own error text does not reach the caller through it.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception e)
            {
                // Any other failure, such as a conversion error, is rethrown with its own message
                // and the original kept as InnerException. An exception thrown from the
                // SqlException handler above is not caught again here.
                throw new Exception(e.Message, e);
            }
            finally
            {
                // Runs on both success and failure. On the normal path the using has already
                // disposed the connection, so this only closes it when it is still reported open.
                if (dbConnection.State == ConnectionState.Open)
                {
                    dbConnection.Close();
                }
            }
            // Reached only when no exception escaped, so the value returned is the one assigned
            // from the scalar result.
            return objManufactureMAS.Id;
        }

/// <summary>
/// Sends the record's fields, including its Id, to UPDATEManufactureMAS and reports success from
/// the procedure's scalar result.
/// </summary>
internal bool Update(ManufactureMASDTO objManufactureMAS)
        {
            IDbConnection dbConnection = null;
            IDbCommand dbCmd = null;
            // Stays 0 unless the procedure returns a number, so a missing result means false.
            int localRetValue = 0;
            try
            {
                using (dbConnection = DataFactory.CreateConnection())
                {
                    dbConnection.Open();
                    
                    using (dbCmd = DataFactory.CreateCommand("UPDATEManufactureMAS", dbConnection))
                    {
                        dbCmd.CommandType = CommandType.StoredProcedure; 
            	  		dbCmd.Parameters.Add(DataFactory.CreateParameter("Id",  objManufactureMAS.Id ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("Code",  objManufactureMAS.Code ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("Name",  objManufactureMAS.Name ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("Address",  objManufactureMAS.Address ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("StreetName",  objManufactureMAS.StreetName ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("Landmark",  objManufactureMAS.Landmark ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("Country",  objManufactureMAS.Country ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("City",  objManufactureMAS.City ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("State",  objManufactureMAS.State ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("Pin",  objManufactureMAS.Pin ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("ContactPerson",  objManufactureMAS.ContactPerson ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("ContactDesignation",  objManufactureMAS.ContactDesignation ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("Phone",  objManufactureMAS.Phone ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("Email",  objManufactureMAS.Email ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("Web",  objManufactureMAS.Web ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("BankName",  objManufactureMAS.BankName ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("BankBranch",  objManufactureMAS.BankBranch ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("BankAcNo",  objManufactureMAS.BankAcNo ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("IFSC",  objManufactureMAS.IFSC ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("Note",  objManufactureMAS.Note ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("ModifiedBy",  objManufactureMAS.ModifiedBy ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("ModifiedAt",  objManufactureMAS.ModifiedAt ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("CreatedBy",  objManufactureMAS.CreatedBy ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("CreatedAt",  objManufactureMAS.CreatedAt ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("HospitalId",  objManufactureMAS.HospitalId ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("BranchId",  objManufactureMAS.BranchId ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("IsActive",  objManufactureMAS.IsActive ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("ReBankAcNo",  objManufactureMAS.ReBankAcNo ));
				// EntityId, which Create sends between ReBankAcNo and SwiftCode, is not sent here.
				dbCmd.Parameters.Add(DataFactory.CreateParameter("SwiftCode",  objManufactureMAS.SwiftCode ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("IecCode",  objManufactureMAS.IecCode ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("CdscApproval",  objManufactureMAS.CdscApproval ));
				dbCmd.Parameters.Add(DataFactory.CreateParameter("TagUnit",  objManufactureMAS.TagUnit ));
				

                        // Worked example: a scalar of 1 gives localRetValue 1 and true, while 0 or
                        // a null result gives 0 and false. Any value above zero counts as success.
                        localRetValue = Convert.ToInt32(dbCmd.ExecuteScalar());
                        
                    }
                }
                
            }
            catch (SqlException dbException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            finally
            {
                if (dbConnection.State == ConnectionState.Open)
                {
                    dbConnection.Close();
                }
            }
            return (localRetValue > 0)?true:false;
        }
		
        /// <summary>
        /// Loads one record by Id through GETManufactureMASByID and returns null when the procedure
        /// yields no row. Unlike the private List overload, it reads every column without a DBNull
        /// check and expects SwiftCode, IecCode, CdscApproval and TagUnit to be present.
        /// </summary>
        internal ManufactureMASDTO GetByID(int Id)
        {
            IDbConnection dbConnection = null;
            IDbCommand dbCmd = null;
	    IDataReader reader=null;
            ManufactureMASDTO retValue = null;
            
            try
            {
                using (dbConnection = DataFactory.CreateConnection())
                {
                    // The check only avoids calling Open on a connection that is already open.
                    if(dbConnection.State == ConnectionState.Closed)
                    {
                        dbConnection.Open();
                    }
                    using (dbCmd = DataFactory.CreateCommand("GETManufactureMASByID", dbConnection))
                    {
                        dbCmd.CommandType = CommandType.StoredProcedure; 
            	  		dbCmd.Parameters.Add(DataFactory.CreateParameter("Id",  Id ));
				
                        // The reader is read to the end inside the command's using block, before
                        // the command and connection are released.
                        reader  = dbCmd.ExecuteReader();
                        // Each row replaces retValue with a new DTO, so if the procedure returns
                        // several rows the last one wins. With no rows, retValue stays null.
                        while(reader.Read())
		        {
	                        retValue = new ManufactureMASDTO();

		                 // Convert.ToString maps a database NULL to an empty string, but
		                 // Convert.ToInt32, ToDateTime and ToBoolean throw on one. A NULL in Id,
		                 // Country, City, State, the audit columns, HospitalId, BranchId, IsActive
		                 // or CdscApproval therefore fails the whole call through the general
		                 // catch.
		                 retValue.Id = Convert.ToInt32(reader["Id"]); 
            		          retValue.Code = Convert.ToString(reader["Code"]); 
            		          retValue.Name = Convert.ToString(reader["Name"]); 
            		          retValue.Address = Convert.ToString(reader["Address"]); 
            		          retValue.StreetName = Convert.ToString(reader["StreetName"]); 
            		          retValue.Landmark = Convert.ToString(reader["Landmark"]); 
            		          retValue.Country = Convert.ToInt32(reader["Country"]); 
            		          retValue.City = Convert.ToInt32(reader["City"]); 
            		          retValue.State = Convert.ToInt32(reader["State"]); 
            		          retValue.Pin = Convert.ToString(reader["Pin"]); 
            		          retValue.ContactPerson = Convert.ToString(reader["ContactPerson"]); 
            		          retValue.ContactDesignation = Convert.ToString(reader["ContactDesignation"]); 
            		          retValue.Phone = Convert.ToString(reader["Phone"]); 
            		          retValue.Email = Convert.ToString(reader["Email"]); 
            		          retValue.Web = Convert.ToString(reader["Web"]); 
            		          retValue.BankName = Convert.ToString(reader["BankName"]); 
            		          retValue.BankBranch = Convert.ToString(reader["BankBranch"]); 
            		          retValue.BankAcNo = Convert.ToString(reader["BankAcNo"]); 
            		          retValue.IFSC = Convert.ToString(reader["IFSC"]); 
            		          retValue.Note = Convert.ToString(reader["Note"]); 
            		          retValue.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]); 
            		          retValue.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]); 
            		          retValue.CreatedBy = Convert.ToInt32(reader["CreatedBy"]); 
            		          retValue.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]); 
            		          retValue.HospitalId = Convert.ToInt32(reader["HospitalId"]); 
            		          retValue.BranchId = Convert.ToInt32(reader["BranchId"]); 
            		          // IsDeleted is not read here, so the returned DTO keeps whatever
            		          // value a new ManufactureMASDTO holds for it.
            		          retValue.IsActive = Convert.ToBoolean(reader["IsActive"]); 
            		          retValue.ReBankAcNo = Convert.ToString(reader["ReBankAcNo"]); 
            		          retValue.SwiftCode = Convert.ToString(reader["SwiftCode"]); 
            		          retValue.IecCode = Convert.ToString(reader["IecCode"]); 
            		          retValue.CdscApproval = Convert.ToBoolean(reader["CdscApproval"]); 
            		          retValue.TagUnit = Convert.ToString(reader["TagUnit"]); 
            		  }

                    }
                }
                
            }
            catch (SqlException dbException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            finally
            {
                if (dbConnection.State == ConnectionState.Open)
                {
                    dbConnection.Close();
                }
            }
            // Null when no row came back.
            return retValue;
        }

        /// <summary>
        /// Returns every record that ListManufactureMAS yields, as mapped by the private overload.
        /// An empty result gives an empty list, not null.
        /// </summary>
        internal List<ManufactureMASDTO> List()
        {
            // Starts null but is replaced by the overload's list before any normal return.
            List<ManufactureMASDTO> retValue = null;
            IDbConnection dbConnection = null;
            IDbCommand dbCmd = null;
            try
            {
                using (dbConnection = DataFactory.CreateConnection())
                {
                    dbConnection.Open();
                    using (dbCmd = DataFactory.CreateCommand("ListManufactureMAS", dbConnection))
                    {
                        dbCmd.CommandType = CommandType.StoredProcedure;
                        // The reader must be consumed here, while the command and connection are
                        // still open. Moving the mapping outside these blocks would read from a
                        // closed connection.
                        IDataReader reader = dbCmd.ExecuteReader();
                        retValue = List(reader);
                    }
                }
                // Returning inside the try still runs the finally block before control leaves.
                return retValue;
            }
            catch (SqlException dbException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            finally
            {
                if (dbConnection.State == ConnectionState.Open)
                {
                    dbConnection.Close();
                }
            }
        }
		
		/// <summary>
		/// Calls DELETEManufactureMASByID for the given id and returns true only when the
		/// procedure's scalar result is above zero.
		/// </summary>
		internal bool Delete(int id)
        {
            IDbConnection dbConnection = null;
            IDbCommand dbCmd = null;
			bool RetValue = false;
            try
            {
                using (dbConnection = DataFactory.CreateConnection())
                {
                    if (dbConnection.State == ConnectionState.Closed)
                    {
                        dbConnection.Open();
                    }
                    using (dbCmd = DataFactory.CreateCommand("DELETEManufactureMASByID", dbConnection))
                    {
                        dbCmd.CommandType = CommandType.StoredProcedure;
                        dbCmd.Parameters.Add(DataFactory.CreateParameter("Id", id));

                        // Worked example: a scalar of 1 gives true, and 0 gives false. A null
                        // scalar converts to 0 and also gives false, while a DBNull would throw
                        // and be rewrapped by the general catch.
                        if (Convert.ToInt32(dbCmd.ExecuteScalar()) > 0)
                        {
                            RetValue = true;
                        }
                    }
                }

            }
            catch (SqlException dbException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            finally
            {
                if (dbConnection.State == ConnectionState.Open)
                {
                    dbConnection.Close();
                }
            }
            return RetValue;
        }
		
		/// <summary>
		/// Calls ActiveManufactureMASByID with the id and the Status flag, and returns true when
		/// the scalar result is above zero. Status is passed through unchanged, so the one method
		/// serves both true and false.
		/// </summary>
		internal bool Active(int id, bool Status)
        {
            IDbConnection dbConnection = null;
            IDbCommand dbCmd = null;
			bool RetValue = false;
            try
            {
                using (dbConnection = DataFactory.CreateConnection())
                {
                    if (dbConnection.State == ConnectionState.Closed)
                    {
                        dbConnection.Open();
                    }
                    using (dbCmd = DataFactory.CreateCommand("ActiveManufactureMASByID", dbConnection))
                    {
                        dbCmd.CommandType = CommandType.StoredProcedure;
                        dbCmd.Parameters.Add(DataFactory.CreateParameter("Id", id));
dbCmd.Parameters.Add(DataFactory.CreateParameter("Status", Status));

                        // Same success rule as Delete: any positive scalar means true, and null or
                        // 0 means false.
                        if (Convert.ToInt32(dbCmd.ExecuteScalar()) > 0)
                        {
                            RetValue = true;
                        }
                    }
                }

            }
            catch (SqlException dbException)
            {
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            finally
            {
                if (dbConnection.State == ConnectionState.Open)
                {
                    dbConnection.Close();
                }
            }
            return RetValue;
        }
		
        /// <summary>
        /// Maps every row of an open reader into a DTO and collects them in reader order. A column
        /// whose value is DBNull is skipped, leaving that DTO property as the new object holds it.
        /// The last four columns are read only when the result set contains them, so a procedure
        /// returning fewer columns still maps.
        /// </summary>
        private List<ManufactureMASDTO> List(IDataReader reader)
        {
            List<ManufactureMASDTO> retValue = new List<ManufactureMASDTO>();
            ManufactureMASDTO dTO = null;
            // The schema is fetched once, before the first Read, and reused for every row to test
            // which optional columns exist.
            var schemaTable = reader.GetSchemaTable();
            try
            {
                // With no rows the loop ends at once and the empty list is returned.
                while (reader.Read())
                {
		    dTO = new ManufactureMASDTO();

		    // If any of these directly indexed columns is missing from the result, the indexer
		    // throws and the general catch rewraps the error. Only the four columns tested against
		    // schemaTable below may be absent.
		    if( reader["Id"] != DBNull.Value)
		    {  
		        dTO.Id = Convert.ToInt32(reader["Id"]); 
		    }
            		    if( reader["Code"] != DBNull.Value)
		    {  
		        dTO.Code = Convert.ToString(reader["Code"]); 
		    }
            		    if( reader["Name"] != DBNull.Value)
		    {  
		        dTO.Name = Convert.ToString(reader["Name"]); 
		    }
            		    if( reader["Address"] != DBNull.Value)
		    {  
		        dTO.Address = Convert.ToString(reader["Address"]); 
		    }
            		    if( reader["StreetName"] != DBNull.Value)
		    {  
		        dTO.StreetName = Convert.ToString(reader["StreetName"]); 
		    }
            		    if( reader["Landmark"] != DBNull.Value)
		    {  
		        dTO.Landmark = Convert.ToString(reader["Landmark"]); 
		    }
            		    if( reader["Country"] != DBNull.Value)
		    {  
		        dTO.Country = Convert.ToInt32(reader["Country"]); 
		    }
            		    if( reader["City"] != DBNull.Value)
		    {  
		        dTO.City = Convert.ToInt32(reader["City"]); 
		    }
            		    if( reader["State"] != DBNull.Value)
		    {  
		        dTO.State = Convert.ToInt32(reader["State"]); 
		    }
            		    if( reader["Pin"] != DBNull.Value)
		    {  
		        dTO.Pin = Convert.ToString(reader["Pin"]); 
		    }
            		    if( reader["ContactPerson"] != DBNull.Value)
		    {  
		        dTO.ContactPerson = Convert.ToString(reader["ContactPerson"]); 
		    }
            		    if( reader["ContactDesignation"] != DBNull.Value)
		    {  
		        dTO.ContactDesignation = Convert.ToString(reader["ContactDesignation"]); 
		    }
            		    if( reader["Phone"] != DBNull.Value)
		    {  
		        dTO.Phone = Convert.ToString(reader["Phone"]); 
		    }
            		    if( reader["Email"] != DBNull.Value)
		    {  
		        dTO.Email = Convert.ToString(reader["Email"]); 
		    }
            		    if( reader["Web"] != DBNull.Value)
		    {  
		        dTO.Web = Convert.ToString(reader["Web"]); 
		    }
            		    if( reader["BankName"] != DBNull.Value)
		    {  
		        dTO.BankName = Convert.ToString(reader["BankName"]); 
		    }
            		    if( reader["BankBranch"] != DBNull.Value)
		    {  
		        dTO.BankBranch = Convert.ToString(reader["BankBranch"]); 
		    }
            		    if( reader["BankAcNo"] != DBNull.Value)
		    {  
		        dTO.BankAcNo = Convert.ToString(reader["BankAcNo"]); 
		    }
            		    if( reader["IFSC"] != DBNull.Value)
		    {  
		        dTO.IFSC = Convert.ToString(reader["IFSC"]); 
		    }
            		    if( reader["Note"] != DBNull.Value)
		    {  
		        dTO.Note = Convert.ToString(reader["Note"]); 
		    }
            		    if( reader["ModifiedBy"] != DBNull.Value)
		    {  
		        dTO.ModifiedBy = Convert.ToInt32(reader["ModifiedBy"]); 
		    }
            		    if( reader["ModifiedAt"] != DBNull.Value)
		    {  
		        dTO.ModifiedAt = Convert.ToDateTime(reader["ModifiedAt"]); 
		    }
            		    if( reader["CreatedBy"] != DBNull.Value)
		    {  
		        dTO.CreatedBy = Convert.ToInt32(reader["CreatedBy"]); 
		    }
            		    if( reader["CreatedAt"] != DBNull.Value)
		    {  
		        dTO.CreatedAt = Convert.ToDateTime(reader["CreatedAt"]); 
		    }
            		    if( reader["HospitalId"] != DBNull.Value)
		    {  
		        dTO.HospitalId = Convert.ToInt32(reader["HospitalId"]); 
		    }
            		    if( reader["BranchId"] != DBNull.Value)
		    {  
		        dTO.BranchId = Convert.ToInt32(reader["BranchId"]); 
		    }
            		    if( reader["IsActive"] != DBNull.Value)
		    {  
		        dTO.IsActive = Convert.ToBoolean(reader["IsActive"]); 
		    }
		    // IsDeleted is read here, but not by GetByID, and must be present in the List result.
		    if( reader["IsDeleted"] != DBNull.Value)
		    {  
		        dTO.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]); 
		    }
            		    if( reader["ReBankAcNo"] != DBNull.Value)
		    {  
		        dTO.ReBankAcNo = Convert.ToString(reader["ReBankAcNo"]); 
		    }
            		        // The column match is an exact, case-sensitive string comparison
            		        // against the schema's ColumnName field, repeated for each row. A
            		        // column returned as swiftcode would not be found, and SwiftCode would
            		        // stay unset.
            		        if (schemaTable.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "SwiftCode"))
        		    {
        			if (reader["SwiftCode"] != DBNull.Value) {
        			  dTO.SwiftCode = Convert.ToString(reader["SwiftCode"]); 
        			}
                    }
                    		        if (schemaTable.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "IecCode"))
        		    {
        			if (reader["IecCode"] != DBNull.Value) {
        			  dTO.IecCode = Convert.ToString(reader["IecCode"]); 
        			}
                    }
                    		        if (schemaTable.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "CdscApproval"))
        		    {
        			if (reader["CdscApproval"] != DBNull.Value) {
        			  dTO.CdscApproval = Convert.ToBoolean(reader["CdscApproval"]); 
        			}
                    }
                    		        if (schemaTable.AsEnumerable().Any(c => c.Field<string>("ColumnName") == "TagUnit"))
        		    {
        			if (reader["TagUnit"] != DBNull.Value) {
        			  dTO.TagUnit = Convert.ToString(reader["TagUnit"]); 
        			}
                    }
                    		    
		    // The DTO is added even when every column was NULL.
		    retValue.Add(dTO);
                }
            }
            catch (SqlException dbException)
            {
                // Errors raised while reading rows are caught here first. Because this handler
                // throws a plain Exception, the calling List() method's general catch wraps it
                // once more with the same message.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            // The list is never null, only empty when no rows were read.
            return retValue;
        }

    
	
        
        }
	
	
}
