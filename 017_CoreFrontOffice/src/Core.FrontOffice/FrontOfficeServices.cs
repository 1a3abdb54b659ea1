/*
 * Declares FrontOfficeServices, a public class with no members and no base type.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared.Attributes;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;
using TalvoDex.Core.FrontOffice.Interfaces;

namespace TalvoDex.Core.FrontOffice;

public class FrontOfficeServices
{
}
