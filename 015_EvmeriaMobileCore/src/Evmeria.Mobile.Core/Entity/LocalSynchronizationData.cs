/*
 * Entity type that adds no members and reuses every LocalEntityBase column and index.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace Evmeria.Mobile.Core.Entity.Models
{
    public class LocalSynchronizationData : LocalEntityBase
    {
      
    }
}
