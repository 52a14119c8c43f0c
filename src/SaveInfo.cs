/*
 * Save metadata serialized with MessagePack, where each Key fixes that field's position in the
 * packed array.
 */
using MessagePack;
using System;

[Serializable]
[MessagePackObject]
public class SaveInfo
{
    [Key(0)] public string SaveName;
    [Key(1)] public DateTime SaveDateTime;
    [Key(2)] public string GUID;
}
