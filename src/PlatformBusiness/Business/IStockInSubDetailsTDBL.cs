/*
 * Declares internal CRUD for StockInSubDetailsTDDTO records. It adds three listings, filtered by
 * master id, by detail id or by SubTaxMaster id.
 */
using System;
using System.Collections.Generic;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IStockInSubDetailsTDBL
    {
        int Create(StockInSubDetailsTDDTO objStockInSubDetailsTD);
        bool Update(StockInSubDetailsTDDTO objStockInSubDetailsTD);
        StockInSubDetailsTDDTO GetById(int Id);
        List<StockInSubDetailsTDDTO> List();
        /// <summary>
        /// Each filtered listing also takes a start and end date and a page number and page size.
        /// </summary>
        List<StockInSubDetailsTDDTO> ListStockInSubDetailsTDByStockInMasterTMId(int id, DateTime startDate, DateTime endDate, int pageNum, int pageSize);
        List<StockInSubDetailsTDDTO> ListStockInSubDetailsTDByStockInDetailsTDId(int id, DateTime startDate, DateTime endDate, int pageNum, int pageSize);
        List<StockInSubDetailsTDDTO> ListStockInSubDetailsTDBySubTaxMasterMASId(int id, DateTime startDate, DateTime endDate, int pageNum, int pageSize);
        bool Delete(int id);

    }
}
