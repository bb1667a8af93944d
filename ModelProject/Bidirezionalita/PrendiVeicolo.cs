/*
 * Request to take a vehicle found by IdVeicolo, with a comment.
 */
using System;

namespace ModelProject.Bidirezionalita
{
    public class PrendiVeicolo
    {
        public Guid IdVeicolo { get; set; }
        public string Commento { get; set; }
    }
}
