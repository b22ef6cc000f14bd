using System;

namespace Engine.Events {
	/// <summary>
	/// EventBase : ã¤ãã³ãã®ãã¼ã¹ã¯ã©ã¹
	/// </summary>
	public class EventBase {
		/// <summary>ã¤ãã³ãçºçæ</summary>
		public DateTime EventTime {
			get;
			protected set;
		}

		/// <summary>ã¤ãã³ãã¿ã¤ã</summary>
		public ObmenoEventType EventType {
			get;
			protected set;
		}

		/// <summary>
		/// ã³ã³ã¹ãã©ã¯ã¿
		/// </summary>
		public EventBase() {
			// Local time, taken at construction. Subclasses may reassign both values through the
			// protected setters.
			EventTime = DateTime.Now;
			EventType = ObmenoEventType.Info;
		}
	} // end of class EventBase



	/// <summary>
	/// å¦çå®äºã¤ãã³ãã¯ã©ã¹
	/// </summary>
	public class SystemLoadCompletedEvent : EventBase {
		/// <summary>
		/// ã³ã³ã¹ãã©ã¯ã¿
		/// </summary>
		public SystemLoadCompletedEvent() {

		}
	} // end of class SystemLoadCompletedEvent



	/// <summary>
	/// ã¢ããªåæåå®äºã¤ãã³ãã¯ã©ã¹
	/// </summary>
	public class SystemInitializationCompletedEvent : EventBase {
		/// <summary>
		/// ã³ã³ã¹ãã©ã¯ã¿
		/// </summary>
		public SystemInitializationCompletedEvent() {
		}
	} // end of class SystemInitializationCompletedEvent

}
