/*
 * Business-layer CRUD for rules master records. Each method opens an Audit.NET scope named
 * "RulesMaster: " plus the operation, builds its own RulesMasterDBMgr, and returns the manager's
 * result. Create and Update are gated by RulesMasterRules.IsValid, whose message becomes the
 * thrown exception's message. Every failure inside the try is rethrown as a plain Exception around
 * the original, so a caller sees the same exception type whether validation or the data layer
 * failed.
 */
using CoreDomain;
using PlatformDataAccess.DataAccessMgr;
using System;
using System.Collections.Generic;
using Audit.Core;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using CoreRules;

namespace PlatformBusiness.Business
{
    public class RulesMasterBL : IRulesMasterBL

    {
        /// <summary>
        /// On success the manager's new id is stored in objRulesMaster.Id before being returned, so
        /// the caller's DTO is changed in place. A rejected DTO throws before any manager is
        /// created.
        /// </summary>
        public int Create(RulesMasterDTO objRulesMaster)
        {
            string objStringBuilder = null;
            RulesMasterDBMgr objRulesMasterDBMgr = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create($"RulesMaster: Create", () => objRulesMaster))
                {
                    string data = string.Empty;
                    if (RulesMasterRules.IsValid(objRulesMaster, out data))
                    {
                        objRulesMasterDBMgr = new RulesMasterDBMgr();
                        // The assignment happens inside the audit scope, so the lambda target the
                        // scope reads at its close is the DTO that already carries the new Id.
                        objRulesMaster.Id = objRulesMasterDBMgr.Create(objRulesMaster);
                    }
                    else
                        throw new Exception(data);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objRulesMaster.Id;
        }

        /// <summary>
        /// Validation is repeated here, so an update must pass the same rules as a create. The
        /// return value is the manager's bool, unchanged.
        /// </summary>
        public bool Update(RulesMasterDTO objRulesMaster)
        {
            string objStringBuilder = null;
            Boolean result = false;
            RulesMasterDBMgr objRulesMasterDBMgr = null;

            try
            {
                using (AuditScope auditScope = AuditScope.Create($"RulesMaster: Update", () => objRulesMaster))
                {
                    string data = string.Empty;
                    if (RulesMasterRules.IsValid(objRulesMaster, out data))
                    {
                        objRulesMasterDBMgr = new RulesMasterDBMgr();
                        result = objRulesMasterDBMgr.Update(objRulesMaster);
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

        public RulesMasterDTO GetById(int id)
        {
            RulesMasterDTO objRulesMasterDTO = null;
            // Created before the try, unlike the other methods, so an exception from this
            // constructor is not wrapped.
            RulesMasterDBMgr objRulesMasterDBMgr = new RulesMasterDBMgr();           

            try
            {
                using (AuditScope auditScope = AuditScope.Create($"RulesMaster: GetById", () => id))
                {
                    objRulesMasterDTO = objRulesMasterDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objRulesMasterDTO;
        }

        public List<RulesMasterDTO> List()
        {
            List<RulesMasterDTO> RulesMasterList = null;
            RulesMasterDBMgr objRulesMasterDBMgr = null;
            string objStringBuilder = null;
            try
            {
                // The lambda captures the local RulesMasterList rather than a value, so the audit
                // sees null until the manager's list is assigned inside the block.
                using (AuditScope auditScope = AuditScope.Create($"RulesMaster: List", () => RulesMasterList))
                {
                    objStringBuilder = auditScope.EventType;
                    objRulesMasterDBMgr = new RulesMasterDBMgr();
                    RulesMasterList = new List<RulesMasterDTO>();
                    RulesMasterList = objRulesMasterDBMgr.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return RulesMasterList;
        }

        /// <summary>
        /// Deletion runs no rules and passes the id straight to the manager; a false result is
        /// returned, not thrown.
        /// </summary>
        public bool Delete(int id)
        {
            RulesMasterDBMgr objRulesMasterDBMgr = null;
            Boolean result = false;
            try
            {
                using (AuditScope auditScope = AuditScope.Create($"RulesMaster: Delete", () => id))
                {
                    objRulesMasterDBMgr = new RulesMasterDBMgr();
                    result = objRulesMasterDBMgr.Delete(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return result;
        }
    }
}
