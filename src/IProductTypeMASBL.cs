using System.Collections.Generic;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IProductTypeMASBL
    {
        int Create(ProductTypeMASDTO objProductTypeMAS);
        bool Update(ProductTypeMASDTO objProductTypeMAS);
        ProductTypeMASDTO GetById(int Id);
        List<ProductTypeMASDTO> List();
        bool Delete(int id);

    }
}
