/*
 * Internal read-only contract for store to category mappings: lookup by id and a full list.
 */
using System.Collections.Generic;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface IStoreCategoryMappingBL
    {
        StoreCategoryMappingDTO GetById(int Id);
        List<StoreCategoryMappingDTO> List();
    }
}
