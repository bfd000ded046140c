// Stand-in for a Skybot (Automate Schedule) server's web services (see SkybotServer.cs).
// dotnet run --project stubs/SkybotServer -- --port 8470 --user ops --password secret --run-seconds 5
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

var options = new Dictionary<string, string>();
for (int i = 0; i + 1 < args.Length; i += 2)
    options[args[i].TrimStart('-')] = args[i + 1];
int port = int.Parse(options["port"]);

using var server = new SkybotServer.SkybotServer(port, options["user"], options["password"],
    int.Parse(options.GetValueOrDefault("run-seconds", "5")), Path.Combine(AppContext.BaseDirectory, "seed.xml"), Console.Out);
server.Start();
Console.WriteLine("Skybot server stand-in listening on http://127.0.0.1:{0}/automate-schedule/ws/", port);
Thread.Sleep(Timeout.Infinite);
