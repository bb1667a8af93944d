namespace GarveLor.Localization {
    using System;
    using System.Reflection;
    
    
    /// <summary>
    ///   Classe di risorse fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX ed eseguire nuovamente ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class TextResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal TextResources() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GarveLor.Localization.TextResources", typeof(TextResources).GetTypeInfo().Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le
        ///   ricerche di risorse eseguite utilizzando questa classe di risorse fortemente tipizzata.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Articoli aggiornati.
        /// </summary>
        public static string Aggiornamento_Articoli {
            get {
                return ResourceManager.GetString("Aggiornamento_Articoli", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Centrali aggiornate.
        /// </summary>
        public static string Aggiornamento_Centrali {
            get {
                return ResourceManager.GetString("Aggiornamento_Centrali", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Colleghi aggiornati.
        /// </summary>
        public static string Aggiornamento_Colleghi {
            get {
                return ResourceManager.GetString("Aggiornamento_Colleghi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Comandi aggiornati.
        /// </summary>
        public static string Aggiornamento_Comandi {
            get {
                return ResourceManager.GetString("Aggiornamento_Comandi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Contatti aggiornati.
        /// </summary>
        public static string Aggiornamento_Contatti {
            get {
                return ResourceManager.GetString("Aggiornamento_Contatti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Eventi aggiornati.
        /// </summary>
        public static string Aggiornamento_Eventi {
            get {
                return ResourceManager.GetString("Aggiornamento_Eventi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Gruppi aggiornati.
        /// </summary>
        public static string Aggiornamento_Gruppi {
            get {
                return ResourceManager.GetString("Aggiornamento_Gruppi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Interventi aggiornati.
        /// </summary>
        public static string Aggiornamento_Interventi {
            get {
                return ResourceManager.GetString("Aggiornamento_Interventi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Scadenze aggiornate.
        /// </summary>
        public static string Aggiornamento_Scadenze {
            get {
                return ResourceManager.GetString("Aggiornamento_Scadenze", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Sensori aggiornati.
        /// </summary>
        public static string Aggiornamento_Sensori {
            get {
                return ResourceManager.GetString("Aggiornamento_Sensori", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Durata intervento aggiornata.
        /// </summary>
        public static string Aggiornamento_Tecnici {
            get {
                return ResourceManager.GetString("Aggiornamento_Tecnici", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Telecamere aggiornate.
        /// </summary>
        public static string Aggiornamento_Telecamere {
            get {
                return ResourceManager.GetString("Aggiornamento_Telecamere", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ticket aggiornati.
        /// </summary>
        public static string Aggiornamento_Ticket {
            get {
                return ResourceManager.GetString("Aggiornamento_Ticket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Utilit aggiornate.
        /// </summary>
        public static string Aggiornamento_Uscite {
            get {
                return ResourceManager.GetString("Aggiornamento_Uscite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Utenti aggiornati.
        /// </summary>
        public static string Aggiornamento_Utenti {
            get {
                return ResourceManager.GetString("Aggiornamento_Utenti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Verifiche aggiornate.
        /// </summary>
        public static string Aggiornamento_Verifiche {
            get {
                return ResourceManager.GetString("Aggiornamento_Verifiche", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Aiuto.
        /// </summary>
        public static string Aiuto {
            get {
                return ResourceManager.GetString("Aiuto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Annulla.
        /// </summary>
        public static string Annulla {
            get {
                return ResourceManager.GetString("Annulla", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Cerca.
        /// </summary>
        public static string Articoli_Cerca {
            get {
                return ResourceManager.GetString("Articoli_Cerca", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Descrivi il problema.
        /// </summary>
        public static string Assistenza_DescriviProblematica {
            get {
                return ResourceManager.GetString("Assistenza_DescriviProblematica", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Il tuo nome.
        /// </summary>
        public static string Assistenza_IlTuoNome {
            get {
                return ResourceManager.GetString("Assistenza_IlTuoNome", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Es. Mario Rossi.
        /// </summary>
        public static string Assistenza_NomeEsempio {
            get {
                return ResourceManager.GetString("Assistenza_NomeEsempio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tipo.
        /// </summary>
        public static string Assistenza_Tipo {
            get {
                return ResourceManager.GetString("Assistenza_Tipo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Richiedi assistenza.
        /// </summary>
        public static string Assistenza_Titolo {
            get {
                return ResourceManager.GetString("Assistenza_Titolo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Allegati.
        /// </summary>
        public static string Assistenza_TitoloAllegati {
            get {
                return ResourceManager.GetString("Assistenza_TitoloAllegati", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Aggiungi un allegato.
        /// </summary>
        public static string Assistenza_TitoloAggiungiAllegato {
            get {
                return ResourceManager.GetString("Assistenza_TitoloAggiungiAllegato", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Es. Buongiorno, avrei bisogno di un vostro intervento...
        /// </summary>
        public static string Assistenza_TitoloEsempio {
            get {
                return ResourceManager.GetString("Assistenza_TitoloEsempio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Visibile all&apos;installatore.
        /// </summary>
        public static string Assistenza_Visibile {
            get {
                return ResourceManager.GetString("Assistenza_Visibile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Aggiungi nota.
        /// </summary>
        public static string ButInfo_AggiungiNota {
            get {
                return ResourceManager.GetString("ButInfo_AggiungiNota", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Colleghi.
        /// </summary>
        public static string ButInfo_Colleghi {
            get {
                return ResourceManager.GetString("ButInfo_Colleghi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Contatti.
        /// </summary>
        public static string ButInfo_Contatti {
            get {
                return ResourceManager.GetString("ButInfo_Contatti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Interventi.
        /// </summary>
        public static string ButInfo_Interventi {
            get {
                return ResourceManager.GetString("ButInfo_Interventi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Qr.
        /// </summary>
        public static string ButInfo_Qr {
            get {
                return ResourceManager.GetString("ButInfo_Qr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Calendario permessi.
        /// </summary>
        public static string ButInfo_Permessi {
            get {
                return ResourceManager.GetString("ButInfo_Permessi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ticket.
        /// </summary>
        public static string ButInfo_Ticket {
            get {
                return ResourceManager.GetString("ButInfo_Ticket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ultima trasmissione.
        /// </summary>
        public static string Centrale_UltimaTrasmissione {
            get {
                return ResourceManager.GetString("Centrale_UltimaTrasmissione", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Cerca.
        /// </summary>
        public static string Centrali_Cerca {
            get {
                return ResourceManager.GetString("Centrali_Cerca", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Escludi sensore.
        /// </summary>
        public static string Comandi_EscludiSensore {
            get {
                return ResourceManager.GetString("Comandi_EscludiSensore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Includi sensore.
        /// </summary>
        public static string Comandi_IncludiSensore {
            get {
                return ResourceManager.GetString("Comandi_IncludiSensore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Attiva utilità.
        /// </summary>
        public static string Comando_AttivaUscita {
            get {
                return ResourceManager.GetString("Comando_AttivaUscita", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Disattiva utilità.
        /// </summary>
        public static string Comando_DisattivaUscita {
            get {
                return ResourceManager.GetString("Comando_DisattivaUscita", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Disinserimento.
        /// </summary>
        public static string Comando_Disinserimento {
            get {
                return ResourceManager.GetString("Comando_Disinserimento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Disinserimento.
        /// </summary>
        public static string Comando_DisinserimentoGruppo {
            get {
                return ResourceManager.GetString("Comando_DisinserimentoGruppo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Comandi Gruppi.
        /// </summary>
        public static string Comando_Gruppi {
            get {
                return ResourceManager.GetString("Comando_Gruppi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Inserimento.
        /// </summary>
        public static string Comando_Inserimento {
            get {
                return ResourceManager.GetString("Comando_Inserimento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Inserimento.
        /// </summary>
        public static string Comando_InserimentoGruppo {
            get {
                return ResourceManager.GetString("Comando_InserimentoGruppo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Inserimento Istantaneo.
        /// </summary>
        public static string Comando_InserimentoIstantaneoGruppo {
            get {
                return ResourceManager.GetString("Comando_InserimentoIstantaneoGruppo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Inserimento Parziale.
        /// </summary>
        public static string Comando_InserimentoParzialeGruppo {
            get {
                return ResourceManager.GetString("Comando_InserimentoParzialeGruppo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Scenari.
        /// </summary>
        public static string Comando_Scenari {
            get {
                return ResourceManager.GetString("Comando_Scenari", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Sensori.
        /// </summary>
        public static string Comando_Sensori {
            get {
                return ResourceManager.GetString("Comando_Sensori", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Attivazioni tecniche.
        /// </summary>
        public static string Comando_Tecnico {
            get {
                return ResourceManager.GetString("Comando_Tecnico", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Utilità.
        /// </summary>
        public static string Comando_Uscite {
            get {
                return ResourceManager.GetString("Comando_Uscite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Comandi varii.
        /// </summary>
        public static string Comando_Vari {
            get {
                return ResourceManager.GetString("Comando_Vari", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Contratto.
        /// </summary>
        public static string Contratto {
            get {
                return ResourceManager.GetString("Contratto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a da iniziare.
        /// </summary>
        public static string EnumStatoIntervento_0 {
            get {
                return ResourceManager.GetString("EnumStatoIntervento_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a in corso.
        /// </summary>
        public static string EnumStatoIntervento_1 {
            get {
                return ResourceManager.GetString("EnumStatoIntervento_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a concluso.
        /// </summary>
        public static string EnumStatoIntervento_2 {
            get {
                return ResourceManager.GetString("EnumStatoIntervento_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a sospeso.
        /// </summary>
        public static string EnumStatoIntervento_3 {
            get {
                return ResourceManager.GetString("EnumStatoIntervento_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a relazionato.
        /// </summary>
        public static string EnumStatoIntervento_4 {
            get {
                return ResourceManager.GetString("EnumStatoIntervento_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Relazione salvata.
        /// </summary>
        public static string EnumStatoIntervento_5 {
            get {
                return ResourceManager.GetString("EnumStatoIntervento_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Invio mail.
        /// </summary>
        public static string EnumStatoIntervento_6 {
            get {
                return ResourceManager.GetString("EnumStatoIntervento_6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a aperto.
        /// </summary>
        public static string EnumStatoTicket_1 {
            get {
                return ResourceManager.GetString("EnumStatoTicket_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a in attesa di risposta.
        /// </summary>
        public static string EnumStatoTicket_2 {
            get {
                return ResourceManager.GetString("EnumStatoTicket_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a risposta.
        /// </summary>
        public static string EnumStatoTicket_3 {
            get {
                return ResourceManager.GetString("EnumStatoTicket_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a chiuso.
        /// </summary>
        public static string EnumStatoTicket_4 {
            get {
                return ResourceManager.GetString("EnumStatoTicket_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Raggruppa per data.
        /// </summary>
        public static string Eventi_FiltraPerData {
            get {
                return ResourceManager.GetString("Eventi_FiltraPerData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Eventi pi recenti.
        /// </summary>
        public static string Eventi_Up {
            get {
                return ResourceManager.GetString("Eventi_Up", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Chiudi l&apos;allarme.
        /// </summary>
        public static string Evento_ChiudiAllarme {
            get {
                return ResourceManager.GetString("Evento_ChiudiAllarme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Descrivi l&apos;azione correttiva eseguita prima di chiudere l&apos;evento....
        /// </summary>
        public static string Evento_DescrizioneChiudiComando {
            get {
                return ResourceManager.GetString("Evento_DescrizioneChiudiComando", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Es. Azione correttiva eseguita...
        /// </summary>
        public static string Evento_EsempioCommento {
            get {
                return ResourceManager.GetString("Evento_EsempioCommento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Fallito.
        /// </summary>
        public static string Fallito {
            get {
                return ResourceManager.GetString("Fallito", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Stato.
        /// </summary>
        public static string Gruppi_Stato {
            get {
                return ResourceManager.GetString("Gruppi_Stato", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ultimo aggiornamento stato.
        /// </summary>
        public static string Gruppi_UltimoAggiornamento {
            get {
                return ResourceManager.GetString("Gruppi_UltimoAggiornamento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Gruppo disinserito.
        /// </summary>
        public static string Gruppo_Disinserito {
            get {
                return ResourceManager.GetString("Gruppo_Disinserito", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Gruppo inserito.
        /// </summary>
        public static string Gruppo_Inserito {
            get {
                return ResourceManager.GetString("Gruppo_Inserito", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Allarmi.
        /// </summary>
        public static string Impostazioni_Allarmi {
            get {
                return ResourceManager.GetString("Impostazioni_Allarmi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Filtri.
        /// </summary>
        public static string Impostazioni_Filtri {
            get {
                return ResourceManager.GetString("Impostazioni_Filtri", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Inserimenti.
        /// </summary>
        public static string Impostazioni_Inserimenti {
            get {
                return ResourceManager.GetString("Impostazioni_Inserimenti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Periodici.
        /// </summary>
        public static string Impostazioni_Periodici {
            get {
                return ResourceManager.GetString("Impostazioni_Periodici", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ripristini.
        /// </summary>
        public static string Impostazioni_Ripristini {
            get {
                return ResourceManager.GetString("Impostazioni_Ripristini", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Attrezzatura.
        /// </summary>
        public static string Info_Attrezzatura {
            get {
                return ResourceManager.GetString("Info_Attrezzatura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Cliente.
        /// </summary>
        public static string Info_Cliente {
            get {
                return ResourceManager.GetString("Info_Cliente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Codice installatore.
        /// </summary>
        public static string Info_CodiceInstallatore {
            get {
                return ResourceManager.GetString("Info_CodiceInstallatore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Congelata.
        /// </summary>
        public static string Info_Congelata {
            get {
                return ResourceManager.GetString("Info_Congelata", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Contatti.
        /// </summary>
        public static string Info_Contatti {
            get {
                return ResourceManager.GetString("Info_Contatti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Contratti.
        /// </summary>
        public static string Info_Contratti {
            get {
                return ResourceManager.GetString("Info_Contratti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data accensione.
        /// </summary>
        public static string Info_Contratto {
            get {
                return ResourceManager.GetString("Info_Contratto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Contratto attivo.
        /// </summary>
        public static string Info_ContrattoAttivo {
            get {
                return ResourceManager.GetString("Info_ContrattoAttivo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Centrale.
        /// </summary>
        public static string Info_IdCentrale {
            get {
                return ResourceManager.GetString("Info_IdCentrale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Indirizzo.
        /// </summary>
        public static string Info_Indirizzo {
            get {
                return ResourceManager.GetString("Info_Indirizzo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Interventi.
        /// </summary>
        public static string Info_Interventi {
            get {
                return ResourceManager.GetString("Info_Interventi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Msg originale.
        /// </summary>
        public static string Info_MessaggioOriginale {
            get {
                return ResourceManager.GetString("Info_MessaggioOriginale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Modello.
        /// </summary>
        public static string Info_Modello {
            get {
                return ResourceManager.GetString("Info_Modello", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ricevitore.
        /// </summary>
        public static string Info_NomeRicevitore {
            get {
                return ResourceManager.GetString("Info_NomeRicevitore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Note.
        /// </summary>
        public static string Info_Note {
            get {
                return ResourceManager.GetString("Info_Note", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nr. chiamante.
        /// </summary>
        public static string Info_NumeroChiamante {
            get {
                return ResourceManager.GetString("Info_NumeroChiamante", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Telefono.
        /// </summary>
        public static string Info_Telefono {
            get {
                return ResourceManager.GetString("Info_Telefono", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ticket.
        /// </summary>
        public static string Info_Ticket {
            get {
                return ResourceManager.GetString("Info_Ticket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tipologie.
        /// </summary>
        public static string Info_Tipologie {
            get {
                return ResourceManager.GetString("Info_Tipologie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ultima trasmissione.
        /// </summary>
        public static string Info_UltimaTrasmissione {
            get {
                return ResourceManager.GetString("Info_UltimaTrasmissione", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Informazioni.
        /// </summary>
        public static string Informazioni {
            get {
                return ResourceManager.GetString("Informazioni", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Assegnato.
        /// </summary>
        public static string Interventi_AssegnatoA {
            get {
                return ResourceManager.GetString("Interventi_AssegnatoA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Apertura.
        /// </summary>
        public static string Interventi_DataApertura {
            get {
                return ResourceManager.GetString("Interventi_DataApertura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Chiusura.
        /// </summary>
        public static string Interventi_DataChiusura {
            get {
                return ResourceManager.GetString("Interventi_DataChiusura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Fine int.
        /// </summary>
        public static string Interventi_DataFine {
            get {
                return ResourceManager.GetString("Interventi_DataFine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Inizio int.
        /// </summary>
        public static string Interventi_DataInizio {
            get {
                return ResourceManager.GetString("Interventi_DataInizio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Pianificato.
        /// </summary>
        public static string Interventi_DataPianificato {
            get {
                return ResourceManager.GetString("Interventi_DataPianificato", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Concludi intervento.
        /// </summary>
        public static string Interventi_FineIntervento {
            get {
                return ResourceManager.GetString("Interventi_FineIntervento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impianto.
        /// </summary>
        public static string Interventi_Impianto {
            get {
                return ResourceManager.GetString("Interventi_Impianto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Indirizzo.
        /// </summary>
        public static string Interventi_Indirizzo {
            get {
                return ResourceManager.GetString("Interventi_Indirizzo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Inizia intervento.
        /// </summary>
        public static string Interventi_InizioIntervento {
            get {
                return ResourceManager.GetString("Interventi_InizioIntervento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Crea nuovo intervento.
        /// </summary>
        public static string Interventi_NuovoIntervento {
            get {
                return ResourceManager.GetString("Interventi_NuovoIntervento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Prendi in carico.
        /// </summary>
        public static string Interventi_PrendiInCarico {
            get {
                return ResourceManager.GetString("Interventi_PrendiInCarico", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Priorit.
        /// </summary>
        public static string Interventi_Priorita {
            get {
                return ResourceManager.GetString("Interventi_Priorita", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Aggiungi un commento.
        /// </summary>
        public static string Interventi_ScriviCommento {
            get {
                return ResourceManager.GetString("Interventi_ScriviCommento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Stato.
        /// </summary>
        public static string Interventi_Stato {
            get {
                return ResourceManager.GetString("Interventi_Stato", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Telefono.
        /// </summary>
        public static string Interventi_Telefono {
            get {
                return ResourceManager.GetString("Interventi_Telefono", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tipo.
        /// </summary>
        public static string Interventi_Tipo {
            get {
                return ResourceManager.GetString("Interventi_Tipo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ult inserimento.
        /// </summary>
        public static string Interventi_UltimoAggiornamento {
            get {
                return ResourceManager.GetString("Interventi_UltimoAggiornamento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Visualizza in carico.
        /// </summary>
        public static string Interventi_VisualizzaInCarico {
            get {
                return ResourceManager.GetString("Interventi_VisualizzaInCarico", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Visualizza chiusi.
        /// </summary>
        public static string Interventi_VisualizzaChiusi {
            get {
                return ResourceManager.GetString("Interventi_VisualizzaChiusi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Concludi intervento.
        /// </summary>
        public static string Intervento_ConcludiIntervento {
            get {
                return ResourceManager.GetString("Intervento_ConcludiIntervento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Sospendi intervento.
        /// </summary>
        public static string Intervento_SospendiIntervento {
            get {
                return ResourceManager.GetString("Intervento_SospendiIntervento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tecnici intervento.
        /// </summary>
        public static string Intervento_TitoloTecniciIntervento {
            get {
                return ResourceManager.GetString("Intervento_TitoloTecniciIntervento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Cambia azienda.
        /// </summary>
        public static string Login_Aziende {
            get {
                return ResourceManager.GetString("Login_Aziende", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Es. Tecnico#1.
        /// </summary>
        public static string Login_EsempioPassword {
            get {
                return ResourceManager.GetString("Login_EsempioPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Es. Codice#2.
        /// </summary>
        public static string Login_EsempioUsername {
            get {
                return ResourceManager.GetString("Login_EsempioUsername", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Password.
        /// </summary>
        public static string Login_Password {
            get {
                return ResourceManager.GetString("Login_Password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ricordami.
        /// </summary>
        public static string Login_Ricordami {
            get {
                return ResourceManager.GetString("Login_Ricordami", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Username.
        /// </summary>
        public static string Login_Username {
            get {
                return ResourceManager.GetString("Login_Username", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Buffer.
        /// </summary>
        public static string MainTabs_Buffer {
            get {
                return ResourceManager.GetString("MainTabs_Buffer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Centrali.
        /// </summary>
        public static string MainTabs_Centrali {
            get {
                return ResourceManager.GetString("MainTabs_Centrali", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Clienti.
        /// </summary>
        public static string MainTabs_Clienti {
            get {
                return ResourceManager.GetString("MainTabs_Clienti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Disconnetti.
        /// </summary>
        public static string MainTabs_Disconnetti {
            get {
                return ResourceManager.GetString("MainTabs_Disconnetti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impostazioni.
        /// </summary>
        public static string MainTabs_Impostazioni {
            get {
                return ResourceManager.GetString("MainTabs_Impostazioni", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Interventi.
        /// </summary>
        public static string MainTabs_Interventi {
            get {
                return ResourceManager.GetString("MainTabs_Interventi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Interventi vicini.
        /// </summary>
        public static string MainTabs_InterventiVicini {
            get {
                return ResourceManager.GetString("MainTabs_InterventiVicini", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Permessi operatore.
        /// </summary>
        public static string MainTabs_PermessiOperatore {
            get {
                return ResourceManager.GetString("MainTabs_PermessiOperatore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Logout.
        /// </summary>
        public static string MainTabs_Logout {
            get {
                return ResourceManager.GetString("MainTabs_Logout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Qr.
        /// </summary>
        public static string MainTabs_Qr {
            get {
                return ResourceManager.GetString("MainTabs_Qr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tecnico.
        /// </summary>
        public static string MainTabs_Tecnico {
            get {
                return ResourceManager.GetString("MainTabs_Tecnico", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ticket.
        /// </summary>
        public static string MainTabs_Ticket {
            get {
                return ResourceManager.GetString("MainTabs_Ticket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Veicoli.
        /// </summary>
        public static string MainTabs_Veicoli {
            get {
                return ResourceManager.GetString("MainTabs_Veicoli", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Loghi.
        /// </summary>
        public static string MainTabs_Loghi {
            get {
                return ResourceManager.GetString("MainTabs_Loghi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Altro.
        /// </summary>
        public static string MainTabs_Altro {
            get {
                return ResourceManager.GetString("MainTabs_Altro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Mai trasmesso.
        /// </summary>
        public static string MaiTrasmesso {
            get {
                return ResourceManager.GetString("MaiTrasmesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Descrivi il perché del comando. Es. Hanno lasciato la finestra aperta....
        /// </summary>
        public static string Messaggio_AggiungiNota {
            get {
                return ResourceManager.GetString("Messaggio_AggiungiNota", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Centrale creata con successo....
        /// </summary>
        public static string Messaggio_CentraleCreata {
            get {
                return ResourceManager.GetString("Messaggio_CentraleCreata", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Non è stato possibile creare la centrale....
        /// </summary>
        public static string Messaggio_CentraleNonCreata {
            get {
                return ResourceManager.GetString("Messaggio_CentraleNonCreata", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Chiamare il numero?.
        /// </summary>
        public static string Messaggio_Chiama {
            get {
                return ResourceManager.GetString("Messaggio_Chiama", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Il codice utente è statto cambiato con successo.
        /// </summary>
        public static string Messaggio_CodiceCambiatoConSuccesso {
            get {
                return ResourceManager.GetString("Messaggio_CodiceCambiatoConSuccesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Codice centrale....
        /// </summary>
        public static string Messaggio_CodiceCentrale {
            get {
                return ResourceManager.GetString("Messaggio_CodiceCentrale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Il codice inserito non è valido.
        /// </summary>
        public static string Messaggio_CodiceInseritoNonValido {
            get {
                return ResourceManager.GetString("Messaggio_CodiceInseritoNonValido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a I codici inseriti non corrispondono.
        /// </summary>
        public static string Messaggio_CodiceNonCorrisponde {
            get {
                return ResourceManager.GetString("Messaggio_CodiceNonCorrisponde", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Comando inoltrato!.
        /// </summary>
        public static string Messaggio_ComandoInoltrato {
            get {
                return ResourceManager.GetString("Messaggio_ComandoInoltrato", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Compila tutti i campi.
        /// </summary>
        public static string Messaggio_CompilaCampi {
            get {
                return ResourceManager.GetString("Messaggio_CompilaCampi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Compila almeno la nota oppure almeno un articolo o verifica tecnica oppure almeno un km oppure una causale.
        /// </summary>
        public static string Messaggio_CompilaRelazione {
            get {
                return ResourceManager.GetString("Messaggio_CompilaRelazione", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conferma codice.
        /// </summary>
        public static string Messaggio_ConfermaCodice {
            get {
                return ResourceManager.GetString("Messaggio_ConfermaCodice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impossibile recuperare il logo del Cliente.
        /// </summary>
        public static string Messaggio_LoghiCaricati {
            get {
                return ResourceManager.GetString("Messaggio_LoghiCaricati", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Non sei autorizzato per lʼoperazione richiesta.
        /// </summary>
        public static string Messaggio_ErroreAutorizzazione {
            get {
                return ResourceManager.GetString("Messaggio_ErroreAutorizzazione", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Errore cambio stato Periferica! Riprovare più tardi.
        /// </summary>
        public static string Messaggio_ErroreComandi {
            get {
                return ResourceManager.GetString("Messaggio_ErroreComandi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Errore! Dispositivo non autorizzato.
        /// </summary>
        public static string Messaggio_ErroreGenerico {
            get {
                return ResourceManager.GetString("Messaggio_ErroreGenerico", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Si è verificato un errore: {0}.
        /// </summary>
        public static string Messaggio_ErroreLogin {
            get {
                return ResourceManager.GetString("Messaggio_ErroreLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Stai per eseguire un comando, continuare?.
        /// </summary>
        public static string Messaggio_EseguireComando {
            get {
                return ResourceManager.GetString("Messaggio_EseguireComando", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Evento chiuso con successo.
        /// </summary>
        public static string Messaggio_EventoChiuso {
            get {
                return ResourceManager.GetString("Messaggio_EventoChiuso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Questa periferica non supporta la visualizzazione di un flusso video di un formato particolare, installa VLC oppure copia l`indirizzo e incollalo su IE: {0}.
        /// </summary>
        public static string Messaggio_InstallaVlc {
            get {
                return ResourceManager.GetString("Messaggio_InstallaVlc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nessuna connessione disponibile provare più tardi.
        /// </summary>
        public static string Messaggio_InternetAssente {
            get {
                return ResourceManager.GetString("Messaggio_InternetAssente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Non sei connesso ad una rete in cui sia rilevabile il server TorleRix, verifica la tua connessione al PointWiFi inviando i dati della tua attrezzatura.
        /// </summary>
        public static string Messaggio_ConnessionePssAssente {
            get {
                return ResourceManager.GetString("Messaggio_ConnessionePssAssente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Credenziali non valide! Hai raggiunto il massimo numero di tentativi. Riprovare tra {0} minuti.
        /// </summary>
        public static string Messaggio_CredenzialiErrate {
            get {
                return ResourceManager.GetString("Messaggio_CredenzialiErrate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Intervento aggiornato con successo!.
        /// </summary>
        public static string Messaggio_InterventoAggiornato {
            get {
                return ResourceManager.GetString("Messaggio_InterventoAggiornato", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a L&apos;intervento non è tuo.
        /// </summary>
        public static string Messaggio_InterventoNonTuo {
            get {
                return ResourceManager.GetString("Messaggio_InterventoNonTuo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Mail inviata con successo.
        /// </summary>
        public static string Messaggio_Mail {
            get {
                return ResourceManager.GetString("Messaggio_Mail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Indirizzo flusso video non disponibile al momento.
        /// </summary>
        public static string Messaggio_NoIndirizzoStream {
            get {
                return ResourceManager.GetString("Messaggio_NoIndirizzoStream", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Si può rispondere ai messaggi direttamente all&apos;interno della chat. Usa il form di risposta del DashBoard.
        /// </summary>
        public static string Messaggio_NonPuoiRispondereChat {
            get {
                return ResourceManager.GetString("Messaggio_NonPuoiRispondereChat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nota aggiunta!.
        /// </summary>
        public static string Messaggio_NotaAggiunta {
            get {
                return ResourceManager.GetString("Messaggio_NotaAggiunta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nuovo codice.
        /// </summary>
        public static string Messaggio_NuovoCodice {
            get {
                return ResourceManager.GetString("Messaggio_NuovoCodice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Lʼattrezzatura non è stata modificata, per applicare le modifiche bisognerà attendere un aggiornamento della configurazione.
        /// </summary>
        public static string Messaggio_PerifericaModificata {
            get {
                return ResourceManager.GetString("Messaggio_PerifericaModificata", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Premi sul flusso video per visualizzare quello next-ip oppure copia questo indirizzo e incollalo su IE: {0}.
        /// </summary>
        public static string Messaggio_RichiestaStream {
            get {
                return ResourceManager.GetString("Messaggio_RichiestaStream", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Salvataggio completato.
        /// </summary>
        public static string Messaggio_SalvataggioCompletato {
            get {
                return ResourceManager.GetString("Messaggio_SalvataggioCompletato", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Errore. Server non raggiungibile.
        /// </summary>
        public static string Messaggio_ServerNonRaggiungibile {
            get {
                return ResourceManager.GetString("Messaggio_ServerNonRaggiungibile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Il server non è raggiungibile, riprova più tardi.
        /// </summary>
        public static string Messaggio_ServerNonRaggiungibile2 {
            get {
                return ResourceManager.GetString("Messaggio_ServerNonRaggiungibile2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ticket aperto!.
        /// </summary>
        public static string Messaggio_TicketAperto {
            get {
                return ResourceManager.GetString("Messaggio_TicketAperto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Uscita.
        /// </summary>
        public static string Messaggio_Uscita {
            get {
                return ResourceManager.GetString("Messaggio_Uscita", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Il nuovo username sarà il massimo comprensivo di due cifre come minimo.
        /// </summary>
        public static string Messaggio_UsernameCentrale {
            get {
                return ResourceManager.GetString("Messaggio_UsernameCentrale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Vecchio codice inserito non valido.
        /// </summary>
        public static string Messaggio_VecchioCodice {
            get {
                return ResourceManager.GetString("Messaggio_VecchioCodice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Naviga.
        /// </summary>
        public static string Naviga {
            get {
                return ResourceManager.GetString("Naviga", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ok.
        /// </summary>
        public static string NetworkConnection_Alert_Confirm {
            get {
                return ResourceManager.GetString("NetworkConnection_Alert_Confirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Non sei connesso a nessuna rete, applica le variazioni manualmente..
        /// </summary>
        public static string NetworkConnection_Alert_Message {
            get {
                return ResourceManager.GetString("NetworkConnection_Alert_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Connessione Persa.
        /// </summary>
        public static string NetworkConnection_Alert_Title {
            get {
                return ResourceManager.GetString("NetworkConnection_Alert_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a No.
        /// </summary>
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nessun articolo trovato.
        /// </summary>
        public static string No_Articoli {
            get {
                return ResourceManager.GetString("No_Articoli", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nessuna centrale trovata.
        /// </summary>
        public static string No_Centrali {
            get {
                return ResourceManager.GetString("No_Centrali", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nessun collega trovato.
        /// </summary>
        public static string No_Colleghi {
            get {
                return ResourceManager.GetString("No_Colleghi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nessun Comando trovato!.
        /// </summary>
        public static string No_Comandi {
            get {
                return ResourceManager.GetString("No_Comandi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nessun contatto trovato!.
        /// </summary>
        public static string No_Contatti {
            get {
                return ResourceManager.GetString("No_Contatti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nessun evento trovato.
        /// </summary>
        public static string No_Eventi {
            get {
                return ResourceManager.GetString("No_Eventi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nessun gruppo trovato!.
        /// </summary>
        public static string No_Gruppi {
            get {
                return ResourceManager.GetString("No_Gruppi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nessun intervento trovato.
        /// </summary>
        public static string No_Interventi {
            get {
                return ResourceManager.GetString("No_Interventi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nessuna scadenza trovata.
        /// </summary>
        public static string No_Scadenze {
            get {
                return ResourceManager.GetString("No_Scadenze", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nessun sensore trovato!.
        /// </summary>
        public static string No_Sensori {
            get {
                return ResourceManager.GetString("No_Sensori", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nessun tecnico trovato.
        /// </summary>
        public static string No_Tecnici {
            get {
                return ResourceManager.GetString("No_Tecnici", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nessuna telecamera trovata.
        /// </summary>
        public static string No_Telecamere {
            get {
                return ResourceManager.GetString("No_Telecamere", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nessun ticket trovato.
        /// </summary>
        public static string No_Ticket {
            get {
                return ResourceManager.GetString("No_Ticket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nessun utilità trovata!.
        /// </summary>
        public static string No_Uscite {
            get {
                return ResourceManager.GetString("No_Uscite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nessun utente trovato!.
        /// </summary>
        public static string No_Utenti {
            get {
                return ResourceManager.GetString("No_Utenti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nessuna verifica trovata.
        /// </summary>
        public static string No_Verifiche {
            get {
                return ResourceManager.GetString("No_Verifiche", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a No.
        /// </summary>
        public static string NonConfermato {
            get {
                return ResourceManager.GetString("NonConfermato", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Non disponibile al momento..
        /// </summary>
        public static string NonDisponibile {
            get {
                return ResourceManager.GetString("NonDisponibile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nuova Centrale.
        /// </summary>
        public static string NuovaCentrale {
            get {
                return ResourceManager.GetString("NuovaCentrale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nuovo articolo.
        /// </summary>
        public static string NuovoArticolo {
            get {
                return ResourceManager.GetString("NuovoArticolo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ok.
        /// </summary>
        public static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Alta priorità.
        /// </summary>
        public static string Priorita_Alta {
            get {
                return ResourceManager.GetString("Priorita_Alta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Bassa priorità.
        /// </summary>
        public static string Priorita_Bassa {
            get {
                return ResourceManager.GetString("Priorita_Bassa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Media priorità.
        /// </summary>
        public static string Priorita_Media {
            get {
                return ResourceManager.GetString("Priorita_Media", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Urgente.
        /// </summary>
        public static string Priorita_Urgente {
            get {
                return ResourceManager.GetString("Priorita_Urgente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Inserire una data di fine maggiore di quella di inizio.
        /// </summary>
        public static string Relazione_ErroreDataFineMinore {
            get {
                return ResourceManager.GetString("Relazione_ErroreDataFineMinore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Fine.
        /// </summary>
        public static string Relazione_Fine {
            get {
                return ResourceManager.GetString("Relazione_Fine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Inizio.
        /// </summary>
        public static string Relazione_Inizio {
            get {
                return ResourceManager.GetString("Relazione_Inizio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Km.
        /// </summary>
        public static string Relazione_Km {
            get {
                return ResourceManager.GetString("Relazione_Km", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Relazione inviata!.
        /// </summary>
        public static string Relazione_MessaggioCompletata {
            get {
                return ResourceManager.GetString("Relazione_MessaggioCompletata", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Note.
        /// </summary>
        public static string Relazione_Note {
            get {
                return ResourceManager.GetString("Relazione_Note", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Invia mail al Cliente.
        /// </summary>
        public static string Relazione_InviaMailCliente {
            get {
                return ResourceManager.GetString("Relazione_InviaMailCliente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a ore.
        /// </summary>
        public static string Relazione_Ore {
            get {
                return ResourceManager.GetString("Relazione_Ore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Quando esegui manualmente il comando di Inserimento ricordati di trasmettere un Evento di Uscita in Centrale.
        /// </summary>
        public static string Relazione_SpecificaInizio {
            get {
                return ResourceManager.GetString("Relazione_SpecificaInizio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Stato.
        /// </summary>
        public static string Relazione_Stato {
            get {
                return ResourceManager.GetString("Relazione_Stato", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Articoli.
        /// </summary>
        public static string Relazione_TitoloArticoli {
            get {
                return ResourceManager.GetString("Relazione_TitoloArticoli", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Causali.
        /// </summary>
        public static string Relazione_TitoloCausali {
            get {
                return ResourceManager.GetString("Relazione_TitoloCausali", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Compila una relazione.
        /// </summary>
        public static string Relazione_TitoloCompila {
            get {
                return ResourceManager.GetString("Relazione_TitoloCompila", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Compila una relazione.
        /// </summary>
        public static string Relazione_TitoloRiepilogoCompila {
            get {
                return ResourceManager.GetString("Relazione_TitoloRiepilogoCompila", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Firma tecnico.
        /// </summary>
        public static string Relazione_FirmaTecnico {
            get {
                return ResourceManager.GetString("Relazione_FirmaTecnico", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Firma cliente.
        /// </summary>
        public static string Relazione_FirmaCliente {
            get {
                return ResourceManager.GetString("Relazione_FirmaCliente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tecnici.
        /// </summary>
        public static string Relazione_TitoloTecnici {
            get {
                return ResourceManager.GetString("Relazione_TitoloTecnici", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Verifiche tecniche.
        /// </summary>
        public static string Relazione_TitoloVerifiche {
            get {
                return ResourceManager.GetString("Relazione_TitoloVerifiche", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Rimani....
        /// </summary>
        public static string RimaniNellaPagina {
            get {
                return ResourceManager.GetString("RimaniNellaPagina", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Scaricato.
        /// </summary>
        public static string Riuscito {
            get {
                return ResourceManager.GetString("Riuscito", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Scadenze.
        /// </summary>
        public static string Scadenze_Titolo {
            get {
                return ResourceManager.GetString("Scadenze_Titolo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Allarme.
        /// </summary>
        public static string Sensore_Allarme {
            get {
                return ResourceManager.GetString("Sensore_Allarme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Escluso.
        /// </summary>
        public static string Sensore_Escluso {
            get {
                return ResourceManager.GetString("Sensore_Escluso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Manomesso.
        /// </summary>
        public static string Sensore_Manomesso {
            get {
                return ResourceManager.GetString("Sensore_Manomesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ripristinato.
        /// </summary>
        public static string Sensore_Ripristinato {
            get {
                return ResourceManager.GetString("Sensore_Ripristinato", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Yes.
        /// </summary>
        public static string Si {
            get {
                return ResourceManager.GetString("Si", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Accesso.
        /// </summary>
        public static string Splash_Accesso {
            get {
                return ResourceManager.GetString("Splash_Accesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Annulla.
        /// </summary>
        public static string Splash_Chiudi {
            get {
                return ResourceManager.GetString("Splash_Chiudi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Leggo.
        /// </summary>
        public static string Splash_Leggo {
            get {
                return ResourceManager.GetString("Splash_Leggo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Riprova.
        /// </summary>
        public static string Splash_RiprovaAccesso {
            get {
                return ResourceManager.GetString("Splash_RiprovaAccesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Scaricamento dati in corso.
        /// </summary>
        public static string Splash_Scarico {
            get {
                return ResourceManager.GetString("Splash_Scarico", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Verifico server.
        /// </summary>
        public static string Splash_VerificaHost {
            get {
                return ResourceManager.GetString("Splash_VerificaHost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Sospendi.
        /// </summary>
        public static string StringRelazione_TitoloSospendi {
            get {
                return ResourceManager.GetString("StringRelazione_TitoloSospendi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Scarica Intervento.
        /// </summary>
        public static string StringRelazione_ScaricaIntervento {
            get {
                return ResourceManager.GetString("StringRelazione_ScaricaIntervento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a T.
        /// </summary>
        public static string t {
            get {
                return ResourceManager.GetString("t", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Altro.
        /// </summary>
        public static string Tabs_Altro {
            get {
                return ResourceManager.GetString("Tabs_Altro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Assistenza.
        /// </summary>
        public static string Tabs_Assistenza {
            get {
                return ResourceManager.GetString("Tabs_Assistenza", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Comandi.
        /// </summary>
        public static string Tabs_Comandi {
            get {
                return ResourceManager.GetString("Tabs_Comandi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Eventi.
        /// </summary>
        public static string Tabs_Eventi {
            get {
                return ResourceManager.GetString("Tabs_Eventi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Gruppi.
        /// </summary>
        public static string Tabs_Gruppi {
            get {
                return ResourceManager.GetString("Tabs_Gruppi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Informazioni.
        /// </summary>
        public static string Tabs_Informazioni {
            get {
                return ResourceManager.GetString("Tabs_Informazioni", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Sensori.
        /// </summary>
        public static string Tabs_Sensori {
            get {
                return ResourceManager.GetString("Tabs_Sensori", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Utenti.
        /// </summary>
        public static string Tabs_Utenti {
            get {
                return ResourceManager.GetString("Tabs_Utenti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Aggiungi nota.
        /// </summary>
        public static string Tecnico_AggiungiNota {
            get {
                return ResourceManager.GetString("Tecnico_AggiungiNota", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a es. Nuova centrale....
        /// </summary>
        public static string Tecnico_CentraleEsempio {
            get {
                return ResourceManager.GetString("Tecnico_CentraleEsempio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Cliente.
        /// </summary>
        public static string Tecnico_Cliente {
            get {
                return ResourceManager.GetString("Tecnico_Cliente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Es. 5210.
        /// </summary>
        public static string Tecnico_CodiceEsempio {
            get {
                return ResourceManager.GetString("Tecnico_CodiceEsempio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Codice installatore.
        /// </summary>
        public static string Tecnico_CodiceInstallatore {
            get {
                return ResourceManager.GetString("Tecnico_CodiceInstallatore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Id centrale.
        /// </summary>
        public static string Tecnico_IdCentrale {
            get {
                return ResourceManager.GetString("Tecnico_IdCentrale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a es. 0012.
        /// </summary>
        public static string Tecnico_IdEsempio {
            get {
                return ResourceManager.GetString("Tecnico_IdEsempio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Id personalizzato.
        /// </summary>
        public static string Tecnico_IdPersonalizzato {
            get {
                return ResourceManager.GetString("Tecnico_IdPersonalizzato", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Indirizzo.
        /// </summary>
        public static string Tecnico_Indirizzo {
            get {
                return ResourceManager.GetString("Tecnico_Indirizzo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Es. 192.168.0.128.
        /// </summary>
        public static string Tecnico_IndirizzoEsempio {
            get {
                return ResourceManager.GetString("Tecnico_IndirizzoEsempio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Metti in Test.
        /// </summary>
        public static string Tecnico_MettiTest {
            get {
                return ResourceManager.GetString("Tecnico_MettiTest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Es. 0.
        /// </summary>
        public static string Tecnico_MinutiEsempio {
            get {
                return ResourceManager.GetString("Tecnico_MinutiEsempio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Minuti in test.
        /// </summary>
        public static string Tecnico_MinutiInTest {
            get {
                return ResourceManager.GetString("Tecnico_MinutiInTest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Modello.
        /// </summary>
        public static string Tecnico_Modello {
            get {
                return ResourceManager.GetString("Tecnico_Modello", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nome centrale.
        /// </summary>
        public static string Tecnico_NomeCentrale {
            get {
                return ResourceManager.GetString("Tecnico_NomeCentrale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nota.
        /// </summary>
        public static string Tecnico_Nota {
            get {
                return ResourceManager.GetString("Tecnico_Nota", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nuovo cliente.
        /// </summary>
        public static string Tecnico_NuovoCliente {
            get {
                return ResourceManager.GetString("Tecnico_NuovoCliente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Password.
        /// </summary>
        public static string Tecnico_Password {
            get {
                return ResourceManager.GetString("Tecnico_Password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Porta.
        /// </summary>
        public static string Tecnico_Porta {
            get {
                return ResourceManager.GetString("Tecnico_Porta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Specificare un codice....
        /// </summary>
        public static string Tecnico_SpecificaCodice {
            get {
                return ResourceManager.GetString("Tecnico_SpecificaCodice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Username.
        /// </summary>
        public static string Tecnico_Username {
            get {
                return ResourceManager.GetString("Tecnico_Username", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tipo.
        /// </summary>
        public static string Tecnino_TipoPerifericaComunicazione {
            get {
                return ResourceManager.GetString("Tecnino_TipoPerifericaComunicazione", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Invia.
        /// </summary>
        public static string Ticket_Invia {
            get {
                return ResourceManager.GetString("Ticket_Invia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Scrivi un messaggio....
        /// </summary>
        public static string Ticket_ScriviMessaggio {
            get {
                return ResourceManager.GetString("Ticket_ScriviMessaggio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data creazione.
        /// </summary>
        public static string Tickets_DataCreazione {
            get {
                return ResourceManager.GetString("Tickets_DataCreazione", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ultimo aggiornamento.
        /// </summary>
        public static string Tickets_UltimoAggiornamento {
            get {
                return ResourceManager.GetString("Tickets_UltimoAggiornamento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Aggiungi un permesso.
        /// </summary>
        public static string Titolo_AggiungiPermesso {
            get {
                return ResourceManager.GetString("Titolo_AggiungiPermesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Calendario permessi.
        /// </summary>
        public static string Titolo_CalendarioPermessi {
            get {
                return ResourceManager.GetString("Titolo_CalendarioPermessi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Colleghi.
        /// </summary>
        public static string Titolo_Colleghi {
            get {
                return ResourceManager.GetString("Titolo_Colleghi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Contatti.
        /// </summary>
        public static string Titolo_Contatti {
            get {
                return ResourceManager.GetString("Titolo_Contatti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Imposta periferica.
        /// </summary>
        public static string Titolo_ImpostaPeriferica {
            get {
                return ResourceManager.GetString("Titolo_ImpostaPeriferica", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Informazioni.
        /// </summary>
        public static string Titolo_Info {
            get {
                return ResourceManager.GetString("Titolo_Info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Interventi.
        /// </summary>
        public static string Titolo_Interventi {
            get {
                return ResourceManager.GetString("Titolo_Interventi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Seleziona un utente....
        /// </summary>
        public static string Titolo_ScegliUtente {
            get {
                return ResourceManager.GetString("Titolo_ScegliUtente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Telecamere.
        /// </summary>
        public static string Titolo_Telecamere {
            get {
                return ResourceManager.GetString("Titolo_Telecamere", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Messaggi.
        /// </summary>
        public static string Titolo_Ticket {
            get {
                return ResourceManager.GetString("Titolo_Ticket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Utilit.
        /// </summary>
        public static string Titolo_Uscite {
            get {
                return ResourceManager.GetString("Titolo_Uscite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Utenti.
        /// </summary>
        public static string Titolo_Utenti {
            get {
                return ResourceManager.GetString("Titolo_Utenti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Utenti comandi.
        /// </summary>
        public static string Titolo_UtentiComandi {
            get {
                return ResourceManager.GetString("Titolo_UtentiComandi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Attenzione.
        /// </summary>
        public static string TitoloMessaggio_Attenzione {
            get {
                return ResourceManager.GetString("TitoloMessaggio_Attenzione", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Errore.
        /// </summary>
        public static string TitoloMessaggio_Errore {
            get {
                return ResourceManager.GetString("TitoloMessaggio_Errore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ottimo.
        /// </summary>
        public static string TitoloMessaggio_Ottimo {
            get {
                return ResourceManager.GetString("TitoloMessaggio_Ottimo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Passo 1.
        /// </summary>
        public static string TitoloMessaggio_Passo1 {
            get {
                return ResourceManager.GetString("TitoloMessaggio_Passo1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Passo 2.
        /// </summary>
        public static string TitoloMessaggio_Passo2 {
            get {
                return ResourceManager.GetString("TitoloMessaggio_Passo2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Passo 3.
        /// </summary>
        public static string TitoloMessaggio_Passo3 {
            get {
                return ResourceManager.GetString("TitoloMessaggio_Passo3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Utilità attivata.
        /// </summary>
        public static string Uscita_Attiva {
            get {
                return ResourceManager.GetString("Uscita_Attiva", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Utilità disattivata.
        /// </summary>
        public static string Uscita_Disattiva {
            get {
                return ResourceManager.GetString("Uscita_Disattiva", resourceCulture);
            }
        }

        public static string Colleghi_Localizzato {
            get {
                return ResourceManager.GetString("Colleghi_Localizzato", resourceCulture);
            }
        }

        public static string Colleghi_NonLocalizzato {
            get {
                return ResourceManager.GetString("Colleghi_NonLocalizzato", resourceCulture);
            }
        }

        public static string Colleghi_Reperibile {
            get {
                return ResourceManager.GetString("Colleghi_Reperibile", resourceCulture);
            }
        }

        public static string Colleghi_NonReperibile {
            get {
                return ResourceManager.GetString("Colleghi_NonReperibile", resourceCulture);
            }
        }
    }
}
