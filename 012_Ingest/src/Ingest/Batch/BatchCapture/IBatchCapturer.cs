/*
 * Contract for a batch capturer that owns a list of CaptureItem entries, a device control and
 * settings, and raises request events around capture steps such as new tape, start, pause, split
 * and stop. Capture and Abort return a Result, and Import and Export persist the list to a file.
 */
using System;
using System.ComponentModel;
using Engine.ExternalDevice;
using Engine.Settings;

namespace Ingest.Batch.BatchCapture
{
   public interface IBatchCapturer
   {
		/// <summary>
		/// These handlers receive the capturer, the current item and CancelEventArgs, so a handler
		/// can set Cancel to veto the step.
		/// </summary>
		event BatchCaptureEventHandler OnRequestNewTape;
		event BatchCaptureEventHandler OnRequestStart;
		event BatchCaptureEventHandler OnRequestPause;
		event CancelEventHandler OnRequestCapture;
		event CancelEventHandler OnRequestAbort;
      event BatchCaptureEventHandler OnRequestSplit;
		event BatchCaptureEventHandler OnRequestStop;
      event EventHandler OnDeviceControlChanged;
      event EventHandler OnStateChange;
      event EventHandler OnCaptureListChanged;
      event Action<IBatchCapturer> SettingsChanged;

      Engine.Settings.BatchCaptureSettings Settings { get; set; }
      CaptureList CaptureList { get; set; }
      CaptureItem CurrentItem { get; }

      IDeviceControl DeviceControl { get; set; }

      BatchState State { get; }

      bool SupportsEncoderAutoManage { get; }

      CaptureItem AddNewItem();
      void Remove(CaptureItem item);
      void Remove(int[] indices);
      bool Clear();

      Result Capture();
      Result Abort();
		void Reset();
      void ShowSettings();
      void Suicide();

      void Export(string _targetFile);
      bool Import(string _sourceFilename);
   }
}
