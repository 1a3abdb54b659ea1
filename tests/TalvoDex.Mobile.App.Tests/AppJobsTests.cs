using System.Net;
using System.Net.Sockets;
using Microsoft.Maui.Controls;
using TalvoDex.Mobile.Host;
using Xunit;

namespace TalvoDex.Mobile.App.Tests;

public class AppJobsTests
{
    [Fact]
    public async Task App_StartsOnTheGuestStartPage_AndOpensTheLogin()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Environment.SetEnvironmentVariable("ServerConfigs__0__EndPointConfiguration__PrimaryEndPointFormat", $"http://127.0.0.1:{port}/{{0}}/api/{{1}}/{{2}}");
        Environment.SetEnvironmentVariable("TALVODEX_APPDATA", Path.Combine(Path.GetTempPath(), "talvodex-app-tests-" + Guid.NewGuid()));
        await using var server = TalvoDexServer.StandInServer.Build(["--port", port.ToString()]);
        await server.StartAsync();

        var phone = new Phone(new StringWriter());
        phone.Start();

        await WaitForPageAsync("StartupWithoutSignInB2BView");
        await phone.RunAsync("tap Tengo una cuenta");
        await WaitForPageAsync("LoginView");
    }

    private static async Task WaitForPageAsync(string pageName)
    {
        for (var i = 0; i < 100 && HostBridge.CurrentPage?.GetType().Name != pageName; i++)
        {
            await Task.Delay(200);
        }

        Assert.Equal(pageName, HostBridge.CurrentPage?.GetType().Name);
    }
}
