/*
 * Business-layer operations on roles. Every call opens an Audit.NET scope labelled "Role: " plus
 * the operation name, delegates to a new RoleDBMgr, and rethrows any failure as a plain Exception
 * that keeps the original as InnerException. Create and Update first pass the DTO through
 * RoleRules.IsValid and throw with the rule's message when it fails, so a rejected role never
 * reaches the data manager.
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
    public class RoleBL : IRoleBL
    {
        /// <summary>
        /// The id from the data manager is written into objRole.ID and also returned, so the
        /// caller's DTO and the return value agree. If validation or the insert throws, objRole.ID
        /// keeps whatever value it had before the call.
        /// </summary>
        public int Create(RoleDTO objRole)
        {
            string objStringBuilder = null;
            RoleDBMgr objRoleDBMgr = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create($"Role: Create", () => objRole))
                {
                    string data = string.Empty;
                    if (RoleRules.IsValid(objRole, out data))
                    {
                        objRoleDBMgr = new RoleDBMgr();
                        objRole.ID = objRoleDBMgr.Create(objRole);
                    }
                    else
                        throw new Exception(data);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objRole.ID;
        }

        /// <summary>
        /// Returns the manager's bool as is; a validation failure throws rather than returning
        /// false.
        /// </summary>
        public bool Update(RoleDTO objRole)
        {
            string objStringBuilder = null;
            Boolean result = false;
            RoleDBMgr objRoleDBMgr = null;

            try
            {
                using (AuditScope auditScope = AuditScope.Create($"Role: Update", () => objRole))
                {
                    string data = string.Empty;
                    if (RoleRules.IsValid(objRole, out data))
                    {
                        objRoleDBMgr = new RoleDBMgr();
                        result = objRoleDBMgr.Update(objRole);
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

        public RoleDTO GetById(int id)
        {
            RoleDTO objRoleDTO = null;
            // Constructed outside the try, so a constructor failure escapes without the Exception
            // wrapping.
            RoleDBMgr objRoleDBMgr = new RoleDBMgr();           

            try
            {
                using (AuditScope auditScope = AuditScope.Create($"Role: GetById", () => id))
                {
                    objRoleDTO = objRoleDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objRoleDTO;
        }

        public List<RoleDTO> List()
        {
            List<RoleDTO> RoleList = null;
            RoleDBMgr objRoleDBMgr = null;
            string objStringBuilder = null;
            try
            {
                // The audit lambda reads RoleList, which is null when the scope opens and holds
                // the loaded list by the end of the block.
                using (AuditScope auditScope = AuditScope.Create($"Role: List", () => RoleList))
                {
                    objStringBuilder = auditScope.EventType;
                    objRoleDBMgr = new RoleDBMgr();
                    RoleList = new List<RoleDTO>();
                    RoleList = objRoleDBMgr.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return RoleList;
        }

        /// <summary>
        /// No RoleRules check runs for deletion; the id goes straight to the manager and its bool
        /// is returned.
        /// </summary>
        public bool Delete(int id)
        {
            RoleDBMgr objRoleDBMgr = null;
            Boolean result = false;
            try
            {
                using (AuditScope auditScope = AuditScope.Create($"Role: Delete", () => id))
                {
                    objRoleDBMgr = new RoleDBMgr();
                    result = objRoleDBMgr.Delete(id);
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
