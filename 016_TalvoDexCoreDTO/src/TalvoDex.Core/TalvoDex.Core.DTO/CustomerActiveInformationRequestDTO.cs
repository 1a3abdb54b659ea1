/*
 * Request that holds a list of branch office ids, which stays null until assigned.
 */
using System;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class CustomerActiveInformationRequestDTO
    {
        public List<Guid> BranchOfficeIdCollection { get; set; }
    }
}
