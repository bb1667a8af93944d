/*
 * Pairs a device identifier string with a boolean GPSBloccato flag.
 */
namespace ModelProject
{
    public class InformazioniTelefonoLocali
    {
        public string IdentificativoTelefono { get; set; }
        public bool GPSBloccato { get; set; }
    }
}
