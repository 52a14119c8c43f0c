/*
 * Serializable layout data for layered sprites: canvas size, each part's key, position, size and
 * draw order, plus named states listing which part keys are active.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SpritePartInfoList
{
	public int CanvasWidth;
    public int CanvasHeight;

    public List<SpritePartInfo> Parts;
}

[System.Serializable]
public class SpritePartInfo
{
	public string LogicalName;
	public string Key;
	public int Left;
	public int Top;
	public int ZIndex;
    public int Width;
	public int Height;
}

[System.Serializable]
public class PartialSpriteState
{
	public string StateName;
	public string[] ActiveSpriteKeys;
}
