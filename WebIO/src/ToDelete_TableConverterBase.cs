/*
 * Converts one worksheet into a list of T elements as soon as the converter is constructed. Each
 * cell from ToDelete_ExcelXmlConvert goes to TableCallback. The header row is serialized through a
 * spare instance so the bind helper learns which column each field reads. Each later row maps to
 * an element of mydata, which grows on demand. Rows above the header row are ignored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// this class is for deleting. to check data-structure
public class ToDelete_TableConverterBase<T> where T : TableElement, new()
{
	public ToDelete_TableConverterBase(int headerRowIndex_, string xmlName)
	{
		this.dummy = Activator.CreateInstance<T>();
		this.mydata = new List<T>();
		this.headerRowIndex = headerRowIndex_;
		this.maxNumColumns = 100;
		this.helper = new ToDelete_TableBindHelper(this.maxNumColumns);
		// An empty sheet name makes the converter read only the first worksheet.
		this.ConvertTable(xmlName, string.Empty);
	}
	
	public ToDelete_TableConverterBase(int headerRowIndex_, string xmlName, string sheetName)
	{
		this.dummy = Activator.CreateInstance<T>();
		this.mydata = new List<T>();
		this.headerRowIndex = headerRowIndex_;
		this.maxNumColumns = 100;
		this.helper = new ToDelete_TableBindHelper(this.maxNumColumns);
		this.ConvertTable(xmlName, sheetName);
	}

	public ToDelete_TableConverterBase(int headerRowIndex_, string xmlName, int maxNumColumns_, string sheetName)
	{
		this.dummy = Activator.CreateInstance<T>();
		this.mydata = new List<T>();
		this.headerRowIndex = headerRowIndex_;
		this.maxNumColumns = maxNumColumns_;
		this.helper = new ToDelete_TableBindHelper(this.maxNumColumns);
		this.ConvertTable(xmlName, sheetName);
	}

	private void OnSerializeHeader(TableElementSerializer helper)
	{
		this.dummy.Serialize(helper);
	}

	private void OnSerializeData(TableElementSerializer helper, int index)
	{
		// Missing elements up to index are filled with new instances, so a gap in the sheet's rows
		// leaves default elements.
		if (this.mydata.Count <= index)
		{
			while (this.mydata.Count <= index)
			{
				this.mydata.Add(Activator.CreateInstance<T>());
			}
		}
		T t = this.mydata[index];
		t.Serialize(helper);
	}

	private int OnGetDataCount()
	{
		return this.mydata.Count;
	}

	private void TableCallback(ToDelete_ExcelXmlConvert.ExcelDataCallbackValue val)
	{
		if (val.row < this.headerRowIndex)
		{
			return;
		}
		// Rows before the header have already returned, so this is true only on the header row
		// itself.
		bool isHeaderRow = val.row <= this.headerRowIndex;
		this.helper.Begin(val, isHeaderRow);
		if (isHeaderRow)
		{
			this.OnSerializeHeader(this.helper);
		}
		else
		{
			// With headerRowIndex = 2, sheet row 3 fills mydata[0] and row 5 fills mydata[2].
			this.OnSerializeData(this.helper, val.row - this.headerRowIndex - 1);
		}
		this.helper.End();
	}

	private void ConvertTable(string xmlName, string sheetName)
	{
		ToDelete_ExcelXmlConvert.ConvertExcelTable(xmlName, new ToDelete_ExcelXmlConvert.MyExcelDataCallback(this.TableCallback), sheetName);
	}

	private int headerRowIndex;

	private int maxNumColumns;

	private ToDelete_TableBindHelper helper;

	private T dummy;

	public List<T> mydata;
}
