// Stand-in for the phone, written for TalvoDex.Mobile: starts the app and replays the user's commands from standard input.
using TalvoDex.Mobile.Host;

if (Environment.GetEnvironmentVariable("TALVODEX_TRACE") == "1")
{
    System.Diagnostics.Trace.Listeners.Add(new System.Diagnostics.TextWriterTraceListener(Console.Error));
}

var phone = new Phone(Console.Out);
phone.Start();
await phone.RunAsync("show");
Console.WriteLine("commands: tap NAME-TEXT-OR-COMMAND | type NAME TEXT | enter NAME | pick NAME INDEX [NAME-TEXT-OR-COMMAND] | tab TITLE-OR-INDEX | link URL | browse NAME | network off|on | back | show | quit");
while (Console.ReadLine() is { } line && await phone.RunAsync(line))
{
}
