/*
 * Reads and writes supplier image rows through SupplierImagesMASDBMgr. Each method opens an
 * Audit.NET scope named after the operation, builds its own data manager, makes one call and
 * returns the result, so nothing is kept between calls. Create and Update first check the DTO with
 * SupplierImagesMASRules.IsValid and throw its message when the check fails. Any exception,
 * including that one, is rethrown as a plain Exception with the same message and the original as
 * InnerException.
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
    public class SupplierImagesMASBL : ISupplierImagesMASBL
    {
        /// <summary>
        /// Returns the image rows the data layer lists for SupplierId, with no further filtering
        /// here.
        /// </summary>
        public  List<SupplierImagesMASDTO> ListSupplierImagesMASBySupplierMASIdCustom(int SupplierId)
        {
            List<SupplierImagesMASDTO> SupplierImagesMASList = null;
            SupplierImagesMASDBMgr objSupplierImagesMASDBMgr = null;
            string strEventType = null;
            try
            {
                // The target getter closes over the local, so the scope reads the list assigned in
                // the block rather than the initial null.
                using (AuditScope auditScope = AuditScope.Create("SupplierImagesMAS: List", () => SupplierImagesMASList))
                {
                    strEventType = auditScope.EventType;
                    objSupplierImagesMASDBMgr = new PlatformDataAccess.DataAccessMgr.SupplierImagesMASDBMgr();
                    SupplierImagesMASList = new List<SupplierImagesMASDTO>();
                    SupplierImagesMASList = objSupplierImagesMASDBMgr.ListSupplierImagesMASBySupplierMASID(SupplierId);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return SupplierImagesMASList;
        }
        /// <summary>
        /// Returns the data-layer id and also writes it into the DTO's Id, so the caller's object
        /// carries the new id afterwards.
        /// </summary>
        public int Create(SupplierImagesMASDTO objSupplierImagesMAS)
        {
            string strEventType = null;
            SupplierImagesMASDBMgr objSupplierImagesMASDBMgr = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("SupplierImagesMAS: Create", () => objSupplierImagesMAS))
                {
                    string validationMessage = string.Empty;
                    if (SupplierImagesMASRules.IsValid(objSupplierImagesMAS, out validationMessage))
                    {
                        objSupplierImagesMASDBMgr = new PlatformDataAccess.DataAccessMgr.SupplierImagesMASDBMgr();
                        objSupplierImagesMAS.Id = objSupplierImagesMASDBMgr.Create(objSupplierImagesMAS);
                    }
                    else
                    {
                        // Thrown inside the try, so the catch wraps it again; the caller sees the
                        // validation text as Message and this exception as InnerException.
                        throw new Exception(validationMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objSupplierImagesMAS.Id;
        }

        /// <summary>
        /// Applies the same validation as Create; the bool comes from the data layer unchanged.
        /// </summary>
        public bool Update(SupplierImagesMASDTO objSupplierImagesMAS)
        {
            string strEventType = null;
            bool bResult = false;
            SupplierImagesMASDBMgr objSupplierImagesMASDBMgr = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("SupplierImagesMAS: Update", () => objSupplierImagesMAS))
                {
                    string validationMessage = string.Empty;
                    if (SupplierImagesMASRules.IsValid(objSupplierImagesMAS, out validationMessage))
                    {
                        objSupplierImagesMASDBMgr = new PlatformDataAccess.DataAccessMgr.SupplierImagesMASDBMgr();
                        bResult = objSupplierImagesMASDBMgr.Update(objSupplierImagesMAS);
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

        public SupplierImagesMASDTO GetById(int id)
        {
            SupplierImagesMASDTO objSupplierImagesMAS = null;
            // Built before the try, so an exception from this constructor is not wrapped the way
            // the other failures are.
            SupplierImagesMASDBMgr objSupplierImagesMASDBMgr = new PlatformDataAccess.DataAccessMgr.SupplierImagesMASDBMgr();
            try
            {
                // Only the id is given to the scope as its target.
                using (AuditScope auditScope = AuditScope.Create("SupplierImagesMAS: GetById", () => id))
                {
                    objSupplierImagesMAS = objSupplierImagesMASDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objSupplierImagesMAS;
        }

        /// <summary>
        /// Returns every image row from the data layer without filtering.
        /// </summary>
        public List<SupplierImagesMASDTO> List()
        {
            List<SupplierImagesMASDTO> SupplierImagesMASList = null;
            SupplierImagesMASDBMgr objSupplierImagesMASDBMgr = null;
            string strEventType = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("SupplierImagesMAS: List", () => SupplierImagesMASList))
                {
                    strEventType = auditScope.EventType;
                    objSupplierImagesMASDBMgr = new PlatformDataAccess.DataAccessMgr.SupplierImagesMASDBMgr();
                    SupplierImagesMASList = new List<SupplierImagesMASDTO>();
                    SupplierImagesMASList = objSupplierImagesMASDBMgr.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return SupplierImagesMASList;
        }

        /// <summary>
        /// Gets its rows from the same data-layer call as
        /// ListSupplierImagesMASBySupplierMASIdCustom, keyed by SupplierId, and returns them as the
        /// data layer gives them.
        /// </summary>
        public List<SupplierImagesMASDTO> ListSupplierImagesMASBySupplierMASId(int SupplierId, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<SupplierImagesMASDTO> SupplierImagesMASList = null;
            SupplierImagesMASDBMgr objSupplierImagesMASDBMgr = null;
            string strEventType = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("SupplierImagesMAS: List", () => SupplierImagesMASList))
                {
                    strEventType = auditScope.EventType;
                    objSupplierImagesMASDBMgr = new PlatformDataAccess.DataAccessMgr.SupplierImagesMASDBMgr();
                    SupplierImagesMASList = new List<SupplierImagesMASDTO>();
                    SupplierImagesMASList = objSupplierImagesMASDBMgr.ListSupplierImagesMASBySupplierMASID(SupplierId);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return SupplierImagesMASList;
        }

        /// <summary>
        /// There is no validation step; the id goes straight to the data layer, and its bool is
        /// returned.
        /// </summary>
        public bool Delete(int id)
        {
            SupplierImagesMASDBMgr objSupplierImagesMASDBMgr = null;
            bool bResult = false;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("SupplierImagesMAS: Delete", () => id))
                {
                    objSupplierImagesMASDBMgr = new PlatformDataAccess.DataAccessMgr.SupplierImagesMASDBMgr();
                    bResult = objSupplierImagesMASDBMgr.Delete(id);
                }
            }
            catch (Exception ex)
            {
                // Uses the same wrapping as every other method: the message is kept, and the
                // original exception becomes InnerException.
                throw new Exception(ex.Message, ex);
            }


            return bResult;
        }

      
    }

}
