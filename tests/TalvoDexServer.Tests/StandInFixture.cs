// Tests of the TalvoDex backend stand-in for this project (not the real backend): starts one server per test run.
using System.Net;
using System.Net.Sockets;
using Evmeria.Core.Api;
using Evmeria.Core.Configuration;
using Evmeria.Core.FrontOffice.Services;
using Evmeria.Core.IoC;
using Evmeria.Core.Logger.Interfaces;
using Evmeria.Core.Logger.Services;
using Evmeria.Core.Proxy;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared;
using Microsoft.AspNetCore.Builder;

namespace TalvoDexServer.Tests;

/// <summary>
/// Starts the stand-in in-process on a free 127.0.0.1 port, once, and points the framework at it through the
/// environment-variable override of server.json (ConfigurationManager adds environment variables last).
/// </summary>
public static class StandIn
{
    private static readonly Lazy<Task<WebApplication>> Server = new(StartAsync);

    public static Task EnsureStartedAsync() => Server.Value;

    private static async Task<WebApplication> StartAsync()
    {
        var port = FreePort();
        Environment.SetEnvironmentVariable("ServerConfigs__0__EndPointConfiguration__PrimaryEndPointFormat",
            $"http://127.0.0.1:{port}/{{0}}/api/{{1}}/{{2}}");
        var app = StandInServer.Build(["--port", port.ToString()]);
        await app.StartAsync();
        DependencyLoader.Instance.Init([typeof(DefaultPlatformService), typeof(LoggerService), typeof(SecurityProxy)]);
        return app;
    }

    public static async Task<TestSecurityService> NewSecurityServiceAsync()
    {
        await EnsureStartedAsync();
        return new TestSecurityService(new SecurityProxy(), DependencyLocator.GetInstance<ILoggerService>(),
            DependencyLocator.GetInstance<IPlatformService>());
    }

    private static int FreePort()
    {
        var socket = new TcpListener(IPAddress.Loopback, 0);
        socket.Start();
        var port = ((IPEndPoint)socket.LocalEndpoint).Port;
        socket.Stop();
        return port;
    }
}

/// <summary>The app's SecurityService with the account kept in memory instead of SecureStorage.</summary>
public sealed class TestSecurityService(ISecurityProxy proxy, ILoggerService logger, IPlatformService platform)
    : SecurityService(proxy, logger, platform)
{
    private Account? _account;

    public LoginExceptionEventArgs? LastLoginError { get; private set; }

    public void WatchLoginErrors() => OnLoginException += args => LastLoginError = args;

    public override Account GetAccount() => _account!;
    protected override bool SaveAccount(Account account) { _account = account; return true; }
    protected override bool DeleteAccount() { _account = null; return true; }
}
