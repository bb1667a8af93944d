/*
 * Request for posting a chat message on one intervention, with origin, optional operator
 * coordinates and the operator ids picked for push notification.
 */
using System;
using System.Collections.Generic;

namespace ModelProject.Bidirezionalita
{
    public class InvioMessaggioChatIntervento
    {
        public Guid IdIntervento { get; set; }
        public string Messaggio { get; set; }
        public TicketEnumerazioni.OrigineTicket Origine { get; set; }
        public double? LatitudineOperatore { get; set; }
        public double? LongitudineOperatore { get; set; }
        public List<Guid> IdOperatoriNotificaPush { get; set; }
    }
}
