using System.Net;
using Evmeria.Core.Api;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Configuration;
using Evmeria.Core.Extensions;
using Evmeria.Core.IoC;
using Evmeria.Core.Network;
using Evmeria.Core.Network.Enums;
using Evmeria.Core.Shared;
using Evmeria.Core.Shared.Attributes;
using Evmeria.Core.Shared.Enums;
using Xunit;

namespace Evmeria.Core.Tests;

public interface IClock { }

public interface ICounter { }

[RegisterDependency(Lifespan.Singleton)]
public class SingletonClock : IClock { }

[RegisterDependency]
public class TransientCounter : ICounter, IDisposable
{
    public void Dispose() { }
}

public class FrameworkTests
{
    [Fact]
    public void ApiRequest_CarriesPayloadAsNestedJson_AndReadsBack()
    {
        var payload = new LoginRequest { Username = "ana@talvodex.co", Password = "secreto", AccountType = AccountType.Full };

        var request = ApiHelper.GetNewApiRequest(OperationNames.Security.Authenticate, payload);
        var wire = request.ToJSON();
        var received = wire.FromJSON<Request>();

        Assert.Equal("Security.Authenticate", received.Data.Operation.Name);
        Assert.Equal("TalvoDex.Tests", received.AppName);
        Assert.Equal("DefaultServer", received.ServerName);
        var login = received.Data.Operation.Payload.FromJSON<LoginRequest>();
        Assert.Equal("ana@talvodex.co", login.Username);
        Assert.Equal(AccountType.Full, login.AccountType);
    }

    [Fact]
    public void DependencyLoader_RegistersMarkedClasses_WithTheirLifespan()
    {
        DependencyLoader.Instance.Init<FrameworkTests>();

        Assert.Same(DependencyLocator.GetInstance<IClock>(), DependencyLocator.GetInstance<IClock>());
        Assert.NotSame(DependencyLocator.GetInstance<ICounter>(), DependencyLocator.GetInstance<ICounter>());
        Assert.IsType<TransientCounter>(DependencyLocator.GetInstance<IDisposable>());
    }

    [Fact]
    public void ConfigurationManager_ReadsFilesAndEmbeddedSettings()
    {
        Assert.Equal(Guid.Parse("6f1c1b0e-6b36-4c1e-9f0b-2f5b8f0a1d11"), ConfigurationManager.AppSettings.SystemDefId);
        Assert.Equal("http://127.0.0.1:5080/talvodex/api/v1/Operation", ApiHelper.GetApiUrl());
        Assert.Equal("File", Assert.Single(ConfigurationManager.LoggerSettings.Loggers).Type);
        Assert.False(ConfigurationManager.ConnectSettings.Enabled);
    }

    [Fact]
    public async Task HttpProxy_PostsJson_AndGivesUpAfterTheTimeout()
    {
        var port = FreePort();
        using var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        var served = Task.Run(async () =>
        {
            var context = await listener.GetContextAsync();
            var body = await new StreamReader(context.Request.InputStream).ReadToEndAsync();
            var echo = new Container { ["Method"] = context.Request.HttpMethod, ["Name"] = body.FromJSON<Container>()["Name"] };
            var bytes = System.Text.Encoding.UTF8.GetBytes(echo.ToJSON());
            await context.Response.OutputStream.WriteAsync(bytes);
            context.Response.Close();
            await listener.GetContextAsync(); // the second call is never answered
        });

        var proxy = new HttpProxy();
        var answer = await proxy.PostAsync<Container>($"http://127.0.0.1:{port}/", 5000, false, new Container { ["Name"] = "uno" }, null, ContentType.Json);
        Assert.Equal("POST", answer["Method"]);
        Assert.Equal("uno", answer["Name"]);

        await Assert.ThrowsAnyAsync<OperationCanceledException>(() =>
            proxy.PostAsync<Container>($"http://127.0.0.1:{port}/", 300, false, new Container(), null, ContentType.Json));
    }

    private static int FreePort()
    {
        var socket = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        socket.Start();
        var port = ((IPEndPoint)socket.LocalEndpoint).Port;
        socket.Stop();
        return port;
    }
}
