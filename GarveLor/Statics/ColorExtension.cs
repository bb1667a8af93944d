using Xamarin.Forms;
namespace GarveLor.Statics {
	public static class ColorExtension {
		/// <summary>
		/// Converte una stringa in un colore
		/// </summary>
		/// <returns>The color.</returns>
		/// <param name="c">Stringa</param>
		public static Color ToColor(this string c) {
			// Expects hex text such as #RRGGBB or #AARRGGBB; the leading # is optional.
			return Color.FromHex (c);
		}
	}
}
