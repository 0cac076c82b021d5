/*
 * Describes one installable CAD target and derives values from its version enum name: names
 * starting with R count as plain versions, and all others as OEM names.
 */
using iQuoteSetup.Enums;

namespace iQuoteSetup.Models
{
    public class CadApp
    {
        public string Descrizione { get; set; }
        public string Folder { get; set; }
        public string SubKey { get; set; }
        public string iQCadAppFolder { get; set; }
        public VersioneCad versione { get; set; }
        public SoftwareType tipo { get; set; }

        public override string ToString()
        {
            return Descrizione;
        }

        public string GetVersionNumber()
        {
            // For an OEM name such as ABC2021XYZ, characters 3 to 6 give R2021; a name shorter
            // than seven characters makes Substring throw.
            if (versione.ToString().StartsWith("R"))
                return versione.ToString();
            else
                return $"R{versione.ToString().Substring(3, 4)}";
        }

        public string GetLanguageOEM()
        {
            if (versione.ToString().StartsWith("R"))
                return string.Empty;
            else
                return versione.ToString().Substring(7);
        }
        /// <summary>
        /// OEM package names add the language and a Full suffix, and use the derived tag instead of
        /// the raw enum name.
        /// </summary>
        public string GetIQZname(string platformFolder = "x64")
        {
            if (versione.ToString().StartsWith("R"))
                return $"Setup_iQuoteCad_AutoCAD_{platformFolder}_{versione}.iqz";
            else
                return $"Setup_iQuoteCad_AutoCAD OEM_{GetLanguageOEM()}_{platformFolder}_{GetVersionNumber()}_Full.iqz";
        }
    }
}
