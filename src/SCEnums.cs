using UnityEngine;


public class SCEnums
{
	
}
