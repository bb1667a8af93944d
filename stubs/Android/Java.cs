// Stand-in for the Java.Lang, Java.Util and Java.IO bindings of Mono.Android that GarveLor.Droid uses:
// the base of every Android object, UUID, Locale and File.
using System;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}

namespace Java.Util
{
    /// <summary>A 128-bit UUID from its two halves, written as Java writes it.</summary>
    public sealed class UUID : Java.Lang.Object
    {
        private readonly long _alti;
        private readonly long _bassi;

        public UUID(long mostSigBits, long leastSigBits)
        {
            _alti = mostSigBits;
            _bassi = leastSigBits;
        }

        public override string ToString()
        {
            var h = _alti.ToString("x16");
            var l = _bassi.ToString("x16");
            return $"{h.Substring(0, 8)}-{h.Substring(8, 4)}-{h.Substring(12, 4)}-{l.Substring(0, 4)}-{l.Substring(4)}";
        }
    }

    /// <summary>The device's language setting (Android.Headless.DeviceState.Locale).</summary>
    public sealed class Locale : Java.Lang.Object
    {
        private readonly string _nome;

        private Locale(string nome)
        {
            _nome = nome;
        }

        public static Locale Default => new Locale(Android.Headless.DeviceState.Locale.Replace('-', '_'));

        public override string ToString() => _nome;
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            AbsolutePath = System.IO.Path.GetFullPath(path);
        }

        public string AbsolutePath { get; }
    }
}
