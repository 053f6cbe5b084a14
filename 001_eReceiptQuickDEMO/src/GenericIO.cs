using System.Collections.Generic;

namespace RESTfulPOS.GenericIO
{
    /// <summary>
    /// The serial port a screen prints to, opened on construction and closed by Close. It hands
    /// on to the shared serial layer RS232, so only one port is open at a time.
    /// </summary>
    public class GenericIO
    {
        public GenericIO(string strPort)
        {
            RS232.PortName = strPort;
            RS232.PortOpen();
        }

        /// <summary>
        /// False when the port did not open.
        /// </summary>
        public bool IsReady
        {
            get { return RS232.IsPortOpen(); }
        }

        /// <summary>
        /// What the device sent back, as RS232 receives it.
        /// </summary>
        public Queue<byte> bufReceived
        {
            get { return RS232.RxBuffer; }
        }

        public void Write(byte[] buf, int offset, int count)
        {
            RS232.WriteByte(buf, offset, count);
        }

        public void Close()
        {
            RS232.PortClose();
        }
    }
}
