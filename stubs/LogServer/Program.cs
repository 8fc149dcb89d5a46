// Stand-in for the study server: listens on loopback only, stores each posted body as a file of
// its own in the given folder, prints a line for it and answers 200.
// Usage: dotnet run --project stubs/LogServer -- <port> <folder>
using System;
using System.IO;
using System.Net;

if (args.Length != 2 || !int.TryParse(args[0], out int port))
{
    Console.Error.WriteLine("usage: LogServer <port> <folder>");
    return 2;
}
string folder = Directory.CreateDirectory(args[1]).FullName;
HttpListener listener = new HttpListener();
listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
listener.Start();
Console.WriteLine("log server on http://127.0.0.1:" + port + "/, storing in " + folder);
for (int count = 1; ; count++)
{
    HttpListenerContext context = listener.GetContext();
    string file = Path.Combine(folder, "log_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + "_" + count + ".json");
    using (FileStream stored = File.Create(file)) context.Request.InputStream.CopyTo(stored);
    Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " (" + context.Request.ContentType + "): stored " + file);
    context.Response.StatusCode = 200;
    context.Response.Close();
}
