/*
 * Declares internal create, update, get-by-id, list and delete operations for ModuleDTO records.
 */
using System.Collections.Generic;
using PlatformBaseLibrary;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface IModuleBL
    {
        int Create(ModuleDTO objModule);
        bool Update(ModuleDTO objModule);
        ModuleDTO GetById(int Id);
        List<ModuleDTO> List();
        bool Delete(int id);

    }
}
