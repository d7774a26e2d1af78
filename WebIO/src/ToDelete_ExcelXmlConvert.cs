/*
 * Reads an Excel XML spreadsheet (SpreadsheetML) and reports every cell that has a Data element
 * through a callback. Each report carries the cell's sheet name, 1-based row and column, text and
 * declared type. Opening is tried with read sharing, then with read-write sharing; if both fail,
 * the method prints a message and returns without calling back.
 */
using System;
using System.IO;
using System.Xml;
using UnityEngine;

// this class is for deleting. to check data-structure
public class ToDelete_ExcelXmlConvert
{
	// 이 메소드 하나만 외부에 공개하는 인터페이스.
	public static void ConvertExcelTable(string fileName, ToDelete_ExcelXmlConvert.MyExcelDataCallback callback, string sheetName)
	{
		XmlDocument xmlDocument = new XmlDocument();
		// With no resolver, external DTDs or entities referenced by the file are not fetched
		// during loading.
		xmlDocument.XmlResolver = null;
		FileStream fileStream = null;
		try
		{
			// 에셋 툴에서 2번 로드했을 경우에 발생하는 FileShare 에러 처리를 위해 2개의 FileStream 옵션으로 시도해 본다.
			fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
		}
		catch (Exception)
		{
			fileStream = null;
		}
		if (fileStream == null)
		{
			try
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			}
			catch (Exception)
			{
				fileStream = null;
			}
		}
		if (fileStream == null)
		{
			MonoBehaviour.print("Cannot open " + fileName);
			return;
		}
		using (fileStream)
		{
			using (XmlTextReader xmlTextReader = new XmlTextReader(fileStream))
			{
				xmlTextReader.XmlResolver = null;
				xmlDocument.Load(xmlTextReader);
			}
			// Attributes are looked up by their written names, so the file must use the ss prefix,
			// as in ss:Name and ss:Index.
			XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
			xmlNamespaceManager.AddNamespace("o", "urn:schemas-microsoft-com:office:office");
			xmlNamespaceManager.AddNamespace("x", "urn:schemas-microsoft-com:office:excel");
			xmlNamespaceManager.AddNamespace("ss", "urn:schemas-microsoft-com:office:spreadsheet");
			// One value object is reused for every cell, so a callback must copy any fields it
			// keeps.
			ToDelete_ExcelXmlConvert.ExcelDataCallbackValue excelDataCallbackValue = new ToDelete_ExcelXmlConvert.ExcelDataCallbackValue();
			string firstSheetName = null;
			foreach (object obj in xmlDocument.DocumentElement.SelectNodes("//ss:Worksheet", xmlNamespaceManager))
			{
				XmlNode xmlNode = (XmlNode)obj;
				excelDataCallbackValue.sheetName = xmlNode.Attributes["ss:Name"].Value;
				if (firstSheetName == null)
				{
					firstSheetName = excelDataCallbackValue.sheetName;
				}
				// An empty sheetName selects only the first worksheet: the loop stops at the first
				// sheet with a different name.
				if (sheetName == string.Empty && firstSheetName != excelDataCallbackValue.sheetName)
				{
					break;
				}
				if (sheetName == string.Empty || !(sheetName != excelDataCallbackValue.sheetName))
				{
					XmlNodeList xmlNodeList = xmlNode.SelectNodes("ss:Table/ss:Row", xmlNamespaceManager);
					// Row numbers start at 1 and jump to ss:Index where one is given: rows 1 and 2
					// followed by Index 5 give 1, 2, 5, and the next row is 6.
					excelDataCallbackValue.row = 0;
					for (int i = 0; i < xmlNodeList.Count; i++)
					{
						if (xmlNodeList[i].Attributes["ss:Index"] != null)
						{
							excelDataCallbackValue.row = int.Parse(xmlNodeList[i].Attributes["ss:Index"].Value);
						}
						else
						{
							excelDataCallbackValue.row++;
						}
						XmlNodeList xmlNodeList2 = xmlNodeList[i].SelectNodes("ss:Cell", xmlNamespaceManager);
						// Columns follow the same rule within each row and restart at every row.
						excelDataCallbackValue.column = 0;
						for (int j = 0; j < xmlNodeList2.Count; j++)
						{
							XmlNode xmlNode2 = xmlNodeList2[j];
							if (xmlNode2.Attributes["ss:Index"] != null)
							{
								excelDataCallbackValue.column = int.Parse(xmlNode2.Attributes["ss:Index"].Value);
							}
							else
							{
								excelDataCallbackValue.column++;
							}
							XmlNode xmlNode3 = xmlNode2.SelectSingleNode("ss:Data", xmlNamespaceManager);
							// Cells without a Data element are skipped, though they still advance
							// the column count.
							if (xmlNode3 != null)
							{
								excelDataCallbackValue.data = xmlNode3.InnerText;
								excelDataCallbackValue.dataType = ((xmlNode3.Attributes["ss:Type"] != null) ? xmlNode3.Attributes["ss:Type"].Value : null);
								// A callback exception is printed with its sheet, row and column,
								// and the remaining cells are still processed.
								try
								{
									callback(excelDataCallbackValue);
								}
								catch (Exception ex)
								{
									MonoBehaviour.print(string.Concat(new object[]
									{
										"ExcelXmlConvert : exception at ",
										excelDataCallbackValue.sheetName,
										"[",
										excelDataCallbackValue.row,
										", ",
										excelDataCallbackValue.column,
										"] : ",
										ex.ToString()
									}));
								}
							}
						}
					}
				}
			}
		}
	}

	public class ExcelDataCallbackValue
	{
		public string sheetName;

		public int row;

		public int column;

		public string data;

		public string dataType;
	}

	public delegate void MyExcelDataCallback(ToDelete_ExcelXmlConvert.ExcelDataCallbackValue value);
}
