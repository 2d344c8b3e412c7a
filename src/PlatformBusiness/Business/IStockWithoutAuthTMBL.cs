/*
 * Internal contract for stock-without-authorization records: int create, bool update and delete,
 * lookup by id and a list paged over a date range.
 */
using System;
using System.Collections.Generic;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface IStockWithoutAuthTMBL
    {
        int Create(StockWithoutAuthTMDTO objStockWithoutAuthTM);
        bool Update(StockWithoutAuthTMDTO objStockWithoutAuthTM);
        StockWithoutAuthTMDTO GetById(int Id);
        List<StockWithoutAuthTMDTO> List(DateTime startDate, DateTime endDate, int pageNum, int pageSize);
        bool Delete(int id);
    }
}
