/*
 * Validates and writes manufacture contact detail records through ManufactureContactDetailsDBMgr,
 * either one record or a list at a time, and reads or deletes them by id. Every public method runs
 * its work inside an Audit.NET scope. Each one catches any exception and rethrows it as a plain
 * Exception with the same message and the original as inner exception, so callers get one
 * exception type for both validation failures and data access errors. Writes first pass
 * ManufactureContactDetailsRules.IsValid, and a failing record stops the call with the rule's
 * error text. Each operation creates its own data access manager, so no call depends on an earlier
 * one.
 */
using CoreRules;
using PlatformDataAccess.DataAccessMgr;
using CoreDomain;
using GarvenorOnePlatform;
using PlatformDataAccess;
using Audit.Core;

namespace PlatformBusiness.Business
{
    public class ManufactureContactDetailsBL : IManufactureContactDetailsBL
    {
        public static CacheService cache;
        public static AppCache obj;
      

        /// <summary>
        /// Cache connection string, read from PlatformBaseLibrary.DataFactory once per instance as
        /// part of construction.
        /// </summary>
        private String redisCacheURL = PlatformBaseLibrary.DataFactory.GetCacheConnectionstring();

        /// <summary>
        /// Creates the records in list order and stores each new Id from
        /// ManufactureContactDetailsDBMgr.Create back on its DTO. Each record is validated just
        /// before its own insert, so if the third item fails validation, the first two are already
        /// written when the call throws. The return value is 1 whenever no exception is thrown,
        /// even for an empty list, so the assigned Ids are available only on the DTOs themselves.
        /// </summary>
        public int CreateCustom(List<ManufactureContactDetailsDTO> objManufactureContactDetails)
        {
            string strCacheKey = "";
            ManufactureContactDetailsDBMgr objManufactureContactDetailsDBMgr = null;
            try
            {
                // The lambda lets the audit scope read the list when the scope opens and again
                // when it closes, so the saved event can reflect Ids written during the loop.
                using (var audit = AuditScope.Create("ManufactureContactDetails: Create", () => objManufactureContactDetails))
                {
                    string strErr = string.Empty;

                    // A null list fails here with a NullReferenceException, which the catch below
                    // wraps like any other error.
                    for (int i = 0; i < objManufactureContactDetails.Count; i++)
                    {
                        if (ManufactureContactDetailsRules.IsValid(objManufactureContactDetails[i], out strErr))
                        {
                            objManufactureContactDetailsDBMgr =
                                        new ManufactureContactDetailsDBMgr();
                            objManufactureContactDetails[i].Id =
                                       objManufactureContactDetailsDBMgr.Create(objManufactureContactDetails[i]);
                        }
                        else
                        {
                            // Thrown inside the try, so it reaches the caller wrapped by the catch
                            // below, with the same message and this exception as inner.
                            throw new Exception(strErr);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // The outer type is always Exception, so callers that need the original type must
                // look at InnerException.
                throw new Exception(ex.Message, ex);
            }


            return 1;
        }

        /// <summary>
        /// Updates each record in list order after validating it, and writes the int returned by
        /// ManufactureContactDetailsDBMgr.Update into that DTO's Id. As in CreateCustom, a
        /// validation failure midway leaves the earlier records already updated. The method returns
        /// 1 whenever it completes.
        /// </summary>
        public int UpdateCustom(List<ManufactureContactDetailsDTO> objManufactureContactDetails)
        {
            string strCacheKey = "";
            ManufactureContactDetailsDBMgr objManufactureContactDetailsDBMgr = null;
            try
            {
                using (var audit = AuditScope.Create("ManufactureContactDetails: Create", () => objManufactureContactDetails))
                {
                    string strErr = string.Empty;

                    for (int i = 0; i < objManufactureContactDetails.Count; i++)
                    {
                        if (ManufactureContactDetailsRules.IsValid(objManufactureContactDetails[i], out strErr))
                        {
                            objManufactureContactDetailsDBMgr =
                                        new ManufactureContactDetailsDBMgr();
                            objManufactureContactDetails[i].Id =
                                       objManufactureContactDetailsDBMgr.Update(objManufactureContactDetails[i]);
                        }
                        else
                        {
                            throw new Exception(strErr);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }


            return 1;
        }
        /// <summary>
        /// Validates one record, inserts it, sets the new Id on the passed DTO and returns that
        /// same Id.
        /// </summary>
        public int Create(ManufactureContactDetailsDTO objManufactureContactDetails)
        {
            string strCacheKey = "";
            ManufactureContactDetailsDBMgr objManufactureContactDetailsDBMgr = null;
            try
            {
                using (var audit = AuditScope.Create("ManufactureContactDetails: Create", () => objManufactureContactDetails))
                {
                    string strErr = string.Empty;
                    if (ManufactureContactDetailsRules.IsValid(objManufactureContactDetails, out strErr))
                    {
                        objManufactureContactDetailsDBMgr =
                                    new ManufactureContactDetailsDBMgr();
                        objManufactureContactDetails.Id =
                                   objManufactureContactDetailsDBMgr.Create(objManufactureContactDetails);
                    }
                    else
                    {
                        throw new Exception(strErr);
                    }

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }


            return objManufactureContactDetails.Id;
        }

        /// <summary>
        /// Validates and updates one record and returns the int from
        /// ManufactureContactDetailsDBMgr.Update unchanged; unlike UpdateCustom, it leaves the
        /// DTO's Id as it was.
        /// </summary>
        public int Update(ManufactureContactDetailsDTO objManufactureContactDetails)
        {
            string strCacheKey = "";
            int i = 0;
            ManufactureContactDetailsDBMgr objManufactureContactDetailsDBMgr = null;
            try
            {
                using (var audit = AuditScope.Create("ManufactureContactDetails: Update", () => objManufactureContactDetails))
                {
                    string strErr = string.Empty;
                    if (ManufactureContactDetailsRules.IsValid(objManufactureContactDetails, out strErr))
                    {
                        objManufactureContactDetailsDBMgr =
                                    new ManufactureContactDetailsDBMgr();
                        i =
                                   objManufactureContactDetailsDBMgr.Update(objManufactureContactDetails);
                    }
                    else
                    {
                        throw new Exception(strErr);
                    }

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }


            return i;
        }

        /// <summary>
        /// Returns a list rather than a single DTO: whatever list
        /// ManufactureContactDetailsDBMgr.GetByID yields for the id. The manager is built before
        /// the try, so an exception from its constructor is not wrapped by the catch.
        /// </summary>
        public List<ManufactureContactDetailsDTO> GetById(int id)
        {
            List<ManufactureContactDetailsDTO> objManufactureContactDetails = null;
            ManufactureContactDetailsDTO objManufactureContactDetailsDTO = null;
            ManufactureContactDetailsDBMgr objManufactureContactDetailsDBMgr = new ManufactureContactDetailsDBMgr();
            String eventype;
            try
            {
                using (var audit = AuditScope.Create("ManufactureContactDetails: GetById", () => id))
                {
                    eventype = audit.EventType;
                    objManufactureContactDetailsDBMgr =
                        new ManufactureContactDetailsDBMgr();
                    objManufactureContactDetails = new List<ManufactureContactDetailsDTO>();
                    objManufactureContactDetails =
                                   objManufactureContactDetailsDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }


            return objManufactureContactDetails;
        }

        /// <summary>
        /// Returns the records from ManufactureContactDetailsDBMgr.List. The audit lambda reads the
        /// local list, which is null when the scope opens and holds the result by the time the
        /// scope closes.
        /// </summary>
        public List<ManufactureContactDetailsDTO> List()
        {
            List<ManufactureContactDetailsDTO> ManufactureContactDetailsList = null;
            ManufactureContactDetailsDBMgr objManufactureContactDetailsDBMgr = null;
            String eventype;
            try
            {
                using (var audit = AuditScope.Create("ManufactureContactDetails: List", () => ManufactureContactDetailsList))
                {
                    eventype = audit.EventType;
                    objManufactureContactDetailsDBMgr =
                        new ManufactureContactDetailsDBMgr();
                    ManufactureContactDetailsList = new List<ManufactureContactDetailsDTO>();
                    ManufactureContactDetailsList =
                                   objManufactureContactDetailsDBMgr.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }


            return ManufactureContactDetailsList;
        }

        /// <summary>
        /// Deletes by id and returns the bool from the data access Delete; nothing is validated or
        /// looked up first.
        /// </summary>
        public bool Delete(int id)
        {
            ManufactureContactDetailsDBMgr objManufactureContactDetailsDBMgr = null;
            bool blResult = false;

            try
            {
                using (var audit = AuditScope.Create("ManufactureContactDetails: Delete", () => id))
                {

                    objManufactureContactDetailsDBMgr =
                        new ManufactureContactDetailsDBMgr();
                    blResult =
                                    objManufactureContactDetailsDBMgr.Delete(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return blResult;
        }


    }
}
