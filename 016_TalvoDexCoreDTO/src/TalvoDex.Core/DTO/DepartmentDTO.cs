/*
 * Empty type that serves as the generic argument of DepartmentRequestDTO and holds no data.
 */
namespace TalvoDex.Core.DTO
{
    public class DepartmentDTO
    {

    }
}
