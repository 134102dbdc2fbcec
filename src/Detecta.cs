/*
 * Finds a USB serial device by testing each WMI serial port's Plug and Play ID, then stores its
 * COM port name in shared static fields and writes one character to it over a briefly opened port.
 * Separately, cpu reads the processor ID through WMI. Callers read porta, detectado and cpuid
 * after calling inv or cpu.
 */
using System;
using System.Management;
using System.IO.Ports;

namespace Velvemex
{
    class detecta
    {
        /// <summary>
        /// Not cleared by inv, so it keeps the last found port even when a later search finds
        /// nothing.
        /// </summary>
        public static string porta = "";
        public static bool detectado = false;
        public static string cpuid = "";
        public static string modelo = "";

        public static void cpu()
        {
            using (ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT * FROM Win32_Processor"))
            {
                foreach (ManagementObject mo in mos.Get())
                {
                    // With several processor entries, the last one's ProcessorId wins.
                    cpuid = Convert.ToString(mo["ProcessorId"]);
                }
            }
        }

        public static void inv()
        {
            SerialPort sp = new SerialPort();
            detectado = false;
            using (ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT * FROM Win32_SerialPort"))
            {
                string pnpDeviceId;
                string caption;

                foreach (ManagementObject mo in mos.Get())
                {
                    pnpDeviceId = mo["PNPDeviceID"].ToString();
                    caption = mo["Name"].ToString();

                    if (pnpDeviceId.Contains("VID_3532&PID_0031"))
                    {
                        string[] portNames = SerialPort.GetPortNames();
                        foreach (string portName in portNames)
                        {
                            // The parentheses stop COM1 from matching a name that ends in
                            // "(COM10)".
                            if (caption.Contains("(" + portName + ")"))
                            {
                                // These are set before Open, so they stay set if opening throws.
                                detectado = true;
                                porta = portName;
                                sp.PortName = porta;
                                sp.BaudRate = 115200;
                                sp.Parity = Parity.None;
                                sp.StopBits = StopBits.One;
                                sp.DataBits = 8;
                                sp.Handshake = Handshake.None;
                                sp.RtsEnable = true;
                                sp.DtrEnable = true;
                                sp.ReceivedBytesThreshold = 1;
                                sp.ReadTimeout = 50;
                                sp.WriteTimeout = 50;
                                sp.Open();
                                sp.Write("%");
                                // Any pending input is dropped and no reply is read.
                                sp.DiscardInBuffer();
                                sp.Close();
                                // Only the port-name loop ends; a later matching device overwrites
                                // porta.
                                break;
                            }
                        }
                    }
                    
                }

            }


        }
    }
}
