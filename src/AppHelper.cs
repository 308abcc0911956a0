using System;
using System.IO;

public class AppHelper
{
	private static FileStream instanceLock;

	// true only while another copy of the program, on the same save folder, holds the lock file
	public static bool isAlreadyRunning()
	{
		if (instanceLock != null)
		{
			return false;
		}
		try
		{
			instanceLock = new FileStream(Path.Combine(UnityEngine.Application.persistentDataPath, "instance.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
			return false;
		}
		catch (IOException)
		{
			return true;
		}
	}
}
