/// <summary>
/// Snapshot of a progress report with a phase, fraction complete, byte counts and display text.
/// </summary>
public struct Progress
{
    public string LargeTitleText;
    public string Phase;
    public float Percent01;
    public long DownloadedBytes;
    public long TotalBytes;
    public string Details;
}
