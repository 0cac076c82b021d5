/*
 * Plain data holder with two brand name strings and no behaviour.
 */
namespace iQuoteSetup.Models
{
    class Brand
    {
        public string NomeBrandPadre { get; set; }
        public string NomeBrand { get; set; }
    }
}
