/*
 * Holds the data for a Bancolombia transfer request and checks it. Validate lets the base class
 * write its messages first, then adds one line for each missing required field, and passes only
 * when no message text was gathered.
 */
using OnlinePayments.Core.Shared;
using System;

namespace OnlinePayments.Core.DTO.BancolombiaTransfer
{
    public class BancolombiaTransferRequestDTO : VirtualWalletRequestBase
    {
        public string Email { get; set; }

        public string FullName { get; set; }

        public string PhoneNumber { get; set; }

        public PersonType UserType { get; set; }

        public string RedirectUrl { get; set; }

        public SandboxStatus SandboxStatus { get; set; }

        public string AcceptanceToken { get; set; }

        public override bool Validate(ref String messages)
        {
            String messageValidate = string.Empty;
            // The base result is discarded, but any text it writes into messageValidate still
            // counts, because the final verdict rests only on that string being empty.
            base.Validate(ref messageValidate);

            if (string.IsNullOrEmpty(Email))
            {
                messageValidate += "Email is required" + Environment.NewLine;
            }

            if (string.IsNullOrEmpty(FullName))
            {
                messageValidate += "FullName is required" + Environment.NewLine;
            }

            if (string.IsNullOrEmpty(PhoneNumber))
            {
                messageValidate += "PhoneNumber is required" + Environment.NewLine;
            }

            // UserType, RedirectUrl and SandboxStatus are not checked here.
            if (string.IsNullOrEmpty(AcceptanceToken))
            {
                messageValidate += "AcceptanceToken is required" + Environment.NewLine;
            }

            messages = messageValidate;

            // Example: with Email and PhoneNumber empty, messages gets two lines and the method
            // returns false.
            return messageValidate.Length.Equals(0);
        }
    }
}
