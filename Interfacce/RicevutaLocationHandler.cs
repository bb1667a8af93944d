/*
 * Declares the callback for the RicevutaLocation event, passing the received InfoLocalizzazione.
 */
using LibreriaComunicazioneComandi.ModelliComandi;

namespace Interfacce
{
    public delegate void RicevutaLocationHandler(InfoLocalizzazione localizzazione);
}
