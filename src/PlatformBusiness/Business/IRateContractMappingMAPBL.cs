/*
 * Declares internal operations on RateContractMappingMAPDTO. Create takes a whole list, while
 * Update takes a single mapping.
 */
using System.Collections.Generic;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IRateContractMappingMAPBL
    {
        int Create(List<RateContractMappingMAPDTO> objRateContractDTO);
        bool Update( RateContractMappingMAPDTO objRateContractDTO);
        RateContractMappingMAPDTO GetById(int Id); 
        /// <summary>
        /// GetByRateContractId returns one mapping, while GetByItemId returns a list.
        /// </summary>
        RateContractMappingMAPDTO GetByRateContractId(int Id); 
        List<RateContractMappingMAPDTO> List();
        bool Delete(int Id);
        List<RateContractMappingMAPDTO> GetByItemId(int Id);

    }
}
