/*
 * Internal contract for stock-out masters; its list takes dates and document type as strings, page
 * number and size, four column name and value pairs, a flag and a search option.
 */
using System;
using System.Collections.Generic;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface IStockOutMasterTMBL
    {
        int Create(StockOutMasterTMDTO objStockOutMasterTM);
        bool Update(StockOutMasterTMDTO objStockOutMasterTM);
        StockOutMasterTMDTO GetById(int Id);
        List<StockOutMasterTMDTO> List(string startDate, string endDate, string DocType, int pageNum, int pageSize, string columnName, string columnValue, string columnName1, string columnValue1, string columnName2, string columnValue2, string columnName3, string columnValue3, int Flag, string SearchOption);
        bool Delete(int id);
    }
}
