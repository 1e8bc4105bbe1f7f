// Stand-in for the game's HTTP server: runs it until killed or Ctrl+C.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string url = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
            string data = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "data");
            Server server = new Server(url, data);
            server.Start();
            Console.WriteLine("GameServer on " + url + " (data: " + data + ")");
            ManualResetEventSlim done = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) =>
            {
                e.Cancel = true;
                done.Set();
            };
            done.Wait();
            server.Stop();
        }
    }
}
