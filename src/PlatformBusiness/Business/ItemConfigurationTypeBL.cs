/*
 * Fetches item configuration types through ItemConfigurationTypeDBMgr.List inside an Audit.NET
 * scope, and rethrows any failure in the try block as a plain Exception with the original kept as
 * InnerException.
 */
using Audit.Core;
using CoreDomain;
using CoreRules;
using PlatformDataAccess.DataAccessMgr;
using System;
using System.Collections.Generic;

namespace PlatformBusiness.Business
{
    public class ItemConfigurationTypeBL : IItemConfigurationTypeBL
    {
        public List<ItemConfigurationTypeDTO> List()
        {
            List<ItemConfigurationTypeDTO>? ItemConfigurationTypeList = null;
            ItemConfigurationTypeDBMgr? objItemConfigurationTypeDBMgr = null;
            string? auditEventType = null;

            try
            {
                // The lambda is read again when the scope is disposed, so the audit record holds
                // the list returned by the data manager rather than null.
                using (AuditScope auditScope = AuditScope.Create("ItemConfigurationType: List", () => ItemConfigurationTypeList))
                {
                    auditEventType = auditScope.EventType;
                    objItemConfigurationTypeDBMgr = new ItemConfigurationTypeDBMgr();
                    ItemConfigurationTypeList = new List<ItemConfigurationTypeDTO>();
                    ItemConfigurationTypeList = objItemConfigurationTypeDBMgr.List();

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);

            }
            return ItemConfigurationTypeList;
        }
    }
}
