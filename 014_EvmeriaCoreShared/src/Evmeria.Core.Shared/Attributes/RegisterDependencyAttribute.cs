using Evmeria.Core.Shared.Enums;

namespace Evmeria.Core.Shared.Attributes;

/// <summary>
/// Marks a class that DependencyLoader registers in the container, under the given interfaces
/// (all the interfaces it implements when none is given) and with the given lifespan.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public class RegisterDependencyAttribute : Attribute
{
    public RegisterDependencyAttribute() { }

    public RegisterDependencyAttribute(Lifespan lifespan)
    {
        Lifespan = lifespan;
    }

    public RegisterDependencyAttribute(params Type[] interfaces)
    {
        Interfaces = interfaces;
    }

    public Lifespan Lifespan { get; set; } = Lifespan.Transient;

    public Type[]? Interfaces { get; set; }
}
