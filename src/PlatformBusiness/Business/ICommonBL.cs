/*
 * Declares internal shared services. They store a session, save code templates in bulk, fetch a
 * code for an entity, hospital and branch, and list templates and organization configuration.
 */
using System.Collections.Generic;
using PlatformBaseLibrary;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface ICommonBL
    {
        string SessionStorage(SessionDTO sessionDTO);
        int CreateCodeTemplate(List<CreateCodeTemplateDTO> objCreateCodeTemplates);
        string GetCode(int EntityId,int HospitalId, int BranchId);
        IEnumerable<dynamic> GetCodeTemplateList(int BranchId, int OrganizationId);
        dynamic OrganizationConfigList();
    }
}
