/*
 * Declares internal CRUD for StockInDetailsTDDTO records. It adds listings filtered by parent
 * master id, pack size, HSN, tax or stock reason.
 */
using System;
using System.Collections.Generic;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IStockInDetailsTDBL
    {
        int Create(StockInDetailsTDDTO objStockInDetailsTD);
        bool Update(StockInDetailsTDDTO objStockInDetailsTD);
        StockInDetailsTDDTO GetById(int Id);
        List<StockInDetailsTDDTO> List();
        /// <summary>
        /// Only this listing takes just the id, with no date range or page number and page size.
        /// </summary>
        List<StockInDetailsTDDTO> ListStockInDetailsTDByStockInMasterTMId(int id);
        /// <summary>
        /// The remaining four listings share the same date-range and paging parameters; only the
        /// matched id differs.
        /// </summary>
        List<StockInDetailsTDDTO> ListStockInDetailsTDByPackSizeMASId( int id, DateTime startDate, DateTime endDate, int pageNum, int pageSize);
        List<StockInDetailsTDDTO> ListStockInDetailsTDByHSNMASId( int id, DateTime startDate, DateTime endDate, int pageNum, int pageSize);
        List<StockInDetailsTDDTO> ListStockInDetailsTDByTaxMASId( int id, DateTime startDate, DateTime endDate, int pageNum, int pageSize);
        List<StockInDetailsTDDTO> ListStockInDetailsTDByStockReasonMASId( int id, DateTime startDate, DateTime endDate, int pageNum, int pageSize);
        bool Delete(int id);

    }
}
