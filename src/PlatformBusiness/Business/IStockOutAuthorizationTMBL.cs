/*
 * Internal contract for stock-out authorization records, with int-returning create, bool update
 * and delete, lookup by id and a paged date-range list.
 */
using System;
using System.Collections.Generic;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface IStockOutAuthorizationTMBL
    {
        int Create(StockOutAuthorizationTMDTO objStockOutAuthorizationTM);
        bool Update(StockOutAuthorizationTMDTO objStockOutAuthorizationTM);
        StockOutAuthorizationTMDTO GetById(int Id);
        List<StockOutAuthorizationTMDTO> List(DateTime startDate, DateTime endDate, int pageNum, int pageSize);
        bool Delete(int id);
    }
}
