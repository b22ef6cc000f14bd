/*
 * Contract for a batch recorder that works through a BatchRecordList using an ingest encoder and
 * device control. It exposes list editing and reordering, start and stop, the record start and
 * start timecodes, the insert or assemble mode, settings, and import and export to a file.
 */
using System;
using System.Windows.Forms;
using Engine.Encoding;
using Engine.ExternalDevice;
using Engine.Settings;
using Engine.Utility;
using IngestCoreLib;

namespace Ingest.Batch.BatchRecord
{
   public interface IBatchRecorder
   {
		event EventHandler DeviceControlChanged;
      /// <summary>
      /// Passes the recorder and its new running state.
      /// </summary>
      event Action<IBatchRecorder, bool> IsRunningChanged;
      BatchRecorderSettings Settings { get; set; }

	   IIngestEncoder IngestEncoder { get; }
	   IDeviceControl DeviceControl { get; }

	   BatchRecordList Items { get; }
		double Framerate { get; }

		bool IsRunning { get; }
		TimeCode RecordStart { get; set; }
		MI2TapeRecordTCMode RecordTCMode { get; set; }
		TimeCode StartTC { get; set; }
      Control Invoker { set; }

      BatchRecordItem AddNewItem();
		void Add(BatchRecordItem item);
		void Remove(int[] indices);
		bool Clear();
	   bool MoveDown(int index);
	   bool MoveUp(int index);


		bool Start();
      bool Stop();
      void Reset();
		void Dispose();
      void ShowSettings();

		bool Import(string filePath);
		void Export(string filePath);
   }
}
