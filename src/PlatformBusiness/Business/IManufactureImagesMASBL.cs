/*
 * Declares internal CRUD for ManufactureImagesMASDTO, plus a listing by manufacturer id.
 */
using System.Collections.Generic;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IManufactureImagesMASBL
    {
        int Create(ManufactureImagesMASDTO objManufactureImagesMAS);
        bool Update(ManufactureImagesMASDTO objManufactureImagesMAS);
        ManufactureImagesMASDTO GetById(int Id);
        List<ManufactureImagesMASDTO> List();

        /// <summary>
        /// Takes only the manufacturer id, with no date range or paging, unlike similar listings
        /// elsewhere.
        /// </summary>
        List<ManufactureImagesMASDTO> ListManufactureImagesMASByManufactureMASId(int ManufactureId);
        bool Delete(int id);

    }
}
