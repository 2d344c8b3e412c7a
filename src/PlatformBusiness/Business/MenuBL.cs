/*
 * Manages menu records by passing validated DTOs to MenuDBMgr, with each operation wrapped in an
 * Audit.NET scope. Create, Update, Delete and Active each finish by clearing the static
 * AppCache.MenuList and reading it again. GetMenuSubMenuList first looks for menus and submenus in
 * a cache service, falls back to AppCache when they are absent, and then joins them with the
 * role's rights to build the navigation entries. The cache service lives in a static field that
 * every constructor call overwrites, so all instances share the one most recently created. Errors
 * are rethrown with the same message and the original exception kept as InnerException.
 */
using Audit.Core;
using CoreDomain;
using CoreRules;
using GarvenorOnePlatform;
using PlatformBaseLibrary;
using PlatformDataAccess.DataAccessMgr;

namespace PlatformBusiness.Business
{

    public class MenuBL : IMenuBL
    {
        /// <summary>
        /// Static, so every MenuBL instance and every thread uses whichever CacheService the most
        /// recent constructor stored.
        /// </summary>
        public static CacheService cache;
        public static AppCache obj;
        /// <summary>
        /// Read from configuration per instance and converted to an int only inside
        /// GetMenuSubMenuList.
        /// </summary>
        string AppModuleId = DataFactory.GetConfiguration()["ModuleId"];
        string redisCacheURL = DataFactory.GetCacheConnectionstring();
        public MenuBL()
        {
            // Replaces the shared static field on every construction instead of initializing it
            // once.
            cache = new CacheService(redisCacheURL);
        }
        public int Create(MenuDTO objMenu)
        {
            string ErrorMessage = null;
            MenuDBMgr objMenuDBGateway = null;
            try
            {
                // Audit.NET evaluates the target getter when the scope starts and again when it
                // ends, so the end snapshot includes the ID assigned below.
                using (AuditScope auditScope = AuditScope.Create("Menu: Create", () => objMenu, null))
                {
                    string ErrorInfo = string.Empty;

                    // When validation fails, the exception thrown below carries ErrorInfo as its
                    // message. The catch then rewraps it, so callers see that same text.
                    if (MenuRules.IsValid(objMenu, out ErrorInfo))
                    {
                        //Database
                        objMenuDBGateway = new MenuDBMgr();
                        // The DTO passed in by the caller is changed in place, so it carries the
                        // new ID after the call returns.
                        objMenu.ID = objMenuDBGateway.Create(objMenu);
                        // Clears the shared menu list. The read on the next line discards its
                        // value, so any reloading can only come from the AppCache getter.
                        AppCache.MenuList = null;
                        var menuList = AppCache.MenuList;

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
            return objMenu.ID;
        }

        public bool Update(MenuDTO objMenu)
        {
            string ErrorMessage = null;
            bool result = false;
            MenuDBMgr objMenuDBGateway = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("Menu: Update", () => objMenu, null))
                {
                    string ErrorInfo = string.Empty;

                    if (MenuRules.IsValid(objMenu, out ErrorInfo))
                    {
                        //Database
                        objMenuDBGateway = new MenuDBMgr();
                        result = objMenuDBGateway.Update(objMenu);
                        AppCache.MenuList = null;
                        var menuList = AppCache.MenuList;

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

        public MenuDTO GetById(int id)
        {
            MenuDTO objMenu = null;
            // Created outside the try, so an exception from this constructor reaches the caller
            // unwrapped.
            MenuDBMgr objMenuDBGateway = new MenuDBMgr();
            try
            {
                using (AuditScope auditScope = AuditScope.Create("Menu: GetById", () => id, null))
                {
                    objMenu = objMenuDBGateway.GetByID(id);
                }
            }
            catch (Exception bl)
            {
                throw new Exception(bl.Message, bl);
            }
            return objMenu;
        }

        public List<MenuDTO> List()
        {
            List<MenuDTO> MenuList = null;
            MenuDBMgr objMenuDBGateway = null;
            string ErrorMessage = null;
            try
            {
                // The target is the local list, so the audit records null when the scope starts
                // and the loaded list when it ends.
                using (AuditScope auditScope = AuditScope.Create("Menu: List", () => MenuList, null))
                {
                    ErrorMessage = auditScope.EventType;
                    objMenuDBGateway = new MenuDBMgr();
                    MenuList = new List<MenuDTO>();
                    MenuList = objMenuDBGateway.List();
                }
            }
            catch (Exception bl)
            {
                throw new Exception(bl.Message, bl);
            }
            return MenuList;
        }

        public IEnumerable<object> GetMenuSubMenuList(int Type, int RoleId,int OrganizationId)
        {
            List<MenuDTO> MenuList = null;
            MenuDBMgr objMenuDBGateway = null;
            List<SubMenuDTO> SubMenuList = null;
            SubMenuDBMgr objSubMenuDBGateway = null;
            List<EntityOperationsDeptRoleMapDTOCustom> entityOperationsDeptRoleMaps = null;
            IEnumerable<object> result = null;
            string msg = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("Menu: List", () => MenuList, null))
                {
                    msg = auditScope.EventType;

                    // Either cache entry may be missing. A null entry is replaced from AppCache
                    // two lines below, and each list is checked separately.
                    MenuList = cache.GetData<List<MenuDTO>>("Menu");
                    SubMenuList = cache.GetData<List<SubMenuDTO>>("SubMenu");
                    // Constructed before the AppCache fallback lists are read, and stored in the
                    // shared static field.
                    obj = new AppCache(redisCacheURL);
                    MenuList = MenuList == null ? AppCache.MenuList : MenuList;
                    SubMenuList = SubMenuList == null ? AppCache.SubMenuList : SubMenuList;

                    // Convert.ToInt32 turns a missing ModuleId setting into 0 and throws
                    // FormatException for non-numeric text.
                    entityOperationsDeptRoleMaps = new EntityOperationsDeptRoleMapBL().GetRightsByRoleIdModuleId(RoleId, Convert.ToInt32(AppModuleId), OrganizationId);

                    // Inner joins drop menus that have no submenus and submenus that have no
                    // rights row. Example: menu 3 with Type matching, submenu MenuId 3 with
                    // EntityId 10, and an active "Read" right for EntityID 10 and this RoleId
                    // yield one row. The query is deferred, so the joins and filters run only when
                    // the caller enumerates it. That happens after the audit scope has closed and
                    // outside this catch.
                    result = (from m in MenuList
                              join sm in SubMenuList on m.ID equals sm.MenuId
                              join edm in entityOperationsDeptRoleMaps on sm.EntityId equals edm.EntityID
                              where (m.IsActive && sm.IsActive && edm.IsActive && edm.OperationName == "Read" && m.Type == Type && edm.RoleId == RoleId)
                              select new { mlType = m.Type, mlid = m.ID, mlName = m.Name, smlid = sm?.ID, smlName = sm?.Name, entityId = sm?.EntityId, fixedHref = sm?.FixedHref, img = sm?.Image, content = sm?.Content, mlAct = m.IsActive, smlAct = sm?.IsActive, operationName = edm.OperationName, operationAct = edm.IsActive, storeRights = sm?.StoreRights }
                             );

                }
            }
            catch (Exception bl)
            {
                throw new Exception(bl.Message, bl);
            }
            return result;
        }

        public bool Delete(int id)
        {
            MenuDBMgr objMenuDBGateway = null;
            bool result = false;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("Menu: Delete", () => id, null))
                {
                    objMenuDBGateway = new MenuDBMgr();
                    result = objMenuDBGateway.Delete(id);
                    AppCache.MenuList = null;
                    var menuList = AppCache.MenuList;
                }
            }
            catch (Exception bl)
            {
                throw new Exception(bl.Message, bl);
            }
            return result;
        }

        /// <summary>
        /// Writes the active flag through MenuDBMgr and then clears and rereads the shared menu
        /// list, just as Create, Update and Delete do.
        /// </summary>
        public bool Active(int Id, bool Status)
        {
            MenuDBMgr objMenuDBGateway = null;
            bool result = false;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("Menu: Delete", () => Id, null))
                {
                    objMenuDBGateway = new MenuDBMgr();
                    result = objMenuDBGateway.Active(Id, Status);
                    AppCache.MenuList = null;
                    var menuList = AppCache.MenuList;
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
