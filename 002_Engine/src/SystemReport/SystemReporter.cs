/*
 * Builds a one-off machine description and writes it to the report repository. LogSystemReport
 * calls GetSystemInfo, which fills a single private SystemInfo object in a fixed order: processor,
 * storage, graphics, then the application version. Each helper runs a WMI query through
 * ManagementObjectSearcher and adds to that shared object. LogSystemReport then formats the result
 * with a localized template and logs it as information. It adds a warning above 64 cores, and any
 * exception from the gathering or formatting becomes a warning instead.
 */
namespace SystemReport;
using Resources2;

using Engine.Utility.Language;
using Ingest.Services;
using MI2Database;
using System;
using System.Management;

internal class SystemReporter
{

    public static void LogSystemReport()
    {
        IObmenoLanguageProvider lang = ServiceLocator.GetService<IObmenoLanguageProvider>();
        IReportRepository ir = ServiceLocator.GetService<IReportRepository>();
        // This text is the title for every entry written below, including the warning logged from
        // the catch block.
        string message = lang.GetStatement(CryptoHelper.DecryptPayloadText(13720), CryptoHelper.DecryptPayloadText(13738));
        try
        {
            SystemInfo machineInformation = GetSystemInfo();
            string statement = lang.GetStatement(CryptoHelper.DecryptPayloadText(642), CryptoHelper.DecryptPayloadText(41358));
            ir.Information(message, string.Format(statement, machineInformation.ProcessorName, machineInformation.ProcessorCount, machineInformation.CoreCount, machineInformation.StorageSizeGb, machineInformation.GraphicsCards, machineInformation.AppVersion));
            // The warning is logged only above 64 cores. Integer division keeps half the excess,
            // so 72 cores gives (72 - 64) / 2 = 4 and 73 also gives 4.
            if (machineInformation.CoreCount > 64)
            {
                int coresToDisable = (machineInformation.CoreCount - 64) / 2;
                string warning = lang.GetStatement(CryptoHelper.DecryptPayloadText(642), CryptoHelper.DecryptPayloadText(41382));
                ir.Warning(message, string.Format(warning, machineInformation.CoreCount, coresToDisable));
            }
        }
        catch (Exception ex)
        {
            // Any exception thrown by WMI queries, property reads or formatting lands here, so no
            // failure escapes to the caller.
            ir.Warning(message, string.Format(lang.GetStatement(CryptoHelper.DecryptPayloadText(642), CryptoHelper.DecryptPayloadText(16502)), ex.Message));
        }
    }

    private static SystemInfo GetSystemInfo()
    {
        SystemInfo machineInformation = new SystemInfo();
        GetProcessorInfo(machineInformation);
        GetStorageSize(machineInformation);
        GetGraphicsCards(machineInformation);
        machineInformation.AppVersion = Engine.ElnenorIngestSettings.Version;
        return machineInformation;
    }

    /// <summary>
    /// ProcessorCount counts every object the query returns, and CoreCount sums the per-object
    /// values. ProcessorName is overwritten on each pass, so the last object's name is the one
    /// kept.
    /// </summary>
    private static void GetProcessorInfo(SystemInfo machineInformation)
    {
        using (ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(CryptoHelper.DecryptPayloadText(41406)))
        {
            foreach (ManagementObject managementObject in managementObjectSearcher.Get())
            {
                // Unlike the core-count read, this value gets no null check. An exception here is
                // handled by the catch in LogSystemReport.
                machineInformation.ProcessorName = managementObject[CryptoHelper.DecryptPayloadText(6292)].ToString();
                machineInformation.ProcessorCount++;
                object propertyValue = managementObject.GetPropertyValue(CryptoHelper.DecryptPayloadText(41468));
                if (propertyValue != null)
                {
                    machineInformation.CoreCount += Convert.ToInt32(propertyValue);
                }
            }
        }
    }

    private static void GetStorageSize(SystemInfo machineInformation)
    {
        // 2^30 bytes per gigabyte. Rounding up per device means a 500,107,862,016-byte disk gives
        // 465.76, which is reported as 466.
        double bytesPerGb = 1.073741824E+09;
        using (ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(CryptoHelper.DecryptPayloadText(41494)))
        {
            foreach (ManagementObject managementObject in managementObjectSearcher.Get())
            {
                object propertyValue = managementObject.GetPropertyValue(CryptoHelper.DecryptPayloadText(41566));
                if (propertyValue != null)
                {
                    double value = Math.Ceiling(Convert.ToDouble(propertyValue) / bytesPerGb);
                    // Sizes from all returned devices are added together, each rounded up first.
                    machineInformation.StorageSizeGb += (int)value;
                }
            }
        }
    }

    private static void GetGraphicsCards(SystemInfo machineInformation)
    {
        using (ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(CryptoHelper.DecryptPayloadText(41586)))
        {
            foreach (ManagementObject managementObject in managementObjectSearcher.Get())
            {
                object propertyValue = managementObject.GetPropertyValue(CryptoHelper.DecryptPayloadText(6292));
                if (propertyValue != null)
                {
                    string value = propertyValue.ToString();
                    // The break stops the loop at the first name that contains any of the three
                    // substrings, so at most one name is ever appended. If no name matches,
                    // GraphicsCards stays null.
                    if (value.Contains(CryptoHelper.DecryptPayloadText(41660)) || value.Contains(CryptoHelper.DecryptPayloadText(41676)) || value.Contains(CryptoHelper.DecryptPayloadText(41686)))
                    {
                        machineInformation.GraphicsCards += value + CryptoHelper.DecryptPayloadText(516);
                        break;
                    }
                }
            }
        }
        // The null check covers the case where nothing matched. When the string ends with the
        // appended separator, its final character is dropped.
        if (machineInformation.GraphicsCards != null && machineInformation.GraphicsCards.EndsWith(CryptoHelper.DecryptPayloadText(516)))
        {
            machineInformation.GraphicsCards = machineInformation.GraphicsCards.Remove(machineInformation.GraphicsCards.Length - 1);
        }
    }

    private class SystemInfo
    {
        public string ProcessorName;
        public int ProcessorCount;
        public int CoreCount;
        public string GraphicsCards;
        public int StorageSizeGb;
        public string AppVersion;
    }
}
