/*
 * Internal contract for stock-out detail lines; it declares no create, only update, lookup,
 * unpaged list and delete.
 */
using System;
using System.Collections.Generic;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface IStockOutDetailsTDBL
    {
        bool Update(StockOutDetailsTDDTO objStockOutDetailsTD);
        StockOutDetailsTDDTO GetById(int Id);
        List<StockOutDetailsTDDTO> List();
        bool Delete(int id);
    }
}
