/*
 * Command image kinds 0 to 8. The names after Disattiva are aliases, so On equals Attiva and None
 * equals the default Sconosciuto.
 */
namespace JalleNix
{
  public enum TipoImmagineComando
  {
    Sconosciuto = 0,
    Inserimento = 1,
    Disinserimento = 2,
    InserimentoParziale = 3,
    InserimentoIstantaneo = 4,
    Inclusione = 5,
    Esclusione = 6,
    Attiva = 7,
    Disattiva = 8,
    None = Sconosciuto,
    Inserito = Inserimento,
    InseritoParziale = InserimentoParziale,
    InseritoIstantaneo = InserimentoIstantaneo,
    Disinserito = Disinserimento,
    IncludiZona = Inclusione,
    EscludiZona = Esclusione,
    On = Attiva,
    Off = Disattiva,
  }
}
