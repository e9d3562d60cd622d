using UnityEngine;

/// <summary>
/// Four platform colours; no code shown here uses this type.
/// </summary>
public enum PlateformType
{
	RED,
	GREEN,
	BLUE,
	YELLOW,
}
