/*
 * Holds type lists for service and view registration, plus a resources type, on a class; the
 * attribute only stores these values.
 */
namespace Evmeria.Mobile.Core.Attributes;

[AttributeUsage(AttributeTargets.Class)]
public class ApplicationStartupAttribute : Attribute
{
    #region definitions

    public Type[] ServiceRegisterTypes { get; set; }

    public Type[] ViewRegisterTypes { get; set; }

    public Type ResourcesType { get; set; }

    #endregion definitions

    #region constructors

    public ApplicationStartupAttribute()
    {

    }

    /// <summary>
    /// This forwards default, so ViewRegisterTypes stays null, and ResourcesType can only be set as
    /// a named argument.
    /// </summary>
    public ApplicationStartupAttribute(Type[] serviceRegisterTypes)
        : this(serviceRegisterTypes, default) { }

    public ApplicationStartupAttribute(Type[] serviceRegisterTypes, Type[] viewRegisterTypes)
    {
        ServiceRegisterTypes = serviceRegisterTypes;
        ViewRegisterTypes = viewRegisterTypes;
    }
    #endregion constructors

}
