/*
 * Creation request for a ticket holding optional client, IdCentrale and history links, title,
 * message, sender name, numeric category, client visibility, origin and attachments.
 * ToSegnalazioneEsportata turns it into a SegnalazioneEsportata for a given username.
 */
using System;
using System.Collections.Generic;

namespace ModelProject.Bidirezionalita
{
    public class NuovoTicket
    {
        public Guid? ClienteId { get; set; }
        public Guid? CentraleId { get; set; }
        public Guid? StoricoId { get; set; }
        public string Titolo { get; set; }
        public string Messaggio { get; set; }
        public string Nome { get; set; }
        public int CategoriaId { get; set; }
        public bool VisibileCliente { get; set; }
        public TicketEnumerazioni.OrigineTicket OrigineTicket { get; set; }

        public List<AllegatoTicketEsportato> Allegati { get; set; }

        /// <summary>
        /// Stamps the report with local DateTime.Now and leaves IdTicket, DataInvioMail and
        /// DataPresaInCarico null. UsernameOperatore gets username only when isOperatore is true.
        /// Allegati is the same list instance, not a copy, and CategoriaId becomes decimal text,
        /// e.g. 7 gives "7". OrigineTicket is not set by the initializer.
        /// </summary>
        public SegnalazioneEsportata ToSegnalazioneEsportata(string username, bool isOperatore)
        {
            return
                new SegnalazioneEsportata

                {
                    DataSegnalazione = DateTime.Now,
                    IdCentrale = CentraleId,
                    IdCliente = ClienteId,
                    DataInvioMail = null,
                    DataPresaInCarico = null,
                    IdStorico = StoricoId,
                    IdTicket = null,
                    Messaggio = Messaggio,
                    NomeUtente = Nome,
                    Titolo = Titolo,
                    Username = username,
                    UsernameOperatore = isOperatore ? username : null,
                    VisibileCliente = VisibileCliente,
                    Allegati = Allegati,
                    Tipo = CategoriaId.ToString(),
                }

                ;
        }
    }
}
