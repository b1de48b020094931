// Stand-in for the display maker's serial library NoritakeUSBCOM, which no registry serves.
// A working replacement with only the members that GT_Clone's MainWindow calls, written from
// those calls; it hands on to System.IO.Ports.SerialPort.
using System;
using System.IO.Ports;

namespace NoritakeUSBCOM
{
    public class CommunicationPort : IDisposable
    {
        private readonly SerialPort port;

        /// <summary>
        /// Set by Dispose. MainWindow makes a new port once this is true.
        /// </summary>
        public bool disposed = false;

        public CommunicationPort(string portName, int baudRate, Parity parity)
        {
            port = new SerialPort(portName, baudRate, parity);
        }

        public string PortName
        {
            get { return port.PortName; }
        }

        public bool IsOpen
        {
            get { return port.IsOpen; }
        }

        /// <summary>
        /// In milliseconds. A read that waits longer throws TimeoutException.
        /// </summary>
        public int ReadTimeout
        {
            get { return port.ReadTimeout; }
            set { port.ReadTimeout = value; }
        }

        public void Open()
        {
            port.Open();
        }

        /// <summary>
        /// Does nothing after Dispose, which has closed the port already.
        /// </summary>
        public void Close()
        {
            if (!disposed) port.Close();
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            port.Write(buffer, offset, count);
        }

        public byte ReadByte()
        {
            return (byte)port.ReadByte();
        }

        /// <summary>
        /// Discards whatever the receive buffer holds.
        /// </summary>
        public void flashReceivBuffer()
        {
            port.DiscardInBuffer();
        }

        /// <summary>
        /// The machine's serial ports, as the port list shows them.
        /// </summary>
        public string[] GetDeviceNames()
        {
            return SerialPort.GetPortNames();
        }

        /// <summary>
        /// The port name of an entry of GetDeviceNames. Those entries are port names already.
        /// </summary>
        public string comPortNumber(string deviceName)
        {
            return deviceName;
        }

        public void Dispose()
        {
            if (disposed) return;
            port.Dispose();
            disposed = true;
        }
    }
}
