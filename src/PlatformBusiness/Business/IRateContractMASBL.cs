/*
 * Declares internal create, update, get-by-id, list and delete operations for RateContractDTO
 * records.
 */
using System.Collections.Generic;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IRateContractMASBL
    {
        int Create(RateContractDTO objRateContractDTO);
        bool Update(RateContractDTO objRateContractDTO);
        RateContractDTO GetById(int Id);
        List<RateContractDTO> List();
        bool Delete(int id);

    }
}
