/*
 * Business-layer entry points for rate contract mapping records. Each public method opens an
 * Audit.NET scope named after the operation and forwards the call to a newly built
 * RateContractMappingMAPDBMgr, returning what that manager gives back. Writes first go through
 * RateContractMappingMAPRules.IsValid, and a rejection becomes an exception carrying the rule's
 * message. Any failure inside the try block is rethrown as a plain Exception with the same message
 * and the original kept as InnerException, so callers must look there for the original type.
 * Nothing is kept between calls.
 */
using System;
using System.Collections.Generic;
using CoreDomain;
using PlatformDataAccess.DataAccessMgr;
using Audit.Core;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using CoreRules;

namespace PlatformBusiness.Business
{
    public class RateContractMappingMAPBL : IRateContractMappingMAPBL
    {
        /// <summary>
        /// Validates and persists the batch in list order, handling one item at a time and
        /// overwriting each item's Id with the value the data manager's Create returns. If item 2
        /// of 3 fails validation, item 1 has already been passed to Create and keeps its new Id,
        /// while items 2 and 3 are left untouched. An empty list skips the loop and still returns
        /// 1; a null list fails at Count and surfaces as the wrapped Exception.
        /// </summary>
        public int Create(List<RateContractMappingMAPDTO> objRateContractDTO)
        {
            string objStringBuilder = null;
            RateContractMappingMAPDBMgr objRateContractMappingMAPDBMgr = null;
            try
            {
                // The audit target is a lambda over the caller's list, so whenever the scope reads
                // it, it sees the same objects whose Ids the loop assigns.
                using (AuditScope auditScope = AuditScope.Create($"RateContractMappingMAP: Create", () => objRateContractDTO))
                {
                    string data = string.Empty;
                    for (int i = 0; i < objRateContractDTO.Count; i++)
                    {
                        if (RateContractMappingMAPRules.IsValid(objRateContractDTO[i], out data))
                        {
                            objRateContractMappingMAPDBMgr = new RateContractMappingMAPDBMgr();
                            objRateContractDTO[i].Id = objRateContractMappingMAPDBMgr.Create(objRateContractDTO[i]);
                        }
                        else
                            throw new Exception(data);
                    }
                }
            }
            catch (Exception ex)
            {
                // The validation exception thrown inside the scope is caught here too, so rule
                // rejections and data-layer failures both reach the caller as type Exception with
                // an unchanged message.
                throw new Exception(ex.Message, ex);
            }
            // The fixed value means only that no item failed; the created Ids are read from the
            // DTOs in the caller's list.
            return 1;
        }

        /// <summary>
        /// A rule rejection throws before any data manager exists, so nothing is written; otherwise
        /// the manager's bool is returned unchanged.
        /// </summary>
        public bool Update(RateContractMappingMAPDTO objRateContractDTO)
        {
            string objStringBuilder = null;
            Boolean result = false;
            RateContractMappingMAPDBMgr objRateContractMappingMAPDBMgr = null;

            try
            {
                using (AuditScope auditScope = AuditScope.Create($"RateContractMappingMAP: Update", () => objRateContractDTO))
                {
                    string data = string.Empty;
                    if (RateContractMappingMAPRules.IsValid(objRateContractDTO, out data))
                    {
                        objRateContractMappingMAPDBMgr = new RateContractMappingMAPDBMgr();
                        result = objRateContractMappingMAPDBMgr.Update(objRateContractDTO);
                    }
                    else
                        throw new Exception(data);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }

        public List<RateContractMappingMAPDTO> List()
        {
            List<RateContractMappingMAPDTO> RateContractMAPList = null;
            RateContractMappingMAPDBMgr objRateContractMappingMAPDBMgr = null;
            string objStringBuilder = null;
            try
            {
                // The lambda reads RateContractMAPList, which is null when the scope opens and
                // holds the manager's list once the block ends, so what the audit sees depends on
                // when it reads the target.
                using (AuditScope auditScope = AuditScope.Create($"RateContractMappingMAP: List", () => RateContractMAPList))
                {
                    objStringBuilder = auditScope.EventType;
                    objRateContractMappingMAPDBMgr = new RateContractMappingMAPDBMgr();
                    RateContractMAPList = new List<RateContractMappingMAPDTO>();
                    RateContractMAPList = objRateContractMappingMAPDBMgr.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return RateContractMAPList;
        }
        public RateContractMappingMAPDTO GetByRateContractId(int Id)
        {
            RateContractMappingMAPDTO RateContractMAPList = null;
            // Built before the try, so an exception from this constructor reaches the caller
            // without the Exception wrapping.
            RateContractMappingMAPDBMgr objRateContractMappingMAPDBMgr = new RateContractMappingMAPDBMgr();
            try
            {
                using (AuditScope auditScope = AuditScope.Create($"RateContractMAP: GetByRateContractId", () => Id))
                {
                    RateContractMAPList = objRateContractMappingMAPDBMgr.GetByRateContractId(Id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return RateContractMAPList;
        }
        public RateContractMappingMAPDTO GetById(int Id)
        {
            RateContractMappingMAPDTO RateContractMAPList = null;
            RateContractMappingMAPDBMgr objRateContractMappingMAPDBMgr = new RateContractMappingMAPDBMgr();
            try
            {
                using (AuditScope auditScope = AuditScope.Create($"RateContractMAS: GetById", () => Id))
                {
                    RateContractMAPList = objRateContractMappingMAPDBMgr.GetById(Id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return RateContractMAPList;
        }
        public bool Delete(int Id)
        {
            RateContractMappingMAPDBMgr objRateContractMappingMAPDBMgr = null;
            bool result = false;
            try
            {
                using (AuditScope auditScope = AuditScope.Create($"RateContractMAS: Delete", () => Id))
                {
                    objRateContractMappingMAPDBMgr = new RateContractMappingMAPDBMgr();
                    result = objRateContractMappingMAPDBMgr.Delete(Id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }
        /// <summary>
        /// Same flow as List, filtered by an item id that is passed through unchanged.
        /// </summary>
        public List<RateContractMappingMAPDTO> GetByItemId(int Id)
        {
            List<RateContractMappingMAPDTO> RateContractMAPList = null;
            RateContractMappingMAPDBMgr objRateContractMappingMAPDBMgr = null;
            string objStringBuilder = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create($"RateContractMAS: GetByItemId", () => RateContractMAPList))
                {
                    objStringBuilder = auditScope.EventType;
                    objRateContractMappingMAPDBMgr = new RateContractMappingMAPDBMgr();
                    RateContractMAPList = new List<RateContractMappingMAPDTO>();
                    RateContractMAPList = objRateContractMappingMAPDBMgr.GetByItemId(Id);                
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return RateContractMAPList;
        }
    }
}
