/*
 * Declares one internal, read-only listing of ItemConfigurationTypeDTO records.
 */
using System.Collections.Generic;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface IItemConfigurationTypeBL
    {
        List<ItemConfigurationTypeDTO> List();
    }
}
