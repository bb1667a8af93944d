/*
 * A list cell that exposes six bindable values a list row can bind to: one colour and five
 * strings. Each public property wraps a static BindableProperty registered on this class. Getters
 * cast what GetValue returns. Setters go through SetValue, so data bindings and property-change
 * notifications take part. No change callbacks are registered, so a new value is only stored and
 * does nothing else here.
 */
using Xamarin.Forms;

namespace GarveLor.Rendering {
    public class EventoCell : ViewCell {
        /// <summary>
        /// The default new Color(0, 0, 0) is opaque black, because the three-argument constructor
        /// sets alpha to 1.
        /// </summary>
        public static readonly BindableProperty ColoreProperty =
            BindableProperty.Create (propertyName: "Colore",
                                    returnType: typeof (Color),
                                    declaringType: typeof (EventoCell),
                                    defaultValue: new Color(0, 0, 0),
                                    propertyChanged: null);
        public Color Colore {
            get {
                // The unboxing cast relies on the property being registered with returnType Color.
                return (Color)GetValue(ColoreProperty);
            }
            set {
                SetValue(ColoreProperty, value);
            }
        }   
        /// <summary>
        /// Held as plain text with an empty default; nothing here turns it into an image.
        /// </summary>
        public static readonly BindableProperty ImmagineProperty =
            BindableProperty.Create (propertyName: "Immagine",
                                    returnType: typeof (string),
                                    declaringType: typeof (EventoCell),
                                    defaultValue: "",
                                    propertyChanged: null);

        public string Immagine {
            get {
                return (string)GetValue(ImmagineProperty);
            }
            set {
                SetValue(ImmagineProperty, value);
            }
        }
        
        /// <summary>
        /// Like the other string properties, this defaults to an empty string rather than null.
        /// </summary>
        public static readonly BindableProperty NomeProperty =
            BindableProperty.Create(propertyName: "Nome",
                                    returnType: typeof(string),
                                    declaringType: typeof(EventoCell),
                                    defaultValue: "",
                                    propertyChanged: null);
        
        public string Nome {
            get {
                return (string)GetValue(NomeProperty);
            }
            set {
                SetValue(NomeProperty, value);
            }
        }

        public static readonly BindableProperty CentraleProperty =
            BindableProperty.Create(propertyName: "Centrale",
                                    returnType: typeof(string),
                                    declaringType: typeof(EventoCell),
                                    defaultValue: "",
                                    propertyChanged: null);

        public string Centrale {
            get {
                return (string)GetValue(CentraleProperty);
            }
            set {
                SetValue(CentraleProperty, value);
            }
        }
        /// <summary>
        /// Stored as a string, not a date type, so whatever binds to it supplies text that is
        /// already formatted.
        /// </summary>
        public static readonly BindableProperty DataProperty =
            BindableProperty.Create(propertyName: "Data",
                                    returnType: typeof(string),
                                    declaringType: typeof(EventoCell),
                                    defaultValue: "",
                                    propertyChanged: null);
        public string Data {
            get {
                return (string)GetValue(DataProperty);
            }
            set {
                SetValue(DataProperty, value);
            }
        }

        /// <summary>
        /// Registered like the others, with no validation or change callback, so any string,
        /// including null, is accepted as given.
        /// </summary>
        public static readonly BindableProperty MessaggioProperty =
            BindableProperty.Create(propertyName: "Messaggio",
                                    returnType: typeof(string),
                                    declaringType: typeof(EventoCell),
                                    defaultValue: "",
                                    propertyChanged: null);

        public string Messaggio {
            get {
                return (string)GetValue(MessaggioProperty);
            }
            set {
                SetValue(MessaggioProperty, value);
            }
        }
    }
}
