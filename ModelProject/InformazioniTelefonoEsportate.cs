/*
 * Holds a flat set of device and user fields, mostly strings with a few integer codes and a
 * nullable token expiry. GetTipo turns the raw SistemaOperativo integer into the
 * TipoSistemaOperativo enum and maps anything outside 0 to 3 to Sconosciuto, so values outside
 * that range are never cast directly.
 */
using System;

namespace ModelProject
{
    public class InformazioniTelefonoEsportate
    {
        public string IdentificativoTelefono { get; set; }
        public string Username { get; set; }
        public string TokenNotifiche { get; set; }
        public DateTime? ScadenzaToken { get; set; }
        public int SistemaOperativo { get; set; }
        public string DettagliGrafici { get; set; }
        public string VersioneSistemaOperativo { get; set; }
        public string Telefono { get; set; }
        public string DettagliUtente { get; set; }
        public string Key { get; set; }
        public int TipoComunicazione { get; set; }
        public int VersioneApp { get; set; }
        public string ModelloTelefono { get; set; }
        public string InfoTelefono { get; set; }
        public string CaratteristicheUtente { get; set; }
        public string VersioneFirmware { get; set; }
        public string CodiceVersioneApp { get; set; }
        public string SKU { get; set; }
        public string Manufattore { get; set; }

        public TipoSistemaOperativo GetTipo()
        {
            // Example: a SistemaOperativo of 5 or -1 gives Sconosciuto, while 2 is cast straight
            // to the enum member whose value is 2.
            if (this.SistemaOperativo > 3 || this.SistemaOperativo < 0)
                return TipoSistemaOperativo.Sconosciuto;

            return (TipoSistemaOperativo)this.SistemaOperativo;
        }
    }
}
