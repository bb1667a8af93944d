/*
 * Edit request for a ticket found by IdTicket; type, visibility and priority are nullable
 * integers.
 */
using System;

namespace ModelProject.Bidirezionalita
{
    public class ModificaTicket
    {
        public Guid IdTicket { get; set; }
        public string Titolo { get; set; }
        public string Messaggio { get; set; }
        public int? IdTipo { get; set; }
        public int? Visibilita { get; set; }
        public int? Priorita { get; set; }
    }
}
