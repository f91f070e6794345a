/*
 * Sends one request at a time to SharedMemServer and reads its reply. The data goes through two
 * named memory-mapped regions, guarded by named mutexes and paced by named manual-reset events
 * that the server opens under the same names. SendRequest waits for the server to listen, writes
 * and signals the request, waits for the response and reads it, then releases the server for the
 * next exchange.
 */
using System;
using System.IO.MemoryMappedFiles;
using System.Threading;

namespace PritaRex.SharedMemIPC
{
	public class SharedMemClient : SharedMemObject, IDisposable
    {
		private bool fDisposed;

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

		/// <summary>
		/// Name prefixes every kernel object name and must match the server's Name. MemSize sizes
		/// each of the two regions.
		/// </summary>
		public SharedMemClient(string Name, long MemSize)
		{
			fDisposed = false;
			fName = Name;
			fMemSize = MemSize;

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
        }

		~SharedMemClient()
		{
			Dispose();
		}

		public void Dispose()
		{
			if(fDisposed)
				return;

			fDisposed = true;

			// A constructor that threw leaves the later fields null, so only what was created is
			// released.
			// Dispose FileMaps and Files
			fRequestStream?.Dispose();
			fRequestStream = null;

			fResponseStream?.Dispose();
			fResponseStream = null;

			fRequestMem?.Dispose();
			fRequestMem = null;

			fResponseMem?.Dispose();
			fResponseMem = null;

			// Dispose Mutexes
			fRequestMutex?.Dispose();
			fRequestMutex = null;

			fResponseMutex?.Dispose();
			fResponseMutex = null;

			// Dispose Events
			fRequestReadyEvent?.Dispose();
			fRequestReadyEvent = null;

			fResponseReadyEvent?.Dispose();
			fResponseReadyEvent = null;

			fRequestFinishedEvent?.Dispose();
			fRequestFinishedEvent = null;

            fServerListeningEvent?.Dispose();
            fServerListeningEvent = null;
        }

		/// <summary>
		/// Opens the server's started event only for this wait. Returns true once a started server
		/// has set it, or false after Timeout milliseconds.
		/// </summary>
		public bool CheckForServerStarted(Int32 Timeout)
		{
			bool Result = false;

            using (EventWaitHandle eWaitServerStarted = new EventWaitHandle(false, 
					EventResetMode.ManualReset, fName + "_ServerStartedEvent"))
			{
                Result = eWaitServerStarted.WaitOne(Timeout);
			}

			return Result;
        }

		/// <summary>
		/// Returns false without touching shared memory when WriteRequest is null, or when a
		/// nonzero ConnectionTimeout passes before the server has started. A ConnectionTimeout of 0
		/// skips that check, and every later wait has no time limit.
		/// </summary>
		public bool SendRequest(HandleStreamProc WriteRequest, HandleStreamProc ReadResponse, Int32 ConnectionTimeout)
		{
			bool Result = false;

			if(WriteRequest == null)
				return Result;

			// first check if server running
			if(ConnectionTimeout != 0)
			{
				// connection timeout specified
				if(!CheckForServerStarted(ConnectionTimeout))
				{
					// Exit if Server not started
					return Result;
				}
			}

			fRequestReadyEvent.Reset();
			// Blocks until the server thread sets this at the top of its loop. The server clears
			// it while it handles a request.
			fServerListeningEvent.WaitOne();
            // Must be cleared before the request is signaled, because the server waits on this
            // event after signaling the response.
            fRequestFinishedEvent.Reset();
			Lock(fRequestMutex);
			try
			{
                // Both sides rewind the view, so each request is written from offset 0 over the
                // previous one.
                fRequestStream.Position = 0;
				WriteRequest(fRequestStream);
			}
			finally
			{
				Unlock(fRequestMutex);
				// Set in the finally block so the server is woken even when WriteRequest throws.
				fRequestReadyEvent.Set();
			}

			fResponseReadyEvent.WaitOne();
			if(ReadResponse != null)
			{
				Lock(fResponseMutex);
				try
				{
                    fResponseStream.Position = 0;
					ReadResponse(fResponseStream);
				}
				finally
				{
					Unlock(fResponseMutex);
				}
			}

            // Must come before RequestFinished is set: that releases the server back to WaitAny,
            // and a still-set RequestReady would make it handle the same request again.
            fRequestReadyEvent.Reset();
            fRequestFinishedEvent.Set();
			Result = true;

			return Result;
		}
	}
}
