// Stand-in for the app's web server: ASP.NET Core on 127.0.0.1 only, serving the protocol-2 API
// from the state loaded from data.json. Tests start it in-process with Crea.
using System;
using System.IO;
using System.Net;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Server.Api;

namespace Server
{
    public static class Programma
    {
        public static void Main(string[] args)
        {
            // Settings from appsettings.json, overridden on the command line (--Porta 5090).
            var impostazioni = new ConfigurationBuilder()
                .SetBasePath(AppContext.BaseDirectory)
                .AddJsonFile("appsettings.json", true)
                .AddCommandLine(args)
                .Build();
            Crea(impostazioni.GetValue("Porta", 5080), impostazioni["Dati"]).Run();
        }

        /// <summary>
        /// Builds the server on 127.0.0.1:porta (0 picks a free port, read it from app.Urls after
        /// the start) with a fresh state loaded from percorsoDati (default: data.json beside the
        /// assembly). The state is app.Services.GetRequiredService&lt;StatoServer&gt;().
        /// </summary>
        public static WebApplication Crea(int porta, string percorsoDati = null)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions
            {
                ContentRootPath = AppContext.BaseDirectory,
                // The tests start many servers in one process; none watches its settings file.
                Args = new[] { "--hostBuilder:reloadConfigOnChange=false" }
            });
            builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, porta));

            percorsoDati = percorsoDati ?? Path.Combine(AppContext.BaseDirectory, "data.json");
            var stato = StatoServer.Carica(percorsoDati);
            stato.DurataToken = TimeSpan.FromMinutes(builder.Configuration.GetValue("DurataTokenMinuti", 60));
            builder.Services.AddSingleton(stato);

            var app = builder.Build();
            app.Use(async (contesto, successivo) =>
            {
                await successivo();
                Console.WriteLine($"[Server] {contesto.Request.Method} {contesto.Request.Path}{contesto.Request.QueryString} -> {contesto.Response.StatusCode}");
            });

            // Photos and videos of the events' extra information.
            string cartellaMedia = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(percorsoDati)), "media");
            app.MapGet("media/{nome}", (string nome) =>
            {
                string file = Path.Combine(cartellaMedia, Path.GetFileName(nome));
                if (!File.Exists(file))
                    return Results.NotFound();
                new FileExtensionContentTypeProvider().TryGetContentType(file, out string tipo);
                return Results.File(file, tipo ?? "application/octet-stream");
            });

            AziendaApi.Mappa(app);
            UtenteApi.Mappa(app);
            CentraleApi.Mappa(app);
            ImpiantoApi.Mappa(app);
            StoricoApi.Mappa(app);
            InterventoApi.Mappa(app);
            SegnalazioneApi.Mappa(app);
            VeicoloApi.Mappa(app);
            return app;
        }
    }
}
