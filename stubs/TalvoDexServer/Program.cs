// TalvoDex backend stand-in for this project (not the real TalvoDex backend): program entry point.
// Usage: dotnet TalvoDexServer.dll [--port 5080 | --urls http://127.0.0.1:5080] [--seed Data/seed.json]
//        dotnet TalvoDexServer.dll --hash <password>   (prints a PBKDF2 hash for seed.json)
if (args is ["--hash", var password])
{
    Console.WriteLine(TalvoDexServer.Passwords.Hash(password));
    return;
}
await TalvoDexServer.StandInServer.Build(args).RunAsync();
