/*
 * Holds a latitude and longitude as doubles; IProviderInfoDispositivo.GetPosizioneCorrente returns
 * this type.
 */
namespace Interfacce
{
    public class PosizioneCorrente
    {
        #region Proprietà principali
        public double Latitudine { get; set; }
        public double Longitudine { get; set; }
        #endregion  Proprietà principali
    }
}
