using System;
using System.IO;

namespace Updater.Tests
{
    /// <summary>A fresh device flash (Root) and USB stick (Usb) per test, under the temp folder.</summary>
    public abstract class TempDevice : IDisposable
    {
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "updater-tests-" + Guid.NewGuid().ToString("N"));
        protected string Root => Dir + "/flash";
        protected string Usb => Dir + "/stick";
        protected string Data => Root + "/Shockmaster500/Datafiles";
        protected string Backup => Usb + "/Backup";

        protected TempDevice()
        {
            Directory.CreateDirectory(Root);
            Directory.CreateDirectory(Usb);
        }

        public void Dispose() => Directory.Delete(Dir, true);
    }
}
