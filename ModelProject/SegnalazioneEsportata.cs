/*
 * Holds one entry: a numeric Id plus optional ticket, site, customer and history Guids. It also
 * holds the reporting user, the event and site names, when it was taken in charge and by whom,
 * when mail was sent, a type string, a customer-visibility flag and its attachments.
 */
using System;
using System.Collections.Generic;

namespace ModelProject
{
    public class SegnalazioneEsportata
    {
        public Guid? IdTicket { get; set; }
        public int Id { get; set; }
        public DateTime DataSegnalazione { get; set; }
        public string Titolo { get; set; }
        public string Messaggio { get; set; }
        public string NomeUtente { get; set; }
        public string Username { get; set; }
        public string NomeEvento { get; set; }
        public string NomeCentrale { get; set; }
        public DateTime? DataPresaInCarico { get; set; }
        public string UsernameOperatore { get; set; }
        public Guid? IdCentrale { get; set; }
        public Guid? IdCliente { get; set; }
        public Guid? IdStorico { get; set; }
        public DateTime? DataInvioMail { get; set; }
        public string Tipo { get; set; }
        public bool VisibileCliente { get; set; }
        public List<AllegatoTicketEsportato> Allegati { get; set; }
    }
}
