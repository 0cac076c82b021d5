/*
 * One key/value preference entry; Preferenze keeps these in lists and serializes them as JSON.
 */
using iQuoteSetup.Enums;
using System;

namespace iQuoteSetup.Models
{
    public class PreferenzeUtente
    {
        public dynamic Utente { get; set; }
        public string Chiave { get; set; }
        public string Valore { get; set; }
        public Guid Id { get; set; }
    }
}
