/*
 * Base class giving the client and server blocking acquire and release of named mutexes.
 */
using System.IO.MemoryMappedFiles;
using System.Threading;

namespace PritaRex.SharedMemIPC
{
	public class SharedMemObject
    {
		protected void Lock(Mutex m)
        {
			m.WaitOne();
		}

		protected void Unlock(Mutex m)
		{
			m.ReleaseMutex();
		}
	}
}
