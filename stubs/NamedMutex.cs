// STAND-IN for Windows' named mutex, which Mono keeps within one process: compiled into the
// program, it stands before System.Threading.Mutex in the GalveRen namespace, so that Program's
// one-instance check sees another process. The name is held as a lock on a file of that name in
// the temporary folder, for as long as this object lives.
using System.IO;

namespace GalveRen
{
    class Mutex
    {
        private FileStream file;

        public Mutex(bool initiallyOwned, string name, out bool createdNew)
        {
            file = new FileStream(Path.Combine(Path.GetTempPath(), name + ".lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            try
            {
                file.Lock(0, 1);
                createdNew = true;
            }
            catch (IOException)
            {
                createdNew = false;
            }
        }
    }
}
