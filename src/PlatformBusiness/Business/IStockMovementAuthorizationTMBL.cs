/*
 * Internal contract for stock movement authorization records: create returns an int, update and
 * delete return bools, and listing is paged over a date range.
 */
using System;
using System.Collections.Generic;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface IStockMovementAuthorizationTMBL
    {
        int Create(StockMovementAuthorizationTMDTO objStockMovementAuthorizationTM);
        bool Update(StockMovementAuthorizationTMDTO objStockMovementAuthorizationTM);
        StockMovementAuthorizationTMDTO GetById(int Id);
        List<StockMovementAuthorizationTMDTO> List(DateTime startDate, DateTime endDate, int pageNum, int pageSize);
        bool Delete(int id);
    }
}
