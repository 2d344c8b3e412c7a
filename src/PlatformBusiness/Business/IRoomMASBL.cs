/*
 * Declares internal CRUD for RoomMASDTO, plus a listing filtered by store id with a date range and
 * page number and page size.
 */
using System;
using System.Collections.Generic;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IRoomMASBL
    {
        int Create(RoomMASDTO objRoomMAS);
        bool Update(RoomMASDTO objRoomMAS);
        RoomMASDTO GetById(int Id);
        List<RoomMASDTO> List();
        List<RoomMASDTO> ListRoomMASByStoreMASId(int id, DateTime startDate, DateTime endDate, int pageNum, int pageSize);
        bool Delete(int id);

    }
}
