// Stand-in for the phone, written for TalvoDex.Mobile: starts the app and replays the user's commands from standard input.
using TalvoDex.Mobile.Host;

if (Environment.GetEnvironmentVariable("TALVODEX_TRACE") == "1")
{
    System.Diagnostics.Trace.Listeners.Add(new System.Diagnostics.TextWriterTraceListener(Console.Error));
}

var phone = new Phone(Console.Out);
phone.Start();
await phone.RunAsync("show");
Console.WriteLine(Phone.Commands);
while (Console.ReadLine() is { } line && await phone.RunAsync(line))
{
}
