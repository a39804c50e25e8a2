using System.IO;

namespace ConfiguratorV2
{
    /// <summary>
    /// Log file writer for Console output; the file stays readable while it is open.
    /// </summary>
    public class LogWriter : StreamWriter
    {
        public LogWriter(string path, bool append)
            : base(new FileStream(path, append ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
        {
        }
    }
}
