/*
 * Declares internal create, update, get-by-id, list and delete operations for HSNMASDTO records.
 */
using System.Collections.Generic;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IHSNMASBL
    {
        int Create(HSNMASDTO objHSNMAS);
        bool Update(HSNMASDTO objHSNMAS);
        HSNMASDTO GetById(int Id);
        List<HSNMASDTO> List();
        bool Delete(int id);

    }
}
