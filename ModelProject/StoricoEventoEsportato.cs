/*
 * Holds one logged event: time, message, event name and number, image path, colour, site and
 * customer Guids, type, extra information entries, caller and receiver names, and the site's
 * numeric id and description. ToString returns NomeEvento, and Centrale combines the site id and
 * description for display.
 */
using System;
using System.Collections.Generic;

namespace ModelProject
{
    public class StoricoEventoEsportato
    {
        public Guid IdStoricoEvento { get; set; }
        public DateTime Data { get; set; }
        public string Messaggio { get; set; }
        public string NomeEvento { get; set; }
        public int? NumeroEvento { get; set; }
        public string PathImm { get; set; }
        public string Colore { get; set; }
        public Guid IdCentrale { get; set; }
        public Guid? IdCliente { get; set; }
        public string TipoEvento { get; set; }
        public int EnumEvento { get; set; }
        public List<InformazioniAggiuntiveEventoEsportato> InfoAggiuntive { get; set; }
        public string IdNumericoCentrale { get; set; }
        public string DescrizioneCentrale { get; set; }
        public string MessaggioOriginale { get; set; }
        public string NumeroChiamante { get; set; }
        public string NomeRicevitore { get; set; }


        public override string ToString()
        {
            return NomeEvento;
        }

        public string Centrale
        {
            get
            {
                // Only IdNumericoCentrale decides: when it is non-null, even if empty, the result
                // is the id, " • " and the description, so "A" and "B" give "A • B"; otherwise the
                // result is null.
                if (this.IdNumericoCentrale != null)
                    return this.IdNumericoCentrale + " • " + this.DescrizioneCentrale;

                return null;
            }
        }

        public bool HasDatiMultimediali { get; set; }
    }
}
