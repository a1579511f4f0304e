/*
 * Serializable wrapper holding a single save string.
 */
using System;

[Serializable]
public class MVSaveData
{
	public string savestring = "";

	public MVSaveData()
	{
	}
}
