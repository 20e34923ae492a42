// Stand-in for the house-ad server: runs HouseAdsServer on 127.0.0.1 until killed.
// Usage: dotnet run --project stubs/HouseAds [port]   (default 8765)
using System;
using System.Threading;

public static class Program
{
	public static void Main(string[] args)
	{
		var server = new HouseAdsServer();
		server.Start(args.Length > 0 ? int.Parse(args[0]) : 8765);
		Console.WriteLine("http_proxy=http://127.0.0.1:" + server.Port);
		Thread.Sleep(Timeout.Infinite);
	}
}
