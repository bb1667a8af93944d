/*
 * XAML markup extension that looks up its Text key in App.LocationDictionary, using the culture
 * fixed when the extension is constructed, and falls back to the key itself when the lookup
 * returns null.
 */
using System;
using System.Globalization;
using GarveLor.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarveLor.Localization
{
    /// <summary>
    /// ContentProperty lets XAML give the key as element content instead of as a Text attribute.
    /// </summary>
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        readonly CultureInfo _ci;
        private const string ResourceId = "GarveLor.Localization.TextResources";

        public TranslateExtension()
        {
            _ci = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
        }

        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // Without a Text key, the extension yields an empty string rather than null.
            if (Text == null)
                return "";

            string translated = App.LocationDictionary.GetString(Text, _ci);

            if (translated == null)
                translated = Text;

            return translated;
        }
    }
}
