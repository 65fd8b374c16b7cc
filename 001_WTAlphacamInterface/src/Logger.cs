using System;
using System.IO;

namespace WTAlphacamInterface
{
    /// <summary>Appends dated lines to the add-in's log file.</summary>
    public class Logger
    {
        private readonly string fileName;

        public Logger(string fileName)
        {
            this.fileName = fileName;
        }

        public void Log(Exception e) => Write("ERROR", e.Source, e.ToString());
        public void Error(string source, string message) => Write("ERROR", source, message);
        public void Warning(string source, string message) => Write("WARN", source, message);

        private void Write(string level, string source, string message)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            File.AppendAllText(fileName, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {level} {source}: {message}{Environment.NewLine}");
        }
    }
}
