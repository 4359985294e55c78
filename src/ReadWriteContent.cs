using System.IO;
using UnityEngine;
using Festi.Event;

/// <summary>
/// Keeps the last meme list that was downloaded, for a start without internet.
/// </summary>
public class ReadWriteContent : EventDispatcher
{
	public const string EVENT_ON_FAIL_READ_LOCAL = "on_fail_read_local";

	private static string FilePath
	{
		get { return Path.Combine(Application.persistentDataPath, "memes.json"); }
	}

	public void WriteData(string data)
	{
		File.WriteAllText(FilePath, data);
	}

	public bool ReadData(out string data)
	{
		data = null;
		if (!File.Exists(FilePath))
		{
			Dispatch(EVENT_ON_FAIL_READ_LOCAL, new GameEvent());
			return false;
		}
		data = File.ReadAllText(FilePath);
		return true;
	}
}
