/*
 * Maps file names to paths under Application.dataPath or Application.persistentDataPath and reads
 * or writes whole text files there. Host.Start sets both folders before any scene runs. The
 * "Persist" methods write under the save folder, and writePersist also puts the file in the loaded
 * profile's subfolder.
 */
using System;
using System.IO;
using UnityEngine;

public class Persist
{
	public static string pathForDocumentsFile(string filename)
	{
		return Path.Combine(Application.dataPath, filename);
	}

	public static string pathForDocumentsFilePersistJust(string filename)
	{
		return Path.Combine(Application.persistentDataPath, filename);
	}

	public static bool _isExistsFile(string path)
	{
		return File.Exists(path);
	}

	public static string readStringFromFile(string filename)
	{
		return File.ReadAllText(pathForDocumentsFile(filename));
	}

	public static string readStringFromFilePersistJust(string filename)
	{
		return File.ReadAllText(pathForDocumentsFilePersistJust(filename));
	}

	public static void writeStringToFilePersistJust(string content, string filename)
	{
		string path = pathForDocumentsFilePersistJust(filename);
		// The folder is created first, so a name such as "2/player.dat" can be written for a slot
		// that has never been saved.
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, content);
	}

	public static void writeStringToFilePersist(string content, string filename)
	{
		// Prefixes the loaded slot's number, so the file goes into that profile's own folder.
		writeStringToFilePersistJust(content, Global._selectedProfileNumLoaded + "/" + filename);
	}
}
