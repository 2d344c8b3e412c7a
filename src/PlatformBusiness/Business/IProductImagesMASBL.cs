/*
 * Declares internal CRUD for ProductImagesMASDTO, plus a listing filtered by item id.
 */
using System;
using System.Collections.Generic;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IProductImagesMASBL
    {
        int Create(ProductImagesMASDTO objProductImagesMAS);
        bool Update(ProductImagesMASDTO objProductImagesMAS);
        ProductImagesMASDTO GetById(int Id);
        List<ProductImagesMASDTO> List();
        /// <summary>
        /// Also takes a start and end date and a page number and page size, like the other filtered
        /// listings.
        /// </summary>
        List<ProductImagesMASDTO> ListProductImagesMASByItemMASId(int id, DateTime startDate, DateTime endDate, int pageNum, int pageSize);
        bool Delete(int id);

    }
}
