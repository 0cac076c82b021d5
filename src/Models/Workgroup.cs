/*
 * Plain data holder pairing a workgroup id with its description.
 */
namespace iQuoteSetup.Models
{
    class Workgroup
    {
        public System.Guid WorkgroupId { get; set; }
        public string Descrizione { get; set; }
    }
}
