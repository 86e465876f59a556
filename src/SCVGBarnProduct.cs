/*
 * Operation product that adds an input list and a parent key, read from the two columns after
 * SCVGOperationProduct's. The input column holds records split by the record separator, and each
 * record is parsed into an SCVGInputInfo collected in an ELArray.
 */
using System;
using System.Data;
using LitJson;

public class SCVGBarnProduct : SCVGOperationProduct
{
	private ELArray input_;
	private string parent_key_;
	
	public SCVGBarnProduct ()
	{
	}

	public static string getQueryCols()
	{
		return SCVGOperationProduct.getQueryCols() + ",input,parent_key";
	}
	
	public static int getQueryColCount()
	{
		return SCVGOperationProduct.getQueryColCount() + 2;
	}
	
	public override void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, System.Object aParentRef, System.Object aCustomObj)
	{
		base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);
		
		int startCol = SCVGOperationProduct.getQueryColCount();
		
		string jsonInput;
		// The post-increment moves past the input column whether or not it is null. The read
		// therefore uses startCol - 1, and parent_key is read from the next index.
		if (!aRowResult.IsDBNull(startCol++))
		{
			jsonInput = aRowResult.GetString(startCol - 1);
		}
		else
		{
			jsonInput = String.Empty;
		}
		
		// When the column is null or empty, input_ is not assigned here.
		if (!string.IsNullOrEmpty(jsonInput))
		{
			input_ = new ELArray();
			string[] oprArr = jsonInput.Split(new char[] { VGConstants.VG_PARSE_RECORD_SAPERTOR }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < oprArr.Length; i++)
			{
				SCVGInputInfo inputInfo = new SCVGInputInfo(oprArr[i]);
				input_.addValue (	inputInfo);
			}
		}

		this.parent_key_ = ELSqliteDbObject.getStringVal (aRowResult, startCol++, String.Empty);
	}

	public ELArray getInput()
	{
		return input_;
	}
    
	public string getParentKey ()
	{
		return this.parent_key_;
	}
}
