/*
 * Represents one colleague as a selectable technician for an intervention, holding the chosen
 * hours, a distance-calculation option and travel values. When an existing operator-intervention
 * record is passed in, the constructor marks the technician selected and restores the stored
 * option and the ignore-base flag. Changing DistanzaSelezionata recomputes whether the ignore-base
 * option applies. DistanzaSelezionataPerRiepilogo combines the choice, the colleague's located
 * base and that flag into summary text.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ModelProject;

namespace CyroLio.ViewModelsBase.Intereventi
{
    public class TecnicoViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        private readonly CollegaEsportato _collega;
        private readonly OperatoreInterventoEsportato _operatoreIntervento;
        private bool _isSelezionato;

        private string _oraSelezionata;
        private Helpers.EnumViewModel<TicketEnumerazioni.CalcolaDistanza> _distanzaSelezionata;

        private string _kmDistanza;
        private string _tempoStrada;

        public TecnicoViewModel(CollegaEsportato collega, List<string> ore, OperatoreInterventoEsportato operatoreIntervento)
        {
            _collega = collega;

            Ore = ore;
            // Default text value, which Ora parses to 0.5.
            OraSelezionata = "0.5";

            _operatoreIntervento = operatoreIntervento;

            Distanze = TicketEnumerazioni.EnumCalcolaDistanzaHelper.ListaSelezionabiliRelazioneOperatoreIntervento.Select(d => new Helpers.EnumViewModel<TicketEnumerazioni.CalcolaDistanza>(d, Helpers.StringGetter.GetString(d))).ToList();
            // First throws when the helper list is empty, so that list must hold at least one
            // option. Through the setter, this assignment also sets VisibileIgnoraSedeTecnico.
            DistanzaSelezionata = Distanze.First();

            if (_operatoreIntervento != null)
            {
                IsSelezionato = true;

                if (_operatoreIntervento.CalcolaDistanza != null)
                {
                    // The stored value splits into the option to show and a flag. The option is
                    // selected only when it is among Distanze; otherwise the first option stays
                    // selected.
                    var (valori, ignoraSede) = TicketEnumerazioni.EnumCalcolaDistanzaHelper.ToValoreCompila(_operatoreIntervento.CalcolaDistanza.Value);
                    var distanza = Distanze.FirstOrDefault(d => d.Id == valori);
                    if (distanza != null)
                    {
                        DistanzaSelezionata = distanza;
                        // This check comes after the selection above because that setter is what
                        // updates VisibileIgnoraSedeTecnico. The ignore flag is set only when the
                        // option applies and the helper's second value is false.
                        if (VisibileIgnoraSedeTecnico && !ignoraSede)
                            IgnoraSedeTecnico = true;
                    }
                }
            }
        }

        public List<string> Ore { get; }

        public string Nome => _collega.Nome;

        public bool IsSelezionato
        {
            get => _isSelezionato;
            set
            {
                if (_isSelezionato == value)
                    return;

                _isSelezionato = value;
                RaisePropertyChanged(nameof(IsSelezionato));
            }
        }
        public string OraSelezionata {
            get => _oraSelezionata;
            set
            {
                if (_oraSelezionata == value)
                    return;

                _oraSelezionata = value;
                RaisePropertyChanged(nameof(OraSelezionata));
            }
        }
        /// <summary>
        /// Parsed with the invariant culture, so "1.5" gives 1.5 whatever the device language.
        /// "1,5" fails, because NumberStyles.Float allows no thousands separator, and gives 0, as
        /// null does.
        /// </summary>
        public float Ora => _oraSelezionata != null && float.TryParse(_oraSelezionata, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float value) ? value : 0;
        public List<Helpers.EnumViewModel<TicketEnumerazioni.CalcolaDistanza>> Distanze { get; set; }
        public Helpers.EnumViewModel<TicketEnumerazioni.CalcolaDistanza> DistanzaSelezionata
        {
            get => _distanzaSelezionata;
            set
            {
                if (_distanzaSelezionata == value)
                    return;
                _distanzaSelezionata = value;
                CheckVisibileIgnoraSedeTecnico();
            }
        }

        /// <summary>
        /// IgnoraSedeTecnico counts only while the option is visible. With no selection, the enum's
        /// default value is described, and a null colleague counts as having no located base.
        /// </summary>
        public string DistanzaSelezionataPerRiepilogo => Helpers.StringGetter.GetString(DistanzaSelezionata == null ? default(TicketEnumerazioni.CalcolaDistanza) : TicketEnumerazioni.EnumCalcolaDistanzaHelper.ToValoreReale(DistanzaSelezionata.Id, _collega?.HaSedeLocalizzata ?? false, VisibileIgnoraSedeTecnico && IgnoraSedeTecnico));

        public bool IgnoraSedeTecnico { get; set; }
        public bool VisibileIgnoraSedeTecnico { get; set; }

        public CollegaEsportato Model => _collega;

        public string KmDistanza
        {
            get => _kmDistanza;
            set
            {
                if (_kmDistanza == value)
                    return;
                _kmDistanza = value;
                RaisePropertyChanged(nameof(KmDistanza));
            }
        }
        public string TempoStrada
        {
            get => _tempoStrada;
            set
            {
                if (_tempoStrada == value)
                    return;
                _tempoStrada = value;
                RaisePropertyChanged(nameof(TempoStrada));
            }
        }

        private void CheckVisibileIgnoraSedeTecnico()
        {
            // Visible only when an option is selected, the helper says that option can ignore the
            // operator's base, and the colleague exists and has a located base. Change
            // notification is raised only when the value actually flips.
            bool visibileIgnoraSedeTecnico = DistanzaSelezionata != null && TicketEnumerazioni.EnumCalcolaDistanzaHelper.IgnoraSedeOperatore(DistanzaSelezionata.Id) && _collega != null && _collega.HaSedeLocalizzata;
            if (VisibileIgnoraSedeTecnico == visibileIgnoraSedeTecnico)
                return;
            VisibileIgnoraSedeTecnico = visibileIgnoraSedeTecnico;
            RaisePropertyChanged(() => VisibileIgnoraSedeTecnico);
        }
    }

}
