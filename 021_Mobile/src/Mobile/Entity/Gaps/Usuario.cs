namespace Evmeria.Core.Api.Entity;

/// <summary>
/// Gap (missing from the first commit): the resident user that SignUpCompleteBillingInfoControl.Bind shows:
/// avatar, name, home (neighborhood and its community) and payment card. Only the members that control reads.
/// </summary>
public class Usuario
{
    public string? UrlAvatar { get; set; }
    public string? Nombre { get; set; }
    public string? PrimerApellido { get; set; }
    public Vecindario Vecindario { get; set; } = new();
    public TarjetaPago TarjetaPago { get; set; } = new();
}

/// <summary>Gap: the user's home: its address and the community it belongs to.</summary>
public class Vecindario
{
    public string? Direccion { get; set; }
    public Comunidad Comunidad { get; set; } = new();
}

/// <summary>Gap: a residential community: its name and address.</summary>
public class Comunidad
{
    public string? Nombre { get; set; }
    public string? Direccion { get; set; }
}

/// <summary>Gap: the user's payment card: its brand and number.</summary>
public class TarjetaPago
{
    public string? Marca { get; set; }
    public string? NumeroTarjeta { get; set; }
}
