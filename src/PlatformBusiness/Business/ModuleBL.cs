/*
 * Handles create, update, read, list and delete for modules by passing ModuleDTO objects to
 * ModuleDBMgr. Create and Update first check the DTO with ModuleRules. Every operation runs inside
 * an Audit.NET scope named "Module: …". Validation failures and data-layer errors alike reach the
 * caller as a new Exception with the same message and the original as InnerException. No cache is
 * touched after writes.
 */
using Audit.Core;
using CoreDomain;
using CoreRules;
using PlatformDataAccess.DataAccessMgr;

namespace PlatformBusiness.Business
{

    public class ModuleBL : IModuleBL
    {
        public int Create(ModuleDTO objModule)
        {
            string ErrorMessage = null;
            ModuleDBMgr objModuleDBGateway = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("Module: Create", () => objModule, null))
                {
                    string ErrorInfo = string.Empty;

                    // An invalid DTO never reaches the database. The thrown ErrorInfo message is
                    // caught just below and wrapped a second time.
                    if (ModuleRules.IsValid(objModule, out ErrorInfo))
                    {
                        //Database
                        objModuleDBGateway = new ModuleDBMgr();
                        // The generated key is written back onto the caller's DTO, and that same
                        // DTO field is what the method returns.
                        objModule.Id = objModuleDBGateway.Create(objModule);

                    }
                    else
                    {
                        throw new Exception(ErrorInfo);
                    }
                }
            }
            catch (Exception bl)
            {
                throw new Exception(bl.Message, bl);
            }
            return objModule.Id;
        }

        public bool Update(ModuleDTO objModule)
        {
            string ErrorMessage = null;
            bool result = false;
            ModuleDBMgr objModuleDBGateway = null;
            try
            {
                // Because the getter returns the live DTO, both the start and end audit snapshots
                // reflect its current state.
                using (AuditScope auditScope = AuditScope.Create("Module: Update", () => objModule, null))
                {
                    string ErrorInfo = string.Empty;

                    if (ModuleRules.IsValid(objModule, out ErrorInfo))
                    {
                        //Database
                        objModuleDBGateway = new ModuleDBMgr();
                        result = objModuleDBGateway.Update(objModule);

                    }
                    else
                    {
                        throw new Exception(ErrorInfo);
                    }
                }
            }
            catch (Exception bl)
            {
                throw new Exception(bl.Message, bl);
            }
            return result;
        }

        public ModuleDTO GetById(int id)
        {
            ModuleDTO objModule = null;
            // Constructed before the try, so a failure here skips the audit scope and the wrapping
            // catch.
            ModuleDBMgr objModuleDBGateway = new ModuleDBMgr();
            try
            {
                using (AuditScope auditScope = AuditScope.Create("Module: GetById", () => id, null))
                {
                    objModule = objModuleDBGateway.GetByID(id);
                }
            }
            catch (Exception bl)
            {
                throw new Exception(bl.Message, bl);
            }
            return objModule;
        }

        public List<ModuleDTO> List()
        {
            List<ModuleDTO> ModuleList = null;
            ModuleDBMgr objModuleDBGateway = null;
            string ErrorMessage = null;
            try
            {
                // The audit target is the list variable, which is null at the start and holds the
                // database result at the end.
                using (AuditScope auditScope = AuditScope.Create("Module: List", () => ModuleList, null))
                {
                    ErrorMessage = auditScope.EventType;
                    objModuleDBGateway = new ModuleDBMgr();
                    ModuleList = new List<ModuleDTO>();
                    ModuleList = objModuleDBGateway.List();
                }
            }
            catch (Exception bl)
            {
                throw new Exception(bl.Message, bl);
            }
            return ModuleList;
        }

        public bool Delete(int id)
        {
            ModuleDBMgr objModuleDBGateway = null;
            bool result = false;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("Module: Delete", () => id, null))
                {
                    objModuleDBGateway = new ModuleDBMgr();
                    // The result is returned exactly as the data layer reports it. This class does
                    // not check it or clear any cache afterwards.
                    result = objModuleDBGateway.Delete(id);
                }
            }
            catch (Exception bl)
            {
                throw new Exception(bl.Message, bl);
            }
            return result;
        }
    }
}
