/*
 * Runs a background thread that serves SharedMemClient requests over the same named regions,
 * mutexes and events. Start creates the objects, signals that the server has started and launches
 * Execute. Stop cancels that thread, joins it and releases everything. On each pass the loop
 * announces that it is listening and waits for a request or a stop signal. It then calls
 * OnHandleRequest with both views rewound while holding both mutexes, signals the response, runs
 * any delayed procedure, and waits for the client to finish.
 */
using System;
using System.IO.MemoryMappedFiles;
using System.Threading;

namespace PritaRex.SharedMemIPC
{
	public class SharedMemServer : SharedMemObject
	{
		private string fName;
		private long fMemSize;
		private MemoryMappedFile fRequestMem;
		private MemoryMappedFile fResponseMem;
		private MemoryMappedViewStream fRequestStream;
		private MemoryMappedViewStream fResponseStream;
		private Mutex fRequestMutex;
		private Mutex fResponseMutex;
		private EventWaitHandle fRequestReadyEvent;
		private EventWaitHandle fResponseReadyEvent;
		private EventWaitHandle fRequestFinishedEvent;
        private EventWaitHandle fServerListeningEvent;
        private EventWaitHandle fServerStartedEvent;
        private EventWaitHandle fTerminateThreadEvent;

		private Thread fThread;
		private CancellationTokenSource fThreadTerminateTokenSource;
		private CancellationToken fThreadTerminateToken;

		/// <summary>
		/// Must be assigned before Start, which throws otherwise.
		/// </summary>
		public HandleRequestProc OnHandleRequest { get; set; }

		public SharedMemServer(string Name, long MemSize)
        {
			fName = Name;
			fMemSize = MemSize;
		}

		~SharedMemServer()
		{
		}

		private void Terminate()
		{
			fThreadTerminateTokenSource?.Cancel();
        }

		public void Start()
		{
			if(OnHandleRequest == null)
				throw new Exception("SharedMemServer: OnHandleRequest not assigned");

			// A second Start does nothing, because fRequestMem is non-null only between Start and
			// Stop.
			if(fRequestMem != null)
				return;

			fRequestMem = MemoryMappedFile.CreateOrOpen(fName + "_Request", fMemSize);
			fRequestStream = fRequestMem.CreateViewStream();

            fResponseMem = MemoryMappedFile.CreateOrOpen(fName + "_Response", fMemSize);
            fResponseStream = fResponseMem.CreateViewStream();

            fRequestMutex = new Mutex(false, fName + "_Request_MemLock");
            fResponseMutex = new Mutex(false, fName + "_Response_MemLock");

            fRequestReadyEvent = new EventWaitHandle(false, EventResetMode.ManualReset, fName + "_RequestReadyEvent");
            fResponseReadyEvent = new EventWaitHandle(false, EventResetMode.ManualReset, fName + "_ResponseReadyEvent");
            fRequestFinishedEvent = new EventWaitHandle(false, EventResetMode.ManualReset, fName + "_RequestFinishedEvent");
            fServerListeningEvent = new EventWaitHandle(false, EventResetMode.ManualReset, fName + "_ServerListeningEvent");
            fServerStartedEvent = new EventWaitHandle(false, EventResetMode.ManualReset, fName + "_ServerStartedEvent");
            fTerminateThreadEvent = new EventWaitHandle(false, EventResetMode.ManualReset, fName + "_TerminateThreadEvent");

            // The event is named and manual-reset, so a signal still set on it would end the new
            // loop at once.
            fTerminateThreadEvent.Reset();
            // Lets clients waiting in CheckForServerStarted go ahead.
            fServerStartedEvent.Set();

            fThreadTerminateTokenSource = new CancellationTokenSource();
            fThreadTerminateToken = fThreadTerminateTokenSource.Token;

            fThread = new Thread(Execute);
            fThread.Start();
		}

		/// <summary>
		/// Cancelling the token signals its wait handle and wakes WaitAny at index 2. Join then
		/// waits for the loop to exit, including any exchange still in progress.
		/// </summary>
		public void Stop()
		{
            if(fRequestMem == null)
                return;

            Terminate();
            fThread.Join();
            fThread = null;

            // Dispose FileMaps and Files
            fRequestStream.Dispose();
			fRequestStream = null;

            fResponseStream.Dispose();
            fResponseStream = null;

            fRequestMem.Dispose();
			fRequestMem = null;

            fResponseMem.Dispose();
            fResponseMem = null;

            // Dispose Mutexes
            fRequestMutex.Dispose();
			fRequestMutex = null;

			fResponseMutex.Dispose();
			fResponseMutex = null;

			// Dispose Events
			fRequestReadyEvent.Dispose();
			fRequestReadyEvent = null;

			fResponseReadyEvent.Dispose();
			fResponseReadyEvent = null;

			fRequestFinishedEvent.Dispose();
			fRequestFinishedEvent = null;

            fServerListeningEvent.Dispose();
            fServerListeningEvent = null;

            fServerStartedEvent.Dispose();
            fServerStartedEvent = null;

            fTerminateThreadEvent.Dispose();
            fTerminateThreadEvent = null;

            fThreadTerminateTokenSource.Dispose();
            fThreadTerminateTokenSource = null;
        }

		private void Execute()
		{
			bool StopListening = false;

			while(true)
			{
				if(StopListening)
                    break;
                if (fThreadTerminateToken.IsCancellationRequested)
                    break;

                // Cleared before listening is announced, so a client waiting for the response
                // cannot see the previous exchange's signal.
                fResponseReadyEvent.Reset();
                fServerListeningEvent.Set();
                // Index 0 is a client request. Index 1 is the named terminate event, which any
                // handle opened under that name can set. Index 2 is the cancellation from Stop.
                int waitResult = WaitHandle.WaitAny(new WaitHandle[] { fRequestReadyEvent, fTerminateThreadEvent, fThreadTerminateToken.WaitHandle});
				switch (waitResult)
                {
                    case 0:
                        {
                            DelayedProcedure proc = null;

                            // Cleared so a client entering SendRequest waits until this exchange
                            // ends and the loop sets it again.
                            fServerListeningEvent.Reset();
                            // The request mutex is taken before the response mutex. The client
                            // never holds both at once.
                            Lock(fRequestMutex);
						    try
						    {
							    Lock(fResponseMutex);
							    try
							    {
                                    fRequestStream.Position = 0;
                                    fResponseStream.Position = 0;

                                    OnHandleRequest(fRequestStream, fResponseStream, ref proc);
							    }
							    finally
							    {
								    Unlock(fResponseMutex);
							    }
						    }
						    finally
						    {
							    Unlock(fRequestMutex);
						    }

                            // Signalled only after both mutexes are released, so the client can
                            // take the response mutex. The delayed procedure then runs while the
                            // client may already be reading.
                            fResponseReadyEvent.Set();
						    if(proc != null)
							    proc();

                            // Waits with no limit for the client's final signal. The cancellation
                            // token is not checked here, so Stop's Join also waits for the client
                            // to finish.
                            fRequestFinishedEvent.WaitOne();   
                        }
                        break;
                    // stop waiting if the server has to stop (eg. for app termination)
                    case 1:
					case 2:
                        StopListening = true;
                        break;
                }
			}

        }
	}
}
