using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using ColorConverters;
using CrittografiaMobileStandardProject;
using CyroLio;
using CyroLio.Helpers;
using JalleNix;
using TicketEnumerazioni;
using Xunit;

namespace GarveLor.Tests
{
    /// <summary>
    /// Rules of the libraries (JalleNix, ColorConverters, CyroLio, MobileDAL) that the jobs rest on.
    /// </summary>
    public class RegoleLibrerieTests
    {
        [Fact]
        public void PrefissoSconosciutoMinuscoloONulloDaSconosciuto()
        {
            // Unknown, lower-case or null prefixes map to Sconosciuto without throwing.
            Assert.Equal(TipoNotificaPush.Sconosciuto, "eve".TryGetNotificaPushEnumFromPrefix());
            Assert.Equal(TipoNotificaPush.Sconosciuto, ((string)null).TryGetNotificaPushEnumFromPrefix());
        }

        private class ChiaviLette : IResourceManager
        {
            public readonly List<string> Chiavi = new List<string>();

            public string GetString(string key)
            {
                Chiavi.Add(key);
                return "testo di " + key;
            }
        }

        /// <summary>
        /// Resource key is "Enum", the enum type name, "_" and the numeric value, e.g.
        /// StatoIntervento.InCorso gives "EnumStatoIntervento_5".
        /// </summary>
        [Fact]
        public void StringGetterCercaLaChiaveDelValoreNumerico()
        {
            // The resource manager is static and shared by every test, so it is put back in
            // finally even when an assertion fails.
            var precedente = CostantiApp.ResourceManager;
            var lette = new ChiaviLette();
            CostantiApp.ResourceManager = lette;
            try
            {
                StringGetter.GetString(StatoIntervento.InCorso);
                StringGetter.GetString(StatoTicket.Completato);
                StringGetter.GetString(TipoPermessoOperatore.Ferie);
                StringGetter.GetString(CalcolaDistanza.NonCalcolare);
                Assert.Equal(new[] { "EnumStatoIntervento_5", "EnumStatoTicket_4", "EnumTipoPermessoOperatore_2", "EnumCalcolaDistanza_200" }, lette.Chiavi);
            }
            finally
            {
                CostantiApp.ResourceManager = precedente;
            }
        }

        [Fact]
        public void ColoriDegliStatiDiTicketEPriorita()
        {
            Assert.Equal(MaterialColors.Pink, ColorGetter.GetColor(StatoTicket.Aperto));
            Assert.Equal(MaterialColors.Black, ColorGetter.GetColor(StatoTicket.PresoInCarico));
            Assert.Equal(MaterialColors.DarkerGray, ColorGetter.GetColor(StatoTicket.Chiuso));
            // States and priorities without a color throw rather than fall back to a default.
            Assert.Throws<ArgumentOutOfRangeException>(() => ColorGetter.GetColor(StatoTicket.Nessuno));
            Assert.Equal(MaterialColors.Red, ColorGetter.GetColor(EnumPriorita.Urgente));
            Assert.Throws<ArgumentOutOfRangeException>(() => ColorGetter.GetColor((EnumPriorita)0));
            Assert.Equal(MaterialColors.Black, ColorGetter.GetColor(StatoIntervento.Aperto));
        }

        [Fact]
        public void CrittografiaDeterministicaEDecifrabileColloSchemaDelReadme()
        {
            var crypto = new CrittografiaMobileStandard();
            byte[] prima = crypto.EseguiCrittografiaAes("segreto", "chiave");
            // Same text and key give the same bytes, because the IV is derived from the key alone.
            Assert.Equal(prima, crypto.EseguiCrittografiaAes("segreto", "chiave"));
            Assert.NotEqual(prima, crypto.EseguiCrittografiaAes("segreto", "altra chiave"));

            byte[] chiave = Encoding.UTF8.GetBytes("chiave");
            using var aes = Aes.Create();
            // AES key is SHA-256 of the UTF-8 key; the IV is its MD5 hash, which is already 16
            // bytes long.
            aes.Key = SHA256.HashData(chiave);
            aes.IV = MD5.HashData(chiave)[..16];
            Assert.Equal("segreto", Encoding.UTF8.GetString(aes.DecryptCbc(prima, aes.IV, PaddingMode.PKCS7)));
        }
    }
}
