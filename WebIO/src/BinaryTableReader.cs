/*
 * Reads typed column values in sequence from a binary table, loaded either through Resource.Load
 * as a TextAsset or from a file on disk. Each Bind overload pulls the next value of its type from
 * one shared BinaryReader, so callers must bind columns in exactly the order and types the file
 * was written in. Strings may then be swapped for localized text by GameManager, except in the
 * three localization tables themselves. Dispose releases the stream and the reader.
 */
using System;
using System.IO;
using UnityEngine;

// this helper class is for BytesTable.
public class BinaryTableReader : IDisposable, TableElementSerializer
{
	/// <summary>
	/// If opening fails, the exception is printed and valid is cleared, so every later Bind returns
	/// without reading.
	/// </summary>
	public BinaryTableReader(string fileName, bool isUnityResource)
	{
		this.bytesFileName = fileName;
		if (this.bytesFileName == "DataTable/LocalizationForTableList" || this.bytesFileName == "DataTable/LocalizationForTableData" || this.bytesFileName == "DataTable/LocalizationForPlayer")
		{
			this.isLocalizationFile = true;
		}
		try
		{
			if (isUnityResource)
			{
				TextAsset textAsset = Resource.Load<TextAsset>(fileName);
				MemoryStream memoryStream = new MemoryStream(textAsset.bytes);
				this.stream = memoryStream;
				this.reader = new BinaryReader(memoryStream);
			}
			else
			{
				FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
				this.stream = fileStream;
				this.reader = new BinaryReader(fileStream);
			}
			this.valid = true;
		}
		catch (Exception ex)
		{
			MonoBehaviour.print("BinaryTableReader : exception occurred : " + ex.ToString());
			this.valid = false;
		}
	}

	public void Bind(ref string outval, string columnName)
	{
		if (outval == null)
		{
			outval = string.Empty;
		}
		if (!this.valid)
		{
			return;
		}
		outval = this.reader.ReadString();
		if (outval == string.Empty)
		{
			return;
		}
		// columnName is used only here, to ask GameManager whether this file and column are
		// localized.
		if (!this.isLocalizationFile && GameManager.Instance.CanLocalizeBytesTable(this.bytesFileName, columnName))
		{
			GameManager.Instance.LocalizeBytesTableData(this.bytesFileName, columnName, outval, ref outval);
		}
	}

	public void Bind(ref int outval, string columnName)
	{
		if (!this.valid)
		{
			return;
		}
		outval = this.reader.ReadInt32();
	}

	public void Bind(ref long outval, string columnName)
	{
		if (!this.valid)
		{
			return;
		}
		outval = this.reader.ReadInt64();
	}

	public void Bind(ref float outval, string columnName, bool load = false)
	{
		if (!this.valid)
		{
			return;
		}
		outval = this.reader.ReadSingle();
	}

	public void Dispose()
	{
		if (this.stream != null)
		{
			this.stream.Dispose();
		}
		if (this.reader != null)
		{
			this.reader.Close();
		}
		this.reader = null;
		this.stream = null;
		this.valid = false;
	}

	public BinaryReader reader;

	public Stream stream;

	private string bytesFileName;

	private bool isLocalizationFile;

	public bool valid = true;
}
