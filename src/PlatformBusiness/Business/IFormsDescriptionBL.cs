/*
 * Declares internal CRUD for FormsDescriptionDTO records, plus one filtered listing.
 */
using System;
using System.Collections.Generic;
using PlatformBaseLibrary;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface IFormsDescriptionBL
    {
        int Create(FormsDescriptionDTO objFormsDescription);
        bool Update(FormsDescriptionDTO objFormsDescription);
        FormsDescriptionDTO GetById(int Id);
        List<FormsDescriptionDTO> List();
        /// <summary>
        /// Filters by module id and also takes a start and end date, a page number and a page size.
        /// </summary>
        List<FormsDescriptionDTO> ListFormsDescriptionByModuleId(int id, DateTime startDate, DateTime endDate, int pageNum, int pageSize);
        bool Delete(int id);

    }
}
