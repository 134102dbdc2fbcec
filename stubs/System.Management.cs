// Stand-in for WMI (System.Management) off Windows: answers the two queries of Detecta.cs
// from this machine, its processor's id and the USB serial ports under /sys/class/tty.
using System.Collections.Generic;
using System.IO;
using System.Runtime.Intrinsics.X86;

namespace System.Management
{
    public class ManagementObject : Dictionary<string, object>
    {
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private string query;

        public ManagementObjectSearcher(string query)
        {
            this.query = query;
        }

        public List<ManagementObject> Get()
        {
            List<ManagementObject> objects = new List<ManagementObject>();
            // Only these two exact query strings return objects in this stub, and any other text
            // gives an empty list, whereas WMI parses and runs any WQL query.
            if (query == "SELECT * FROM Win32_Processor")
            {
                ManagementObject mo = new ManagementObject();
                if (X86Base.IsSupported)
                {
                    (int eax, int ebx, int ecx, int edx) = X86Base.CpuId(1, 0);
                    mo["ProcessorId"] = edx.ToString("X8") + eax.ToString("X8");
                }
                else
                {
                    string midr = File.ReadAllText("/sys/devices/system/cpu/cpu0/regs/identification/midr_el1");
                    mo["ProcessorId"] = Convert.ToUInt64(midr.Trim(), 16).ToString("X16");
                }
                objects.Add(mo);
            }
            else if (query == "SELECT * FROM Win32_SerialPort")
            {
                foreach (string entry in Directory.GetDirectories("/sys/class/tty"))
                {
                    string modalias = Path.Combine(entry, "device", "modalias");
                    string alias = File.Exists(modalias) ? File.ReadAllText(modalias) : "";
                    if (alias.StartsWith("usb:v"))
                    {
                        ManagementObject mo = new ManagementObject();
                        mo["PNPDeviceID"] = "USB\\VID_" + alias.Substring(5, 4) + "&PID_" + alias.Substring(10, 4);
                        mo["Name"] = "USB Serial Device (/dev/" + Path.GetFileName(entry) + ")";
                        objects.Add(mo);
                    }
                }
            }
            return objects;
        }

        /// <summary>
        /// Empty in this stub, while the real searcher releases its underlying WMI objects.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
