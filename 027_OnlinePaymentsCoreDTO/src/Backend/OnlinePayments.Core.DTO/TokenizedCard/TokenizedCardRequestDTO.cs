/*
 * Carries a tokenized card as settable properties: token id, status and creation time, brand,
 * name, last four digits, BIN, expiry year and month as text, holder, expiry time and acceptance
 * token.
 */
namespace OnlinePayments.Core.DTO.TokenizedCard
{
    public class TokenizedCardRequestDTO
    {
        public string TokenId { get; set; }
        public string Status { get; set; }
        public DateTime TokenCreatedAt { get; set; }
        public string Brand { get; set; }
        public string Name { get; set; }
        public string LastFour { get; set; }
        public string Bin { get; set; }
        public string ExpYear { get; set; }
        public string ExpMonth { get; set; }
        public string CardHolder { get; set; }
        public DateTime ExpiresAt { get; set; }
        public string AcceptanceToken { get; set; }
    }
}
