namespace JalleNix
{
  /// <summary>
  /// What a panel command asks for, as the values of Comando.TipoRichiestaCodice: Nessuna (0) only
  /// a confirmation, 1 and 2 the code alone, UsernameEprefisso (3, varies by user) and above a
  /// username and a code.
  /// </summary>
  public enum TipoRichiestaPassword
  {
    Nessuna = 0,
    UsernameEprefisso = 3
  }
}
