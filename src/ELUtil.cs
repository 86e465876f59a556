/*
 * Static helpers that load the bundled config text and convert strings to and from Base64 through
 * UTF-8 bytes.
 */
using System;
using System.Text;

using UnityEngine;

public class ELUtil : MonoBehaviour
{
	public static float getBundledVersion()
	{
		return 1f;
	}

	/// <summary>
	/// Reads the bundled game configuration json as text.
	/// </summary>
	public static string getGameConfigurations()
	{
		string aConfigPath = ELFileUtil.getBundledPathWithFile("config");
		string aConfigText = SCUtil.LoadTextAsset(aConfigPath).text;
		return aConfigText;
	}

	public static string Base64Encode(string plainText)
	{
		// The text goes through UTF-8 bytes, so "hi" encodes to "aGk=" and Base64Decode turns it
		// back into "hi".
		byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
		return Convert.ToBase64String(plainBytes);
	}

	public static string Base64Decode(string base64EncodedData)
	{
		// Input that is not valid Base64 makes Convert.FromBase64String throw FormatException.
		byte[] decodedBytes = Convert.FromBase64String(base64EncodedData);
		return Encoding.UTF8.GetString(decodedBytes);
	}
}
