/*
 * Product row that adds an animal type and velocity to the columns read by SCVGProduct. The static
 * column list and count extend SCVGProduct's, so populate knows where its two columns start.
 */
using System;
using System.Data;
using LitJson;

public class SCVGAnimalProduct :  SCVGGridProduct
{
	private int animal_type_;
    private int animal_velocity_;
	
	public SCVGAnimalProduct ()
	{
	}
	
	public static int getQueryColCount()
	{
		return SCVGProduct.getQueryColCount () + 2;
	}
	
	public static String getQueryCols()
	{
		return SCVGProduct.getQueryCols () + ",animal_type,animal_velocity";
	}
	
	public override void populate (ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, System.Object aParentRef, System.Object aCustomObj)
	{
		base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);
		// The two extra columns follow directly after SCVGProduct's columns, in the order appended
		// by getQueryCols, and each read passes 0 as its default.
		int startCol = SCVGProduct.getQueryColCount();

		this.animal_type_ 	= ELSqliteDbObject.getIntVal (aRowResult, startCol++, 0);
        this.animal_velocity_ 	= ELSqliteDbObject.getIntVal (aRowResult, startCol++, 0);
	}
	
	public int getAnimalType ()
	{
		return this.animal_type_;
	}
    
    public int getAnimalVelocity ()
	{
		return this.animal_velocity_;
	}

}
