/*
 * Describes one Davivienda system definition: its user name, business and terminal ids, and its
 * credentials.
 */
namespace OnlinePayments.Core.Configuration.Davivienda;

public class DaviviendaSystemDef
{
    public string UserName { get; set; }
    public string BusinessId { get; set; }
    public string TerminalId { get; set; }
    public DaviviendaCredentials Credentials { get; set; }
}
