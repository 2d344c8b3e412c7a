/*
 * Declares internal CRUD for MenuDTO, an Active toggle taking an id and status, and a dynamic menu
 * and submenu listing by type, role and organization.
 */
using System;
using System.Collections.Generic;
using PlatformBaseLibrary;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface IMenuBL
    {
        int Create(MenuDTO objMenu);
        bool Update(MenuDTO objMenu);
        MenuDTO GetById(int Id);
        List<MenuDTO> List();
        bool Delete(int id);
        bool Active(int Id, bool Status);
        IEnumerable<dynamic> GetMenuSubMenuList(int Type, int RoleId,int OrganizationId);
        
    }
}
