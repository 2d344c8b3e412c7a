/*
 * Declares internal create, update, get-by-id, list and delete operations for DepartmentDTO
 * records.
 */
using System.Collections.Generic;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IDepartmentBL
    {
        int Create(DepartmentDTO objDepartment);
        bool Update(DepartmentDTO objDepartment);
        DepartmentDTO GetById(int Id);
        List<DepartmentDTO> List();
        bool Delete(int id);

    }
}
