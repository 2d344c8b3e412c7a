/*
 * Declares internal create, update, get-by-id, list and delete operations for RulesMasterDTO
 * records.
 */
using System.Collections.Generic;
using PlatformBaseLibrary;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface IRulesMasterBL
    {
        int Create(RulesMasterDTO objRulesMaster);
        bool Update(RulesMasterDTO objRulesMaster);
        RulesMasterDTO GetById(int Id);
        List<RulesMasterDTO> List();
        bool Delete(int id);

    }
}
