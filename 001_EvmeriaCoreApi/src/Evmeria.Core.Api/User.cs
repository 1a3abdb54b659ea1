/*
 * A user record with identity, contact details, status and type, plus the system definitions and
 * branch offices linked to it. SystemDefs can be searched by id through its indexer.
 */
using Evmeria.Core.Api.Enums;
using System;

namespace Evmeria.Core.Api
{
    public class User
    {
        public Guid Id { get; set; }

        public Guid BranchOfficeId { get; set; }

        public string Username { get; set; }

        public string FisrtName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        public string PhoneNumber { get; set; }

        public UserStatusType Status { get; set; }

        public Guid UserTypeId { get; set; }

        public string UserType { get; set; }

        public string Comments { get; set; }

        public SystemDefCollection SystemDefs { get; set; }

        public BranchOfficeCollection BranchOffices { get; set; }
    }
}
