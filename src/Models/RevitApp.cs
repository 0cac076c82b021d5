/*
 * Describes one installable Revit target: its display text is the description, and its package
 * name embeds the platform folder (default x64) and the version enum name.
 */
using iQuoteSetup.Enums;

namespace iQuoteSetup.Models
{
    public class RevitApp
    {
        public string Descrizione { get; set; }
        public string Folder { get; set; }
        public string SubKey { get; set; }
        public string iQRevitAppFolder { get; set; }
        public VersioneRevit versione { get; set; }
        public SoftwareType tipo { get; set; }
        public override string ToString()
        {
            return Descrizione;
        }
        public string GetIQZname(string platformFolder = "x64")
        {
            return $"Setup_iQuoteRevit_Revit_{platformFolder}_{versione}.iqz";
        }
    }
}
