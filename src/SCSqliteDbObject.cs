/*
 * Abstract subclass of ELSqliteDbObject that adds no members of its own.
 */
using UnityEngine;

public abstract class SCSqliteDbObject : ELSqliteDbObject
{
}
