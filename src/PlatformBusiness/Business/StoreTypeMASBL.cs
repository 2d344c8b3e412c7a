/*
 * Validates, audits and stores records of one master type through StoreTypeMASDBMgr, and wraps
 * every failure as a plain Exception with the original as InnerException. After each successful
 * write (Create, Update or Delete), it clears AppCache.StoreTypeList and reads the property back,
 * so the shared cached list does not keep the data from before the write. Reads never touch the
 * cache. Create and Update must pass StoreTypeMASRules.IsValid before anything is written.
 */
using CoreDomain;
using CoreRules;
using System;
using System.Collections.Generic;
using Audit.Core;
using Newtonsoft.Json;
using PlatformDataAccess.DataAccessMgr;

namespace PlatformBusiness.Business
{
    /// <summary>
    /// Has no fields of its own; the only state it affects is the static AppCache.StoreTypeList.
    /// </summary>
    public class StoreTypeMASBL : IStoreTypeMASBL 
    {
        /// <summary>
        /// Writes the manager's returned key onto the DTO's Id and returns it. The cache is cleared
        /// only after the insert succeeds, so a failed insert leaves the cached list as it was.
        /// </summary>
        public int Create(StoreTypeMASDTO objStoreTypeMAS)
        {           
            string logNote = null;
            StoreTypeMASDBMgr objStoreTypeMASDBMgr = null;
            try
            {
                using (var scope = AuditScope.Create("StoreTypeMAS: Create", () => objStoreTypeMAS))
                {
                    string responceMsg = string.Empty;
                    if (StoreTypeMASRules.IsValid(objStoreTypeMAS, out responceMsg))
                    {
                        objStoreTypeMASDBMgr = new StoreTypeMASDBMgr();
                        objStoreTypeMAS.Id = objStoreTypeMASDBMgr.Create(objStoreTypeMAS);
                        // The next line reads the property back and discards the value, so that
                        // read has an effect only through whatever the StoreTypeList getter does.
                        AppCache.StoreTypeList = null;
                        var _AppCache = AppCache.StoreTypeList;
                    }
                    else
                    {
                        throw new Exception(responceMsg);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are rethrown as a new Exception with the same message and the original
                // as InnerException, and the audit scope has already been disposed by then.
                throw new Exception(ex.Message, ex);
            }
            return objStoreTypeMAS.Id;
        }

        /// <summary>
        /// Validates, updates and then clears the cache. The cache is cleared whether the manager
        /// returns true or false, but not if validation or the update throws.
        /// </summary>
        public bool Update(StoreTypeMASDTO objStoreTypeMAS)
        {
            string logNote = null;
            bool status = false;
            StoreTypeMASDBMgr objStoreTypeMASDBMgr = null;
            try
            {
                using (var scope = AuditScope.Create("StoreTypeMAS: Update", () => objStoreTypeMAS))
                {                   
                    string responceMsg = string.Empty;
                    if (StoreTypeMASRules.IsValid(objStoreTypeMAS, out responceMsg))
                    {
                        objStoreTypeMASDBMgr = new StoreTypeMASDBMgr();
                        status = objStoreTypeMASDBMgr.Update(objStoreTypeMAS);
                        AppCache.StoreTypeList = null;
                        var _AppCache = AppCache.StoreTypeList;
                    }
                    else
                    {
                        throw new Exception(responceMsg);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return status;
        }
        /// <summary>
        /// Fetches one record straight from the manager, bypassing AppCache. An exception from the
        /// manager's constructor is outside the try and is not wrapped.
        /// </summary>
        public StoreTypeMASDTO GetById(int id)
        {
            StoreTypeMASDTO objStoreTypeMAS = null;
            StoreTypeMASDBMgr objStoreTypeMASDBMgr = new StoreTypeMASDBMgr();
            try
            {
                using (var scope = AuditScope.Create("StoreTypeMAS: GetById", () => id))
                {
                    objStoreTypeMAS = objStoreTypeMASDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objStoreTypeMAS;
        }

	/// <summary>
	/// Always queries the manager rather than AppCache.StoreTypeList. A null result from the
	/// manager is returned as null, because the empty list created first is overwritten.
	/// </summary>
	public List<StoreTypeMASDTO> List()
        {
            List<StoreTypeMASDTO> StoreTypeMASList = null;
            StoreTypeMASDBMgr objStoreTypeMASDBMgr = null;
	    string logNote = null;
            try
            {
                using (var scope = AuditScope.Create("StoreTypeMAS: List", () => StoreTypeMASList))
                {
                    logNote = scope.EventType;
                    objStoreTypeMASDBMgr = new  StoreTypeMASDBMgr();
                    StoreTypeMASList = new List<StoreTypeMASDTO>();
                    StoreTypeMASList = objStoreTypeMASDBMgr.List();
			           }                
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return StoreTypeMASList;
        }

        /// <summary>
        /// Returns the manager's delete result without validation. The cache is cleared even when
        /// the manager reports false, but not when it throws.
        /// </summary>
        public bool Delete(int id)
        {
            StoreTypeMASDBMgr objStoreTypeMASDBMgr = null;
            bool Isdelete = false;
            try
            {
                using (var scope = AuditScope.Create("StoreTypeMAS: Delete", () => id))
                {                                  
                    objStoreTypeMASDBMgr = new StoreTypeMASDBMgr();
                    Isdelete = objStoreTypeMASDBMgr.Delete(id);
                    AppCache.StoreTypeList = null;
                    var _AppCache = AppCache.StoreTypeList;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return Isdelete;
        }
	}
}
