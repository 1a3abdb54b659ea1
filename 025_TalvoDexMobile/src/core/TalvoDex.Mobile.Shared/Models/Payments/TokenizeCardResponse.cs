/*
 * Card tokenization result. Successful and Message come from ResponseBaseDTO, and the card fields
 * are copied from Wompi token data on success.
 */
using TalvoDex.Core.DTO;
using System;

namespace TalvoDex.Mobile.Shared.Models.Payments;
public class TokenizeCardResponse : ResponseBaseDTO
{
    public string Status { get; set; }
    public string Id { get; set; }
    public DateTime CreatedAt { get; set; }
    public string Brand { get; set; }
    public string Name { get; set; }
    public string LastFour { get; set; }
    public string Bin { get; set; }
    public string ExpYear { get; set; }
    public string ExpMonth { get; set; }
    public string CardHolder { get; set; }
    public DateTime ExpiresAt { get; set; }
}
