/*
 * Wraps a session id string that cannot be changed after construction.
 */
using Newtonsoft.Json;
using System;

namespace Evmeria.Core.Api
{
    public class Token
    {
        /// <summary>
        /// Json.NET must use this constructor, because Id has no setter.
        /// </summary>
        [JsonConstructor]
        public Token(string id) => Id = id;

        public Token(Guid id) : this(id.ToString()) { }

        public string Id { get; }
    }
}
