namespace JalleNix
{
  /// <summary>
  /// What a panel command asks for before it is sent, compared with Comando.TipoRichiestaCodice:
  /// Nessuna only a confirmation, any value in between the code alone, UsernameEprefisso and
  /// above a username and a code.
  /// </summary>
  public enum TipoRichiestaPassword
  {
    Nessuna = 0,
    UsernameEprefisso = 2
  }
}
