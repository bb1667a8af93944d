// The installed app as its AndroidManifest.xml (copied beside the program) declares it: package,
// version, label and permissions. No Android API: the system's own reading of the manifest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Android.Headless
{
    internal static class ManifestApp
    {
        private static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
        private static readonly Lazy<XElement> _radice = new Lazy<XElement>(() =>
        {
            var percorso = Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml");
            return File.Exists(percorso) ? XDocument.Load(percorso).Root : new XElement("manifest");
        });

        public static string Package => (string)_radice.Value.Attribute("package");
        public static string VersionName => (string)_radice.Value.Attribute(A + "versionName");
        public static string Label => (string)_radice.Value.Element("application")?.Attribute(A + "label") ?? Package;

        public static ICollection<string> Permissions => _radice.Value.Elements("uses-permission").Select(p => (string)p.Attribute(A + "name")).ToList();
    }
}
