/*
 * Handles supplier contact detail rows for the business layer. Each method opens an Audit.NET
 * scope, builds its own SupplierContactDetailsDBMgr and returns that manager's result. Writes pass
 * every DTO through SupplierContactDetailsRules.IsValid before it reaches the data layer;
 * CreateCustom and UpdateCustom do this one item at a time over a list. Any exception is rethrown
 * as a plain Exception with the same message and the original as InnerException.
 */
using System;
using System.Collections.Generic;
using PlatformDataAccess.DataAccessMgr;
using CoreDomain;
using CoreRules;
using PlatformDataAccess;
using Audit.Core;
using static System.Formats.Asn1.AsnWriter;
using static System.Net.WebRequestMethods;
using GarvenorOnePlatform;



namespace PlatformBusiness.Business
{
    public class SupplierContactDetailsBL : ISupplierContactDetailsBL
    {
        /// <summary>
        /// Read from the data factory when each instance is created.
        /// </summary>
        private string redisCacheURL = PlatformBaseLibrary.DataFactory.GetCacheConnectionstring();
        public static CacheService cache;
        public static AppCache obj;

        /// <summary>
        /// Validates and creates the items in list order, setting each item's Id from the data
        /// layer. It returns 1 whenever it finishes, whatever the count: an empty list returns 1
        /// with no writes, and a null list throws before the loop and is wrapped.
        /// </summary>
        public int CreateCustom(List<SupplierContactDetailsDTO> objSupplierContactDetails)
        {
            string strEventType = null;
            SupplierContactDetailsDBMgr objSupplierContactDetailsDBMgr = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("SupplierContactDetails: Create", () => objSupplierContactDetails))
                {
                    string validationMessage = string.Empty;

                    // A failing item stops the loop at that index, and this method does not undo
                    // the creates already made. With three items and the second invalid, only the
                    // first has been created and given an Id.
                    for (int i = 0; i < objSupplierContactDetails.Count; i++)
                    {
                        if (SupplierContactDetailsRules.IsValid(objSupplierContactDetails[i], out validationMessage))
                        {
                            objSupplierContactDetailsDBMgr = new PlatformDataAccess.DataAccessMgr.SupplierContactDetailsDBMgr();
                            objSupplierContactDetails[i].Id = objSupplierContactDetailsDBMgr.Create(objSupplierContactDetails[i]);
                        }
                        else
                        {
                            // Thrown inside the try, so the catch wraps it again; the caller gets
                            // the validation text as Message and this exception as InnerException.
                            throw new Exception(validationMessage);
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
        /// Follows the same item-by-item pattern as CreateCustom and returns 1 on completion. The
        /// int returned by the data layer's Update is stored into each item's Id.
        /// </summary>
        public int UpdateCustom(List<SupplierContactDetailsDTO> objSupplierContactDetails)
        {
            string strEventType = null;
            SupplierContactDetailsDBMgr objSupplierContactDetailsDBMgr = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("SupplierContactDetails: Create", () => objSupplierContactDetails))
                {
                    string validationMessage = string.Empty;

                    // As in CreateCustom, a validation failure part way through leaves the earlier
                    // items already updated.
                    for (int i = 0; i < objSupplierContactDetails.Count; i++)
                    {
                        if (SupplierContactDetailsRules.IsValid(objSupplierContactDetails[i], out validationMessage))
                        {
                            objSupplierContactDetailsDBMgr = new PlatformDataAccess.DataAccessMgr.SupplierContactDetailsDBMgr();
                            objSupplierContactDetails[i].Id = objSupplierContactDetailsDBMgr.Update(objSupplierContactDetails[i]);
                        }
                        else
                        {
                            throw new Exception(validationMessage);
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
        /// Returns the data-layer id and also stores it in the DTO's Id, so the caller's object
        /// carries the new id.
        /// </summary>
        public int Create(SupplierContactDetailsDTO objSupplierContactDetails)
        {
            string strEventType = null;
            SupplierContactDetailsDBMgr objSupplierContactDetailsDBMgr = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("SupplierContactDetails: Create", () => objSupplierContactDetails))
                {
                    string validationMessage = string.Empty;
                    if (SupplierContactDetailsRules.IsValid(objSupplierContactDetails, out validationMessage))
                    {
                        objSupplierContactDetailsDBMgr = new PlatformDataAccess.DataAccessMgr.SupplierContactDetailsDBMgr();
                        objSupplierContactDetails.Id = objSupplierContactDetailsDBMgr.Create(objSupplierContactDetails);
                    }
                    else
                    {
                        throw new Exception(validationMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objSupplierContactDetails.Id;
        }

        /// <summary>
        /// Applies the same validation as Create, then returns the data layer's int unchanged.
        /// </summary>
        public int Update(SupplierContactDetailsDTO objSupplierContactDetails)
        {
            string strEventType = null;
            int bResult = 0;
            SupplierContactDetailsDBMgr objSupplierContactDetailsDBMgr = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("SupplierContactDetails: Update", () => objSupplierContactDetails))
                {
                    string validationMessage = string.Empty;
                    if (SupplierContactDetailsRules.IsValid(objSupplierContactDetails, out validationMessage))
                    {
                        objSupplierContactDetailsDBMgr = new PlatformDataAccess.DataAccessMgr.SupplierContactDetailsDBMgr();
                        bResult = objSupplierContactDetailsDBMgr.Update(objSupplierContactDetails);
                    }
                    else
                    {
                        throw new Exception(validationMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return bResult;
        }

        /// <summary>
        /// Returns a list rather than a single DTO, because the data layer's GetByID for this id
        /// yields a list, which is passed back as is.
        /// </summary>
        public List<SupplierContactDetailsDTO> GetById(int id)
        {
            List<SupplierContactDetailsDTO> SupplierContactDetailsList  = null;
            SupplierContactDetailsDTO objSupplierContactDetails = null;
            // Built before the try, so if this constructor throws, the exception reaches the
            // caller unwrapped; the manager built inside the scope is the one used.
            SupplierContactDetailsDBMgr objSupplierContactDetailsDBMgr = new PlatformDataAccess.DataAccessMgr.SupplierContactDetailsDBMgr();
            string strEventType = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("SupplierContactDetails: GetById", () => id))
                {
                    strEventType = auditScope.EventType;
                    objSupplierContactDetailsDBMgr = new PlatformDataAccess.DataAccessMgr.SupplierContactDetailsDBMgr();
                    SupplierContactDetailsList = new List<SupplierContactDetailsDTO>();
                    
                    SupplierContactDetailsList = objSupplierContactDetailsDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return SupplierContactDetailsList;
        }

        public List<SupplierContactDetailsDTO> List()
        {
            List<SupplierContactDetailsDTO> SupplierContactDetailsList = null;
            SupplierContactDetailsDBMgr objSupplierContactDetailsDBMgr = null;
            string strEventType = null;
            try
            {
                // The getter closes over the local, so the scope reads the loaded list rather than
                // the initial null.
                using (AuditScope auditScope = AuditScope.Create("SupplierContactDetails: List", () => SupplierContactDetailsList))
                {
                    strEventType = auditScope.EventType;
                    objSupplierContactDetailsDBMgr = new PlatformDataAccess.DataAccessMgr.SupplierContactDetailsDBMgr();
                    SupplierContactDetailsList = new List<SupplierContactDetailsDTO>();
                    SupplierContactDetailsList = objSupplierContactDetailsDBMgr.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return SupplierContactDetailsList;
        }

        /// <summary>
        /// There is no validation; the id goes to the data layer, and its bool is returned.
        /// </summary>
        public bool Delete(int id)
        {
            SupplierContactDetailsDBMgr objSupplierContactDetailsDBMgr = null;
            bool bResult = false;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("SupplierContactDetails: Delete", () => id))
                {
                    objSupplierContactDetailsDBMgr = new PlatformDataAccess.DataAccessMgr.SupplierContactDetailsDBMgr();
                    bResult = objSupplierContactDetailsDBMgr.Delete(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }


            return bResult;
        }

      
    }

}
