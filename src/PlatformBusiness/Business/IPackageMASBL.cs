/*
 * Declares internal package operations on PackageItemMASDTO. Create and update return the DTO, a
 * separate dynamic-returning create exists, and delete and Active report results as strings.
 */
using System.Collections.Generic;
using PlatformBaseLibrary;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface IPackageMASBL
    {

        PackageItemMASDTO CreateCustom(PackageItemMASDTO objPackageMAS);
        dynamic CreateHMSPackageMAS(PackageItemMASDTO objPackageMAS);
        PackageItemMASDTO UpdateCustom(PackageItemMASDTO objPackageMAS);
        PackageItemMASDTO GetByIdCustom(int Id);
        List<PackageItemMASDTO> ListCustom();
        string DeleteCustom(int id);
        string Active(int id, bool Status);


    }
}
