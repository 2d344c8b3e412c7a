/*
 * Declares internal CRUD for ManufactureContactDetailsDTO. Update returns an int, and GetById
 * returns a list rather than one record.
 */
using System.Collections.Generic;
using PlatformBaseLibrary;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface IManufactureContactDetailsBL
    {
        int Create(ManufactureContactDetailsDTO objManufactureContactDetails);
        int Update( ManufactureContactDetailsDTO objManufactureContactDetails);
        List<ManufactureContactDetailsDTO> GetById( int Id);
        List<ManufactureContactDetailsDTO> List();
        bool Delete(int id);

    }
}
