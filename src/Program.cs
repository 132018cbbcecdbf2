/*
 * Prints one CSV line per running process: its id, a display name and its executable path. Main
 * reads each process's main module path and passes it to getFileDescription, which picks the
 * product name, then the file description, then the file name. Processes whose details can't be
 * read are skipped.
 */
using System;
using System.Linq;
using System.Diagnostics;

namespace getProcessProperties
{
    class Program
    {
        static string getFileDescription(String filepath)
        {
            try
            {
                FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(filepath);
                String FileDescription = myFileVersionInfo.FileDescription;
                String ProductName = myFileVersionInfo.ProductName;
                // Empty strings fall through to the next choice. A null value throws here, and the
                // catch also returns the file name.
                if (!ProductName.Equals(""))
                {
                    return ProductName;
                }
                else if (!FileDescription.Equals(""))
                {
                    return FileDescription;
                }
                else
                {
                    // Takes the part after the last backslash, so C:\Windows\notepad.exe gives
                    // notepad.exe.
                    return filepath.Split('\\').Last();
                }
            }
            catch (Exception e)
            {
                return filepath.Split('\\').Last();
            }
        }

        static void Main(string[] args)
        {
            Process[] allProcesses = Process.GetProcesses();
            foreach (Process p in allProcesses)
            {
                try
                {
                    int pid = p.Id;
                    // Reading MainModule can throw for some processes; the catch below skips them
                    // and prints nothing.
                    String filepath = p.MainModule.FileName;
                    String description = getFileDescription(filepath);

                    // Quotes inside a value are doubled to keep the CSV valid, so a"b is written
                    // as "a""b".
                    Console.WriteLine("{0},\"{1}\",\"{2}\"", pid, description.Replace("\"", "\"\""), filepath.Replace("\"", "\"\""));
                }
                catch (Exception e)
                {
                    continue;
                }

            }
        }
    }
}
