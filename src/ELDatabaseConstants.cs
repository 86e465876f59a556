/*
 * Declares a class that has no fields or methods.
 */
using Mono.Data.Sqlite;
 
 
using UnityEngine;

public class ELDatabaseConstants
{

}
