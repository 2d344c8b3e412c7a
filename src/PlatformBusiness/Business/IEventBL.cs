/*
 * Declares internal create, update, get-by-id, list and delete operations for EventDTO records.
 */
using System.Collections.Generic;
using PlatformBaseLibrary;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface IEventBL
    {
        int Create(EventDTO objEvent);
        bool Update(EventDTO objEvent);
        EventDTO GetById(int Id);
        List<EventDTO> List();
        bool Delete(int id);

    }
}
