using System;
using System.IO;

namespace Garterel.STS.Tests
{
    // A fresh temporary folder for each test, removed after it.
    public abstract class TempFolder : IDisposable
    {
        protected readonly string folder = Path.Combine(Path.GetTempPath(), "sts-" + Guid.NewGuid().ToString("N"));

        protected TempFolder()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }
    }
}
