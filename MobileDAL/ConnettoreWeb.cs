/*
 * Sends HTTP GET and POST requests to the server and turns the replies into strings, typed objects
 * or raw bytes. Each request method creates a short-lived HttpClient over one shared handler and
 * can add a bearer token from CostantiApp. On a 401 or 403 it runs the same recovery: refresh the
 * token through RichiediNuovoAccessToken and retry, then fall back to a full credential login and
 * retry once more. Failures reach callers as null, or as an "ERR:" string in one variant, so every
 * caller must check the result. GetPath builds the URLs, and the shared SslForzato switch moves
 * them all to https.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ModelProject;
using JalleNix;
using CyroLio;

namespace MobileDAL
{
    /// <summary>
    /// classe che consente la connessione e la gestione dei messaggi da e verso il server Torlerix
    /// </summary>
    public static class ConnettoreWeb
    {
        public const string ERRORECOMUNICAZIONEPSS = "COMM_ERROR";
        /// <summary>
        /// Shared serializer with default settings, used only by the JSON branch of Deserializza,
        /// where it reads straight from the response stream instead of first buffering the body
        /// into a string.
        /// </summary>
        private static JsonSerializer _jsonSerializer = JsonSerializer.CreateDefault();
        /// <summary>
        /// One handler shared by every HttpClient created in this class; each client is built with
        /// disposeHandler set to false, so the handler and its connections outlive the individual
        /// clients.
        /// </summary>
        private static HttpClientHandler _clientHandler = new HttpClientHandler();

        public static async Task<T> Deserializza<T>(string funzione, string controller, string host, string parametri = "", int secondiTimeout = 45, bool usaXml = false, bool usaSsl = false, bool auth = false, bool statoConnessione = true) where T : class
        {
            return await Deserializza<T>(GetPath(funzione, controller, host, parametri, usaSsl), secondiTimeout, usaXml, auth);
        }
        /// <summary>
        /// Fetches url with GET and deserializes the body into T, as JSON by default or as XML when
        /// useXml is true. Returns null when the final status is not a success code and also when
        /// any exception occurs, including timeout, network error and malformed content, so null
        /// does not tell these cases apart.
        /// </summary>
        public static async Task<T> Deserializza<T>(string url, int secondiTimeout = 60, bool useXml = false, bool auth = false) where T : class
        {
            try
            {
                // The timeout covers the whole request; when it elapses GetAsync throws and the
                // catch below turns that into null.
                HttpClient client = new HttpClient(_clientHandler, false)
                {
                    Timeout = TimeSpan.FromSeconds(secondiTimeout)
                };
                // The token is read from CostantiApp at call time, so it is whatever the last
                // login or refresh stored there.
                if (auth)
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", CostantiApp.AccessToken);
                }
                HttpResponseMessage dataResponse = await client.GetAsync(url).ConfigureAwait(false);

                // Recovery runs only for authenticated calls; without auth a 401 or 403 falls
                // straight through to the null return below.
                if (auth && (dataResponse.StatusCode == HttpStatusCode.Unauthorized || dataResponse.StatusCode == HttpStatusCode.Forbidden))
                {
                    // RichiediNuovoAccessToken writes the refreshed token into CostantiApp, which
                    // is why the header is rebuilt from CostantiApp right after it.
                    await RichiediNuovoAccessToken();
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", CostantiApp.AccessToken);
                    dataResponse = await client.GetAsync(url).ConfigureAwait(false);
                    if (dataResponse.StatusCode == HttpStatusCode.Unauthorized || dataResponse.StatusCode == HttpStatusCode.Forbidden)
                    {
                        // The refresh did not help, so a full login is attempted; Item2 of its
                        // result is the access token used for the last retry. If that login fails,
                        // the 401 or 403 response stays and the method returns null.
                        var result = await CostantiApp.UnitOfWork.ContestoOnline.Login();
                        if (result.Item1 == LoginWithCredentialsResult.Ok)
                        {
                            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", result.Item2);
                            dataResponse = await client.GetAsync(url).ConfigureAwait(false);
                        }
                    }
                }

                // Any non-2xx status left after the retries yields null without reading the body.
                if (!dataResponse.IsSuccessStatusCode)
                    return null;

                using (var stream = await dataResponse.Content.ReadAsStreamAsync())
                {
                    using (var sr = new StreamReader(stream))
                    {
                        // JSON is deserialized directly from the stream; an empty body gives null
                        // from the serializer.
                        if (!useXml)
                        {
                            using (var reader = new JsonTextReader(sr))
                            {
                                return _jsonSerializer.Deserialize<T>(reader);
                            }
                        }
                        else
                        {
                            // The XML branch reads the whole body into memory before parsing,
                            // unlike the streaming JSON branch.
                            var serializer = new XmlSerializer(typeof(T));
                            var rdr = new StringReader(sr.ReadToEnd());
                            return (T)serializer.Deserialize(rdr);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are only reported through DebugHelper and converted to null, never
                // rethrown to the caller.
                DebugHelper.WriteLine("Errore:" + e.Message);
                return null;
            }
        }


        /// <summary>
        /// Passes usaSsl as false to GetPath, so this overload uses https only when SslForzato is
        /// set.
        /// </summary>
        public static async Task<string> Richiesta(string funzione, string controller, string host, string parametri = "", int secondiTimeout = 60, bool auth = false)
        {
            return await Richiesta(GetPath(funzione, controller, host, parametri, false), secondiTimeout, auth);
        }
        /// <summary>
        /// Same GET and 401/403 recovery as Deserializza, but returns the raw body as a string;
        /// null on a non-success status or on any exception.
        /// </summary>
        public static async Task<string> Richiesta(string url, int secondiTimeout = 60, bool auth = false)
        {
            try
            {
                HttpClient client = new HttpClient(_clientHandler, false)
                {
                    Timeout = TimeSpan.FromSeconds(secondiTimeout)
                };
                if (auth)
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", CostantiApp.AccessToken);
                }
                HttpResponseMessage dataResponse = await client.GetAsync(url).ConfigureAwait(false);

                if (auth && (dataResponse.StatusCode == HttpStatusCode.Unauthorized || dataResponse.StatusCode == HttpStatusCode.Forbidden))
                {
                    await RichiediNuovoAccessToken();
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", CostantiApp.AccessToken);
                    dataResponse = await client.GetAsync(url).ConfigureAwait(false);
                    if (dataResponse.StatusCode == HttpStatusCode.Unauthorized || dataResponse.StatusCode == HttpStatusCode.Forbidden)
                    {
                        var result = await CostantiApp.UnitOfWork.ContestoOnline.Login();
                        if (result.Item1 == LoginWithCredentialsResult.Ok)
                        {
                            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", result.Item2);
                            dataResponse = await client.GetAsync(url).ConfigureAwait(false);
                        }
                    }
                }

                if (!dataResponse.IsSuccessStatusCode)
                    return null;

                using (var stream = await dataResponse.Content.ReadAsStreamAsync())
                {
                    using (var sr = new StreamReader(stream))
                    {
                        return sr.ReadToEnd();
                    }
                }
            }
            catch (Exception e)
            {
                DebugHelper.WriteLine("Errore:" + e.Message);
                return null;
            }
        }

        /// <summary>
        /// POSTs valori as application/x-www-form-urlencoded with the same token handling as the
        /// GET methods; returns the response body, or null on failure.
        /// </summary>
        public static async Task<string> RichiestaPost(string url, Dictionary<string, string> valori, int secondiTimeout = 60, bool auth = false)
        {
            try
            {
                HttpClient client = new HttpClient(_clientHandler, false)
                {
                    Timeout = TimeSpan.FromSeconds(secondiTimeout)
                };
                if (auth)
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", CostantiApp.AccessToken);
                }
                // The same content object is sent again on each retry below.
                HttpContent content = new FormUrlEncodedContent(valori);
                HttpResponseMessage dataResponse = await client.PostAsync(url, content).ConfigureAwait(false);

                if (auth && (dataResponse.StatusCode == HttpStatusCode.Unauthorized || dataResponse.StatusCode == HttpStatusCode.Forbidden))
                {
                    await RichiediNuovoAccessToken();
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", CostantiApp.AccessToken);
                    dataResponse = await client.PostAsync(url, content).ConfigureAwait(false);
                    if (dataResponse.StatusCode == HttpStatusCode.Unauthorized || dataResponse.StatusCode == HttpStatusCode.Forbidden)
                    {
                        var result = await CostantiApp.UnitOfWork.ContestoOnline.Login();
                        if (result.Item1 == LoginWithCredentialsResult.Ok)
                        {
                            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", result.Item2);
                            dataResponse = await client.PostAsync(url, content).ConfigureAwait(false);
                        }
                    }
                }

                if (!dataResponse.IsSuccessStatusCode)
                    return null;

                using (var stream = await dataResponse.Content.ReadAsStreamAsync())
                {
                    using (var sr = new StreamReader(stream))
                    {
                        return sr.ReadToEnd();
                    }
                }
            }
            catch (Exception e)
            {
                DebugHelper.WriteLine("Errore:" + e.Message);
                return null;
            }
        }

        /// <summary>
        /// POSTs body serialized as indented JSON, encoded as UTF-8, with content type
        /// application/json; token recovery and null-on-failure match RichiestaPost.
        /// </summary>
        public static async Task<string> RichiestaPostJson<T>(string url, T body, int secondiTimeout = 60, bool auth = false) where T : class
        {
            try
            {
                HttpClient client = new HttpClient(_clientHandler, false)
                {
                    Timeout = TimeSpan.FromSeconds(secondiTimeout)
                };
                if (auth)
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", CostantiApp.AccessToken);
                }

                // A null body serializes to the JSON literal null, so the request is still sent.
                string s = JsonConvert.SerializeObject(body, Formatting.Indented);

                byte[] bytes = Encoding.UTF8.GetBytes(s);

                HttpContent byteContent = new ByteArrayContent(bytes);
                byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                HttpResponseMessage dataResponse = await client.PostAsync(url, byteContent).ConfigureAwait(false);

                if (auth && (dataResponse.StatusCode == HttpStatusCode.Unauthorized || dataResponse.StatusCode == HttpStatusCode.Forbidden))
                {
                    await RichiediNuovoAccessToken();
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", CostantiApp.AccessToken);
                    dataResponse = await client.PostAsync(url, byteContent).ConfigureAwait(false);
                    if (dataResponse.StatusCode == HttpStatusCode.Unauthorized || dataResponse.StatusCode == HttpStatusCode.Forbidden)
                    {
                        var result = await CostantiApp.UnitOfWork.ContestoOnline.Login();
                        if (result.Item1 == LoginWithCredentialsResult.Ok)
                        {
                            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", result.Item2);
                            dataResponse = await client.PostAsync(url, byteContent).ConfigureAwait(false);
                        }
                    }
                }

                if (!dataResponse.IsSuccessStatusCode)
                    return null;

                using (var stream = await dataResponse.Content.ReadAsStreamAsync())
                {
                    using (var sr = new StreamReader(stream))
                    {
                        return sr.ReadToEnd();
                    }
                }
            }
            catch (Exception e)
            {
                DebugHelper.WriteLine("Errore:" + e.Message);
                return null;
            }
        }



        /// <summary>
        /// Variant of RichiestaPostJson that authenticates by default and can take a unit of work
        /// for both the token refresh and the fallback login, using CostantiApp.UnitOfWork when uow
        /// is null. A non-success status still yields null, but an exception yields "ERR:" followed
        /// by its message, so callers can tell a thrown error from a rejected request.
        /// </summary>
        public static async Task<string> RichiestaPostJsonConErrore<T>(string url, T body, int secondiTimeout = 60, bool auth = true, Interfacce.IUnitOfWork uow = null) where T : class
        {
            try
            {
                HttpClient client = new HttpClient(_clientHandler, false)
                {
                    Timeout = TimeSpan.FromSeconds(secondiTimeout)
                };
                if (auth)
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", CostantiApp.AccessToken);
                }

                string s = JsonConvert.SerializeObject(body, Formatting.Indented);

                byte[] bytes = Encoding.UTF8.GetBytes(s);

                HttpContent byteContent = new ByteArrayContent(bytes);
                byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                HttpResponseMessage dataResponse = await client.PostAsync(url, byteContent).ConfigureAwait(false);

                if (auth && (dataResponse.StatusCode == HttpStatusCode.Unauthorized || dataResponse.StatusCode == HttpStatusCode.Forbidden))
                {
                    // Passing uow makes the refresh use the same unit of work as the fallback
                    // login below.
                    await RichiediNuovoAccessToken(uow);
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", CostantiApp.AccessToken);
                    dataResponse = await client.PostAsync(url, byteContent).ConfigureAwait(false);
                    if (dataResponse.StatusCode == HttpStatusCode.Unauthorized || dataResponse.StatusCode == HttpStatusCode.Forbidden)
                    {
                        var result = await (uow ?? CostantiApp.UnitOfWork).ContestoOnline.Login();
                        if (result.Item1 == LoginWithCredentialsResult.Ok)
                        {
                            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", result.Item2);
                            dataResponse = await client.PostAsync(url, byteContent).ConfigureAwait(false);
                        }
                    }
                }

                if (!dataResponse.IsSuccessStatusCode)
                    return null;

                using (var stream = await dataResponse.Content.ReadAsStreamAsync())
                {
                    using (var sr = new StreamReader(stream))
                    {
                        return sr.ReadToEnd();
                    }
                }
            }
            catch (Exception e)
            {
                DebugHelper.WriteLine("Errore:" + e.Message);
                return "ERR:" + e.Message;
            }
        }

        /// <summary>
        /// Multipart form of RichiestaPost, used by RepositoryAziende.UpdateLoghi; the caller
        /// builds the content, and the same object is resent on each retry.
        /// </summary>
        public static async Task<string> RichiestaPost(string url, MultipartFormDataContent body, int secondiTimeout = 60, bool auth = false)
        {
            try
            {
                HttpClient client = new HttpClient(_clientHandler, false)
                {
                    Timeout = TimeSpan.FromSeconds(secondiTimeout)
                };
                if (auth)
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", CostantiApp.AccessToken);
                }
                HttpResponseMessage dataResponse = await client.PostAsync(url, body).ConfigureAwait(false);

                if (auth && (dataResponse.StatusCode == HttpStatusCode.Unauthorized || dataResponse.StatusCode == HttpStatusCode.Forbidden))
                {
                    await RichiediNuovoAccessToken();
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", CostantiApp.AccessToken);
                    dataResponse = await client.PostAsync(url, body).ConfigureAwait(false);
                    if (dataResponse.StatusCode == HttpStatusCode.Unauthorized || dataResponse.StatusCode == HttpStatusCode.Forbidden)
                    {
                        var result = await CostantiApp.UnitOfWork.ContestoOnline.Login();
                        if (result.Item1 == LoginWithCredentialsResult.Ok)
                        {
                            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", result.Item2);
                            dataResponse = await client.PostAsync(url, body).ConfigureAwait(false);
                        }
                    }
                }

                if (!dataResponse.IsSuccessStatusCode)
                    return null;

                using (var stream = await dataResponse.Content.ReadAsStreamAsync())
                {
                    using (var sr = new StreamReader(stream))
                    {
                        return sr.ReadToEnd();
                    }
                }
            }
            catch (Exception e)
            {
                DebugHelper.WriteLine("Errore:" + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Process-wide switch read by GetPath: while true, every URL it builds uses https whatever
        /// usaSsl says. OnlineDataProvider.IsLoginValid sets it back to false at the start of each
        /// check.
        /// </summary>
        public static bool SslForzato { get; set; }

        public static string GetPath(string funzione, string controller, string host, string parametri = "", bool usaSsl = false)
        {
            return $@"http{(usaSsl || SslForzato ? "s" : string.Empty)}://{host}/{controller}/{funzione}{(parametri != "" ? ("?" + parametri) : "")}";
        }

        /// <summary>
        /// verifica la raggiungibilità della pagina remota
        /// </summary>
        /// <param name="pathPagina">path da verificare</param>
        /// <param name="timeoutSecondi">timeout in secondi per la verifica della prensenza (consigliati almeno 15)</param>
        public static async Task<bool> IsPageAvaible(string pathPagina, int timeoutSecondi)
        {
            try
            {
                // GetStringAsync throws on a non-success status as well as on network errors and
                // timeouts, so reaching the next line means a 2xx reply; the body itself is
                // discarded.
                var client = new HttpClient(_clientHandler, false) { Timeout = TimeSpan.FromSeconds(timeoutSecondi) };
                await client.GetStringAsync(pathPagina).ConfigureAwait(false);
                return true;
            }
            catch (Exception e)
            {
                DebugHelper.WriteLine(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Serializes with a fresh default JsonSerializer, giving compact JSON without indentation,
        /// unlike the indented bodies sent by RichiestaPostJson.
        /// </summary>
        public static string GetStringaSerializzata(SegnalazioneEsportata se)
        {
            JsonSerializer js = new JsonSerializer();
            var sw = new StringWriter();
            js.Serialize(sw, se);
            return sw.ToString();
        }

        /// <summary>
        /// Generic form of the same serialization; arguments typed exactly as SegnalazioneEsportata
        /// or InformazioniTelefonoEsportate bind to the specific overloads, whose output is the
        /// same.
        /// </summary>
        public static string GetStringaSerializzata<T>(T se)
        {
            JsonSerializer js = new JsonSerializer();
            var sw = new StringWriter();
            js.Serialize(sw, se);
            return sw.ToString();
        }

        public static string GetStringaSerializzata(InformazioniTelefonoEsportate se)
        {
            JsonSerializer js = new JsonSerializer();
            var sw = new StringWriter();
            js.Serialize(sw, se);
            return sw.ToString();
        }

        /// <summary>
        /// Downloads url as bytes with HttpClient's default timeout and no token; unlike the other
        /// methods it has no catch, so a non-success status or a network error reaches the caller
        /// as an exception.
        /// </summary>
        public static async Task<byte[]> DownloadUrlData(string url)
        {
            HttpClient client = new HttpClient(_clientHandler, false);
            return await client.GetByteArrayAsync(url).ConfigureAwait(false);
        }



        /// <summary>
        /// Exchanges the stored refresh token for new tokens through the given unit of work, or
        /// CostantiApp.UnitOfWork when none is given, and stores them in CostantiApp. If a new
        /// refresh token comes back, both tokens are replaced; otherwise only the access token is
        /// set, with true as the second argument only when it is non-null. Nothing is returned, so
        /// callers notice failure when the next request still gets 401 or 403.
        /// </summary>
        private static async Task RichiediNuovoAccessToken(Interfacce.IUnitOfWork uow = null)
        {
            if (uow == null)
                uow = CostantiApp.UnitOfWork;
            var l = await uow.ContestoOnline.RepositoryUtenti.LoginFromRefreshToken();
            var accessToken = l.Item1;
            var refreshToken = l.Item2;
            if (refreshToken != null)
            {
                CostantiApp.SetTokens(accessToken, refreshToken, true);
            }
            else
            {
                CostantiApp.SetAccessToken(accessToken, accessToken != null);
            }
        }


    }

}
