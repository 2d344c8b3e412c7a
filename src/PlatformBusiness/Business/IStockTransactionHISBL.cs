/*
 * Internal contract for stock transaction history with create, update, lookup by id, an unpaged
 * list and delete.
 */
using System.Collections.Generic;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface IStockTransactionHISBL
    {
        int Create(StockTransactionHISDTO objStockTransactionHIS);
        bool Update(StockTransactionHISDTO objStockTransactionHIS);
        List<StockTransactionHISDTO> List();
        StockTransactionHISDTO GetById(int id);
        bool Delete(int id);
    }
}
