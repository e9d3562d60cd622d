using UnityEngine;

/// <summary>
/// Four platform colours; no code uses this type.
/// </summary>
public enum PlateformType
{
	RED,
	GREEN,
	BLUE,
	YELLOW,
}
