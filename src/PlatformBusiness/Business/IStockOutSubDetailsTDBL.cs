/*
 * Internal contract for stock-out sub-detail lines: create returns an int, update and delete
 * return bools, and the list is unpaged.
 */
using System;
using System.Collections.Generic;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface IStockOutSubDetailsTDBL
    {
        int Create(StockOutSubDetailsTDDTO objStockOutSubDetailsTD);
        bool Update(StockOutSubDetailsTDDTO objStockOutSubDetailsTD);
        StockOutSubDetailsTDDTO GetById(int Id);
        List<StockOutSubDetailsTDDTO> List();
        bool Delete(int id);
    }
}
