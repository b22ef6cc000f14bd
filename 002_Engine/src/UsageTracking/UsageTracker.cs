/*
 * Stores a launch counter and an accumulated run time, in milliseconds, under one registry key. It
 * reports whether each stays below its limit. The limits read fields that are only set by
 * IncrementLaunchCount and SaveUsage, so both checks return true until those have run.
 */
namespace UsageTracking;
using Resources2;

using Microsoft.Win32;
using System;

internal class UsageTracker
{
    private int startTime;
    private int attempts;
    private long totalTime;
    private long oldTotalTime;

    public bool Duration
    {
        get
        {
            // 2,592,000,000 ms equals 30 days of accumulated Environment.TickCount time.
            var maxTotalTime = 2592000000L;
            bool result = totalTime < maxTotalTime;
            return result;
        }
    }

    public UsageTracker()
    {
        startTime = Environment.TickCount;
        // A missing value reads as the default 0. A missing key returns null, which Convert also
        // turns into 0.
        oldTotalTime = Convert.ToInt64(Registry.GetValue(CryptoHelper.DecryptPayloadText(41700), CryptoHelper.DecryptPayloadText(41800), 0));
    }

    public void IncrementLaunchCount()
    {
        attempts = Convert.ToInt32(Registry.GetValue(CryptoHelper.DecryptPayloadText(41700), CryptoHelper.DecryptPayloadText(41816), 0));
        attempts++;
        Registry.SetValue(CryptoHelper.DecryptPayloadText(41700), CryptoHelper.DecryptPayloadText(41816), attempts);
    }

    public void SaveUsage()
    {
        // Adds this session's elapsed ticks to the total loaded in the constructor. This also
        // refreshes the field that Duration checks.
        totalTime = oldTotalTime + (Environment.TickCount - startTime);
        Registry.SetValue(CryptoHelper.DecryptPayloadText(41700), CryptoHelper.DecryptPayloadText(41800), totalTime);
    }

    public bool WithinLaunchLimit()
    {
        // Compares the count set by IncrementLaunchCount. The 500th launch still counts as within
        // the limit, and the 501st does not.
        var maxLaunches = 500;
        bool result = attempts < maxLaunches;
        return result;
    }
}
