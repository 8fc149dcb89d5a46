// The start: does Unity's and the phone's part for the game. Usage:
//   dotnet run --project example -- <server url> <trainee code> < session.txt
using System;
using Example;

if (args.Length != 2)
{
    Console.Error.WriteLine("usage: dotnet run --project example -- <server url> <trainee code> < session.txt");
    return 2;
}
Session.Start(args[0], args[1]);
for (string line; (line = Console.ReadLine()) != null;) Session.Run(line);
return 0;
