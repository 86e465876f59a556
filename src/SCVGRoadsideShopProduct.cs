/*
 * Grid product type created for roadside shop category rows; it adds no fields of its own.
 */
using LitJson;
using UnityEngine;

public class SCVGRoadsideShopProduct : SCVGGridProduct
{

	
	public SCVGRoadsideShopProduct ()
	{
	}
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
}
