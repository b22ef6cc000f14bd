using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Elnenor.Utility
{
	#region Class
	//*****************************************************************************
	//*****************************************************************************
	//*****************************************************************************
	//                           CASCarrier.cs 
	//*****************************************************************************
	//*****************************************************************************
	//*****************************************************************************
	/// <summary>
	/// Provides communitcation between client-server applications
	/// </summary>
	#endregion Class
	public partial class CASCarrier : IDisposable
	{
		#region Region Public
		#region Enum
		#region ExceptionType
		//===============================================================================
		//                             ExceptionType
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Operations that Carrier can throw to the programmer
		/// </summary>
		//-------------------------------------------------------------------------------
		public enum ExceptionType
		{
			Disconnected=0,
			AlreadyOpen=2,
			ConnecitonNotFound=4
		}
		/// <summary>
		/// What the carrier throws to the programmer: the kind of failure and the connection it
		/// happened on
		/// </summary>
		public class CarrierException : Exception
		{
			public readonly ExceptionType Type;
			public readonly ConnectionInfo Connection;

			public CarrierException(ExceptionType type, ConnectionInfo connection)
				: base(type.ToString() + ": " + connection.ToString())
			{
				Type = type;
				Connection = connection;
			}
		}
		#endregion ExceptionType
		#region CommunicationEvents
		//===============================================================================
		//                         CommunicationEvents
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Events that carrier can develop
		/// </summary>
		//-------------------------------------------------------------------------------
		public enum CommunicationEvents
		{
			DataAppeared=0,
			ClientAccepted=2,
			Disconnected=4,
			ReceiveCompleted=8,
			BeginReceive=16,
			BeginSend=32,
			SendCompleted=64,
			ConnectionMade=128,
			ConnectionFailed=256

		}
		#endregion CommunicationEvents
		#region ConnectionType
		//===============================================================================
		//                             ConnectionType
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Socket Types where if client that socket is connected to a server so its stream 
		/// and socket type 
		/// </summary>
		//-------------------------------------------------------------------------------
		public enum ConnectionType
		{
			Nothing,
			Server,
			Client
		}
		#endregion ConnectionType
		#region Operations
		//===============================================================================
		//                                 Operations
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Operations that can work on a stream  where those operartions must be 
		/// performed on different thread  or handled by .Net socket itself
		/// </summary>
		//-------------------------------------------------------------------------------
		public enum Operations
		{
			Nothing=0,
			Receiving=2,
			Sending=4,
			Connecting=8,
			Accepting=16,
			Listening=32
		}
		#endregion Operations
		#region OperationModes
		//===============================================================================
		//                             OperationModes
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Operation modes receiving and sending can be blocking or nonblocking ; if we 
		/// use CCaCarrier as blocking everything will be cool; when we set that use can 
		/// not do any thins unless function( client or server) handlings are finished. If 
		/// we set that to nonblocking usage of those functions will get control of message
		/// to application right away; after that we can do any job in main thread and both
		/// client and server function can return code of operation completed and received
		/// buffer by posting some message
		/// </summary>
		//-------------------------------------------------------------------------------
		public enum OperationModes
		{
			Blocking,
			NonBlocking
		}
		#endregion
		#endregion Enum

		#region Socket Library
		#region class NeoCache
		//===============================================================================
		//                             NeoCache
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		///	Cache class for sockets that can listen connections and connections of clients
		/// become observed when things go wrong
		/// </summary>
		//-------------------------------------------------------------------------------
		public class NeoCache
		{
			private Socket m_Socket;
			public Socket Socket
				{
				get {return m_Socket;}
				set { m_Socket = value; }
			}

			private Thread m_AcceptThread;
			public Thread AcceptThread
			{
				get { return m_AcceptThread; }
				set { m_AcceptThread = value; }
			}

			private bool m_IsListening;
			public bool IsListening
			{
				get { return m_IsListening; }
				set { m_IsListening = value; }
			}

			private ManualResetEvent m_Synchronizer;
			public ManualResetEvent Synchronizer
			{
				get { return m_Synchronizer; }
				set { m_Synchronizer = value; }
			}

			private string m_IP;
			public string IP
			{
				get {return m_IP;}
				set { m_IP = value; }
			}

		}
		#endregion class NeoCache
		#region struct ConnectionInfo
		//===============================================================================
		//                             ConnectionInfo
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Holds information which is meaningful to relavent applications for a connection 
		/// </summary>
		//-------------------------------------------------------------------------------
		public struct ConnectionInfo
		{
			public int Port;
			public string IP;
			public string Name;
			public ConnectionType connectionType;
			public int index;

			public System.Int64 Order;
			public string ID;
			public int BytesCountInQue;
			public Operations Operation;
			#region Methods
			#region Public
			#region ToString
			public override string ToString()
			{
				return connectionType.ToString( ) + ";" + 
					IP + ";" + Port.ToString( ) + ";" + 
					index.ToString( ) + ";" + Order.ToString( );
			}
			#endregion ToString
			#endregion Public
			#endregion Methods
		}
		#endregion struct ConnectionInfo
		#region struct ConnectionInfoEx
		//===============================================================================
		//                        ConnectionInfoEx
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Cahce class to hold things about connection like buffer bytesToReceive byte 
		/// sizes sockets  and worker flags and status information
		/// </summary>
		//-------------------------------------------------------------------------------
		public struct ConnectionInfoEx
		{
			// connection info
			public ConnectionInfo connectionInfo;
			// receive buffer
			public byte[] ReceiveBuffer;
			// how many of bytes to send
			public int BytesCountToSend;
			// how many of bytes to receive
			public int ByteCountToReceive;
			// how many of bytes really received
			public int ReceivedByteCount;
			// number of bytes sent
			public int SendByteCount;
			// socket object of client
			public Socket socket;
			// is ther any peeking on cleint to receive data but not push it from Queue
			public bool IsPeeking;
			// Is this connection alive
			public bool IsAlive;
			// a synchronizatior handle to lock while  writing on client
			public ManualResetEvent SendEvent;
			// a synchronizatior handle to lock while  reading from client
			public ManualResetEvent ReceiveEvent;
			public Socket AcceptSocket;
			public string AcceptSocketIP;
		}
		#endregion struct ConnectionInfoEx
		#region Operations
		//===============================================================================
		//                                 CCaCarrier
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// CCaCarrier class holds all informations about connections  and has all methods 
		/// to communicate among client and servers; it is public class so applications 
		/// should use those methds to communicate with each other without considering 
		/// any stuff about connection things,sockets and things...
		/// </summary>
		//-------------------------------------------------------------------------------
		#region events
		//***************************************************************
		//                  Class Properties
		//***************************************************************
		public delegate void CommunicationEventEventHandler( object sender, CommunicationEvents eventType, ConnectionInfo connectionInfo );
		public event CommunicationEventEventHandler CommunicationEvent;
		#endregion
		#region variables
		//***************************************************************
		//                  Class Globals
		//***************************************************************
		/// <summary>
		/// Address splitter for IP address
		/// </summary>
		private static readonly char[] IPSeparator;

		private bool m_IsPeeking;
		private bool m_isClosingNow;
		private Thread m_PeekListenerThread;
		private int m_iPort;
		private ConnectionInfoEx[] m_Connections;
		private int m_ConnectionCount;
		private int m_MaxElementNumber;
		private int m_RealConnectionCount;

		private ManualResetEvent m_PeekEvent;
		private ManualResetEvent m_SendEvent;
		private ManualResetEvent m_ConnectEvent;
		// synchronization handles for the full name and ip history lookups
		static ManualResetEvent m_HistoryFullNameEvent;
		static ManualResetEvent m_HistoryIPEvent;
		private List<NeoCache> m_Sockets;
		private bool m_isServer;
		#endregion variables
		#region properties
		#region IsServer
		//===============================================================================
		//                             IsServer
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Indicates whether the carrier has opened server sockets
		/// </summary>
		//-------------------------------------------------------------------------------
		public bool IsServer
		{
			get {return m_isServer;}
			set {m_isServer=value;}
		}
		#endregion IsServer
		#region Index
		//===============================================================================
		//                             Index
		//===============================================================================
		public ConnectionInfoEx this[int Index]
		{
			get
			{
				return m_Connections[Index];
			}
		}
		#endregion Index
		#region Port
		//===============================================================================
		//                             Port
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// port that is used for carrier server to listen
		/// </summary>
		//-------------------------------------------------------------------------------
		public int Port
		{
			get{return m_iPort;}
			set
			{
				// Only ports above 1024 are accepted, and anything else throws. Listen checks the
				// same bound before it starts accepting.
				if (value>1024)
					m_iPort=System.Math.Abs(value);
				else
					throw new Exception("Port number should be greater thn 1024");

			}
		}
		#endregion Port
		#region LastIndex
		//===============================================================================
		//                             LastIndex
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Returns highes index
		/// </summary>
		//-------------------------------------------------------------------------------
		public int LastIndex
		{
			get{return m_MaxElementNumber;}
		}
		#endregion LastIndex
		#endregion properties
		#region Operations
		#region public
		#region CASCarrier
		//===============================================================================
		//                             CASCarrier
		//===============================================================================
		public CASCarrier(int maxConnectionCount)
		{
			m_Sockets=new List<NeoCache>();

			m_synchIndex=new object();
			m_synchAcceptAndConnect=new object();

			m_ConnectionCount=maxConnectionCount;
			m_Connections= new ConnectionInfoEx[m_ConnectionCount];
			m_SendEvent=new ManualResetEvent(true);
			m_ConnectEvent=new ManualResetEvent(true);

			m_PeekEvent=new ManualResetEvent(false);
			m_DisconnectEvent=new ManualResetEvent(true);

			m_isClosingNow=false;
		}
		#endregion CASCarrier
		#region Names
		//===============================================================================
		//                             Names
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Read / Write logical connection names
		/// </summary>
		//-------------------------------------------------------------------------------
		public string Names(int Index,string newName)
		{
			if(Index <= m_MaxElementNumber)
				if(m_Connections[Index].IsAlive==false)
					return null;

			if(newName == null)
				return m_Connections[Index].connectionInfo.Name;
			return m_Connections[Index].connectionInfo.Name=newName;
		}
		#endregion Names
		#region Open
		//===============================================================================
		//                             Open
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Creates carrier server to accept connection requests from other carrier servers
		/// </summary>
		//-------------------------------------------------------------------------------
		public void Open(int port, bool listen, List<string> ips)
		{
            // A port of 0 means the first free port from GetAvailablePort is used.
            if(port==0)
				Port=GetAvailablePort();
			else
				Port=port;

			foreach(string ip in ips)
			{
				Socket socket = new Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);
				// An entry "first-last" is a range of client addresses: the socket listens on every
				// address and AcceptCallback admits only clients within the range.
				IPEndPoint endPoint = new IPEndPoint(ip.Contains("-") ? IPAddress.Any : IPAddress.Parse(ip),Port);
				// Bind happens here. Listen on the socket is called later, on the accept thread.
				socket.Bind(endPoint);
			
				NeoCache neo=new NeoCache();
				neo.IP=ip;
				neo.Socket=socket;
				m_Sockets.Add(neo);

				if(listen)
				{
					Thread nw=Listen(neo);
					neo.AcceptThread=nw;
				}
			
				// Gives each accept thread time to reach Listen before the next address is bound.
				Thread.Sleep(250);

				IsServer=true;
			}
		}	
		#endregion Open
		#region StopListen
		//===============================================================================
		//                             StopListen
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Stops listen thread of the Carrier
		/// </summary>
		//-------------------------------------------------------------------------------
		public void StopListen()
		{
			foreach(NeoCache neo in m_Sockets)
			{
				if(neo.AcceptThread!=null)
					if(neo.AcceptThread.IsAlive)
					{
						neo.AcceptThread.Abort();
					}
				neo.IsListening=false;
			}
		}

		//===============================================================================
		//                             StopPeeking
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Stops peek thread of the Carrier
		/// </summary>
		//-------------------------------------------------------------------------------
		public void StopPeeking()
		{
			try
			{
				if(m_PeekListenerThread!=null)
					if(m_PeekListenerThread.IsAlive)
					{
						m_PeekListenerThread.Abort(m_PeekListenerThread.ThreadState);
					}

				m_IsPeeking=false;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		#endregion StopListen
		#region Listen
		//===============================================================================
		//                                  Listen
		//===============================================================================
		public Thread Listen(NeoCache cache)
		{
			// Throws if the cache is already listening. Otherwise it creates or replaces the
			// accept thread according to its ThreadState. A ThreadStateException while starting it
			// is ignored.
			if(cache.IsListening==false)
			{
				if(Port>1024)
				{
					if(cache.AcceptThread ==null)
					{
						cache.AcceptThread=new Thread(new ParameterizedThreadStart(AcceptListener));
                        cache.AcceptThread.Name="Accepting Thread";
                        cache.AcceptThread.IsBackground=true;
						cache.IsListening=true;
					}
					cache.IsListening=true;

					try
					{
						// The Background flag is masked off, and a thread that has ended however it ended
						// (e.g. Stopped|AbortRequested after StopListen) counts as Stopped and is replaced.
						ThreadState state=cache.AcceptThread.ThreadState & ~ThreadState.Background;
						if((state & (ThreadState.Stopped | ThreadState.Aborted))!=0)
							state=ThreadState.Stopped;
                        switch(state)
						{
							case ThreadState.Aborted: 
								cache.AcceptThread=new Thread(new ParameterizedThreadStart(AcceptListener));
								cache.AcceptThread.Name="Accepting Thread";
								cache.AcceptThread.IsBackground=true;
								cache.AcceptThread.Start(cache);
								break;
							case System.Threading.ThreadState.AbortRequested: 
								cache.AcceptThread=new Thread(new ParameterizedThreadStart(AcceptListener));
						        cache.AcceptThread.IsBackground=true;
								cache.AcceptThread.Name="Accepting Thread";
								cache.AcceptThread.Start(cache);
								break;
							case System.Threading.ThreadState.Stopped: 					
								cache.AcceptThread=new Thread(new ParameterizedThreadStart(AcceptListener));
								cache.AcceptThread.Name="Accepting Thread";
								cache.AcceptThread.IsBackground=true;
								cache.AcceptThread.Start(cache);
								break;
							case ThreadState.StopRequested: 				
								cache.AcceptThread.Start(cache);
								break;
							case ThreadState.Unstarted: 
								cache.AcceptThread.Start(cache);
								break;
							case ThreadState.SuspendRequested: 			
								break;
							case ThreadState.WaitSleepJoin: 
								break;
							case ThreadState.Suspended: 
								break;
							default:										
								cache.AcceptThread.Start(cache);
								break;
						}
					}
					catch(System.Threading.ThreadStateException)
					{
                    }
				}
				else
				{
					throw new Exception("Carrier Close port is not set !!!");
				}
			}
			else
			{
				throw new Exception( "Always Listening" );
			}
			return cache.AcceptThread;
		}
		#endregion Listen

		#endregion public
		#region protected
		#region AcceptListener
		//===============================================================================
		//                             AcceptListener
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Thread method for accepting connections from other sockets
		/// </summary>
		//-------------------------------------------------------------------------------
		protected void AcceptListener(object cache)
		{
			NeoCache neo=cache as NeoCache;

			neo.Synchronizer=new ManualResetEvent(false);
			// The backlog equals the connection capacity given to the constructor.
			neo.Socket.Listen(m_ConnectionCount);
			try
			{
				do
				{
					// BeginAccept is posted once per pass. The thread then waits until
					// AcceptCallback or Dispose sets Synchronizer, so at most one accept is
					// pending per listening socket.
					neo.Synchronizer.Reset();
					neo.Socket.BeginAccept(new AsyncCallback(AcceptCallback),neo);
					neo.Synchronizer.WaitOne();
				}while(neo.IsListening);			
			}
			catch(Exception)
			{
            }
		}
		#endregion AcceptListener

		#region AcceptCallback
		//===============================================================================
		//                             AcceptCallback
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Callback method after any connection request has arrived
		/// </summary>
		//-------------------------------------------------------------------------------
		private object m_synchIndex;
		/// <summary>
		/// Returns the first slot whose IsAlive is false below m_MaxElementNumber. If every slot is
		/// in use, it grows the used range by one, up to the capacity given to the constructor, and
		/// then throws. Runs under m_synchIndex so two accepts or connects never take the same
		/// slot.
		/// </summary>
		private int setIndex()
		{
			lock(m_synchIndex)
			{
				int i;
				for(i=0;i<m_MaxElementNumber;i++)
					if(m_Connections[i].IsAlive==false)
						break;

				// No free slot below the high-water mark. Take the next one, so with 3 slots used
				// and capacity 5 this returns 3 and raises the mark to 4.
				if(i==m_MaxElementNumber)
				{
					// The array was sized in the constructor and is never grown, so capacity is a
					// hard limit.
					if(m_MaxElementNumber==m_ConnectionCount)
						throw new Exception("Max connection count reached");
					m_MaxElementNumber++;
				}
				return i;
			}
		}

		private object m_synchAcceptAndConnect;
		/// <summary>
		/// Runs on a pool thread once for each BeginAccept. It fills a free slot with the accepted
		/// socket and always sets the listener's Synchronizer, on both success and failure, so
		/// AcceptListener can post the next BeginAccept.
		/// </summary>
		protected void AcceptCallback(IAsyncResult asyncResult)
		{
			// Shares its lock with Connect, so a slot is claimed and filled by only one of the two
			// at a time.
			lock(m_synchAcceptAndConnect)
			{
				// After Dispose sets m_isClosingNow, callbacks from closed listening sockets are
				// ignored and no slot is touched.
				if(!m_isClosingNow)
				{
						
					// Holds current index to write variable to Accepted Connection table
					int i=0;
					try
					{
						// Set current index of the table
						i=setIndex();
						// Seting connection status variables
						m_Connections[i].socket=((NeoCache)asyncResult.AsyncState).Socket.EndAccept(asyncResult);
						if(!IsInRange(((NeoCache)asyncResult.AsyncState).IP,((IPEndPoint)m_Connections[i].socket.RemoteEndPoint).Address))
						{
							m_Connections[i].socket.Close();
							throw new CarrierException(ExceptionType.Disconnected,m_Connections[i].connectionInfo);
						}
						
						// The remote side opened this connection, so from here it is recorded as
						// Client. Connect records outgoing links as Server.
						m_Connections[i].connectionInfo.connectionType=ConnectionType.Client;
						m_Connections[i].connectionInfo.IP=((IPEndPoint)m_Connections[i].socket.RemoteEndPoint).Address.ToString();
						m_Connections[i].connectionInfo.Port=((IPEndPoint)m_Connections[i].socket.RemoteEndPoint).Port;
						m_Connections[i].connectionInfo.Name=m_Connections[i].connectionInfo.IP+"-"+m_Connections[i].connectionInfo.Port.ToString();	
						// A new GUID per connection lets IsOnline tell a reused slot from the
						// connection that held it before.
						m_Connections[i].connectionInfo.ID=Guid.NewGuid().ToString();
						System.DateTime dt=System.DateTime.Now;
						// Order is Ticks scaled by 1000 plus the millisecond, so later connections
						// get larger values. Example: Ticks 100 and Millisecond 7 give 100007.
						m_Connections[i].connectionInfo.Order=dt.Ticks*1000+dt.Millisecond;
						m_Connections[i].connectionInfo.Operation=Operations.Nothing;
						m_Connections[i].connectionInfo.index=i;
						m_Connections[i].IsPeeking=false;
						m_Connections[i].IsAlive=true;
						
						// A reused slot may still hold events from its last owner. Setting them
						// first releases any thread still waiting before they are closed and
						// replaced.
						if(m_Connections[i].SendEvent!=null)
						{
							m_Connections[i].SendEvent.Set();
							m_Connections[i].SendEvent.Close();
						}
						if(m_Connections[i].ReceiveEvent!=null)
						{
							m_Connections[i].ReceiveEvent.Set();
							m_Connections[i].ReceiveEvent.Close();
						}
						m_Connections[i].SendEvent=new ManualResetEvent(true);
						m_Connections[i].ReceiveEvent=new ManualResetEvent(true);
						m_Connections[i].AcceptSocket=((NeoCache)asyncResult.AsyncState).Socket;
						m_Connections[i].AcceptSocketIP=((NeoCache)asyncResult.AsyncState).IP;
					}
					catch(Exception)
					{
						// EndAccept is tried again only to close a socket that may have been
						// accepted before the failure. Errors from that attempt are dropped.
						try
						{
							Socket socket=((NeoCache)asyncResult.AsyncState).Socket.EndAccept(asyncResult);
							socket.Close();
						}
						catch
						{
						}
						((NeoCache)asyncResult.AsyncState).Synchronizer.Set();
						return;
					}

					// Start peek thread
					StartPeeking();
					m_RealConnectionCount++;
					// raise event
					OnCommunicationEvent(this,CommunicationEvents.ClientAccepted,m_Connections[i].connectionInfo);
					// reset
					((NeoCache)asyncResult.AsyncState).Synchronizer.Set();
					// made peek available
					m_PeekEvent.Set();
				}
			}

		}
		#endregion AcceptCallback
				#region StartPeeking
		//===============================================================================
		//                             StartPeeking
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Starts peek thread of class
		/// </summary>
		//-------------------------------------------------------------------------------
		protected void StartPeeking()
		{
			m_IsPeeking=true;
			if(m_PeekListenerThread == null)
			{
				m_PeekListenerThread=new Thread(new ThreadStart(PeekListener));
				m_PeekListenerThread.Name = "Peek Listener";
			}

			try
			{
				switch(m_PeekListenerThread.ThreadState)
				{
					// A stopped or aborted Thread object cannot be restarted, so a new one is
					// built in its place.
					case ThreadState.Stopped:
						m_PeekListenerThread=new Thread(new ThreadStart(PeekListener));
						m_PeekListenerThread.Name = "Peek Listener";
						m_PeekListenerThread.Start();
						break;
					case ThreadState.StopRequested: 		
						m_PeekListenerThread.Start();
						break;
					case ThreadState.Suspended: 
						m_PeekListenerThread.Resume();
						break;
					case ThreadState.SuspendRequested: 			
						m_PeekListenerThread.Resume();
						break;
					case ThreadState.Unstarted: 
						m_PeekListenerThread.Start();
						break;
					// The thread is already parked on m_PeekEvent. Setting that event is enough to
					// wake it.
					case ThreadState.WaitSleepJoin:	
						break;
					case ThreadState.AbortRequested: 
						m_PeekListenerThread=new Thread(new ThreadStart(PeekListener));
						m_PeekListenerThread.Name = "Peek Listener";
						m_PeekListenerThread.Start();
						break;
                    case ThreadState.Aborted:
						m_PeekListenerThread=new Thread(new ThreadStart(PeekListener));
						m_PeekListenerThread.Name = "Peek Listener";
						m_PeekListenerThread.Start();
						break;						
					default:										
						break;

				}
			}
			catch(Exception)
			{
			}

		}
		#endregion StartPeeking
		//***************************************************************
		//                  Listen Client Methods
		//***************************************************************
		#region PeekListener
		//===============================================================================
		//                             PeekListener
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Peek Thread Listener for every connection
		/// </summary>
		//-------------------------------------------------------------------------------
		protected void PeekListener()
		{
		
			// initial peek go throw all connection established
			// and make them ready to do peek
			do
			{
				// if carrier is finished it is perfect mommnet to stop that but some method can set
				m_PeekEvent.Reset();

							
				// go throw all cleints
				for(int i=0;i<m_MaxElementNumber;i++)
				{
					// IsPeeking makes sure at most one peek is outstanding per connection.
					if(m_Connections[i].IsAlive && !m_Connections[i].IsPeeking)
					{
						// Skipped while a Receive is active, so the one-byte peek does not compete
						// with the caller's read.
						if((m_Connections[i].connectionInfo.Operation & Operations.Receiving) != Operations.Receiving)
						{
							m_Connections[i].ReceiveBuffer=new byte[1];
							m_Connections[i].IsPeeking=true;
							try
							{
								// SocketFlags.Peek leaves the byte in the socket buffer, so a
								// later Receive still reads it. The struct is boxed as the state,
								// so the callback sees a copy and works out the slot through
								// connectionInfo.index.
								m_Connections[i].socket.BeginReceive(m_Connections[i].ReceiveBuffer,0,1,System.Net.Sockets.SocketFlags.Peek,new AsyncCallback(PeekCallback),m_Connections[i]);
							}
							catch(SocketException)
							{
								Disconnect(m_Connections[i].connectionInfo);
                            }
							// add operation to queue
							m_Connections[i].connectionInfo.Operation=m_Connections[i].connectionInfo.Operation | Operations.Listening;

						}
					}
				}
				// Blocks until some path signals that the connection table or the read state has
				// changed.
				m_PeekEvent.WaitOne();
			}while(m_IsPeeking);
		}
		#endregion PeekListener

		#region PeekCallback
		//===============================================================================
		//                             PeekCallback
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Peek callback when any data arrives
		/// </summary>
		//-------------------------------------------------------------------------------
		protected void PeekCallback(IAsyncResult asyncResult)
		{
			if(m_isClosingNow==false)
				try
				{
					// The state is a snapshot taken when the peek was posted. The live table entry
					// is checked, because the slot may have been disconnected since then.
					if(m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].IsAlive)
					{
						if(((ConnectionInfoEx)(asyncResult.AsyncState)).socket.Available >0)
						{
							m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].connectionInfo.BytesCountInQue=((ConnectionInfoEx)(asyncResult.AsyncState)).socket.Available;
							m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].socket.EndReceive(asyncResult);			
							OnCommunicationEvent(this,CommunicationEvents.DataAppeared,m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].connectionInfo);
							// do not peek any more 
							m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].IsPeeking=false;
							// put operation queue
							m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].connectionInfo.Operation=Operations.Nothing;

						}
						else
							throw new SocketException(10054);
					}
				}
				catch(SocketException)
				{
					Disconnect(m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].connectionInfo);
                }
				catch(Exception)
				{
					Disconnect(m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].connectionInfo);
                }
				finally
				{
					// notify peek can run again 
					if(m_IsPeeking)
						m_PeekEvent.Set();
				}
		}
		#endregion PeekCallback

		//***************************************************************
		//                  Receive Methods
		//***************************************************************
		#region Receive
		//===============================================================================
		//                             Receive
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Receive a number of bytes ordered from any connection and call application 
		/// say reading is done or doing in blocking mode say only operation will read 
		/// what is asked 
		/// </summary>
		/// 
		/// Description:
		/// -When client sents data server has got the data into nic cards buffer if 
		/// serverclient reads the message and does someting on that,during that time it 
		/// calls recevice function to take other messages from nic card it finds out that
		/// it is locked by application,in that case other clients what to send message 
		/// must wait till it handles messages and call receive again, but all they are
		/// in critical section, errors can occur like ;  even connection can broken
		/// because it is out of syncdue to that reason we are not handling messages as
		/// socket itself handles it ; in server while we hcve gotsome messages 
		/// carrier carries those messages to arrival queue so our sockets do not handle
		/// messages that means non blocking into socket. But we also should design 
		/// receive functions so that we handle messages in blocking also independent
		/// from application thread, for this reasonwe crate thread for blocking 
		/// receive with its own callback function
		//-------------------------------------------------------------------------------
		public void Receive(ConnectionInfo connectionInfo,int nBytesToReceive,OperationModes operationMode)
		{
			if(m_isClosingNow==false)
			{
				// The index comes from the caller's ConnectionInfo copy, so it is checked against
				// the live table before use.
				if(connectionInfo.index>m_MaxElementNumber)
					throw new CarrierException(ExceptionType.ConnecitonNotFound,connectionInfo);

				if(m_Connections[connectionInfo.index].IsAlive==false)
					throw new CarrierException(ExceptionType.ConnecitonNotFound,connectionInfo);

				// lock client receive
				m_Connections[connectionInfo.index].ReceiveEvent.WaitOne();
				m_Connections[connectionInfo.index].ReceiveEvent.Reset();

				int num=0;
				short counter=0;
				// tell how much of bytes we need to receive
				m_Connections[connectionInfo.index].ByteCountToReceive=nBytesToReceive;
				// Setting Receiving tells the peek loop to leave this slot alone while the read is
				// in progress.
				m_Connections[connectionInfo.index].connectionInfo.Operation=m_Connections[connectionInfo.index].connectionInfo.Operation | Operations.Receiving;
				// we should create buffer with what we are going to receive					
				m_Connections[connectionInfo.index].ReceiveBuffer=new byte[m_Connections[connectionInfo.index].ByteCountToReceive];
				// raise event
				OnCommunicationEvent(this,CommunicationEvents.BeginReceive,m_Connections[connectionInfo.index].connectionInfo);

				// If it is blocking we are doing things here no other thread will call just this
				// thread blocks other application thread which calls Receive function
				if(operationMode==OperationModes.Blocking)
				{
					try
					{
					// read messages from Nic cards buffer
					m_Connections[connectionInfo.index].ReceivedByteCount=
						m_Connections[connectionInfo.index].socket.Receive(
						m_Connections[connectionInfo.index].ReceiveBuffer,
						0,
						m_Connections[connectionInfo.index].ByteCountToReceive,
						SocketFlags.None);
					num=m_Connections[connectionInfo.index].ReceivedByteCount;
					// TCP can return fewer bytes than asked. The rest is read in pieces and copied
					// after the bytes already held. Example: asking for 100 with 60 read first
					// leaves a 40-byte second read at offset 60.
					while(num!=m_Connections[connectionInfo.index].ByteCountToReceive)
					{
						byte[] buffer=new byte[m_Connections[connectionInfo.index].ByteCountToReceive -num];
						m_Connections[connectionInfo.index].ReceivedByteCount=
							m_Connections[connectionInfo.index].socket.Receive(buffer,0,buffer.Length, System.Net.Sockets.SocketFlags.None);
						System.Array.Copy(buffer,0,m_Connections[connectionInfo.index].ReceiveBuffer,num,buffer.Length);
						num+=m_Connections[connectionInfo.index].ReceivedByteCount;
						counter++;
						// The loop is capped at 2777 extra reads. Past that the connection is
						// dropped rather than waiting for ever.
						if(counter>2777)
						{
							Disconnect(connectionInfo);
							return;
						}
					}
					}
					catch(Exception)
					{
						// unlock client receive before the error reaches the caller
						m_Connections[connectionInfo.index].ReceiveEvent.Set();
						throw;
					}
					// Both branches clear Receiving and wake the peek loop, so a new peek is
					// posted for any bytes still waiting.
					if(m_Connections[connectionInfo.index].socket.Available ==0)
					{
						// remove previous receive operation
						m_Connections[connectionInfo.index].connectionInfo.Operation=m_Connections[connectionInfo.index].connectionInfo.Operation & ~Operations.Receiving;
						// peek can run again
						m_PeekEvent.Set();
					}
					else
					{
						// peek can run again
						m_Connections[connectionInfo.index].connectionInfo.Operation=m_Connections[connectionInfo.index].connectionInfo.Operation & ~Operations.Receiving;
						m_PeekEvent.Set();
					}
					// raise event
					OnCommunicationEvent(this,CommunicationEvents.ReceiveCompleted,m_Connections[connectionInfo.index].connectionInfo);
				}
					// if non blicking don't do the job , just create thread
				else
					if(operationMode==OperationModes.NonBlocking)
				{
                    // read messages from Nic cards buffer without blocking
					m_Connections[connectionInfo.index].ReceivedByteCount=0;
					m_Connections[connectionInfo.index].socket.BeginReceive(
						m_Connections[connectionInfo.index].ReceiveBuffer,
						0,
						nBytesToReceive,
						SocketFlags.None,
						new AsyncCallback(ReceiveCallback),
						m_Connections[connectionInfo.index]);
				}
			}
			// unlock client receive
			m_Connections[connectionInfo.index].ReceiveEvent.Set();
		}
		#endregion Receive
		#region ReceiveCallback
		//===============================================================================
		//                              ReceiveCallback
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Callback function after reading has completed
		/// </summary>
		//-------------------------------------------------------------------------------
		protected void ReceiveCallback(IAsyncResult asyncResult)
		{
			ConnectionInfoEx state=(ConnectionInfoEx)(asyncResult.AsyncState);
			int read=state.socket.EndReceive(asyncResult);
			state.ReceivedByteCount+=read;
			m_Connections[state.connectionInfo.index].ReceivedByteCount=state.ReceivedByteCount;
			// A short read is continued into the rest of the buffer; a zero-byte read means the peer closed.
			if(read>0 && state.ReceivedByteCount<state.ByteCountToReceive)
			{
				state.socket.BeginReceive(state.ReceiveBuffer,state.ReceivedByteCount,state.ByteCountToReceive-state.ReceivedByteCount,SocketFlags.None,new AsyncCallback(ReceiveCallback),state);
				return;
			}
			if(m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].ReceivedByteCount!=m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].ByteCountToReceive)
			{
				m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].IsAlive=false;
				m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].socket.Close();
				m_RealConnectionCount--;
				OnCommunicationEvent(this,CommunicationEvents.Disconnected,m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].connectionInfo);
			}
			else
			{
				// remove previous receive operation
				m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].connectionInfo.Operation=m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].connectionInfo.Operation & ~Operations.Receiving;
				OnCommunicationEvent(this,CommunicationEvents.ReceiveCompleted,m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].connectionInfo);
			}
			// peek can run again
			m_PeekEvent.Set();
		}
		#endregion ReceiveCallback
		//***************************************************************
		//                  Send Methods
		//***************************************************************

		#region Send
		//===============================================================================
		//                         Send
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Sends a message to other connection in blocking or nonbocking mode
		/// </summary>
		//-------------------------------------------------------------------------------
		public void Send(ConnectionInfo connectionInfo,byte[] package,OperationModes operationMode)
		{
			// Wait a sunchronizer to lock others
			m_SendEvent.WaitOne();
			m_SendEvent.Reset();

			if(m_isClosingNow==false)
			{
				if(connectionInfo.index>m_MaxElementNumber)
				{
					m_SendEvent.Set();
					throw new CarrierException(ExceptionType.ConnecitonNotFound,connectionInfo);
				}


				// Sending to a dead connection returns quietly and does not throw.
				if(m_Connections[connectionInfo.index].IsAlive==false)
				{
					m_SendEvent.Set();
					return;
				}

				// Wait for a previous send on this connection
				m_Connections[connectionInfo.index].SendEvent.WaitOne();
				m_Connections[connectionInfo.index].SendEvent.Reset();
				
				// indicate sending
				m_Connections[connectionInfo.index].connectionInfo.Operation=m_Connections[connectionInfo.index].connectionInfo.Operation | Operations.Sending;
				// amount of bytes to send
				m_Connections[connectionInfo.index].BytesCountToSend=package.Length;

				// If it is blocking we are doing things here no other thread will call just this
				// thread blocks other application thread which calls Receive function
				if(operationMode==OperationModes.Blocking)
				{
					
					try
					{
						//-------------------------
						m_Connections[connectionInfo.index].SendByteCount=
							m_Connections[connectionInfo.index].socket.Send(package,0,m_Connections[connectionInfo.index].BytesCountToSend,System.Net.Sockets.SocketFlags.None);
						//-------------------------
						if(m_Connections[connectionInfo.index].SendByteCount != m_Connections[connectionInfo.index].BytesCountToSend)
						{
							m_SendEvent.Set();
							m_Connections[connectionInfo.index].SendEvent.Set();
							return;
						}
						m_Connections[connectionInfo.index].connectionInfo.Operation=m_Connections[connectionInfo.index].connectionInfo.Operation & ~Operations.Sending;
						m_Connections[connectionInfo.index].SendEvent.Set();
					}
					catch(SocketException)
					{
						m_SendEvent.Set();
						Disconnect(connectionInfo);
					}
					catch(ObjectDisposedException)
					{
						m_Connections[connectionInfo.index].SendEvent.Set();
						m_SendEvent.Set();
					}
				}
					// if non blicking don't do the job , just create thread
				else
					if(operationMode==OperationModes.NonBlocking)
				{	
					try
					{
						m_Connections[connectionInfo.index].BytesCountToSend=package.Length;
						// The struct is boxed, so BytesCountToSend is set again right before the
						// copy that SendCallback will compare with EndSend.
						m_Connections[connectionInfo.index].socket.BeginSend(package,0,package.Length,SocketFlags.None,new AsyncCallback(SendCallback),m_Connections[connectionInfo.index]);
						// raise event
						OnCommunicationEvent(this,CommunicationEvents.BeginSend,connectionInfo);
					}
					catch(SocketException)
					{
                        Disconnect(connectionInfo);
					}
				}
			}
				m_SendEvent.Set();
		}
		#endregion Send
		#region SendCallback
		//===============================================================================
		//                            SendCallback
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Callback function after sending has completed
		/// </summary>
		//-------------------------------------------------------------------------------
		protected void SendCallback(IAsyncResult asyncResult)
		{
			if(m_isClosingNow==false)
			{
				// is completed or not
				if(asyncResult.IsCompleted)
				{
					try
					{
						// sent compltely or not, if not disconnect because we don't want to do resend
						// we assume that that Send bytes count = sent count all tunes
						// we are using TCP-IP// Trust Nic cards...
						if(((ConnectionInfoEx)(asyncResult.AsyncState)).BytesCountToSend != 
							((ConnectionInfoEx)(asyncResult.AsyncState)).socket.EndSend(asyncResult))
						{
							m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].IsAlive=false;
							m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].socket.Close();
							m_RealConnectionCount--;
							OnCommunicationEvent(this,CommunicationEvents.Disconnected,m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].connectionInfo);
							m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].SendEvent.Set();
						}
						else
						{
							// remove previous send operation
							m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].connectionInfo.Operation=m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].connectionInfo.Operation & ~Operations.Sending;
							OnCommunicationEvent(this,CommunicationEvents.SendCompleted,m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].connectionInfo);
							m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].SendEvent.Set();
						}
					}
					catch(SocketException)
					{
						# region disconnect connection
						m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].IsAlive=false;
						m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].socket.Close();
						m_RealConnectionCount--;
                        OnCommunicationEvent(this,CommunicationEvents.Disconnected,m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].connectionInfo);
						m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].SendEvent.Set();
						#endregion disconnect connection
					}
					catch(ObjectDisposedException)
					{
                    }
				}
				else
				{
					#region disconnect connection
					m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].IsAlive=false;
					m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].socket.Close();
					m_RealConnectionCount--;
					OnCommunicationEvent(this,CommunicationEvents.Disconnected,m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].connectionInfo);
					m_Connections[((ConnectionInfoEx)(asyncResult.AsyncState)).connectionInfo.index].SendEvent.Set();
					#endregion disconnect connection
				}
			}
		}
		#endregion SendCallback
		#region Connect
		//===============================================================================
		//                         Connect
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Called to connect to any carrier server
		/// </summary>
		//-------------------------------------------------------------------------------
		public int Connect(string ip,int port,string name, ref int index)
		{
			// Shares its lock with AcceptCallback so claiming and filling a slot cannot
			// interleave. The connect itself is synchronous, so accepts wait for it to finish.
			lock(m_synchAcceptAndConnect)
			{
				// Returns -5 for a null ip, before any slot is claimed.
				if(ip==null)
					return -5;

				m_ConnectEvent.WaitOne();
				m_ConnectEvent.Reset();

				// Holds current index to write variable to Accepted Connection table
				int i;
				// Set current index of the table
				i=setIndex();
				try
				{
					m_Connections[i].socket=new Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);
					// The socket connects synchronously. The slot is marked IsAlive only after
					// this succeeds.
					m_Connections[i].socket.Connect(new IPEndPoint(IPAddress.Parse(ip),port));
						
					// This side opened the link, so the peer is recorded as Server.
					m_Connections[i].connectionInfo.connectionType=ConnectionType.Server;
					m_Connections[i].IsPeeking=false;
					m_Connections[i].IsAlive=true;
					m_Connections[i].connectionInfo.index=i;
					m_Connections[i].connectionInfo.IP=ip;
					m_Connections[i].connectionInfo.Port=port;
					m_Connections[i].connectionInfo.Name=name;	
					m_Connections[i].connectionInfo.ID=Guid.NewGuid().ToString();
					System.DateTime dt=System.DateTime.Now;
					m_Connections[i].connectionInfo.Order=dt.Ticks*1000+dt.Millisecond;
					m_Connections[i].ReceivedByteCount=0;
					m_Connections[i].SendEvent=new ManualResetEvent(true);
					m_Connections[i].ReceiveEvent=new ManualResetEvent(true);

					index=i;
					StartPeeking();
					// made peek available
					m_PeekEvent.Set();
				}
				catch(SocketException socketEx)
				{
					// If the failed slot was the one just added at the top, the high-water mark is
					// taken back down.
					if(i+1==m_MaxElementNumber)
						m_MaxElementNumber--;
					
					// negative value in order to pass error code to server
					m_Connections[i].connectionInfo.connectionType=ConnectionType.Nothing;
					m_Connections[i].IsPeeking=false;
					m_Connections[i].IsAlive=false;
					m_Connections[i].connectionInfo.index=i;
					m_Connections[i].connectionInfo.IP="Connection Error";
					m_Connections[i].connectionInfo.Name="HouseKeeping";
					m_Connections[i].connectionInfo.Order=0;
					m_Connections[i].socket.Close();
					
					if(m_ConnectEvent!=null)
						m_ConnectEvent.Set();
					// A failure is reported as the negated native socket error, both in index and
					// in the return value, so callers can tell it apart from a slot number, which
					// is zero or more.
					index=-socketEx.NativeErrorCode;
					return -socketEx.NativeErrorCode;
				}
				catch(Exception)
				{
					m_ConnectEvent.Set();
					throw;
				}

				// reset
				m_ConnectEvent.Set();
				m_RealConnectionCount++;
				// raise event
				OnCommunicationEvent(this,CommunicationEvents.ConnectionMade,m_Connections[i].connectionInfo);

				return i;
			}
		}
		#endregion Connect
		#region Disconnect
		//===============================================================================
		//                             Disconnect
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Called to disconnect from a carrier connection
		/// </summary>
		//-------------------------------------------------------------------------------
		private ManualResetEvent m_DisconnectEvent;
		public void Disconnect(ConnectionInfo conninfo)
		{
			try
			{
				m_DisconnectEvent.WaitOne();
				m_DisconnectEvent.Reset();
					
				if(m_Connections[conninfo.index].IsAlive==true)
				{
					m_Connections[conninfo.index].IsAlive=false;
					m_Connections[conninfo.index].IsPeeking=false;

					m_Connections[conninfo.index].socket.Close();
					m_RealConnectionCount--;
					// Sets the connection's events so threads waiting in Send or Receive on this
					// connection are released.
					m_Connections[conninfo.index].SendEvent.Set();
					m_Connections[conninfo.index].ReceiveEvent.Set();
					m_Connections[conninfo.index].connectionInfo.connectionType=ConnectionType.Nothing;
					m_Connections[conninfo.index].connectionInfo.Operation=Operations.Nothing;
					OnCommunicationEvent(this,CommunicationEvents.Disconnected,conninfo);
				}
			}
			catch(Exception)
			{
                // ignore
            }
			finally
			{
				m_DisconnectEvent.Set();
			}
		}
		#endregion Disconnect
		#region IsOnline
		//===============================================================================
		//                              IsOnline
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// checks wether a connection is online or not
		/// </summary>
		//-------------------------------------------------------------------------------
		public bool IsOnline(ConnectionInfo conninfo)
		{
			// Scans the whole capacity, not only up to m_MaxElementNumber, because IDs stay in
			// freed slots and a match is still checked against IsAlive.
			for(int i=0;i<m_ConnectionCount;i++)
			{
				if(m_Connections[i].connectionInfo.ID ==conninfo.ID )
					if(m_Connections[i].IsAlive==true)
						return true;
			}
			return false;
		}
		#endregion IsOnline
		#endregion public
		#region private
		#region OnCommunicationEvent
		//===============================================================================
		//                              OnCommunicationEvent
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Triggers an event
		/// </summary>
		//-------------------------------------------------------------------------------
		private void OnCommunicationEvent(object sender,CommunicationEvents eventType,ConnectionInfo connectionInfo)
		{
			// The handler is copied first, so a subscriber removed on another thread between the
			// check and the call cannot cause a null call.
			CommunicationEventEventHandler ev=CommunicationEvent;
			if(ev!=null)
				ev(sender,eventType,connectionInfo);
		}
		#endregion OnCommunicationEvent
		#endregion private
		#region Static
		#region Methods
		#region selftest
		#region private
		#endregion private
		#region public
		#region GetAvailablePort
		//===============================================================================
		//                             GetAvailablePort
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Finds an aaviable port to open a carrier server
		/// </summary>
		//-------------------------------------------------------------------------------
		public static int GetAvailablePort()
		{
			int port=5240;
			bool hasError=false;

			while(true)
			{
				try
				{
					// Holds local machine ip
					string ip;
					// Takes local machine ip
					ip=GetMachineIp();
					// creates a tcp/ip socket to do test connections
					Socket socket = new Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);
					// creates an endpoint info
					IPEndPoint endPoint = new IPEndPoint(IPAddress.Parse(ip),port);
					socket.Bind(endPoint);
					socket.Close();
				}
				catch(SocketException)
				{
					hasError=true;
				}

				if(hasError==false)
				{
					break;
				}
				port++;
				hasError=false;
			}
			return port;

		}
		#endregion GetAvailablePort

		#region GetShortName
		//===============================================================================
		//                             GetShortName
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Gets computer name from an IP or a machine name:
		/// syntax eg:
		/// 192.168.0.8 -> 192.168.0.8, pc01.corp.example -> pc01
		/// </summary>
		/// <param name="machineName">IP or full machine name</param>
		/// <returns>short name of machine</returns>
		//-------------------------------------------------------------------------------
		public static string GetShortName(string machineName)
		{
			string[] Splitter=machineName.Split(new char[] {'.'});
			if(IsIP(machineName))
				return machineName;
			if(Splitter.Length!=0)
				return Splitter[0];
			return machineName;
		}/*GetShortName()*/
		#endregion GetShortName
		#region IsIP
		//===============================================================================
		//                             IsIP
		//===============================================================================
		public static bool IsIP(string strIP)
		{
			// Quick rejects come before IPAddress.Parse: a dot must appear after the first
			// character, and there must be at least four dot-separated parts. Parse on its own
			// would also accept short forms such as "10.1".
			if(strIP==null || strIP.Length==0)
				return false;

			if(strIP.IndexOf('.')<1)
				return false;

			string[] strSplitter=strIP.Split(IPSeparator);
			if(strSplitter.Length<4)
				return false;
			
			try
			{
				IPAddress ipaddress=IPAddress.Parse(strIP);
				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}
		#endregion IsIP
		#region IsInRange
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Whether an IPv4 address lies within a range "first-last" (both ends included); an
		/// entry that is not a range admits every address
		/// </summary>
		//-------------------------------------------------------------------------------
		public static bool IsInRange(string range,IPAddress address)
		{
			string[] ends=range.Split('-');
			if(ends.Length!=2)
				return true;
			uint value=ToNumber(address);
			return value>=ToNumber(IPAddress.Parse(ends[0].Trim())) && value<=ToNumber(IPAddress.Parse(ends[1].Trim()));
		}

		private static uint ToNumber(IPAddress address)
		{
			if(address.IsIPv4MappedToIPv6)
				address=address.MapToIPv4();
			byte[] b=address.GetAddressBytes();
			return ((uint)b[0]<<24)|((uint)b[1]<<16)|((uint)b[2]<<8)|b[3];
		}
		#endregion IsInRange
		#region GetMachineIp
		//===============================================================================
		//                             GetMachineIp
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Gets local machine IP
		/// </summary>
		/// <returns>Local IP Address</returns>
		//-------------------------------------------------------------------------------
		public static string GetMachineIp(string machineName)
		{
			try
			{
				if(IsIP(machineName))
					return machineName;
				List<string> ips=GetAllIPs(machineName);
				if(ips!=null && ips.Count>0)
					return ips[0];
				return null;
			}
			catch(Exception)
			{
                return null;
			}
		}/*GetMachineIp()*/
        #endregion GetMachineIp
        #region GetAllIPs
        //===============================================================================
        //                             GetAllIPs
        //===============================================================================
        //-------------------------------------------------------------------------------
        /// <summary>
        /// Finds all ips of current machine , private ips if inside vpn
        /// external ip if outside network
        /// </summary>
        /// <returns>list of ips</returns>
        //-------------------------------------------------------------------------------
        public static List<string> GetAllIPs()
		{
			return GetAllIPs(Environment.MachineName);
		}

		/// <summary>
		/// Resolves the short name and keeps only IPv4 addresses. Addresses starting with
		/// "10.200.232." are moved to the end of the list, so GetMachineIp picks another address
		/// first when there is one. Any error gives the list gathered so far, which may be empty.
		/// </summary>
		public static List<string> GetAllIPs(string machineName)
		{
			List<string> strIP=new List<string>();
            try
            {
                // we found that if a pc has two adapter or private and lan it may eco the other ip
                machineName=GetShortName(machineName);
                IPHostEntry ipHost=new IPHostEntry();
                ipHost = Dns.GetHostEntry(machineName);                
                IPAddress[] addr=ipHost.AddressList;

                foreach(IPAddress ip in addr)
                {
                    if(ip.AddressFamily == AddressFamily.InterNetwork)
                        strIP.Add(ip.ToString() );
                }
                
                List<string> lst=new List<string>();
                for(int i=0;i<strIP.Count;i++)
                {
                    string strIPP=strIP[i];
                    if(strIPP.StartsWith("10.200.232."))
                    {
                        lst.Add(strIPP);
                        strIP.RemoveAt(i);
                        // The index steps back after RemoveAt so the element that moved into this
                        // position is not skipped.
                        i--;
                    }
                }
                if(lst.Count>0)
                    strIP.AddRange(lst);
            }catch(Exception)
            {
            }
			return strIP;
		}
		#endregion GetAllIPs




		#region GetMachineIp() 
		//===============================================================================
		//                             GetMachineIp
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Gets current machine ip
		/// </summary>
		/// <returns>ip addres</returns>
		//-------------------------------------------------------------------------------
		public static string GetMachineIp()
		{
			return GetMachineIp(Environment.MachineName);
		}/*GetMachineIp()*/
		#endregion GetMachineIp() 
		#region GetIpFromHistory;
		//===============================================================================
		//                             GetIpFromHistory
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Resource saving way to get Ip of a pc
		/// </summary>
		/// <param name="pcName">machine name</param>
		/// <returns>ip of pc</returns>
		//-------------------------------------------------------------------------------
		public static string GetIPFromHistory(string pcName)
		{
			m_HistoryIPEvent.WaitOne();

			m_HistoryIPEvent.Reset();

			string ip=null;
			if(pcName==null||pcName.Length==0)
				pcName=Environment.MachineName;
			object o = HistoryIP[pcName];
			if(o != null)
			{
				ip=o as string;
			}
			else
			{
				string temp = GetMachineIp(pcName);
				ip=temp;
			}

			m_HistoryIPEvent.Set();
			return ip;
		}
		#endregion GetIpFromHistory
		#region GetFullNameFromHistory
		//===============================================================================
		//                             GetFullNameFromHistory
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Resource saving way to get fullname of a pc
		/// </summary>
		/// <param name="pcName">machine name</param>
		/// <returns>full name of pc</returns>
		//-------------------------------------------------------------------------------
		public static string GetFullNameFromHistory(string pcName)
		{
			lock(m_HistoryFullNameEvent)
			{
			// wait to lock
			m_HistoryFullNameEvent.WaitOne();
			// take lock
			m_HistoryFullNameEvent.Reset();
			if(pcName==null || pcName.Length==0)
				pcName=Environment.MachineName;
			string fullName=null;
			object o = HistoryPc[pcName];
			if(o!=null)
			{
				fullName=o as string;
			}
			else
			{
				string temp = GetFullName(pcName);
				fullName=temp;
				// When resolution fails the name itself is cached, so later calls return it
				// without asking DNS again.
				if(temp==null)
					fullName=pcName;
				if(!HistoryPc.ContainsKey(pcName))
				{
					HistoryPc.Add(pcName,fullName);
				}
				else
				{
					HistoryPc.Remove(pcName);
					HistoryPc.Add(pcName,fullName);
				}
			}

			// release the lock
			m_HistoryFullNameEvent.Set();
			return fullName;
			}
		}
		#endregion GetFullNameFromHistory

		#region GetFullName() 
		public static string GetFullName()
		{
			return GetFullName(Environment.MachineName);
		}
		#endregion GetFullName() 
		
		#region GetFullName(string ComputerName) 
		//===============================================================================
		//                             GetFullName
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Gets full name of a pc
		/// </summary>
		/// <param name="ComputerName">bmachine name or ip </param>
		/// <returns>full name</returns>
		//-------------------------------------------------------------------------------
		public static string GetFullName(string ComputerName)
		{
			try
			{
				IPHostEntry ipHost;
				ipHost=Dns.GetHostEntry(ComputerName);
				return ipHost.HostName;
			}
			catch(Exception)
			{
                return null;
			}
		}/*GetFullName()*/
		#endregion GetFullName(string ComputerName) 

		#region GetFullNameFromIP
		public static string  GetFullNameFromIP(string ip)
		{	
			try
			{
				// Reverse-looks up the address, then resolves the name that comes back once more,
				// so the result is the name as GetFullName reports it. Returns null on any
				// failure, including text that is not an IP.
				IPAddress ipAdd=IPAddress.Parse(ip);
				IPHostEntry iphost=Dns.GetHostEntry(ipAdd);
				return GetFullName(iphost.HostName);
			}
			catch(Exception)
			{
                return null;
			}
		}
		#endregion GetFullNameFromIP
		#endregion public
		#endregion
		#endregion Methods
		#region Members
		#region private
		//-------------------------------------------------------------------------------
		// Closes the listening sockets and the live connections and stops peeking
		//-------------------------------------------------------------------------------
		public void Dispose()
		{
			m_isClosingNow=true;
			foreach(NeoCache neo in m_Sockets)
			{
				neo.Socket.Close();
				neo.IsListening=false;
				// Setting Synchronizer lets a waiting AcceptListener see IsListening as false and
				// leave its loop.
				if(neo.Synchronizer!=null)
					neo.Synchronizer.Set();
			}
			if(m_IsPeeking)
			{
				m_IsPeeking=false;
				// Wakes the peek thread so it sees m_IsPeeking as false and exits.
				m_PeekEvent.Set();
			}
			for(int i=0;i<m_MaxElementNumber;i++)
			{
				// Only connections with a peek posted are closed here.
				if(m_Connections[i].IsPeeking && m_Connections[i].IsAlive)
				{
					m_Connections[i].socket.Close();
					m_Connections[i].IsPeeking=false;
					m_Connections[i].IsAlive=false;

					m_Connections[i].SendEvent.Close();
					m_Connections[i].ReceiveEvent.Close();
				}
			}
		}
		#endregion private

		#region shared
		//===============================================================================
		//                             static
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Static data stuff for resource saving
		/// </summary>
		//-------------------------------------------------------------------------------
		private static Hashtable HistoryIP;
		private static Hashtable HistoryPc;
		#endregion shared
		#region static constructor
		//===============================================================================
		//                             static
		//===============================================================================
		//-------------------------------------------------------------------------------
		/// <summary>
		/// static constructor
		/// </summary>
		//-------------------------------------------------------------------------------
		static CASCarrier()
		{
			// Runs before any static helper, so the history events start set (unlocked) and the
			// caches exist before first use.
			IPSeparator=new  char[]{'.'};
			m_HistoryFullNameEvent=new  ManualResetEvent(true);
			m_HistoryIPEvent=new  ManualResetEvent(true);
			HistoryIP=new Hashtable();
			HistoryPc = new Hashtable();
		}
		#endregion static constructor
		#endregion
		#endregion
		#endregion Operations
		#endregion Socket Library
		#endregion Region Public
	}/*CCaCarrier*/
	#endregion

	/// <summary>
	/// Connection capacities handed to the CASCarrier constructor
	/// </summary>
	public static class CASModes
	{
		/// <summary>A server for a handful of remote control clients</summary>
		public const int Server__Regular=16;
	}
}/**/
