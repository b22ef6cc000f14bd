/*
 * Relays encoder notifications to subscribers: encoder code calls the Raise methods, and each one
 * forwards its arguments to the matching event with the encoder as sender. One shared object is
 * kept in a static field that the private constructor fills, so later reads of Instance return the
 * same object and its subscriber lists. Handlers run synchronously on the thread that calls Raise.
 */
using Engine.Settings;
using IngestCoreLib;
using System;
using System.Runtime.CompilerServices;

namespace Engine.Encoding
{
    internal class IngestEncoderEvents : IIngestEncoderEvents
    {
        /// <summary>
        /// otherwise the garbage collector will reclaim the memory of the this class, arrrgh
        /// </summary>
        private static IngestEncoderEvents m_Instance;

		/// <summary>
		/// On the first read m_Instance is null, so a new object is built and its constructor
		/// stores itself; every later read takes the first branch and returns that same object.
		/// </summary>
		public static IngestEncoderEvents Instance
        {  
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				if(m_Instance != null)
				{
					return m_Instance;
				}
				return new IngestEncoderEvents();
			}	
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private IngestEncoderEvents()
		{
			// Storing the object here keeps it reachable and shared by all readers of Instance.
			m_Instance = this;
		}

		public event EventHandler<SourceEventArgs> OnSourceAdded;
		public event EventHandler<SourceEventArgs> OnSourceRemoved;
		public event EventHandler<ParameterEventArgs> OnSourceParameterUpdate;
		public event EncoderStateHandler OnEncoderState;
		public event EncoderStatistics OnEncoderStatistics;
		public event ProfileHandler OnProfileAdded;
		public event ProfileHandler OnProfileRemoved;
		public event ProfileHandler OnProfileEdited;
		public event RecordingModeHandler OnRecordingModeChanged;
		public event EventHandler<EncoderEventArgs> OnNameChanged;
		public event EventHandler<EncoderEventArgs> OnPreviewChanged;
		public event EventHandler<EncoderEventArgs> OnStreamingChanged;
		public event EventHandler<EncoderSignalEventArgs> OnVideoSignalStatusChanged;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void RaiseSourceAdded( IIngestEncoder enc, SourceEventArgs arg)
		{
			// With no subscribers the ?. skips the call. Otherwise each handler runs in
			// subscription order, and an exception from one stops the rest and reaches the caller
			// of this method.
			OnSourceAdded?.Invoke(enc, arg);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void RaiseSourceRemoved(IIngestEncoder enc, SourceEventArgs arg)
		{
			OnSourceRemoved?.Invoke(enc, arg);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void RaiseSourceParameterUpdate(IIngestEncoder enc, ParameterEventArgs arg)
		{
			OnSourceParameterUpdate?.Invoke(enc, arg);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void RaiseOnEncoderState(IIngestEncoder enc, _MIEncoderState state)
		{
			// The delegate is read once into a local, so the null check and the call use the same
			// subscriber list even if handlers are removed in between.
			var onEncoderStateEvent = OnEncoderState;
			onEncoderStateEvent?.Invoke(enc, state);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void RaiseOnEncoderStatistics(IIngestEncoder enc, IIngestProfile profile, ref _MICompressionStatistics statistics)
		{
			var statisticsEvent = OnEncoderStatistics;
			// ref passes the caller's statistics struct itself, so any change a handler makes is
			// seen by later handlers and by the caller.
			statisticsEvent?.Invoke(enc, profile, ref statistics);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void RaiseOnProfileAdded(IIngestEncoder enc, IIngestProfile profile)
		{
			var onProfileAdded = OnProfileAdded;
			onProfileAdded?.Invoke(enc, profile);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void RaiseOnProfileRemoved(IIngestEncoder enc, IIngestProfile profile)
		{
			var onProfileRemoved = OnProfileRemoved;
			onProfileRemoved?.Invoke(enc, profile);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RaiseOnProfileEdited(IIngestEncoder enc, IIngestProfile profile)
		{
			ProfileHandler onProfileEdited = OnProfileEdited;
			onProfileEdited?.Invoke(enc, profile);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void RaiseOnRecordingModeChanged(IIngestEncoder enc, MI2EncoderRecordingMode newMode)
		{
			var onRecordingModeChanged = OnRecordingModeChanged;
			onRecordingModeChanged?.Invoke(enc, newMode);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void RaiseOnNameChanged(IIngestEncoder enc, EncoderEventArgs arg)
		{
			OnNameChanged?.Invoke(enc,arg);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void RaiseOnPreviewChanged(IIngestEncoder enc, EncoderEventArgs arg)
		{
			OnPreviewChanged?.Invoke(enc,arg);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void RaiseOnStreamingChanged(IIngestEncoder enc, EncoderEventArgs arg)
		{
			OnStreamingChanged?.Invoke(enc,arg);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void RaiseOnVideoSignalStatusChanged(IIngestEncoder enc, bool isExists)
		{
			// Because of ?., the argument object is built only when at least one handler is
			// subscribed, and a new one is made for each raise.
			OnVideoSignalStatusChanged?.Invoke(enc, new EncoderSignalEventArgs(enc, isExists));
		}
	}
}
