/*
 * Declares internal CRUD for RowMASDTO records, plus two filtered listings.
 */
using System;
using System.Collections.Generic;
using PlatformBaseLibrary;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface IRowMASBL
    {
        int Create(RowMASDTO objRowMAS);
        bool Update(RowMASDTO objRowMAS);
        RowMASDTO GetById(int Id);
        List<RowMASDTO> List();
        List<RowMASDTO> ListRowMASByStoreMASId(int id, DateTime startDate, DateTime endDate, int pageNum, int pageSize);

        /// <summary>
        /// Filters by room id, while the listing above filters by store id; both take a date range
        /// and paging.
        /// </summary>
        List<RowMASDTO> ListRowMASByRoomMASId(int id, DateTime startDate, DateTime endDate, int pageNum, int pageSize);
        bool Delete(int id);

    }
}
