namespace Evmeria.Mobile.Core.Entity;

public class CardAddedArgs
{
    #region Properties

    /// <summary>
    /// Gets or sets an id related to a user email
    /// </summary>
    public string? UserEmail { get; set; }

    /// <summary>
    /// Gets or sets an id related to a card token
    /// </summary>
    public string? CardToken { get; set; }

    /// <summary>
    /// Gets or sets an id related to a status
    /// </summary>
    public string? Status { get; set; }

    /// <summary>
    /// Gets or sets an id related to bin
    /// </summary>
    public string? Bin { get; set; }

    /// <summary>
    /// Gets or sets an id related to last four
    /// </summary>
    public string? LastFour { get; set; }

    /// <summary>
    /// Gets or sets an id related to a brand
    /// </summary>
    public string? Brand { get; set; }

    /// <summary>
    /// Gets or sets an id related to a holder name
    /// </summary>
    public string? HolderName { get; set; }

    #endregion
}
