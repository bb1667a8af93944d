// Stand-in for Xamarin.Controls.SignaturePad.Forms' SignaturePadView: there is no touch screen,
// so the user's strokes come through DrawStroke (points in the view's coordinates), and
// GetImageStreamAsync rasterises them into a PNG (StbImageWriteSharp) of the view's size, or of
// its size requests, else 400 x 200: the background colour (transparent when unset) under round
// strokes of StrokeColor and StrokeWidth. Nothing drawn gives null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using StbImageWriteSharp;
using Xamarin.Forms;

namespace SignaturePad.Forms
{
    public enum SignatureImageFormat
    {
        Png
    }

    public class SignaturePadView : View
    {
        public static readonly BindableProperty StrokeWidthProperty = BindableProperty.Create(nameof(StrokeWidth), typeof(float), typeof(SignaturePadView), 2f);

        public static readonly BindableProperty StrokeColorProperty = BindableProperty.Create(nameof(StrokeColor), typeof(Color), typeof(SignaturePadView), Color.Black);

        private readonly List<Point[]> _tratti = new List<Point[]>();

        public float StrokeWidth
        {
            get => (float)GetValue(StrokeWidthProperty);
            set => SetValue(StrokeWidthProperty, value);
        }

        public Color StrokeColor
        {
            get => (Color)GetValue(StrokeColorProperty);
            set => SetValue(StrokeColorProperty, value);
        }

        public string CaptionText { get; set; }

        /// <summary>The user draws one stroke through these points.</summary>
        public void DrawStroke(IEnumerable<Point> points)
        {
            _tratti.Add(points.ToArray());
        }

        public Task<Stream> GetImageStreamAsync(SignatureImageFormat format)
        {
            if (_tratti.All(t => t.Length == 0))
            {
                return Task.FromResult<Stream>(null);
            }

            var larghezza = Dimensione(Width, WidthRequest, 400);
            var altezza = Dimensione(Height, HeightRequest, 200);
            var pixel = new byte[larghezza * altezza * 4];
            if (BackgroundColor != Color.Default)
            {
                for (var i = 0; i < larghezza * altezza; i++)
                {
                    Colora(pixel, i, BackgroundColor);
                }
            }

            // At least 0.75 so that a thin stroke still covers the pixel nearest to each point.
            var raggio = Math.Max(StrokeWidth / 2.0, 0.75);
            foreach (var tratto in _tratti.Where(t => t.Length > 0))
            {
                Timbra(pixel, larghezza, altezza, tratto[0], raggio);
                for (var s = 1; s < tratto.Length; s++)
                {
                    var da = tratto[s - 1];
                    var a = tratto[s];
                    var passi = (int)Math.Ceiling(da.Distance(a) * 2);
                    for (var p = 1; p <= passi; p++)
                    {
                        var t = (double)p / passi;
                        Timbra(pixel, larghezza, altezza, new Point(da.X + (a.X - da.X) * t, da.Y + (a.Y - da.Y) * t), raggio);
                    }
                }
            }

            var png = new MemoryStream();
            new ImageWriter().WritePng(pixel, larghezza, altezza, ColorComponents.RedGreenBlueAlpha, png);
            png.Position = 0;
            return Task.FromResult<Stream>(png);
        }

        private static int Dimensione(double misurata, double richiesta, int predefinita)
        {
            return (int)Math.Ceiling(misurata > 0 ? misurata : richiesta > 0 ? richiesta : predefinita);
        }

        /// <summary>Paints the pixels whose centre lies within raggio of the point.</summary>
        private void Timbra(byte[] pixel, int larghezza, int altezza, Point centro, double raggio)
        {
            for (var y = Math.Max(0, (int)(centro.Y - raggio)); y <= Math.Min(altezza - 1, (int)(centro.Y + raggio)); y++)
            {
                for (var x = Math.Max(0, (int)(centro.X - raggio)); x <= Math.Min(larghezza - 1, (int)(centro.X + raggio)); x++)
                {
                    if (new Point(x + 0.5, y + 0.5).Distance(centro) <= raggio)
                    {
                        Colora(pixel, y * larghezza + x, StrokeColor);
                    }
                }
            }
        }

        private static void Colora(byte[] pixel, int indice, Color colore)
        {
            pixel[indice * 4] = (byte)(colore.R * 255);
            pixel[indice * 4 + 1] = (byte)(colore.G * 255);
            pixel[indice * 4 + 2] = (byte)(colore.B * 255);
            pixel[indice * 4 + 3] = (byte)(colore.A * 255);
        }
    }
}
