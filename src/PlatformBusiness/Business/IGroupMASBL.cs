/*
 * Declares internal CRUD for GroupMASDTO, plus a listing filtered by ProductTypeMAS id, date range
 * and page number and page size.
 */
using System;
using System.Collections.Generic;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IGroupMASBL
    {
        int Create(GroupMASDTO objGroupMAS);
        bool Update(GroupMASDTO objGroupMAS);
        GroupMASDTO GetById(int Id);
        List<GroupMASDTO> List();
        List<GroupMASDTO> ListGroupMASByProductTypeMASId(int id, DateTime startDate, DateTime endDate, int pageNum, int pageSize);
        bool Delete(int id);

    }
}
