using Microsoft.VisualBasic.Devices;

namespace ip;

/// <summary>
/// Facts about the machine that the library checks before it reads a large file.
/// </summary>
public static class PerformanceInfo
{
    /// <summary>True when that many bytes fit in the available physical memory.</summary>
    public static bool CheckComputerSpace(long bytes) => (ulong)bytes <= new ComputerInfo().AvailablePhysicalMemory;
}
