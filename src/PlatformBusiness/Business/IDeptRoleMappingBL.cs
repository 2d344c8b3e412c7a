/*
 * Declares internal CRUD for DeptRoleMappingDTO, plus two listings filtered by department id or by
 * role id.
 */
using System;
using System.Collections.Generic;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IDeptRoleMappingBL
    {
        int Create(DeptRoleMappingDTO objDeptRoleMapping);
        bool Update(DeptRoleMappingDTO objDeptRoleMapping);
        DeptRoleMappingDTO GetById(int Id);
        List<DeptRoleMappingDTO> List();
        /// <summary>
        /// Both filtered listings also take a start and end date and a page number and page size.
        /// </summary>
        List<DeptRoleMappingDTO> ListDeptRoleMappingByDepartmentId(int id, DateTime startDate, DateTime endDate, int pageNum, int pageSize);
        List<DeptRoleMappingDTO> ListDeptRoleMappingByRoleId(int id, DateTime startDate, DateTime endDate, int pageNum, int pageSize);
        bool Delete(int id);

    }
}
