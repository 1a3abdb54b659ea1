/*
 * Query request typed on CityWithBranchOfficeDTO that adds one nullable StateId, which stays null
 * unless the caller sets it.
 */
using System;
using Evmeria.Core.Api;
using TalvoDex.Core.DTO.Entity;
using Newtonsoft.Json;

namespace TalvoDex.Core.DTO;

public class CityWithBranchOfficeRequestDTO : QueryRequest<CityWithBranchOfficeDTO>
{
    public Guid? StateId { get; set; }
}
