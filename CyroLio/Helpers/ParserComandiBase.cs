/*
 * Turns a flat list of Comando records for one central unit into a two- or three-level tree of
 * ComandoViewModelBase items for display. Parse sorts the records by Tipo, then routes each one by
 * the sign of Tipo, then TipoComandoCentrale, then Obiettivo. Total arm and disarm commands become
 * top-level entries. Every other command lands under one of seven category headers (technical,
 * sensors, doors, groups, outputs, scenarios, misc), and each header is created the first time a
 * command of its category appears. For sensors, doors, groups and outputs, one intermediate node
 * per target is shared across commands by matching Chiave2 against the target's Valore. Subclasses
 * supply the node factory and the image conversion, while icons and colours are chosen here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ModelProject;
using ModelProject.Bidirezionalita;
using JalleNix;
using CyroLio.ViewModelsBase.Centrali.Comandi;

namespace CyroLio.Helpers
{
	/// <summary>
	/// Abstract base whose subclasses provide GeneraComandoViewModel and ConvertImage. The
	/// tree-building rules live entirely in this class, so they stay the same across subclasses.
	/// </summary>
	public abstract class ParserComandiBase
	{
		/// <summary>
		/// Returns null when comandi is null and an empty list when it is empty. Headers appear in
		/// madre in the order their first command is met after sorting, interleaved with the total
		/// arm/disarm entries at their own sorted positions.
		/// </summary>
		public List<ComandoViewModelBase> Parse(Guid idCentrale, List<Comando> comandi)
		{
			if (comandi == null)
				return null;
			
			// Sorting by Tipo places every negative-Tipo (technical) command first, so a technical
			// header, when present, is always the first entry of madre. OrderBy is stable, so
			// commands with equal Tipo keep their input order. Reassigning the parameter builds a
			// new list and leaves the caller's list in its original order.
			comandi = comandi.OrderBy(x => x.Tipo).ToList();

			var madre = new List<ComandoViewModelBase>();
			// Each of these holds the single header for its category, stays null until the first
			// matching command, and is then reused for the rest of the loop, so no category gets
			// two headers.
			ComandoViewModelBase linkComandoTecnico = null;
			ComandoViewModelBase linkComandoGruppi = null;
			ComandoViewModelBase linkComandoSensori = null;
			ComandoViewModelBase linkComandoPorte = null;
			ComandoViewModelBase linkComandiUscite = null;
			ComandoViewModelBase linkComandiScenari = null;
			ComandoViewModelBase linkComandiVari = null;

			foreach (var comando in comandi)
			{
				// A negative Tipo sends a command to the technical header whatever its Obiettivo
				// or TipoComandoCentrale.
				if (comando.Tipo < 0)
				{
					if (linkComandoTecnico == null)
					{
						linkComandoTecnico = GetComandoTecnico(comando, idCentrale);
						madre.Add(linkComandoTecnico);
					}

					ComandoViewModelBase comandoViewModel;
					// A technical command with parameters becomes a node whose children, one per
					// parameter, carry the keys. Without parameters the node itself is the
					// executable leaf. For example, Tipo -3 with Parametro "X" and no Parametri
					// gives a leaf with Chiave1 -3 and Chiave2 "X".
					if (comando.Parametri != null && comando.Parametri.Any())
					{
						comandoViewModel = GeneraComandoViewModel(idCentrale, comando.Testo, GetEseguibiliTecnico(comando, idCentrale));

						comandoViewModel.TipoRichiestaCodice = comando.TipoRichiestaCodice;
						comandoViewModel.TipoElaborazione = comando.TipoElaborazione;
                    }
					else {
						comandoViewModel = GeneraComandoViewModel(idCentrale, comando.Testo, null, comando.Tipo, comando.Parametro);
						comandoViewModel.TipoRichiestaCodice = comando.TipoRichiestaCodice;
						comandoViewModel.TipoElaborazione = comando.TipoElaborazione;
					}
					
					// Adding here relies on GetComandoTecnico having given the header a fresh
					// Comandi list.
					linkComandoTecnico.Comandi.Add(comandoViewModel);

                }
				else
				{
					// Total arm and disarm are added straight to madre as standalone entries, one
					// per command, rather than grouped under a header.
					if (comando.TipoComandoCentrale == TipoComandoCentrale.InseritoTotale)
					{
						madre.Add(GetComandoInserimentoTotale(comando, idCentrale));
					}
					else if (comando.TipoComandoCentrale == TipoComandoCentrale.DisinseritoTotale)
					{
						madre.Add(GetComandoDisinserimentoTotale(comando, idCentrale));
					}
					else
					{
						// Obiettivo is matched by exact, case-sensitive string comparison. Any
						// other value falls through to the scenarios/misc branch.
						if (comando.Obiettivo == "SENSORE")
						{
							if (linkComandoSensori == null)
							{
								linkComandoSensori = GetComandoSensori(comando, idCentrale);
								madre.Add(linkComandoSensori);
							}

							// Each parameter names one target sensor. Its Nome labels the shared
							// node and its Valore identifies it.
							foreach (var sensore in comando.Parametri)
							{
								ComandoViewModelBase sensori = null;
								var figlio = false;

								// Looking up an existing child by Chiave2 merges commands that act
								// on the same sensor. For example, an include command and an
								// exclude command that both list a parameter with Valore "5" end
								// up as two leaves under one node keyed "5".
								if (linkComandoSensori.Comandi.Any(x => x.Chiave2 == sensore.Valore))
								{
									sensori = linkComandoSensori.Comandi.First(x => x.Chiave2 == sensore.Valore);
								}
								else
								{
									figlio = true;

									sensori = GeneraComandoViewModel(idCentrale, sensore.Nome, chiave2: sensore.Valore);
								}


								// The leaf shows the command text as Nome and the target name as
								// Descrizione. Chiave1/Chiave2 identify the command and Parametro
								// identifies the target, the same key layout used for groups,
								// doors and outputs.
								var sensoreCentrale = GeneraComandoViewModel(idCentrale);
								sensoreCentrale.Nome = comando.Testo;
								sensoreCentrale.Descrizione = sensore.Nome;
								sensoreCentrale.TipoRichiestaCodice = comando.TipoRichiestaCodice;
								sensoreCentrale.TipoElaborazione = comando.TipoElaborazione;
								
								sensoreCentrale.Chiave1 = comando.Tipo;
								sensoreCentrale.Chiave2 = comando.Parametro;
								sensoreCentrale.Parametro = sensore.Valore;

								// Include is red and exclude is green. Any other kind gets the
								// generic sensor icon in orange, which SetComandoSconosciuto may
								// then replace based on TipoImmagineComando.
								switch (comando.TipoComandoCentrale)
								{
									case TipoComandoCentrale.IncludiZona:
										sensoreCentrale.Immagine = ConvertImage("Comandi", "comando_includi");
										sensoreCentrale.Colore = PaletteStd.Red;
										break;
									case TipoComandoCentrale.EscludiZona:
										sensoreCentrale.Immagine = ConvertImage("Comandi", "comando_escludi");
										sensoreCentrale.Colore = PaletteStd.Green;
										break;
									default:
										sensoreCentrale.Immagine = ConvertImage("Comandi", "comandi_sensori");
										sensoreCentrale.Colore = PaletteStd.Orange;
										SetComandoSconosciuto(sensoreCentrale, comando);
										break;
								}
								
								sensori.Comandi.Add(sensoreCentrale);

								// Only a node created in this iteration is attached to the header.
								// A reused node is already there, and adding it again would list
								// it twice.
								if (figlio)
								{
									linkComandoSensori.Comandi.Add(sensori);
								}
							}
						}
						else if (comando.Obiettivo == "PORTA")
						{
							if (linkComandoPorte == null)
							{
								linkComandoPorte = GetComandoPorte(comando, idCentrale);
								madre.Add(linkComandoPorte);
							}

							// Doors follow the sensor logic exactly, including the same
							// include/exclude icons and the sensor icon as fallback, but they go
							// under their own header.
							foreach (var sensore in comando.Parametri)
							{
								ComandoViewModelBase porte = null;
								var figlio = false;

								if (linkComandoPorte.Comandi.Any(x => x.Chiave2 == sensore.Valore))
								{
									porte = linkComandoPorte.Comandi.First(x => x.Chiave2 == sensore.Valore);
								}
								else
								{
									figlio = true;

									porte = GeneraComandoViewModel(idCentrale, sensore.Nome, chiave2: sensore.Valore);
								}

								var sensoreCentrale = GeneraComandoViewModel(idCentrale);

								sensoreCentrale.Nome = comando.Testo;
								sensoreCentrale.Descrizione = sensore.Nome;
								sensoreCentrale.TipoRichiestaCodice = comando.TipoRichiestaCodice;
								sensoreCentrale.TipoElaborazione = comando.TipoElaborazione;

								sensoreCentrale.Chiave1 = comando.Tipo;
								sensoreCentrale.Chiave2 = comando.Parametro;
								sensoreCentrale.Parametro = sensore.Valore;

								switch (comando.TipoComandoCentrale)
								{
									case TipoComandoCentrale.IncludiZona:
										sensoreCentrale.Immagine = ConvertImage("Comandi", "comando_includi");
										sensoreCentrale.Colore = PaletteStd.Red;
										break;
									case TipoComandoCentrale.EscludiZona:
										sensoreCentrale.Immagine = ConvertImage("Comandi", "comando_escludi");
										sensoreCentrale.Colore = PaletteStd.Green;
										break;
									default:
										sensoreCentrale.Immagine = ConvertImage("Comandi", "comandi_sensori");
										sensoreCentrale.Colore = PaletteStd.Orange;
										SetComandoSconosciuto(sensoreCentrale, comando);
										break;
								}

								porte.Comandi.Add(sensoreCentrale);

								if (figlio)
								{
									linkComandoPorte.Comandi.Add(porte);
								}
							}
						}
						else if (comando.Obiettivo == "GRUPPOSENSORI")
						{
							if (linkComandoGruppi == null)
							{
								linkComandoGruppi = GetComandoGruppi(comando, idCentrale);
								madre.Add(linkComandoGruppi);
							}

							foreach (var gruppo in comando.Parametri)
							{
								ComandoViewModelBase gruppi;
								var figlio = false;

								// Groups are merged by Chiave2 in the same way, so one group node
								// collects the arm, disarm, partial and instant commands that
								// target it.
								if (linkComandoGruppi.Comandi.Any(x => x.Chiave2 == gruppo.Valore))
								{
									gruppi = linkComandoGruppi.Comandi.First(x => x.Chiave2 == gruppo.Valore);
								}
								else
								{
									gruppi = GeneraComandoViewModel(idCentrale, gruppo.Nome, chiave2: gruppo.Valore);
									figlio = true;
								}

								DebugHelper.WriteLine("Chiave 2 comando gruppo: " + gruppi.Chiave2 + " - Comando gruppo: " + gruppi.Parametro);

								// The group leaf uses the same key layout as the sensor leaf:
								// command Tipo and Parametro as keys, the group's Valore as
								// Parametro.
								var gruppoCentrale = GeneraComandoViewModel(idCentrale);
								gruppoCentrale.Nome = comando.Testo;
								gruppoCentrale.Descrizione = gruppo.Nome;
								gruppoCentrale.Descrizione = gruppo.Nome;
								gruppoCentrale.TipoRichiestaCodice = comando.TipoRichiestaCodice;
								gruppoCentrale.TipoElaborazione = comando.TipoElaborazione;

								gruppoCentrale.Chiave1 = comando.Tipo;
								gruppoCentrale.Chiave2 = comando.Parametro;
								gruppoCentrale.Parametro = gruppo.Valore;

								// The four arm states each have a fixed icon, with partial and
								// instant both in orange. Any other kind gets the generic group
								// icon and is passed to SetComandoSconosciuto.
								switch (comando.TipoComandoCentrale)
								{
									case TipoComandoCentrale.Inserito:
										gruppoCentrale.Immagine = ConvertImage("Comandi", "comando_inserisci");
										gruppoCentrale.Colore = PaletteStd.Red;
										break;
									case TipoComandoCentrale.Disinserito:
										gruppoCentrale.Immagine = ConvertImage("Comandi", "comando_disinserisci");
										gruppoCentrale.Colore = PaletteStd.Green;
										break;
									case TipoComandoCentrale.InseritoParziale:
										gruppoCentrale.Immagine = ConvertImage("Comandi", "comando_inserisci_parziale");
										gruppoCentrale.Colore = PaletteStd.Orange;
										break;
									case TipoComandoCentrale.InseritoIstantaneo:
										gruppoCentrale.Immagine = ConvertImage("Comandi", "comando_inserisci_istantaneo");
										gruppoCentrale.Colore = PaletteStd.Orange;
										break;
									default:
										gruppoCentrale.Immagine = ConvertImage("Comandi", "comandi_gruppi");
										gruppoCentrale.Colore = PaletteStd.Orange;
										SetComandoSconosciuto(gruppoCentrale, comando);
										break;
								}

								gruppi.Comandi.Add(gruppoCentrale);

								if (figlio)
								{
									linkComandoGruppi.Comandi.Add(gruppi);
								}
							}
						}
						else if (comando.Obiettivo == "USCITA")
						{
							if (linkComandiUscite == null)
							{
								linkComandiUscite = GetComandoUscite(comando, idCentrale);
								madre.Add(linkComandiUscite);
							}

							// Outputs are merged per target by Chiave2 like the other target
							// categories.
							foreach (var uscita in comando.Parametri)
							{
								ComandoViewModelBase uscite = null;
								var figlio = false;

								if (linkComandiUscite.Comandi.Any(x => x.Chiave2 == uscita.Valore))
								{
									uscite = linkComandiUscite.Comandi.First(x => x.Chiave2 == uscita.Valore);
								}
								else
								{
									// New output nodes are given an explicitly created empty child
									// list before the leaf below is added to them.
									uscite = GeneraComandoViewModel(idCentrale, uscita.Nome, lista: new List<ComandoViewModelBase>(), chiave2: uscita.Valore);
									figlio = true;
								}

								var uscitaCentrale = GeneraComandoViewModel(idCentrale);

								uscitaCentrale.Nome = comando.Testo;
								uscitaCentrale.Descrizione = uscita.Nome;
								uscitaCentrale.TipoRichiestaCodice = comando.TipoRichiestaCodice;
								uscitaCentrale.TipoElaborazione = comando.TipoElaborazione;
								
								uscitaCentrale.Chiave1 = comando.Tipo;
								uscitaCentrale.Chiave2 = comando.Parametro;
								uscitaCentrale.Parametro = uscita.Valore;

								// On is red and off is green. Anything else gets the generic
								// output icon in orange and may be restyled by
								// SetComandoSconosciuto.
								switch (comando.TipoComandoCentrale)
								{
									case TipoComandoCentrale.On:
										uscitaCentrale.Immagine = ConvertImage("Comandi", "comando_attiva");
										uscitaCentrale.Colore = PaletteStd.Red;
										break;
									case TipoComandoCentrale.Off:
										uscitaCentrale.Immagine = ConvertImage("Comandi", "comando_disattiva");
										uscitaCentrale.Colore = PaletteStd.Green;
										break;
									default:
										uscitaCentrale.Immagine = ConvertImage("Comandi", "comandi_uscite");
										uscitaCentrale.Colore = PaletteStd.Orange;
										SetComandoSconosciuto(uscitaCentrale, comando);
										break;
								}

								uscite.Comandi.Add(uscitaCentrale);

								if (figlio)
								{
									linkComandiUscite.Comandi.Add(uscite);
								}

							}
						}
						else
						{
							// Commands reaching this point have no recognised Obiettivo. They are
							// not expanded per parameter: each becomes a single leaf keyed by Tipo
							// and Parametro, placed under scenarios when it is InvioCodice and
							// under misc otherwise.
							if (comando.TipoComandoCentrale == TipoComandoCentrale.InvioCodice)
							{
								if (linkComandiScenari == null)
								{
									linkComandiScenari = GetComandiScenari(comando, idCentrale);
									madre.Add(linkComandiScenari);
								}

								var comandoScenario = GeneraComandoViewModel(idCentrale, comando.Testo, chiave1: comando.Tipo, chiave2: comando.Parametro);
								comandoScenario.TipoRichiestaCodice = comando.TipoRichiestaCodice;
								comandoScenario.TipoElaborazione = comando.TipoElaborazione;

								linkComandiScenari.Comandi.Add(comandoScenario);
							}
							else
							{
								if (linkComandiVari == null)
								{
									linkComandiVari = GetComandiVari(comando, idCentrale);
									madre.Add(linkComandiVari);
								}

								var comandoVario = GeneraComandoViewModel(idCentrale, comando.Testo, chiave1: comando.Tipo, chiave2: comando.Parametro);
								comandoVario.TipoRichiestaCodice = comando.TipoRichiestaCodice;
								comandoVario.TipoElaborazione = comando.TipoElaborazione;

								linkComandiVari.Comandi.Add(comandoVario);
							}
						}
					}
				}
			}

			return madre;
		}

		/// <summary>
		/// Builds one child per parameter. All children share the command's Tipo and Parametro as
		/// keys and differ only by Parametro (the parameter's Valore) and Nome. Parse calls this
		/// only when Parametri is non-empty.
		/// </summary>
		private List<ComandoViewModelBase> GetEseguibiliTecnico(Comando comando, Guid idCentrale)
		{
			var tecnici = new List<ComandoViewModelBase>();
			foreach (var parametro in comando.Parametri)
			{
				var eseguibileTecnico = GeneraComandoViewModel(idCentrale);

				eseguibileTecnico.Chiave1 = comando.Tipo;
				eseguibileTecnico.Chiave2 = comando.Parametro;
				eseguibileTecnico.Parametro = parametro.Valore;
				eseguibileTecnico.Nome = parametro.Nome;

				eseguibileTecnico.TipoRichiestaCodice = comando.TipoRichiestaCodice;
				eseguibileTecnico.TipoElaborazione = comando.TipoElaborazione;

				tecnici.Add(eseguibileTecnico);
			}

			return tecnici;
		}

		/// <summary>
		/// The header takes TipoRichiestaCodice and TipoElaborazione from the first technical
		/// command only, so later technical commands do not change it. The other header builders
		/// follow the same rule.
		/// </summary>
		private ComandoViewModelBase GetComandoTecnico(Comando comando, Guid idCentrale)
		{
			var comandoViewModel = GeneraComandoViewModel(idCentrale);

			comandoViewModel.Nome = CostantiApp.ResourceManager.GetString("Comando_Tecnico");
			comandoViewModel.Immagine = ConvertImage("Comandi", "comandi_tecnico");
			comandoViewModel.Colore = PaletteStd.Gray;
			// The header owns this list, and Parse appends every technical leaf or node to it.
			comandoViewModel.Comandi = new List<ComandoViewModelBase>();
			comandoViewModel.Descrizione = "Lista di comandi riservati ai tecnici";
			comandoViewModel.TipoRichiestaCodice = comando.TipoRichiestaCodice;
			comandoViewModel.TipoElaborazione = comando.TipoElaborazione;

			return comandoViewModel;
		}

		/// <summary>
		/// Produces a standalone leaf with no child list. It carries the command's keys so it can
		/// be executed directly from the top level.
		/// </summary>
		private ComandoViewModelBase GetComandoInserimentoTotale(Comando comando, Guid idCentrale)
		{
			var comandoViewModel = GeneraComandoViewModel(idCentrale);

			comandoViewModel.Chiave1 = comando.Tipo;
			comandoViewModel.Chiave2 = comando.Parametro;
			comandoViewModel.TipoRichiestaCodice = comando.TipoRichiestaCodice;
			comandoViewModel.TipoElaborazione = comando.TipoElaborazione;
			
			comandoViewModel.Nome = comando.Testo;
			comandoViewModel.Immagine = ConvertImage("Comandi", "comandi_inserimento");
			comandoViewModel.Colore = PaletteStd.Red;
			comandoViewModel.Descrizione = "Inserisci tutti i gruppi dell'impianto";

			return comandoViewModel;
		}

		/// <summary>
		/// Mirror of GetComandoInserimentoTotale for disarming, differing only in icon, colour and
		/// description.
		/// </summary>
		private ComandoViewModelBase GetComandoDisinserimentoTotale(Comando comando, Guid idCentrale)
		{
			var comandoViewModel = GeneraComandoViewModel(idCentrale);

			comandoViewModel.Chiave1 = comando.Tipo;
			comandoViewModel.Chiave2 = comando.Parametro;
			comandoViewModel.TipoRichiestaCodice = comando.TipoRichiestaCodice;
			comandoViewModel.TipoElaborazione = comando.TipoElaborazione;
			
			comandoViewModel.Nome = comando.Testo;
			comandoViewModel.Immagine = ConvertImage("Comandi", "comandi_disinserimento");
			comandoViewModel.Colore = PaletteStd.Green;
			comandoViewModel.Descrizione = "Disinserisci tutti i gruppi dell'impianto";

			return comandoViewModel;
		}

		private ComandoViewModelBase GetComandoSensori(Comando comando, Guid idCentrale)
		{
			var comandoViewModel = GeneraComandoViewModel(idCentrale);

			comandoViewModel.Nome = CostantiApp.ResourceManager.GetString("Comando_Sensori");
			comandoViewModel.Immagine = ConvertImage("Comandi", "comandi_sensori");
			comandoViewModel.Comandi = new List<ComandoViewModelBase>();
			comandoViewModel.Colore = PaletteStd.Orange;
			comandoViewModel.Descrizione = "Includi ed escludi sensori";
			comandoViewModel.TipoRichiestaCodice = comando.TipoRichiestaCodice;
			comandoViewModel.TipoElaborazione = comando.TipoElaborazione;

			return comandoViewModel;
		}

		/// <summary>
		/// The door header reuses the sensor icon and orange colour, so only Nome and Descrizione
		/// tell it apart from the sensor header.
		/// </summary>
		private ComandoViewModelBase GetComandoPorte(Comando comando, Guid idCentrale)
		{
			var comandoViewModel = GeneraComandoViewModel(idCentrale);

			comandoViewModel.Nome = CostantiApp.ResourceManager.GetString("Comando_Porte");
			comandoViewModel.Immagine = ConvertImage("Comandi", "comandi_sensori");
			comandoViewModel.Comandi = new List<ComandoViewModelBase>();
			comandoViewModel.Colore = PaletteStd.Orange;
			comandoViewModel.Descrizione = "Esegui operazioni sulle porte";
			comandoViewModel.TipoRichiestaCodice = comando.TipoRichiestaCodice;
			comandoViewModel.TipoElaborazione = comando.TipoElaborazione;

			return comandoViewModel;
		}

		private ComandoViewModelBase GetComandoGruppi(Comando comando, Guid idCentrale)
		{
			var comandoViewModel = GeneraComandoViewModel(idCentrale);

			comandoViewModel.Nome = CostantiApp.ResourceManager.GetString("Comando_Gruppi");
			comandoViewModel.Immagine = ConvertImage("Comandi", "comandi_gruppi");
			comandoViewModel.Colore = PaletteStd.Teal;
			comandoViewModel.Comandi = new List<ComandoViewModelBase>();
			comandoViewModel.Descrizione = "Inserisci e disinserisci gruppi";
			comandoViewModel.TipoRichiestaCodice = comando.TipoRichiestaCodice;
			comandoViewModel.TipoElaborazione = comando.TipoElaborazione;

			return comandoViewModel;
		}

		private ComandoViewModelBase GetComandoUscite(Comando comando, Guid idCentrale)
		{
			var comandoViewModel = GeneraComandoViewModel(idCentrale);

			comandoViewModel.Nome = CostantiApp.ResourceManager.GetString("Comando_Uscite");
			comandoViewModel.Immagine = ConvertImage("Comandi", "comandi_uscite");
			// The colour is built from RGB components instead of a PaletteStd entry.
			comandoViewModel.Colore = ToHex(72, 61, 139); // Dark Slate Blue
			comandoViewModel.Comandi = new List<ComandoViewModelBase>();
			comandoViewModel.Descrizione = "Attiva e disattiva uscite";
			comandoViewModel.TipoRichiestaCodice = comando.TipoRichiestaCodice;
			comandoViewModel.TipoElaborazione = comando.TipoElaborazione;

			return comandoViewModel;
		}

		private ComandoViewModelBase GetComandiVari(Comando comando, Guid idCentrale)
		{
			var comandoViewModel = GeneraComandoViewModel(idCentrale);

			comandoViewModel.Nome = CostantiApp.ResourceManager.GetString("Comando_Vari");
			comandoViewModel.Immagine = ConvertImage("Comandi", "comandi_vari");
			// White, from ToHex, producing "FFFFFF".
			comandoViewModel.Colore = ToHex(255, 255, 255);
			comandoViewModel.Comandi = new List<ComandoViewModelBase>();
			comandoViewModel.Descrizione = "Comandi vari";
			comandoViewModel.TipoRichiestaCodice = comando.TipoRichiestaCodice;
			comandoViewModel.TipoElaborazione = comando.TipoElaborazione;

			return comandoViewModel;
		}

		/// <summary>
		/// Formats each component with "X2", meaning at least two uppercase hex digits, and
		/// concatenates them with no leading '#'. For example, 72, 61, 139 gives "48" + "3D" + "8B"
		/// = "483D8B". "X2" sets a minimum width, so a component above 255 would produce three
		/// digits and a longer string.
		/// </summary>
		private static string ToHex(int r, int g, int b)
		{
			var hex = r.ToString("X2") + g.ToString("X2") + b.ToString("X2");

			return hex;
		}

		private ComandoViewModelBase GetComandiScenari(Comando comando, Guid idCentrale)
		{
			var comandoViewModel = GeneraComandoViewModel(idCentrale);

			comandoViewModel.Nome = CostantiApp.ResourceManager.GetString("Comando_Scenari");
			comandoViewModel.Immagine = ConvertImage("Comandi", "comandi_scenari");
			comandoViewModel.Colore = PaletteStd.Pink;
			comandoViewModel.Comandi = new List<ComandoViewModelBase>();
			comandoViewModel.Descrizione = "Lista degli scenari";
			comandoViewModel.TipoRichiestaCodice = comando.TipoRichiestaCodice;
			comandoViewModel.TipoElaborazione = comando.TipoElaborazione;

			return comandoViewModel;
		}

		/// <summary>
		/// Overrides the fallback icon, and sometimes the colour, according to the command's
		/// numeric TipoImmagineComando cast to the enum. None and any value without a case leave
		/// the caller's defaults in place. Partial and instant change only the icon and keep
		/// whatever colour the caller already set, which is orange in every call from Parse.
		/// </summary>
		public void SetComandoSconosciuto(ComandoViewModelBase eseguibile, Comando comando)
		{
			switch ((TipoImmagineComando)comando.TipoImmagineComando)
			{
				case TipoImmagineComando.None:
					break;
				case TipoImmagineComando.Inserito:
					eseguibile.Immagine = ConvertImage("Comandi", "comandi_inserimento");
					eseguibile.Colore = PaletteStd.Red;
					break;
				case TipoImmagineComando.InseritoParziale:
					eseguibile.Immagine = ConvertImage("Comandi", "comandi_inserimento_parziale");
					break;
				case TipoImmagineComando.InseritoIstantaneo:
					eseguibile.Immagine = ConvertImage("Comandi", "comandi_inserimento_istantaneo");
					break;
				case TipoImmagineComando.Disinserito:
					eseguibile.Immagine = ConvertImage("Comandi", "comandi_disinserimento");
					eseguibile.Colore = PaletteStd.Green;
					break;
				case TipoImmagineComando.IncludiZona:
					eseguibile.Immagine = ConvertImage("Comandi", "comando_includi");
					eseguibile.Colore = PaletteStd.Red;
					break;
				case TipoImmagineComando.EscludiZona:
					eseguibile.Immagine = ConvertImage("Comandi", "comando_escludi");
					eseguibile.Colore = PaletteStd.Green;
					break;
				case TipoImmagineComando.On:
					eseguibile.Immagine = ConvertImage("Comandi", "comando_attiva");
					eseguibile.Colore = PaletteStd.Red;
					break;
				case TipoImmagineComando.Off:
					eseguibile.Immagine = ConvertImage("Comandi", "comando_disattiva");
					eseguibile.Colore = PaletteStd.Green;
					break;
			}
		}
		
		/// <summary>
		/// Factory that subclasses implement. Parse passes nome for the label, lista for the child
		/// collection, and chiave1/chiave2 for the command keys. Omitted arguments default to null
		/// or zero, and the caller fills in the remaining properties afterwards.
		/// </summary>
		protected abstract ComandoViewModelBase GeneraComandoViewModel(Guid idCentrale, string nome = null, List<ComandoViewModelBase> lista = null, int chiave1 = 0, string chiave2 = null);
		/// <summary>
		/// Maps a folder ("Comandi" in every call here) and an image name to the string stored in
		/// Immagine.
		/// </summary>
		protected abstract string ConvertImage(string percorso, string immagine);
	}
}
