// Stand-in for the app's content server: serves the files under www/ by the request's path, on
// 127.0.0.1 only, 404 for a missing file. A proxied request (http_proxy pointing here) names the
// app's host in its request line, and is answered the same way.
using System.Net;
using System.Net.Sockets;
using System.Text;

public static class ContentServer
{
	public static void Main(string[] args)
	{
		Start(int.Parse(args[0]));
		Console.WriteLine("Serving " + Path.Combine(AppContext.BaseDirectory, "www") + " on 127.0.0.1:" + args[0]);
		Thread.Sleep(Timeout.Infinite);
	}

	public static TcpListener Start(int port)
	{
		var listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		_ = Serve(listener);
		return listener;
	}

	static async Task Serve(TcpListener listener)
	{
		while (true)
		{
			TcpClient client;
			try { client = await listener.AcceptTcpClientAsync(); }
			catch (Exception) { return; }
			_ = Answer(client);
		}
	}

	static async Task Answer(TcpClient client)
	{
		using (client)
		{
			var stream = client.GetStream();
			var reader = new StreamReader(stream);
			var requestLine = await reader.ReadLineAsync() ?? "";
			while (!string.IsNullOrEmpty(await reader.ReadLineAsync())) {}
			var target = requestLine.Split(' ').ElementAtOrDefault(1) ?? "/";
			var path = new Uri(new Uri("http://localhost"), target).AbsolutePath;
			var file = Path.Combine(AppContext.BaseDirectory, "www", Uri.UnescapeDataString(path).TrimStart('/'));
			var found = File.Exists(file);
			var body = found ? File.ReadAllBytes(file) : Encoding.UTF8.GetBytes("Not found");
			var head = $"HTTP/1.1 {(found ? "200 OK" : "404 Not Found")}\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n";
			await stream.WriteAsync(Encoding.ASCII.GetBytes(head));
			await stream.WriteAsync(body);
		}
	}
}
