/*
 * Defines the contract for driving an external device and following its state. Commands such as
 * Open, SetMode and Shuttle return a Result, and GetMode and GetTimecode also hand back their
 * value through an out parameter. Read-only properties expose the time code, mode, in and out
 * points, preroll and connection state, while the events announce changes to them. SetTimecode
 * also takes the mode to switch to once the time code is set. Because the interface extends
 * IDisposable, whoever holds an instance is expected to dispose it.
 */
using System;

namespace Engine.ExternalDevice
{
  public interface IDeviceControl : IDisposable
  {
    event EventHandler OnTimeCodeChange;

    event EventHandler OnModeChange;

    event EventHandler OnInChanged;

    event EventHandler OnOutChanged;

    event EventHandler OnInCapture;

    event EventHandler OnOutCapture;

    event EventHandler OnMakeCurrentIn;

    event EventHandler OnMakeCurrentOut;

    event EventHandler Opened;

    event EventHandler Closed;

    event EventHandler DeviceChanged;

    event EventHandler NotRespondingChanged;

    Result Open();

    Result Close();

    Result Reset();

    Result SetMode(DeviceMode _mode);

    Result SetTimecode(Utility.TimeCode _timecode, DeviceMode _modeafterset);

    Result GetMode(out DeviceMode _mode);

    Result GetTimecode(out Utility.TimeCode _timecode);

    void UpdateTimeCode();

    Utility.TimeCode Time
    {
      get;
    }

    DeviceMode Mode
    {
      get;
    }

    Utility.TimeCode In
    {
      get;
    }

    Utility.TimeCode Out
    {
      get;
    }

    int Preroll
    {
      get;
    }

    bool IsOpen
    {
      get;
    }

    bool NotResponding
    {
      get;
    }

    string PortName
    {
      get;
    }

    string DeviceName
    {
      get;
    }

    Result DoRegularWork();

    Result SetCurrentIn();

    Result SetCurrentOut();

    Result Shuttle(double _value);

    void SetInOut(Utility.TimeCode inTC, Utility.TimeCode outTC);

    void ReDetectOut();
  }
}
