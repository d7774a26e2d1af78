/*
 * Lets a TableElement's Serialize method read one spreadsheet cell at a time. On the header row,
 * each Bind call compares the cell text with its column name and records the cell's column under
 * its own call position. On data rows, only Bind calls whose recorded column matches the cell's
 * column write the parsed value. Begin must run before each cell to reset the call position.
 */
using UnityEngine;

// this class is for deleting. to check data-structure
public class ToDelete_TableBindHelper : TableElementSerializer
{
	public ToDelete_TableBindHelper(int maxColumnNum)
	{
		// indexRef is indexed by Bind call position; unrecorded slots stay 0, which never matches
		// because columns start at 1.
		this.indexRef = new int[maxColumnNum + 10];
	}

	public void Begin(ToDelete_ExcelXmlConvert.ExcelDataCallbackValue val, bool isHeaderRow_)
	{
		this.attributeIndex = 0;
		this.excelData = val;
		this.isHeaderRow = isHeaderRow_;
	}

	public void End()
	{
	}

	public void Bind(ref string outval, string columnName)
	{
		if (outval == null)
		{
			outval = string.Empty;
		}
		if (this.isHeaderRow)
		{
			if (this.excelData.data == columnName)
			{
				// If the second Bind is named "id" and the header cell in column 3 reads "id",
				// indexRef[1] becomes 3, and data cells in column 3 fill that field.
				this.indexRef[this.attributeIndex] = this.excelData.column;
			}
		}
		else if (this.excelData.column == this.indexRef[this.attributeIndex])
		{
			if (this.excelData.data != null)
			{
				outval = this.excelData.data;
			}
			else
			{
				outval = string.Empty;
			}
		}
		this.attributeIndex++;
	}

	public void Bind(ref int outval, string columnName)
	{
		if (this.isHeaderRow)
		{
			if (this.excelData.data == columnName)
			{
				this.indexRef[this.attributeIndex] = this.excelData.column;
			}
		}
		else if (this.excelData.column == this.indexRef[this.attributeIndex])
		{
			if (this.excelData.data != null)
			{
				outval = int.Parse(this.excelData.data);
			}
			else
			{
				outval = 0;
			}
		}
		this.attributeIndex++;
	}

	public void Bind(ref long outval, string columnName)
	{
		if (this.isHeaderRow)
		{
			if (this.excelData.data == columnName)
			{
				this.indexRef[this.attributeIndex] = this.excelData.column;
			}
		}
		else if (this.excelData.column == this.indexRef[this.attributeIndex])
		{
			if (this.excelData.data != null)
			{
				outval = long.Parse(this.excelData.data);
			}
			else
			{
				outval = 0L;
			}
		}
		this.attributeIndex++;
	}

	public void Bind(ref float outval, string columnName, bool load = false)
	{
		if (this.isHeaderRow)
		{
			if (this.excelData.data == columnName)
			{
				this.indexRef[this.attributeIndex] = this.excelData.column;
			}
		}
		else if (this.excelData.column == this.indexRef[this.attributeIndex])
		{
			if (this.excelData.data != null)
			{
				// Floats are parsed with the invariant culture, so a decimal point reads the same
				// under any device locale.
				outval = float.Parse(this.excelData.data, System.Globalization.CultureInfo.InvariantCulture);
			}
			else
			{
				outval = 0f;
			}
		}
		this.attributeIndex++;
	}

	private int attributeIndex;

	private int[] indexRef;

	private ToDelete_ExcelXmlConvert.ExcelDataCallbackValue excelData;

	private bool isHeaderRow;
}
