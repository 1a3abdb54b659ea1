// TalvoDex backend stand-in for this project (not the real TalvoDex backend).
// One POST URL (/{system}/api/{version}/{controller}, any path is accepted) speaking the Evmeria envelope:
// a Request whose Data.Operation.Name picks the handler, answered with HTTP 200 and a Response envelope.
using Evmeria.Core.Api;
using Evmeria.Core.Configuration.Settings;
using Evmeria.Core.Extensions;
using Evmeria.Core.Shared;

namespace TalvoDexServer;

public static class StandInServer
{
    /// <summary>Builds the server. Port from --port, --urls or the "Port" setting; it binds to 127.0.0.1 only.</summary>
    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = args,
            ContentRootPath = AppContext.BaseDirectory
        });
        var settings = builder.Configuration;
        var urls = settings["urls"];
        if (string.IsNullOrEmpty(urls))
        {
            var port = settings.GetValue("port", settings.GetValue("Port", 5080));
            urls = $"http://127.0.0.1:{port}";
        }
        foreach (var url in urls.Split(';', StringSplitOptions.RemoveEmptyEntries))
        {
            var host = new Uri(url.Replace("*", "localhost").Replace("+", "localhost")).Host;
            if (host is not ("127.0.0.1" or "localhost" or "[::1]" or "::1"))
            {
                throw new ArgumentException($"The stand-in listens on loopback addresses only, not on '{url}'.");
            }
        }
        builder.WebHost.UseUrls(urls);

        var seedPath = Path.Combine(AppContext.BaseDirectory, settings["seed"] ?? settings["SeedFile"] ?? "Data/seed.json");
        builder.Services.AddSingleton(_ => Store.Load(seedPath, settings));
        builder.Services.AddSingleton<Dispatcher>();

        var app = builder.Build();
        CardOperations.MapGateway(app);
        DocumentOperations.MapRoutes(app);
        app.MapPost("/{**path}", async (HttpContext http, Dispatcher dispatcher) =>
        {
            using var reader = new StreamReader(http.Request.Body);
            var body = await reader.ReadToEndAsync();
            var answer = dispatcher.Handle(body, http.Connection.RemoteIpAddress?.ToString(), $"{http.Request.Scheme}://{http.Request.Host}");
            return Results.Text(answer, "application/json; charset=utf-8");
        });
        return app;
    }
}

/// <summary>What a handler answers: the payload (never null) and, for system errors, Data.Error/ErrorDescription.</summary>
/// <remarks>Culture, when set, fills the envelope's Data.CultureSettings (read by Globalization.GetCultureSettings).</remarks>
public sealed record Reply(object Payload, string? Error = null, string? ErrorDescription = null, CultureSetting? Culture = null);

/// <summary>One incoming operation call.</summary>
public sealed class Call
{
    public required Request Request { get; init; }
    public required Store Store { get; init; }
    public string Name => Request.Data.Operation.Name;
    public string? PayloadJson => Request.Data.Operation.Payload;
    /// <summary>The server as the caller reached it (scheme://host:port), for the URLs of its own pages and files.</summary>
    public string BaseUrl { get; init; } = "";

    /// <summary>The token of the outer request, or else the one inside a Request-shaped payload.</summary>
    public string? TokenId => Request.Data.Token?.Id ?? InnerToken();

    private string? InnerToken()
    {
        try { return Read<Request>().Data?.Token?.Id; }
        catch (Newtonsoft.Json.JsonException) { return null; }
    }

    public T Read<T>() where T : new()
    {
        if (string.IsNullOrWhiteSpace(PayloadJson))
        {
            return new T();
        }
        return PayloadJson.FromJSON<T>() ?? new T();
    }
}

/// <summary>Finds the handler for Data.Operation.Name and wraps its answer into the envelope.</summary>
public sealed class Dispatcher
{
    private readonly Store _store;
    private readonly ILogger _log;
    private readonly Dictionary<string, Func<Call, Reply>> _handlers = new(StringComparer.OrdinalIgnoreCase);

    public Dispatcher(Store store, ILoggerFactory loggers)
    {
        _store = store;
        _log = loggers.CreateLogger("TalvoDexServer");
        SecurityOperations.Register(_handlers, _log);
        StartOperations.Register(_handlers);
        CatalogOperations.Register(_handlers);
        CartOperations.Register(_handlers);
        FavoriteListOperations.Register(_handlers);
        MarkingOperations.Register(_handlers);
        CheckoutOperations.Register(_handlers);
        AccountOperations.Register(_handlers);
        OrderOperations.Register(_handlers);
        CardOperations.Register(_handlers);
        SignUpOperations.Register(_handlers);
        DocumentOperations.Register(_handlers);
    }

    public IReadOnlyCollection<string> OperationNames => _handlers.Keys;

    public string Handle(string body, string? remoteIp, string baseUrl = "")
    {
        Reply reply;
        string name = "?";
        try
        {
            var request = body.FromJSON<Request>();
            name = request?.Data?.Operation?.Name ?? "";
            if (request?.Data?.Operation is null || string.IsNullOrEmpty(name))
            {
                reply = new Reply(new Container(), "INVALID_REQUEST", "The body is not an Evmeria Request with Data.Operation.Name.");
            }
            else if (!_handlers.TryGetValue(name, out var handler))
            {
                reply = new Reply(new Container(), "OPERATION_NOT_FOUND", $"The operation '{name}' does not exist in the TalvoDex stand-in.");
            }
            else
            {
                lock (_store)
                {
                    reply = handler(new Call { Request = request, Store = _store, BaseUrl = baseUrl });
                }
            }
        }
        catch (Exception ex)
        {
            _log.LogError(ex, "Operation {Name} failed", name);
            reply = new Reply(new Container(), "SYSTEM_ERROR", ex.Message);
        }

        _log.LogInformation("{Name} -> {Error}", name, reply.Error ?? (reply.Payload as DataResponseBase)?.Error ?? "OK");
        var data = new DataResponse
        {
            SerializedData = reply.Payload.ToJSON(),
            Error = reply.Error,
            ErrorDescription = reply.ErrorDescription,
            RemoteIpAddress = remoteIp
        };
        if (reply.Culture is not null) data.CultureSettings = reply.Culture;
        data.SetEndDate();
        return new Response(data).ToJSON();
    }
}
