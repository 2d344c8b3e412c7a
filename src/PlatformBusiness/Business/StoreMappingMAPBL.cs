/*
 * Business-layer operations for store mapping records, each wrapping a StoreMappingMAPDBMgr call
 * in an Audit.NET scope and rewrapping failures in a plain Exception. Writes are first checked by
 * StoreMappingMAPRules, and a failed check is thrown as an Exception with the rule's message.
 * CreateCustom, UpdateCustom and Delete also reset the shared AppCache store-mapping list after
 * the database call, while Create and Update leave it alone. Reads go directly to the data
 * manager, including a paged, date-bounded list per store.
 */
using CoreDomain;
using CoreRules;
using GarvenorOnePlatform;
using PlatformBaseLibrary;
using PlatformDataAccess.DataAccessMgr;
using StackExchange.Redis;
using System;
using System.Collections.Generic;
using Audit.Core;
namespace PlatformBusiness.Business
{
    public class StoreMappingMAPBL : IStoreMappingMAPBL
    {
        /// <summary>
        /// Static and replaced by each constructor call, so all instances share the most recently
        /// created CacheService.
        /// </summary>
        public static CacheService cache;
        public static AppCache obj;
        private string redisCacheURL = DataFactory.GetCacheConnectionstring();
        public StoreMappingMAPBL()
        {
            cache = new CacheService(redisCacheURL);
        }

        /// <summary>
        /// Like Create, but once the insert succeeds it also resets AppCache's store-mapping list;
        /// the id is written into the DTO and returned.
        /// </summary>
        public int CreateCustom(StoreMappingMAPDTO objStoreMappingMAP)
        {
            string id = null;
            StoreMappingMAPDBMgr objStoreMappingMAPBL = null;
            try
            {
                using (var audit = AuditScope.Create("StoreMappingMAP: Create", () => objStoreMappingMAP))
                {
                    string m_msg = string.Empty;
                    if (StoreMappingMAPRules.IsValid(objStoreMappingMAP, out m_msg))
                    {
                        objStoreMappingMAPBL = new StoreMappingMAPDBMgr();
                        objStoreMappingMAP.Id = objStoreMappingMAPBL.Create(objStoreMappingMAP);

                        // A new AppCache is built from the instance's connection string, then the
                        // static StoreMappingList is set to null and read back through its
                        // property.
                        obj = new AppCache(redisCacheURL);
                        AppCache.StoreMappingList = null;
                        List<StoreMappingMAPDTO> li = AppCache.StoreMappingList;
                    }
                    else
                    {
                        // The rule's message becomes the exception text; the catch below wraps it
                        // again with the same message.
                        throw new System.Exception(m_msg);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objStoreMappingMAP.Id;
        }
        /// <summary>
        /// Returns the manager's bool and resets the AppCache store-mapping list, but only after
        /// validation passes and the update call returns without throwing.
        /// </summary>
        public bool UpdateCustom(StoreMappingMAPDTO objStoreMappingMAP)
        {
            string success = null;
            bool result = false;
            StoreMappingMAPDBMgr objStoreMappingMAPBL = null;
            try
            {
                using (var audit = AuditScope.Create("StoreMappingMAP: Update", () => objStoreMappingMAP))
                {
                    string m_msg = string.Empty;
                    if (StoreMappingMAPRules.IsValid(objStoreMappingMAP, out m_msg))
                    {
                        objStoreMappingMAPBL = new StoreMappingMAPDBMgr();
                        result = objStoreMappingMAPBL.Update(objStoreMappingMAP);

                        obj = new AppCache(redisCacheURL);
                        AppCache.StoreMappingList = null;
                        List<StoreMappingMAPDTO> li = AppCache.StoreMappingList;
                    }
                    else
                    {
                        throw new System.Exception(m_msg);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return result;
        }


        /// <summary>
        /// Validates and inserts without resetting AppCache, so callers that read
        /// AppCache.StoreMappingList afterwards may not see the new row.
        /// </summary>
        public int Create(StoreMappingMAPDTO objStoreMappingMAP)
        {
            string id = null;
            StoreMappingMAPDBMgr objStoreMappingMAPBL = null;
            try
            {
                using (var audit = AuditScope.Create("StoreMappingMAP: Create", () => objStoreMappingMAP))
                {
                    string m_msg = string.Empty;
                    if (StoreMappingMAPRules.IsValid(objStoreMappingMAP, out m_msg))
                    {
                        objStoreMappingMAPBL = new StoreMappingMAPDBMgr();
                        objStoreMappingMAP.Id = objStoreMappingMAPBL.Create(objStoreMappingMAP);
                    }
                    else
                    {
                        throw new System.Exception(m_msg);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objStoreMappingMAP.Id;
        }
        /// <summary>
        /// Same validation and audit as UpdateCustom, with no AppCache reset.
        /// </summary>
        public bool Update(StoreMappingMAPDTO objStoreMappingMAP)
        {
            string success = null;
            bool result = false;
            StoreMappingMAPDBMgr objStoreMappingMAPBL = null;
            try
            {
                using (var audit = AuditScope.Create("StoreMappingMAP: Update", () => objStoreMappingMAP))
                {
                    string m_msg = string.Empty;
                    if (StoreMappingMAPRules.IsValid(objStoreMappingMAP, out m_msg))
                    {
                        objStoreMappingMAPBL = new StoreMappingMAPDBMgr();
                        result = objStoreMappingMAPBL.Update(objStoreMappingMAP);
                    }
                    else
                    {
                        throw new System.Exception(m_msg);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return result;
        }
        public StoreMappingMAPDTO GetById(int id)
        {
            StoreMappingMAPDTO item = null;

            // Constructed outside the try, so an exception from this constructor is not rewrapped.
            StoreMappingMAPDBMgr objStoreMappingMAPBL = new StoreMappingMAPDBMgr();
            try
            {
                using (var audit = AuditScope.Create("StoreMappingMAP: GetById", () => id))
                {
                    item = objStoreMappingMAPBL.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return item;

        }

        /// <summary>
        /// Returns the manager's full list; the pre-assigned empty list is replaced by whatever
        /// List() returns.
        /// </summary>
        public List<StoreMappingMAPDTO> List()
        {
            List<StoreMappingMAPDTO> StoreMappingMAPList = null;
            StoreMappingMAPDBMgr objStoreMappingMAPBL = null;
            string EventType = null;

            try
            {

                using (var auditEvent = AuditScope.Create("StoreMappingMAP: List", () => StoreMappingMAPList))
                {
                    EventType = auditEvent.EventType;
                    objStoreMappingMAPBL = new StoreMappingMAPDBMgr();
                    StoreMappingMAPList = new List<StoreMappingMAPDTO>();
                    StoreMappingMAPList = objStoreMappingMAPBL.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StoreMappingMAPList;
        }
        /// <summary>
        /// Passes the store id, date range and paging values to the data manager unchanged; any
        /// range or page checks happen there.
        /// </summary>
        public List<StoreMappingMAPDTO> ListStoreMappingMAPByStoreMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<StoreMappingMAPDTO> StoreMappingMAPList = null;
            StoreMappingMAPDBMgr objStoreMappingMAPBL = null;
            string EventType = null;

            try
            {

                using (var auditEvent = AuditScope.Create("StoreMappingMAP: List", () => StoreMappingMAPList))
                {
                    EventType = auditEvent.EventType;
                    objStoreMappingMAPBL = new StoreMappingMAPDBMgr();
                    StoreMappingMAPList = new List<StoreMappingMAPDTO>();
                    StoreMappingMAPList = objStoreMappingMAPBL.ListStoreMappingMAPByStoreMASID(Id, startDate, endDate, pageNum, pageSize);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StoreMappingMAPList;
        }
        /// <summary>
        /// Returns the manager's delete result and, when the call does not throw, resets the
        /// AppCache store-mapping list so the removal is reflected on the next read.
        /// </summary>
        public bool Delete(int id)
        {
            StoreMappingMAPDBMgr objStoreMappingMAPBL = null;
            bool result = false;
            try
            {
                using (var audit = AuditScope.Create("StoreMappingMAP: Delete", () => id))
                {
                    objStoreMappingMAPBL = new StoreMappingMAPDBMgr();
                    result = objStoreMappingMAPBL.Delete(id);

                    obj = new AppCache(redisCacheURL);
                    AppCache.StoreMappingList = null;
                    List<StoreMappingMAPDTO> li = AppCache.StoreMappingList;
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
