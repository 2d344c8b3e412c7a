/*
 * Declares internal operations on package-to-item mappings. Create and update take a whole list of
 * PackageItemMappingMAPDTO and report results as strings, and there is an Active toggle.
 */
using System.Collections.Generic;
using PlatformBaseLibrary;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface IPackageItemMappingMAPBL
    {
        string CreateCustom(List<PackageItemMappingMAPDTO> objPackageItemMappingMAP);
        string UpdateCustom(List<PackageItemMappingMAPDTO> objPackageItemMappingMAP);
        IEnumerable<dynamic> GetByIdCustom(int packageId);
        List<PackageItemMappingMAPDTO> ListCustom();
        /// <summary>
        /// The package id is passed as a string here, while GetByIdCustom takes an int.
        /// </summary>
        List<PackageItemMappingMAPDTO> ListItemByPackageId(string PackageId);
        string DeleteCustom(int id);
        string Active(int id, bool Status);


    }
}
