/*
 * Asks which UI messages still await answers from one user, limited to the given classification
 * ids; the list starts empty.
 */
using System;
using System.Collections.Generic;


namespace TalvoDex.Core.DTO
{
    public class UIMessagesPendingByUserAnswerRequestDTO
    {
        public Guid UserId { get; set; }

        public List<Guid> ClassificationIds { get; set; } = new List<Guid>();
    }
}
