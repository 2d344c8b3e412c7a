/*
 * Declares internal CRUD operations for BoxMASDTO. It adds four listings that each filter by a
 * parent id, a start and end date, and a page number and page size.
 */
using System;
using System.Collections.Generic;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IBoxMASBL
    {
        int Create(BoxMASDTO objBoxMAS);
        bool Update(BoxMASDTO objBoxMAS);
        BoxMASDTO GetById(int Id);
        List<BoxMASDTO> List();
        /// <summary>
        /// The four filtered listings take the same parameters; only the kind of id being matched
        /// differs between them.
        /// </summary>
        List<BoxMASDTO> ListBoxMASByStoreMASId(int id, DateTime startDate, DateTime endDate, int pageNum, int pageSize);
        List<BoxMASDTO> ListBoxMASByRackMASId(int id, DateTime startDate, DateTime endDate, int pageNum, int pageSize);
        List<BoxMASDTO> ListBoxMASByRoomMASId(int id, DateTime startDate, DateTime endDate, int pageNum, int pageSize);
        List<BoxMASDTO> ListBoxMASByRowMASId(int id, DateTime startDate, DateTime endDate, int pageNum, int pageSize);
        bool Delete(int id);

    }
}
