/*
 * Lists the vehicle operations open to manual updates, leaving out Creazione and the operator
 * assignment and removal kinds.
 */
namespace JalleNix
{
  public static class TipoOperazioneVeicoloHelper
  {
    public static TipoOperazioneVeicolo[] TipiPerAggiornamentiManuali = new TipoOperazioneVeicolo[] { TipoOperazioneVeicolo.Bollo, TipoOperazioneVeicolo.Revisione, TipoOperazioneVeicolo.Assicurazione, TipoOperazioneVeicolo.Tagliando, TipoOperazioneVeicolo.Altro };
  }
}
