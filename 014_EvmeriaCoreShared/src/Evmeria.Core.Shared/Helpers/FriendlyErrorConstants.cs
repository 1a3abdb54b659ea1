/*
 * Spanish user-facing messages for storage, timeout, pagination, cloud-key and connectivity
 * failures, kept internal to this assembly as composite format strings. Placeholders marked with
 * indexes take text the caller supplies, such as an entity description, and strings with no
 * placeholder are shown as they are.
 */
namespace Evmeria.Core.Shared.Helpers;

internal static class FriendlyErrorConstants
{
    /// <summary>
    /// When one of these is passed to string.Format, each {n} needs a matching argument, and fewer
    /// arguments than the highest index plus one throws FormatException, so TRUNCATE_DATA and
    /// DUPLICATE_KEY each need two.
    /// </summary>
    internal const string DELETE_CONSTRAINT = @"No se puede eliminar {0} porque tiene registros relacionados en otras tablas."; // [0]
    internal const string SQLSERVER_DOWN = @"Actualmente el servidor de Base de Datos no se encuentra disponible, por favor inténtelo más tarde.";
    internal const string TRUNCATE_DATA = @"No se puede guardar la información {0} porque el texto introducido {1}es más extenso de lo permitido, por favor reduzca la cantidad de caracteres y vuelva a intentarlo."; // [0], [1]            
    internal const string DUPLICATE_DATA = @"No se puede guardar la información {0} porque ya existe un registro con la misma información, por favor corrija y vuelva a intentarlo."; // [0]
    /// <summary>
    /// Unlike DUPLICATE_DATA, this message also embeds the existing value through {1} inside single
    /// quotes, so callers must pass that value as the second argument.
    /// </summary>
    internal const string DUPLICATE_KEY = @"No se puede guardar la información {0} porque ya existe un registro con la misma información, La información existente es '{1}'. Por favor corrija y vuelva a intentarlo."; // [0], [1] 
    internal const string NULLVALUE_DATA = @"No se puede guardar {0} porque uno de los campos requeridos está vacío."; // [0]            
    internal const string NOT_EXISTS_DATA = @"No se puede guardar la información {0} porque el registro actual ya no existe en Base de Datos o fue modificado por otro usuario. Por favor actualice la pagina y vuelva a intentarlo."; // [0]
    internal const string FOREIGN_KEY = @"No se puede guardar {0} porque hace falta un registro relacionado en otra tabla."; // [0]
    /// <summary>
    /// Messages without placeholders, such as this one, SQLSERVER_DOWN, PAGINATION_ERROR,
    /// CLOUD_kEY_ERROR and DNS_ERROR, can be shown without calling string.Format.
    /// </summary>
    internal const string SQLDATETIME_OVERFLOW = @"La Fecha especificada no está en el rango aceptado por la base de Datos. Por favor corrija.";
    internal const string PAGINATION_ERROR = @"No se ha configurado la cantidad de registros por pagina para el listado.";
    internal const string TIME_OUT = @"Se agotó el tiempo de espera para obtener información de {0}. Por favor vuelva a intentarlo."; // [0]
    internal const string LINQ_CANT_BE_TRANSLATED = @"Por favor informe al proveedor que la consulta Linq para {0} no pudo ser interpretada."; // [0]
    internal const string CLOUD_kEY_ERROR = @"La llave utilizada para guardar la información en la nube no es válida. Por favor comuníquese con el Administrador.";
    internal const string DNS_ERROR = @"No hay conectividad con el Servicio solicitado. Por favor comuníquese con el Administrador.";
}
