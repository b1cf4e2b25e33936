// Stand-in for the JRO COM interop (Jet and Replication Objects): the Jet engine that compacts
// Access files is a Windows COM component and is not available here.
using System;

namespace JRO
{
    public interface JetEngine
    {
        void CompactDatabase(string SourceConnection, string Destconnection);
    }

    public class JetEngineClass : JetEngine
    {
        public void CompactDatabase(string SourceConnection, string Destconnection)
        {
            throw new PlatformNotSupportedException("The Jet engine (JRO) is not available.");
        }
    }
}
