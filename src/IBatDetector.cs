namespace GalveRen
{
    /// <summary>
    /// A bat detector the program can configure.
    /// </summary>
    public interface IBatDetector
    {
        string ProductName { get; }
        string ID { get; set; }
        string SoftwareRevision { get; }
        string HardwareRevision { get; }
        bool Connected { get; }
    }
}
