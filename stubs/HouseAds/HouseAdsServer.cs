// Stand-in for the house-ad server: a loopback HTTP server that WWW reaches as its proxy
// (http_proxy). A request `GET http://any-host/path HTTP/1.1` gets files/<path>, or 404.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class HouseAdsServer
{
	TcpListener listener;

	/// <summary>The port it listens on (the one given, or the one picked for 0).</summary>
	public int Port { get; private set; }

	/// <summary>The folder it serves: files/ beside the program.</summary>
	public static string Root { get { return Path.Combine(AppContext.BaseDirectory, "files"); } }

	public void Start(int port)
	{
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		Task.Run(Accept);
	}

	async Task Accept()
	{
		try
		{
			while (true)
			{
				var client = await listener.AcceptTcpClientAsync();
				_ = Task.Run(() => Serve(client));
			}
		}
		catch (Exception) { } // the listener closed
	}

	static void Serve(TcpClient client)
	{
		using (client)
		using (var stream = client.GetStream())
		{
			var reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = (reader.ReadLine() ?? "").Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine())) { } // headers
			string path = request.Length > 1 ? request[1] : "/";
			if (Uri.TryCreate(path, UriKind.Absolute, out Uri uri)) path = uri.AbsolutePath;
			string file = Path.Combine(Root, Uri.UnescapeDataString(path).TrimStart('/'));
			bool found = request[0] == "GET" && File.Exists(file);
			byte[] body = found ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("not found");
			string type = !found ? "text/plain" : file.EndsWith(".jpg") ? "image/jpeg" : "application/octet-stream";
			Console.WriteLine("house ads: " + string.Join(" ", request) + " -> " + (found ? "200" : "404"));
			string head = "HTTP/1.1 " + (found ? "200 OK" : "404 Not Found") + "\r\nContent-Type: " + type
				+ "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
			stream.Write(Encoding.ASCII.GetBytes(head));
			stream.Write(body);
		}
	}
}
