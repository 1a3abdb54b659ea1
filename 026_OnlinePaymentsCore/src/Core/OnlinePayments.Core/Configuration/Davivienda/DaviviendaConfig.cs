/*
 * Groups the Davivienda settings: a timeout, endpoint URLs and per-user system definitions.
 */
namespace OnlinePayments.Core.Configuration.Davivienda;

public class DaviviendaConfig
{
    public int Timeout { get; set; }
    public DaviviendaUrls Urls { get; set; }
    public DaviviendaSystemDefCollection SystemDefs { get; set; }
}
