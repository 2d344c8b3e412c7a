/*
 * Performs the standard validated, audited CRUD for entity master records through
 * EntityMasterDBMgr, and separately loads a module's entities from a remote authorization API.
 * GetEntityByModuleId looks up the organization's configuration for this application's module in a
 * shared cache, calls that configuration's AuthorizationApiUrl, unpacks the JSON reply and stores
 * the resulting list in the cache under "EntityMaster" for one day. The cache service lives in a
 * static field that every constructor call replaces, so all instances use the most recently built
 * service. Failures in every method are rethrown as a new Exception wrapping the original.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PlatformDataAccess.DataAccessMgr;
using System.Transactions;
using Audit.Core;
using CoreDomain;
using CoreRules;
using PlatformBaseLibrary;
using PlatformBase;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Microsoft.AspNetCore.Hosting;

namespace PlatformBusiness.Business
{
    /// <summary>
    /// Declare the business methods for the EntityMasterBL
    /// </summary>
    public class EntityMasterBL : IEntityMasterBL
    {
        // BL cache
        private object result;
        /// <summary>
        /// Read from the "ModuleId" configuration key once per instance; GetEntityByModuleId
        /// converts it to an int to pick the matching organization configuration.
        /// </summary>
        private string AppModuleId = PlatformBaseLibrary.DataFactory.GetConfiguration()["ModuleId"];
        /// <summary>
        /// Static, so it is shared by all instances and reassigned by each constructor call.
        /// </summary>
        public static GarvenorOnePlatform.CacheService cache;
        public static AppCache obj;
        private PlatformBase.WebClient<string> objweb = new PlatformBase.WebClient<string>();
        private string redisCacheURL = PlatformBaseLibrary.DataFactory.GetCacheConnectionstring();
        public EntityMasterBL()
        {
            // Each new instance builds a service from the configured cache connection string and
            // overwrites the shared static field.
            cache = new GarvenorOnePlatform.CacheService(redisCacheURL);
        }
        /// <summary>
        /// This method will create a new EntityMasterDTO to the database
        /// </summary>
        /// <param name="objEntityMaster"></param>
        /// <returns></returns>
        public int Create(EntityMasterDTO objEntityMaster)
        {
            string modified_by = null;

            EntityMasterDBMgr objDBMgr = null;

            try
            {
                using (var auditScope = AuditScope.Create("EntityMaster: Create", () => objEntityMaster))
                {
                    string vErrMsg = string.Empty;
                    if (EntityMasterRules.IsValid(objEntityMaster, out vErrMsg))
                    {
                        objDBMgr = new EntityMasterDBMgr();
                        // The generated key is written back onto the caller's DTO and also
                        // returned.
                        objEntityMaster.ID = objDBMgr.Create(objEntityMaster);
                    }
                    else
                    {
                        throw new Exception(vErrMsg);
                    }
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return objEntityMaster.ID;
        }

        /// <summary>
        /// This method will update the existing EntityMasterDTO to the database
        /// </summary>
        /// <param name="objEntityMaster"></param>
        /// <returns></returns>
        public bool Update(EntityMasterDTO objEntityMaster)
        {
            string modified_by = null;
            bool isSuccess = false;
            EntityMasterDBMgr objDBMgr = null;

            try
            {
                using (var auditScope = AuditScope.Create("EntityMaster: Update", () => objEntityMaster))
                {
                    string vErrMsg = string.Empty;
                    if (EntityMasterRules.IsValid(objEntityMaster, out vErrMsg))
                    {
                        objDBMgr = new EntityMasterDBMgr();
                        isSuccess = objDBMgr.Update(objEntityMaster);
                    }
                    else
                    {
                        throw new Exception(vErrMsg);
                    }
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }

            return isSuccess;
        }

        /// <summary>
        /// This method will call the database layout to retrive the EntityMaster using id provided
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>

        public EntityMasterDTO GetById(int id)
        {
            EntityMasterDTO objEntityMaster = null;
            EntityMasterDBMgr objDBMgr = new EntityMasterDBMgr();
            try
            {
                using (var auditScope = AuditScope.Create("EntityMaster: GetById", () => id))
                {
                    objEntityMaster = objDBMgr.GetByID(id);
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }

            return objEntityMaster;
        }

        /// <summary>
        /// This method will call the database layout to retrieve the list of EntityMasters
        /// </summary>
        /// <returns></returns>

        public List<EntityMasterDTO> List()
        {
            List<EntityMasterDTO> EntityMasterList = null;
            EntityMasterDBMgr objEntityMasterDBMgr = null;

            string eventType;
            try
            {
                using (var auditScope = AuditScope.Create("EntityMaster: List", () => EntityMasterList))
                {
                    eventType = auditScope.EventType;
                    objEntityMasterDBMgr = new EntityMasterDBMgr();
                    EntityMasterList = new List<EntityMasterDTO>();
                    EntityMasterList = objEntityMasterDBMgr.List();
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }
            return EntityMasterList;
        }

        /// <summary>
        /// This method will call the database layer to delete a EntityMaster using id provided
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool Delete(int id)
        {
            EntityMasterDBMgr objDBMgr = null;
            bool returnValue = false;
            try
            {
                using (var auditScope = AuditScope.Create("EntityMaster: Delete", () => id))
                {
                    objDBMgr = new EntityMasterDBMgr();
                    returnValue = objDBMgr.Delete(id);
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message, exp);
            }

            return returnValue;
        }

        /// <summary>
        /// Unlike the CRUD methods, this one opens no audit scope and goes to a remote API rather
        /// than to EntityMasterDBMgr.
        /// </summary>
        public List<EntityMasterDTO> GetEntityByModuleId(int ModuleId, int OrganizationId)
        {
            List<EntityMasterDTO> entityMasterDTOs = null;
            object weblist = null;
            int totalcount = 0;
            string strerrormsg = "";
            string jsonstring = null;
            string namefrompic = "";
            List<OrganizationConfigDTO> orgresult = null;

            try
            {
                orgresult = cache.GetData<List<OrganizationConfigDTO>>("InventoryOrganizationConfigList");
                // Keeps only configurations for the requested organization whose ModuleId equals
                // this application's configured module id.
                orgresult = orgresult.Where(x => x.OrganizationId == OrganizationId && x.ModuleId == Convert.ToInt32(AppModuleId)).ToList();
                // Only the entity module id goes into the query string; OrganizationId is used
                // just to choose which API base URL to call.
                string strpath = "EntityMaster/GetEntityByModuleId?ModuleId=" + ModuleId;
                // Uses the first matching configuration; when no configuration matched, indexing
                // the empty list throws, and the catch below wraps that exception.
                objweb.List(orgresult[0].AuthorizationApiUrl, strpath, out weblist, out totalcount, out strerrormsg);
                // The body is treated as a JSON string literal whose content is itself JSON, so
                // one deserialization yields the inner JSON text; a body that is not a string
                // literal fails the cast.
                namefrompic = (string)JsonConvert.DeserializeObject((string)weblist);
                JObject job = JObject.Parse(namefrompic);
                // The inner JSON must be an object whose "result" property holds an array of
                // entities; without that property job["result"] is null and the call throws.
                List<EntityMasterDTO> roleView = job["result"].ToObject<List<EntityMasterDTO>>();
                entityMasterDTOs = roleView;
                // A null result is returned without touching the cache; otherwise the list
                // replaces the "EntityMaster" entry for one day from now.
                if (entityMasterDTOs != null)
                    cache.SetData("EntityMaster", entityMasterDTOs, DateTimeOffset.Now.AddDays(1));

                return entityMasterDTOs;
            }
            catch (Exception exp)
            {
                // Errors from the cache, the web call or the JSON parsing all reach the caller as
                // a plain Exception with the original inside.
                throw new Exception(exp.Message, exp);
            }
        }
    }
}
