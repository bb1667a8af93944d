/*
 * Declares two enums: kinds of alarm event and kinds of operating system.
 */
namespace ModelProject
{
    public enum TipoAllarmeEvento
    {
        Segnalazione,
        Allarme,
        Ripristino,
        Inserimento,
        Disinserimento,
        Permanenza,
        Periodico,
        /// <summary>
        /// Alias of Periodico, so both equal 6 and AllarmeRapina continues at 7.
        /// </summary>
        TestPeriodico = Periodico,
        AllarmeRapina,
        Manomissione
    }

    public enum TipoSistemaOperativo
    {
        /// <summary>
        /// Explicit values start at 2, with Sconosciuto set apart at 100.
        /// </summary>
        Windows = 2,
        WindowsPhone = 3,
        Android = 4,
        Ios = 5,
        Sconosciuto = 100
    }
}
