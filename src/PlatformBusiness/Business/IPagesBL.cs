/*
 * Declares internal create, update, get-by-id, list and delete operations for PagesDTO records.
 */
using System.Collections.Generic;
using PlatformBaseLibrary;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface IPagesBL
    {
        int Create(PagesDTO objPages);
        bool Update(PagesDTO objPages);
        PagesDTO GetById(int Id);
        List<PagesDTO> List();
        bool Delete(int id);

    }
}
