/// <summary>
/// Outcome of a message box, either OK or Cancel, where OK is the default value zero.
/// </summary>
public enum MessageBoxResult
{
    OK,
    Cancel
}
