using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the app as the Player does, against the content server's stand-in in-process.</summary>
static class App
{
	static TcpListener _server = ContentServer.Start(0);
	static readonly int Port = ((IPEndPoint)_server.LocalEndpoint).Port;
	static bool _online = true;

	static App() => HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + Port);

	public static void Online(bool online)
	{
		if (online == _online)
			return;
		if (online)
			_server = ContentServer.Start(Port);
		else
			_server.Stop();
		_online = online;
	}

	/// <summary>A start in that data folder (a new one by default), after which a second passes.</summary>
	public static string Launch(string dataPath = null, bool online = true)
	{
		Online(online);
		Application.persistentDataPath = dataPath ?? Directory.CreateTempSubdirectory().FullName;
		Player.Start();
		Player.Command("wait 1");
		return Application.persistentDataPath;
	}

	public static void Do(params string[] commands)
	{
		foreach (var command in commands)
			Player.Command(command);
	}

	public static string Output(params string[] commands)
	{
		var console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { Do(commands); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	/// <summary>An active object on the screen, or null.</summary>
	public static GameObject Find(string path) => Player.Find(path);

	/// <summary>An object of the scene by its path under the UI Root, shown or not.</summary>
	public static GameObject Get(string path) => Engine.roots[0].transform.Find(path).gameObject;

	public static string Text(string path) => Get(path).GetComponent<UILabel>().text;

	public static string[] Memes() => Get("MainContainer/MenuScreen/MemesGrid").transform.Cast<Transform>().Select(t => t.name).ToArray();

	public static float Y(string path) => Find(path).transform.localPosition.y;
}
