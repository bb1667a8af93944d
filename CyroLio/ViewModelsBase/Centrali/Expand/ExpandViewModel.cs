/*
 * Holds one tappable menu entry: its label, image, colour and the action run when tapped.
 */
using System;

namespace CyroLio.ViewModelsBase.Centrali.Expand
{
    public class ExpandViewModel
    {
        public string Nome { get; set; }

        public string Immagine { get; set; }

        public string Colore { get; set; }

        public Action ClickAction { get; set; }
    }
}
