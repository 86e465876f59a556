/*
 * Static helpers read and write whole text files and build paths under Unity's persistent data
 * directory, ending with a slash so a file name can be appended. GridSize pairs a width and a
 * height.
 */
using UnityEngine;
using System.IO;

public struct GridSize
{
	public GridSize (int width, int height)
	{
		this.width = width;
		this.height = height;
	}
	
	public int width;
	public int height;
}



public class ELFileUtil : MonoBehaviour {



	public static void writeStringToFile(string astring, string filePath)
	{
		SC.Log("Writing File");
		File.WriteAllText(filePath, astring);
	}
	
	public static string getDocumentDirectoryPath()
	{
		return Application.persistentDataPath+"/";
	}
	
	public static bool doFileExist(string aFilePath)
	{
		return File.Exists (aFilePath);
	}
	
	public static string getBundledPathWithFile(string aFileName)
	{
		return aFileName;
	}
	
	public static string getStringFromFile(string aFilePath)
	{
		// A missing file yields an empty string, not an exception.
		if (!doFileExist(aFilePath))
		{
			return string.Empty;
		}
		string aSTR = File.ReadAllText(aFilePath);
		
		return aSTR;
	}
}
