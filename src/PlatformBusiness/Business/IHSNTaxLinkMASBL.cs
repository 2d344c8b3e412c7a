/*
 * Declares internal create, update, get-by-id, list and delete operations for HSNTaxLinkMASDTO
 * records, keyed by int id.
 */
using System.Collections.Generic;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IHSNTaxLinkMASBL
    {
        int Create(HSNTaxLinkMASDTO objHSNTaxLinkMAS);
        bool Update(HSNTaxLinkMASDTO objHSNTaxLinkMAS);
        HSNTaxLinkMASDTO GetById(int Id);
        List<HSNTaxLinkMASDTO> List();
        bool Delete(int id);

    }
}
