/*
 * Contract for fetching sprite parts by string key, listing every part and key, and reporting
 * canvas width and height.
 */
using System.Collections.Generic;

public interface ISpritePartsSource
{
	int GetCanvasHeight();
	int GetCanvasWidth();
	SpritePartBase GetPart(string key);
	IEnumerable<SpritePartBase> GetAllParts();
	IEnumerable<string> Keys();
}
