// Stand-in for the Serialize.Linq library, written for this project because the package registry
// used here does not serve it. Only the members the project calls are provided:
//   new ExpressionSerializer(new JsonSerializer()) { AutoAddKnownTypesAsArrayTypes, AutoAddKnownTypesAsListTypes },
//   SerializeText(Expression) -> string and DeserializeText(string) -> Expression.
// It is an independent implementation (JSON via System.Text.Json), not the library's code, and its
// JSON format is its own (not compatible with the real Serialize.Linq wire format).
//
// JSON shape: every node is an object with "NodeType" (the ExpressionType name) plus node-specific
// properties. Types are written as a plain string equal to Type.FullName for non-generic types
// (e.g. "TalvoDex.Core.DTO.ProductDTO"), {"Generic":"System.Func`2","Args":[...]} for constructed
// generics and {"ArrayOf":...} (plus "Rank" for multi-dimensional) for arrays, so every type name appears as a
// whole JSON word. Compiler-generated (anonymous) types add an "Assembly" hint, as their names repeat.
using System.Collections;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Encodings.Web;
using System.Text.Json.Nodes;
using Stj = System.Text.Json;

namespace Serialize.Linq.Serializers;

/// <summary>Turns the JSON node tree into text and back.</summary>
public class JsonSerializer
{
    private static readonly Stj.JsonSerializerOptions TextOptions = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    internal string Write(JsonNode? node) => node?.ToJsonString(TextOptions) ?? "null";

    internal JsonNode? Read(string text) => JsonNode.Parse(text);
}

public class ExpressionSerializer
{
    private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
    private static readonly ConcurrentDictionary<string, Type> TypeCache = new();
    private static readonly Stj.JsonSerializerOptions ValueOptions = new()
    {
        IncludeFields = true,
        NumberHandling = Stj.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals,
    };

    private readonly JsonSerializer _serializer;

    /// <summary>
    /// Only this stub's JsonSerializer can be passed here, while the library's ExpressionSerializer
    /// constructor accepts any ISerializer implementation.
    /// </summary>
    public ExpressionSerializer(JsonSerializer serializer) => _serializer = serializer ?? throw new ArgumentNullException(nameof(serializer));

    /// <summary>Accepted for API compatibility; arrays of any resolvable type are always supported.</summary>
    public bool AutoAddKnownTypesAsArrayTypes { get; set; }

    /// <summary>Accepted for API compatibility; lists of any resolvable type are always supported.</summary>
    public bool AutoAddKnownTypesAsListTypes { get; set; }

    public string SerializeText(Expression expression)
    {
        ArgumentNullException.ThrowIfNull(expression);
        return _serializer.Write(new Writer().Node(expression));
    }

    public Expression DeserializeText(string text)
    {
        ArgumentNullException.ThrowIfNull(text);
        return new Reader().Node(_serializer.Read(text)) ?? throw new FormatException("The text does not contain an expression.");
    }

    // ----------------------------------------------------------------------------------- writing
    private sealed class Writer
    {
        private readonly Dictionary<ParameterExpression, int> _ids = new();

        public JsonNode? Node(Expression? e)
        {
            if (e == null) return null;
            var o = new JsonObject { ["NodeType"] = e.NodeType.ToString() };
            switch (e)
            {
                case LambdaExpression l:
                    o["Type"] = TypeRef(l.Type);
                    o["Name"] = l.Name;
                    if (l.TailCall) o["TailCall"] = true;
                    o["Parameters"] = Nodes(l.Parameters);
                    o["Body"] = Node(l.Body);
                    break;
                case ParameterExpression p:
                    if (!_ids.TryGetValue(p, out var id)) _ids[p] = id = _ids.Count;
                    o["Id"] = id;
                    o["Name"] = p.Name;
                    o["Type"] = TypeRef(p.IsByRef ? p.Type.MakeByRefType() : p.Type);
                    break;
                case ConstantExpression c:
                    return Constant(c.Value, c.Type);
                case MemberExpression m when IsLocallyEvaluable(m):
                    // closure-captured variables (and other members of constants) travel as their value
                    return Constant(Evaluate(m), m.Type);
                case MemberExpression m:
                    o["Expression"] = Node(m.Expression);
                    o["Member"] = MemberRef(m.Member);
                    break;
                case BinaryExpression b:
                    o["Left"] = Node(b.Left);
                    o["Right"] = Node(b.Right);
                    if (b.IsLiftedToNull) o["LiftToNull"] = true;
                    o["Method"] = MethodRef(b.Method);
                    o["Conversion"] = Node(b.Conversion);
                    break;
                case UnaryExpression u:
                    o["Operand"] = Node(u.Operand);
                    o["Type"] = TypeRef(u.Type);
                    o["Method"] = MethodRef(u.Method);
                    break;
                case MethodCallExpression mc:
                    o["Object"] = Node(mc.Object);
                    o["Method"] = MethodRef(mc.Method);
                    o["Arguments"] = Nodes(mc.Arguments);
                    break;
                case ConditionalExpression ce:
                    o["Test"] = Node(ce.Test);
                    o["IfTrue"] = Node(ce.IfTrue);
                    o["IfFalse"] = Node(ce.IfFalse);
                    o["Type"] = TypeRef(ce.Type);
                    break;
                case NewExpression n:
                    o["Type"] = TypeRef(n.Type);
                    o["Constructor"] = MethodRef(n.Constructor);
                    o["Arguments"] = Nodes(n.Arguments);
                    if (n.Members != null) o["Members"] = new JsonArray(n.Members.Select(MemberRef).ToArray<JsonNode?>());
                    break;
                case NewArrayExpression na:
                    o["ElementType"] = TypeRef(na.Type.GetElementType()!);
                    o["Expressions"] = Nodes(na.Expressions);
                    break;
                case TypeBinaryExpression tb:
                    o["Expression"] = Node(tb.Expression);
                    o["TypeOperand"] = TypeRef(tb.TypeOperand);
                    break;
                case InvocationExpression inv:
                    o["Expression"] = Node(inv.Expression);
                    o["Arguments"] = Nodes(inv.Arguments);
                    break;
                case MemberInitExpression mi:
                    o["New"] = Node(mi.NewExpression);
                    o["Bindings"] = new JsonArray(mi.Bindings.Select(Binding).ToArray<JsonNode?>());
                    break;
                case ListInitExpression li:
                    o["New"] = Node(li.NewExpression);
                    o["Initializers"] = Initializers(li.Initializers);
                    break;
                case DefaultExpression d:
                    o["Type"] = TypeRef(d.Type);
                    break;
                default:
                    throw new NotSupportedException($"Expression node type '{e.NodeType}' is not supported by this Serialize.Linq stand-in.");
            }
            foreach (var key in o.Where(kv => kv.Value == null).Select(kv => kv.Key).ToList()) o.Remove(key);
            return o;
        }

        private JsonArray Nodes(IEnumerable<Expression> es) => new(es.Select(Node).ToArray());

        private JsonNode Binding(MemberBinding b) => b switch
        {
            MemberAssignment a => new JsonObject { ["BindingType"] = "Assignment", ["Member"] = MemberRef(a.Member), ["Expression"] = Node(a.Expression) },
            MemberMemberBinding mm => new JsonObject { ["BindingType"] = "MemberBinding", ["Member"] = MemberRef(mm.Member), ["Bindings"] = new JsonArray(mm.Bindings.Select(Binding).ToArray<JsonNode?>()) },
            MemberListBinding ml => new JsonObject { ["BindingType"] = "ListBinding", ["Member"] = MemberRef(ml.Member), ["Initializers"] = Initializers(ml.Initializers) },
            _ => throw new NotSupportedException($"Member binding '{b.BindingType}' is not supported."),
        };

        private JsonArray Initializers(IEnumerable<ElementInit> inits) =>
            new(inits.Select(i => (JsonNode?)new JsonObject { ["AddMethod"] = MethodRef(i.AddMethod), ["Arguments"] = Nodes(i.Arguments) }).ToArray());

        private JsonNode Constant(object? value, Type type)
        {
            var o = new JsonObject { ["NodeType"] = nameof(ExpressionType.Constant), ["Type"] = TypeRef(type) };
            if (value is Type t) { o["TypeValue"] = TypeRef(t); return o; }
            if (value is Expression x) { o["ExpressionValue"] = Node(x); return o; } // e.g. a captured Expression<Func<..>>
            if (value is IEnumerable seq and not string && !value.GetType().IsVisible)
                value = Materialize(seq, type); // e.g. a captured lazy LINQ iterator
            if (value != null && IsClosureType(value.GetType()))
                throw new NotSupportedException($"A constant of type '{value.GetType()}' cannot be serialized.");
            if (value != null && value.GetType() != type) o["ValueType"] = TypeRef(value.GetType());
            o["Value"] = value == null ? null : Stj.JsonSerializer.SerializeToNode(value, value.GetType(), ValueOptions);
            return o;
        }

        private static object Materialize(IEnumerable seq, Type declared)
        {
            var element = declared.IsArray ? declared.GetElementType()! :
                (declared.IsGenericType && declared.GetGenericTypeDefinition() == typeof(IEnumerable<>) ? declared : declared.GetInterfaces()
                    .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>)))?.GetGenericArguments()[0] ?? typeof(object);
            var items = seq.Cast<object?>().ToArray();
            var array = Array.CreateInstance(element, items.Length);
            for (var i = 0; i < items.Length; i++) array.SetValue(items[i], i);
            return array;
        }

        private static bool IsLocallyEvaluable(MemberExpression m)
        {
            Expression? e = m.Expression;
            while (e is MemberExpression inner) e = inner.Expression;
            return e is ConstantExpression { Value: not null };
        }

        private static object? Evaluate(Expression? e) => e switch
        {
            ConstantExpression c => c.Value,
            MemberExpression { Member: FieldInfo f } m => f.GetValue(Evaluate(m.Expression)),
            MemberExpression { Member: PropertyInfo p } m => p.GetValue(Evaluate(m.Expression)),
            _ => throw new NotSupportedException($"Cannot evaluate '{e}'."),
        };

        private static bool IsClosureType(Type t) =>
            t.IsDefined(typeof(CompilerGeneratedAttribute), false) && t.Name.Contains("DisplayClass", StringComparison.Ordinal);
    }

    internal static JsonNode TypeRef(Type t)
    {
        if (t.IsByRef) return new JsonObject { ["ByRef"] = TypeRef(t.GetElementType()!) };
        if (t.IsArray)
            return t.IsSZArray ? new JsonObject { ["ArrayOf"] = TypeRef(t.GetElementType()!) } : new JsonObject { ["ArrayOf"] = TypeRef(t.GetElementType()!), ["Rank"] = t.GetArrayRank() };
        var hint = t.Name.StartsWith('<') ? t.Assembly.GetName().Name : null; // anonymous types: names repeat across assemblies
        if (t.IsGenericType && !t.IsGenericTypeDefinition)
        {
            var g = new JsonObject { ["Generic"] = t.GetGenericTypeDefinition().FullName, ["Args"] = new JsonArray(t.GetGenericArguments().Select(TypeRef).ToArray<JsonNode?>()) };
            if (hint != null) g["Assembly"] = hint;
            return g;
        }
        var name = t.FullName ?? throw new NotSupportedException($"Type '{t}' has no full name (open generic parameter?).");
        return hint == null ? JsonValue.Create(name) : new JsonObject { ["Name"] = name, ["Assembly"] = hint };
    }

    private static JsonNode MemberRef(MemberInfo m) => new JsonObject { ["DeclaringType"] = TypeRef(m.DeclaringType!), ["Name"] = m.Name };

    private static JsonNode? MethodRef(MethodBase? m)
    {
        if (m == null) return null;
        var o = new JsonObject
        {
            ["DeclaringType"] = TypeRef(m.DeclaringType!),
            ["Name"] = m.Name,
            ["Parameters"] = new JsonArray(m.GetParameters().Select(p => TypeRef(p.ParameterType)).ToArray<JsonNode?>()),
        };
        if (m is MethodInfo mi)
        {
            o["ReturnType"] = TypeRef(mi.ReturnType);
            if (mi.IsGenericMethod) o["GenericArguments"] = new JsonArray(mi.GetGenericArguments().Select(TypeRef).ToArray<JsonNode?>());
        }
        return o;
    }

    // ----------------------------------------------------------------------------------- reading
    private sealed class Reader
    {
        private readonly Dictionary<int, ParameterExpression> _parameters = new();

        public Expression? Node(JsonNode? n)
        {
            if (n is not JsonObject o) return null;
            var nodeType = Enum.Parse<ExpressionType>(Str(o, "NodeType"));
            switch (nodeType)
            {
                case ExpressionType.Lambda:
                    var ps = o["Parameters"]!.AsArray().Select(p => (ParameterExpression)Node(p)!).ToList();
                    return Expression.Lambda(ReadType(o["Type"]), Node(o["Body"])!, (string?)o["Name"], (bool?)o["TailCall"] ?? false, ps);
                case ExpressionType.Parameter:
                    var id = (int)o["Id"]!;
                    if (!_parameters.TryGetValue(id, out var pe))
                    {
                        _parameters[id] = pe = Expression.Parameter(ReadType(o["Type"]), (string?)o["Name"]);
                    }
                    return pe;
                case ExpressionType.Constant:
                    var type = ReadType(o["Type"]);
                    if (o["TypeValue"] is { } tv) return Expression.Constant(ReadType(tv), type);
                    if (o["ExpressionValue"] is { } ev) return Expression.Constant(Node(ev), type);
                    var valueType = o["ValueType"] is { } vt ? ReadType(vt) : type;
                    return Expression.Constant(o["Value"] is { } v ? Stj.JsonSerializer.Deserialize(v, valueType, ValueOptions) : null, type);
                case ExpressionType.MemberAccess:
                    return Expression.MakeMemberAccess(Node(o["Expression"]), ReadMember(o["Member"]!));
                case ExpressionType.Call:
                    return Expression.Call(Node(o["Object"]), (MethodInfo)ReadMethod(o["Method"])!, Nodes(o["Arguments"]));
                case ExpressionType.Conditional:
                    return Expression.Condition(Node(o["Test"])!, Node(o["IfTrue"])!, Node(o["IfFalse"])!, ReadType(o["Type"]));
                case ExpressionType.New:
                    var newType = ReadType(o["Type"]);
                    if (ReadMethod(o["Constructor"]) is not ConstructorInfo ctor) return Expression.New(newType);
                    return o["Members"] is JsonArray members
                        ? Expression.New(ctor, Nodes(o["Arguments"]), members.Select(m => ReadMember(m!)))
                        : Expression.New(ctor, Nodes(o["Arguments"]));
                case ExpressionType.NewArrayInit:
                    return Expression.NewArrayInit(ReadType(o["ElementType"]), Nodes(o["Expressions"]));
                case ExpressionType.NewArrayBounds:
                    return Expression.NewArrayBounds(ReadType(o["ElementType"]), Nodes(o["Expressions"]));
                case ExpressionType.TypeIs:
                    return Expression.TypeIs(Node(o["Expression"])!, ReadType(o["TypeOperand"]));
                case ExpressionType.TypeEqual:
                    return Expression.TypeEqual(Node(o["Expression"])!, ReadType(o["TypeOperand"]));
                case ExpressionType.Invoke:
                    return Expression.Invoke(Node(o["Expression"])!, Nodes(o["Arguments"]));
                case ExpressionType.MemberInit:
                    return Expression.MemberInit((NewExpression)Node(o["New"])!, o["Bindings"]!.AsArray().Select(ReadBinding));
                case ExpressionType.ListInit:
                    return Expression.ListInit((NewExpression)Node(o["New"])!, ReadInitializers(o["Initializers"]));
                case ExpressionType.Default:
                    return Expression.Default(ReadType(o["Type"]));
            }
            if (o.ContainsKey("Operand"))
                return Expression.MakeUnary(nodeType, Node(o["Operand"])!, ReadType(o["Type"]), (MethodInfo?)ReadMethod(o["Method"]));
            if (o.ContainsKey("Left"))
                return Expression.MakeBinary(nodeType, Node(o["Left"])!, Node(o["Right"])!, (bool?)o["LiftToNull"] ?? false,
                    (MethodInfo?)ReadMethod(o["Method"]), (LambdaExpression?)Node(o["Conversion"]));
            throw new NotSupportedException($"Expression node type '{nodeType}' is not supported by this Serialize.Linq stand-in.");
        }

        private List<Expression> Nodes(JsonNode? a) => a?.AsArray().Select(x => Node(x)!).ToList() ?? new List<Expression>();

        private MemberBinding ReadBinding(JsonNode? n)
        {
            var member = ReadMember(n!["Member"]!);
            return Str(n, "BindingType") switch
            {
                "Assignment" => Expression.Bind(member, Node(n["Expression"])!),
                "MemberBinding" => Expression.MemberBind(member, n["Bindings"]!.AsArray().Select(ReadBinding)),
                "ListBinding" => Expression.ListBind(member, ReadInitializers(n["Initializers"])),
                var other => throw new NotSupportedException($"Member binding '{other}' is not supported."),
            };
        }

        private IEnumerable<ElementInit> ReadInitializers(JsonNode? a) =>
            a!.AsArray().Select(i => Expression.ElementInit((MethodInfo)ReadMethod(i!["AddMethod"])!, Nodes(i["Arguments"]))).ToList();
    }

    private static string Str(JsonNode? o, string name) => (string?)o?[name] ?? throw new FormatException($"Missing '{name}'.");

    internal static Type ReadType(JsonNode? n) => n switch
    {
        JsonValue v => ResolveType((string)v!),
        JsonObject { } o when o["ByRef"] is { } e => ReadType(e).MakeByRefType(),
        JsonObject { } o when o["ArrayOf"] is { } e => (int?)o["Rank"] is > 0 and var r ? ReadType(e).MakeArrayType(r) : ReadType(e).MakeArrayType(),
        JsonObject { } o when o["Generic"] is { } g => ResolveType((string)g!, (string?)o["Assembly"]).MakeGenericType(o["Args"]!.AsArray().Select(ReadType).ToArray()),
        JsonObject { } o when o["Name"] is { } nm => ResolveType((string)nm!, (string?)o["Assembly"]),
        _ => throw new FormatException($"Invalid type reference '{n?.ToJsonString()}'."),
    };

    /// <summary>Finds a type by full name: Type.GetType first, then every loaded assembly.</summary>
    internal static Type ResolveType(string name, string? assembly = null)
    {
        var key = assembly == null ? name : name + ", " + assembly;
        if (TypeCache.TryGetValue(key, out var cached)) return cached;
        var assemblies = AppDomain.CurrentDomain.GetAssemblies();
        var type = (assembly == null ? Type.GetType(name, false) : null)
                   ?? assemblies.Where(a => assembly == null || a.GetName().Name == assembly).Select(a => a.GetType(name, false)).FirstOrDefault(t => t != null)
                   ?? LoadByNamespace(name, assembly)
                   ?? throw new TypeLoadException($"Type '{name}' could not be found in the loaded assemblies.");
        return TypeCache[key] = type;
    }

    // Last resort for framework types whose assembly is not loaded yet: try assemblies named after the namespace
    // ("System.Linq.Enumerable" -> System.Linq, then System).
    private static Type? LoadByNamespace(string name, string? assembly)
    {
        var candidates = assembly != null ? new[] { assembly } :
            Enumerable.Range(1, name.Count(c => c == '.')).Select(i => string.Join('.', name.Split('.').Take(i))).Reverse();
        foreach (var candidate in candidates)
        {
            try { if (System.Reflection.Assembly.Load(candidate).GetType(name, false) is { } t) return t; }
            catch (Exception ex) when (ex is IOException or BadImageFormatException or ArgumentException) { }
        }
        return null;
    }

    private static MemberInfo ReadMember(JsonNode n)
    {
        var type = ReadType(n["DeclaringType"]);
        var name = Str(n, "Name");
        return (MemberInfo?)type.GetField(name, All)
               ?? (MemberInfo?)type.GetProperties(All).FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0)
               ?? type.GetMethods(All).FirstOrDefault(m => m.Name == name)
               ?? throw new MissingMemberException(type.FullName, name);
    }

    private static MethodBase? ReadMethod(JsonNode? n)
    {
        if (n == null) return null;
        var type = ReadType(n["DeclaringType"]);
        var name = Str(n, "Name");
        var parameters = n["Parameters"]!.AsArray().Select(ReadType).ToArray();
        if (name == ConstructorInfo.ConstructorName || name == ConstructorInfo.TypeConstructorName)
            return type.GetConstructor(All & ~BindingFlags.Static, parameters) ?? throw new MissingMethodException(type.FullName, name);
        var genericArgs = n["GenericArguments"]?.AsArray().Select(ReadType).ToArray() ?? Type.EmptyTypes;
        var returnType = n["ReturnType"] is { } rt ? ReadType(rt) : null;
        foreach (var candidate in type.GetMethods(All))
        {
            if (candidate.Name != name || candidate.GetGenericArguments().Length != genericArgs.Length
                || candidate.IsGenericMethodDefinition != genericArgs.Length > 0 || candidate.GetParameters().Length != parameters.Length) continue;
            MethodInfo method;
            try { method = genericArgs.Length > 0 ? candidate.MakeGenericMethod(genericArgs) : candidate; }
            catch (ArgumentException) { continue; } // generic constraints not met
            if (method.GetParameters().Select(p => p.ParameterType).SequenceEqual(parameters) && (returnType == null || method.ReturnType == returnType))
                return method;
        }
        throw new MissingMethodException(type.FullName, name);
    }
}
