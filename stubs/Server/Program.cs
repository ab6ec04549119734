// Stand-in for the game's server: runs GameServer until stopped.
// Usage: dotnet run --project stubs/Server -- [port] [folder]   (defaults 5050 and ./server-data)
using System;
using System.Threading;

public static class Program
{
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 5050;
        string folder = args.Length > 1 ? args[1] : "server-data";
        GameServer server = new GameServer(folder);
        server.Start(port);
        Console.WriteLine("Game server on http://127.0.0.1:" + port + "/ , data in " + System.IO.Path.GetFullPath(folder));
        Thread.Sleep(Timeout.Infinite);
    }
}
