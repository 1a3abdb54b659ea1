/*
 * Asks for an account refresh scoped to one system definition, given by its id.
 */
using System;

namespace Evmeria.Core.Api
{
    public class RefreshAccountRequest : AccountRequest
    {
        public Guid SystemDefId { get; set; }
    }
}
