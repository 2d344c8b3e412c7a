/*
 * Adds validation, Audit.NET auditing and exception wrapping around SubMenuDBMgr for sub-menu
 * records, including a separate call that sets a record's active status. Every write (Create,
 * Update, Delete and Active) clears AppCache.SubMenuList and reads it back after the manager call
 * succeeds, so the shared cached menu list reflects the change. Constructing the class builds a
 * CacheService from the configured cache connection string and stores it in a static field, so all
 * instances share the most recently created one. Failures surface as a plain Exception holding the
 * original as InnerException.
 */
using GarvenorOnePlatform;
using CoreDomain;
using CoreRules;
using System;
using System.Collections.Generic;
using Audit.Core;
using Newtonsoft.Json;
using PlatformDataAccess.DataAccessMgr;

namespace PlatformBusiness.Business
{
    public class SubMenuBL : ISubMenuBL 
    {
      
        /// <summary>
        /// Instance field initializers run before the constructor body, so this connection string
        /// is already set when the constructor passes it to CacheService.
        /// </summary>
        private string redisCacheURL = PlatformBaseLibrary.DataFactory.GetCacheConnectionstring();
        /// <summary>
        /// This field is static but assigned in the instance constructor, so every new SubMenuBL
        /// replaces the CacheService that all instances see.
        /// </summary>
        public static CacheService cache;
        public static AppCache obj;
        public SubMenuBL()
        {
            cache = new CacheService(redisCacheURL);
          
        }
        /// <summary>
        /// Validates, inserts and writes the manager's returned key onto the DTO's ID, then clears
        /// the cached sub-menu list and returns that ID. A failed validation or insert leaves the
        /// cache unchanged.
        /// </summary>
        public int Create(SubMenuDTO objSubMenu)
        {           
            string logNote = null;
            SubMenuDBMgr objSubMenuDBMgr = null;
            try
            {
                using (var scope = AuditScope.Create("SubMenu: Create", () => objSubMenu))
                {
                    string responceMsg = string.Empty;
                    if (SubMenuRules.IsValid(objSubMenu,out responceMsg))
                    {
                        objSubMenuDBMgr = new SubMenuDBMgr();
                        objSubMenu.ID = objSubMenuDBMgr.Create(objSubMenu);
                        // The read on the next line stores its value in a local that is never
                        // used, so its effect depends entirely on the SubMenuList getter.
                        AppCache.SubMenuList = null;
                        List<SubMenuDTO> SubMenuList = AppCache.SubMenuList;
                    }
                    else
                    {
                        throw new Exception(responceMsg);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception is rethrown as a new Exception with the same message and the
                // original as InnerException.
                throw new Exception(ex.Message, ex);
            }
            return objSubMenu.ID;
        }

        /// <summary>
        /// Returns the manager's update result. The cache is cleared after any update that does not
        /// throw, whether it returns true or false.
        /// </summary>
        public bool Update(SubMenuDTO objSubMenu)
        {
            string logNote = null;
            bool status = false;
            SubMenuDBMgr objSubMenuDBMgr = null;
            try
            {
                using (var scope = AuditScope.Create("SubMenu: Update", () => objSubMenu))
                {                   
                    string responceMsg = string.Empty;
                    if (SubMenuRules.IsValid(objSubMenu,out responceMsg))
                    {
                        objSubMenuDBMgr = new SubMenuDBMgr();
                        status = objSubMenuDBMgr.Update(objSubMenu);
                        AppCache.SubMenuList = null;
                        List<SubMenuDTO> SubMenuList = AppCache.SubMenuList;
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
        /// Reads one record directly from the manager, not from AppCache. The manager is built
        /// outside the try, so its constructor's exceptions are not wrapped.
        /// </summary>
        public SubMenuDTO GetById(int id)
        {
            SubMenuDTO objSubMenu = null;
            SubMenuDBMgr objSubMenuDBMgr = new SubMenuDBMgr();
            try
            {
                using (var scope = AuditScope.Create("SubMenu: GetById", () => id))
                {
                    objSubMenu = objSubMenuDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objSubMenu;
        }

	    /// <summary>
	    /// Always queries the manager. The audit target is the result variable, null at scope start
	    /// and the fetched list at scope end, and a null from the manager is returned as null.
	    /// </summary>
	    public List<SubMenuDTO> List()
        {
            List<SubMenuDTO> SubMenuList = null;
            SubMenuDBMgr objSubMenuDBMgr = null;
	        string logNote = null;
            try
            {
                using (var scope = AuditScope.Create("SubMenu: List", () => SubMenuList))
                {
                    logNote = scope.EventType;
                    objSubMenuDBMgr = new  SubMenuDBMgr();
                    SubMenuList = new List<SubMenuDTO>();
                    SubMenuList = objSubMenuDBMgr.List();
			           }                
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return SubMenuList;
        }

        /// <summary>
        /// Deletes by key without validation and clears the cache afterwards even if the manager
        /// returns false.
        /// </summary>
        public bool Delete(int id)
        {
            SubMenuDBMgr objSubMenuDBMgr = null;
            bool Isdelete = false;
            try
            {
                using (var scope = AuditScope.Create("SubMenu: Delete", () => id))
                {                                  
                    objSubMenuDBMgr = new SubMenuDBMgr();
                    Isdelete = objSubMenuDBMgr.Delete(id);
                    AppCache.SubMenuList = null;
                    List<SubMenuDTO> SubMenuList = AppCache.SubMenuList;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return Isdelete;
        }

        /// <summary>
        /// Passes the Id and the requested Status to the manager's Active call and returns its
        /// result, then clears the cached list as the other writes do. It is audited under the
        /// "SubMenu: Delete" event type with only the Id as target.
        /// </summary>
        public bool Active(int Id, bool Status)
        {
            SubMenuDBMgr objSubMenuDBMgr = null;
            bool Isdelete = false;
            try
            {
                using (var scope = AuditScope.Create("SubMenu: Delete", () => Id))
                {
                    objSubMenuDBMgr = new SubMenuDBMgr();
                    Isdelete = objSubMenuDBMgr.Active(Id,Status);
                    AppCache.SubMenuList = null;
                    List<SubMenuDTO> SubMenuList = AppCache.SubMenuList;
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
