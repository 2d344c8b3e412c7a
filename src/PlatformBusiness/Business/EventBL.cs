/*
 * Provides audited create, update, read, list and delete operations for EventDTO records, creating
 * an EventDBMgr for each call to do the storage work. Create and Update check EventRules.IsValid
 * first and throw its message when the event is invalid, so nothing reaches the data layer. Inside
 * each try block, any exception is rethrown as a plain Exception with the same message, and the
 * original is kept as InnerException.
 */
using Audit.Core;
using CoreDomain;
using CoreRules;
using PlatformDataAccess.DataAccessMgr;
using System;
using System.Collections.Generic;

namespace PlatformBusiness.Business
{
    public class EventBL : IEventBL
    {
        /// <summary>
        /// The key is kept in EventId. The data manager's returned value is stored there and then
        /// returned, so the caller's object and the return value agree.
        /// </summary>
        public int Create(EventDTO objEvent)
        {
            string? auditEventType = null;
            EventDBMgr objEventDBMgr = null;
            try
            {
                // Audit.NET re-reads the target when the scope is disposed, so the audit entry
                // captures the EventId set inside the block.
                using (AuditScope auditScope = AuditScope.Create("Event: Create", () => objEvent))
                {

                    string strMessage = string.Empty;
                    if (EventRules.IsValid(objEvent, out strMessage))
                    {
                        objEventDBMgr = new EventDBMgr();
                        objEvent.EventId = objEventDBMgr.Create(objEvent);
                    }
                    else { throw new Exception(strMessage); }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objEvent.EventId;
        }

        public bool Update(EventDTO objEvent)
        {
            string? auditEventType = null;
            bool isUpdated = false;
            EventDBMgr objEventDBMgr = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("Event: Update", () => objEvent))
                {

                    string strMessage = string.Empty;
                    // A failed rule throws inside the using block, so the scope still closes and
                    // records the attempt before the catch rewraps the exception.
                    if (EventRules.IsValid(objEvent, out strMessage))
                    {
                        objEventDBMgr = new EventDBMgr();

                        isUpdated = objEventDBMgr.Update(objEvent);
                    }
                    else { throw new Exception(strMessage); }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);

            }
            return isUpdated;
        }

        public EventDTO GetById(int eventid)
        {
            EventDTO? objEvent = null;
            // Built outside the try, so exceptions from its constructor propagate unwrapped.
            EventDBMgr objEventDBMgr = new EventDBMgr();
            try
            {
                using (AuditScope auditScope = AuditScope.Create("Event: GetById", () => eventid))
                {

                    objEvent = objEventDBMgr.GetByID(eventid);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objEvent;
        }

        public List<EventDTO> List()
        {
            List<EventDTO>? EventList = null;
            EventDBMgr? objEventDBMgr = null;
            string? auditEventType = null;

            try
            {
                // The target lambda captures the EventList variable, so the audit record sees the
                // fetched list at disposal rather than null.
                using (AuditScope auditScope = AuditScope.Create("Event: List", () => EventList))
                {
                    auditEventType = auditScope.EventType;
                    objEventDBMgr = new EventDBMgr();
                    EventList = new List<EventDTO>();
                    EventList = objEventDBMgr.List();

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);

            }
            return EventList;
        }

        public bool Delete(int id)
        {
            EventDBMgr? objEventDBMgr = null;
            bool isDeleted = false;
            try
            {
                // Only the id is audited; the result is the data manager's Delete flag.
                using (AuditScope auditScope = AuditScope.Create("Event: Delete", () => id))
                {

                    objEventDBMgr = new EventDBMgr();
                    isDeleted = objEventDBMgr.Delete(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return isDeleted;
        }
    }
}
