/*
 * Samples machine and process load once a second on a timer thread and publishes it as 0 to 100
 * values in holder objects made once by the constructor. A system counter that fails to start is
 * logged as a warning and its holder stays null for good, so update skips it. The program's own
 * CPU is derived from the change in process CPU time between ticks, and memory load comes from
 * Windows or else /proc/meminfo. Suicide stops the ticks and frees the counters.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using MI2Database;

namespace Engine.Counters
{
	/// <summary>
	/// The machine load shown in the main window's status bar: total CPU, the program's own CPU,
	/// memory load and disk use, each in percent and refreshed every second. A counter the system
	/// cannot give stays null, and the status bar skips it.
	/// </summary>
	public class MI2Counters
	{
		/// <summary>
		/// A holder the status bar can keep, because update writes into the same object each tick
		/// instead of replacing it.
		/// </summary>
		public class CPUCounter
		{
			public int Current;
		}

		public class DiskCounter
		{
			public int DiskUse;
		}

		public class MemoryCounter
		{
			public MEMORYSTATUS MemoryStatus;
		}

		/// <summary>
		/// dwMemoryLoad is the percentage of physical memory in use.
		/// </summary>
		public struct MEMORYSTATUS
		{
			public int dwMemoryLoad;
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct MEMORYSTATUSEX
		{
			public uint dwLength;
			public uint dwMemoryLoad;
			public ulong ullTotalPhys;
			public ulong ullAvailPhys;
			public ulong ullTotalPageFile;
			public ulong ullAvailPageFile;
			public ulong ullTotalVirtual;
			public ulong ullAvailVirtual;
			public ulong ullAvailExtendedVirtual;
		}

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern bool GlobalMemoryStatusEx(ref MEMORYSTATUSEX lpBuffer);

		private const int Period = 1000;

		private readonly IReportRepository m_Reports;
		private readonly Timer m_Timer;
		private PerformanceCounter m_CpuCounter;
		private PerformanceCounter m_DiskCounter;
		private TimeSpan m_LastProcessorTime;
		private DateTime m_LastSampleTime;

		public CPUCounter CPU { get; private set; }

		public CPUCounter CPUIngest { get; private set; }

		public MemoryCounter Memory { get; private set; }

		public DiskCounter Disk { get; private set; }

		public MI2Counters(IReportRepository reportRep)
		{
			m_Reports = reportRep;

			m_CpuCounter = createCounter("Processor", "% Processor Time", "_Total");
			if (m_CpuCounter != null)
				CPU = new CPUCounter();
			m_DiskCounter = createCounter("PhysicalDisk", "% Disk Time", "_Total");
			if (m_DiskCounter != null)
				Disk = new DiskCounter();

			CPUIngest = new CPUCounter();
			m_LastProcessorTime = Process.GetCurrentProcess().TotalProcessorTime;
			m_LastSampleTime = DateTime.UtcNow;

			MEMORYSTATUS status;
			if (readMemoryStatus(out status))
				Memory = new MemoryCounter { MemoryStatus = status };

			m_Timer = new Timer(update, null, Period, Period);
		}

		/// <summary>
		/// Stops the updates and frees the system counters.
		/// </summary>
		public void Suicide()
		{
			m_Timer.Dispose();
			m_CpuCounter?.Dispose();
			m_DiskCounter?.Dispose();
		}

		private PerformanceCounter createCounter(string category, string counter, string instance)
		{
			try
			{
				PerformanceCounter pc = new PerformanceCounter(category, counter, instance, true);
				// Rate counters give 0 on their first read, so this throwaway read sets the
				// baseline and the first tick shows a real value.
				pc.NextValue();
				return pc;
			}
			catch (Exception ex)
			{
				m_Reports.DebugWarning("Counters", category + "/" + counter + ": " + ex.Message);
				return null;
			}
		}

		private void update(object state)
		{
			try
			{
				if (m_CpuCounter != null)
					CPU.Current = percent(m_CpuCounter.NextValue());
				if (m_DiskCounter != null)
					Disk.DiskUse = percent(m_DiskCounter.NextValue());

				TimeSpan processorTime = Process.GetCurrentProcess().TotalProcessorTime;
				DateTime now = DateTime.UtcNow;
				// Wall time across all cores: with 4 cores and 1000 ms between ticks this is 4000,
				// so 1000 ms of process CPU gives 25 percent.
				double elapsed = (now - m_LastSampleTime).TotalMilliseconds * Environment.ProcessorCount;
				// Skips the division when the clock has not moved, while the baseline below is
				// still advanced.
				if (elapsed > 0)
					CPUIngest.Current = percent((processorTime - m_LastProcessorTime).TotalMilliseconds * 100 / elapsed);
				m_LastProcessorTime = processorTime;
				m_LastSampleTime = now;

				MEMORYSTATUS status;
				if (Memory != null && readMemoryStatus(out status))
					Memory.MemoryStatus = status;
			}
			catch (Exception ex)
			{
				// A failure ends this tick where it happened, so later values keep their old
				// figures until the next tick.
				m_Reports.DebugError("Counters", ex.Message);
			}
		}

		private static int percent(double value)
		{
			// Clamps, then truncates: 99.7 gives 99, -3 gives 0 and 130 gives 100.
			return (int)Math.Max(0, Math.Min(100, value));
		}

		/// <summary>
		/// From GlobalMemoryStatusEx on Windows, from /proc/meminfo elsewhere.
		/// </summary>
		private static bool readMemoryStatus(out MEMORYSTATUS status)
		{
			status = new MEMORYSTATUS();
			try
			{
				// The call requires dwLength to be set to the structure's size.
				MEMORYSTATUSEX ms = new MEMORYSTATUSEX { dwLength = (uint)Marshal.SizeOf(typeof(MEMORYSTATUSEX)) };
				if (!GlobalMemoryStatusEx(ref ms))
					return false;
				status.dwMemoryLoad = (int)ms.dwMemoryLoad;
				return true;
			}
			catch (Exception)
			{
			}

			// Reached only when the Windows call throws, as where kernel32 cannot be loaded; a
			// call that merely returns false has already returned above.
			if (!File.Exists("/proc/meminfo"))
				return false;
			double total = 0, available = 0;
			foreach (string line in File.ReadAllLines("/proc/meminfo"))
			{
				string[] parts = line.Split(new[] { ' ', ':' }, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length < 2)
					continue;
				if (parts[0] == "MemTotal")
					total = double.Parse(parts[1]);
				else if (parts[0] == "MemAvailable")
					available = double.Parse(parts[1]);
			}
			if (total <= 0)
				return false;
			// With MemTotal 16000000 and MemAvailable 4000000 the load is 75; a missing
			// MemAvailable leaves available at 0 and gives 100.
			status.dwMemoryLoad = percent((total - available) * 100 / total);
			return true;
		}
	}
}
