/*
 * Internal contract for sub menus with create, update, lookup, list, delete and an Active call
 * taking a status bool.
 */
using System.Collections.Generic;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface ISubMenuBL
    {
        int Create(SubMenuDTO objSubMenu);
        bool Update(SubMenuDTO objSubMenu);
        SubMenuDTO GetById(int Id);
        List<SubMenuDTO> List();
        bool Delete(int id);
        bool Active(int Id, bool Status);
    }
}
