// Stand-in for Xam.Plugins.Forms.ImageCircle's CircleImage: an Image that carries the fill and
// border of its circle as bindable values; the circular clip is a renderer's job, and no
// renderer draws here.
using Xamarin.Forms;

namespace ImageCircle.Forms.Plugin.Abstractions
{
    public class CircleImage : Image
    {
        public static readonly BindableProperty FillColorProperty = BindableProperty.Create(nameof(FillColor), typeof(Color), typeof(CircleImage), Color.Transparent);

        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(CircleImage), Color.Transparent);

        public static readonly BindableProperty BorderThicknessProperty = BindableProperty.Create(nameof(BorderThickness), typeof(int), typeof(CircleImage), 0);

        public Color FillColor
        {
            get => (Color)GetValue(FillColorProperty);
            set => SetValue(FillColorProperty, value);
        }

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        public int BorderThickness
        {
            get => (int)GetValue(BorderThicknessProperty);
            set => SetValue(BorderThicknessProperty, value);
        }
    }
}
