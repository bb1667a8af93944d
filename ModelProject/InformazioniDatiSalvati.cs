/*
 * Whether data was saved and when; SalvatoQuando defaults to DateTime.MinValue.
 */
using System;

namespace ModelProject
{
    public class InformazioniDatiSalvati
    {
        public bool DatiSalvati { get; set; }
        public DateTime SalvatoQuando { get; set; }
    }
}
