/*
 * Loads a firmware image from a file into two byte lists, then sends it to a device over a serial
 * port on a background thread. The send runs a short handshake, then the program bytes in pages of
 * up to 256 bytes, then the settings bytes one at a time. Each page or settings byte waits for the
 * device's 'P' or 'B' prompt and counts as accepted only on a '!' reply; any other reply resends
 * it. SamleEvent reports progress, and the run ends with WriteComplete, WriteSuspend or
 * WritingError. FillFlash is called before WriteFlash, which opens the port and starts the thread,
 * and StopWriting interrupts it through a shared flag and by closing the port.
 */
using System;
using System.Threading;
using System.IO.Ports;
using System.Collections;
using System.IO;

namespace SWLoader
{
    public class SWLoader_Tracker_v1
    {
        /// <summary>
        /// Raised with null sender and arguments once per accepted page or settings byte, so it
        /// fires as many times as the step count FillFlash returns.
        /// </summary>
        public event EventHandler SamleEvent;

        public event EventHandler WritingError;

        public event EventHandler WriteComplete;

        public event EventHandler WriteSuspend;

        AutoResetEvent are = new AutoResetEvent(false);

        /// <summary>
        /// Used both by the caller's thread (WriteFlash, StopWriting) and by the writer thread,
        /// which is why it is volatile.
        /// </summary>
        volatile SerialPort  sp = null;

        /// <summary>
        /// Set when the device's reply is not '!'; both send loops use it to resend the same item,
        /// and while it is set sendByte writes nothing.
        /// </summary>
        bool ErrorReceived = false;

        /// <summary>
        /// Filled by FillFlash and read by FlashWriter; each element is a byte stored as an object.
        /// </summary>
        ArrayList FlashFile = new ArrayList();
        ArrayList EpromFile = new ArrayList();
        /// <summary>
        /// Counts consecutive rejected replies; every '!' resets it to zero.
        /// </summary>
        int NumOfErrors = 0;
        Thread WritingTheread = null;
        /// <summary>
        /// Set by StopWriting or when a failure limit is reached; FlashWriter checks it between
        /// steps and uses it to choose between WriteSuspend and the other end events.
        /// </summary>
        bool stop_writing = false;

        public SWLoader_Tracker_v1()
        {            
        }
        public SWLoader_Tracker_v1(string portName)
        {
            sp = new SerialPort(portName);
            sp.Handshake = Handshake.None;
            // The timeout is in milliseconds; a read blocked longer than 50 seconds throws, and
            // FlashWriter's catch reports it as WritingError.
            sp.ReadTimeout = 50000;            
        }

        /// <summary>
        /// Reads the image as a 4-byte little-endian count followed by that many program bytes,
        /// then a second count and that many settings bytes. The return value is the number of
        /// progress steps: one per page, a short last one included, plus one per settings byte.
        /// </summary>
        public int FillFlash(string FlashName)
        {
            // Clearing first keeps a second call from appending to the previous image.
            FlashFile.Clear();
            EpromFile.Clear();
            FileStream mmf = new FileStream(FlashName, FileMode.Open);
            byte[] buf = new byte[4];
            mmf.Read(buf, 0, 4);
            int num = BitConverter.ToInt32(buf, 0);
            for (int i = 0; i < num; i++)
            {
                // If the file ends early, ReadByte returns -1, which the cast stores as 255.
                FlashFile.Add((byte)mmf.ReadByte());
            }
            
            mmf.Read(buf, 0, 4);
            num = BitConverter.ToInt32(buf, 0);
            for (int i = 0; i < num; i++)
            {
                EpromFile.Add((byte)mmf.ReadByte());
            }
            mmf.Dispose();

            // For example, 1000 program bytes and 20 settings bytes give 4 + 20 = 24 steps.
            return (FlashFile.Count + 255) / 256 + EpromFile.Count;
        }

        /// <summary>
        /// Writes one byte unless the last reply flagged an error, and returns whether it wrote.
        /// </summary>
        bool sendByte(byte bt)
        {            
            if (!ErrorReceived)
            {                
                sp.Write(new byte[] { bt }, 0, 1);                
            }
            return !ErrorReceived;
        }
        void RiseEvent()
        {
            if (SamleEvent != null)
                SamleEvent(null, null);
        }

        void FlashWriter()
        {
            try
            {
                // A plain array lets each page be summed and sent with a single Write call.
                byte[] data = (byte[])FlashFile.ToArray(typeof(byte));
                
                int numOfpages = (FlashFile.Count + 255) / 256;
                int cnt;
                char val;
                // Drops bytes left over from earlier traffic before the handshake starts.
                sp.DiscardInBuffer();
                sp.DiscardOutBuffer();
                if (!stop_writing)
                {
                    ////////////////////////////////////
                    //SendPassword
                    ////////////////////////////////////
                    sp.Write("D");
                    // The handshake replies are read but not checked; each ReadChar only waits
                    // until one more character arrives.
                    val = (char)sp.ReadChar();
                    sp.Write("<");
                    char val1 = (char)sp.ReadChar();
                    char val2 = (char)sp.ReadChar();
                    char val3 = (char)sp.ReadChar();
                    char val4= (char)sp.ReadChar();
                    char val5 = (char)sp.ReadChar();
                    ////////////////////////////////////
                    //Clear Comand
                    ////////////////////////////////////
                    sp.Write("D");
                    val = (char)sp.ReadChar();
                    ///////////////////////////////////////////
                    //Send Flash Bytes in Pages of 256 bytes
                    ///////////////////////////////////////////
                    ErrorReceived = false;

                    // The loop also continues while ErrorReceived is set, so a rejected last page
                    // still gets another pass.
                    for (cnt = 0; cnt < numOfpages || ErrorReceived; cnt++)
                    {

                        if (stop_writing)
                            break;
                        // A rejected page is retried by stepping cnt back, so the loop's increment
                        // lands on the same page again, the last one included. The counter resets
                        // on every '!' reply, so the limit of 100 applies to consecutive failures only.
                        if (ErrorReceived)
                        {
                            cnt--;
                            NumOfErrors++;
                            if (NumOfErrors >= 100)
                            {
                                if (WritingError != null)
                                    WritingError(this, null);
                                stop_writing = true;
                                break;
                            }
                        }
                        ErrorReceived = false;
                        #region Process
                        // The checksum is the byte sum wrapped modulo 256; bytes 200 and 100 give
                        // 44.
                        byte chksm = 0;
                        int numOfBytysToSend = 256;
                        // The last page is short when the count is not a multiple of 256. For
                        // example, 1000 bytes gives 4 pages, the last one of 232 bytes.
                        if (((cnt + 1) * 256) > FlashFile.Count)
                            numOfBytysToSend = FlashFile.Count - (cnt * 256);

                        for (int i = 0; i < numOfBytysToSend; i++)
                        {
                            byte dat = data[i + (cnt * 256)];
                            chksm += dat;
                        }
                        #endregion
                        do
                        {
                            // Buffers are cleared before each read, so only a 'P' that arrives
                            // after this point counts as the prompt.
                            sp.DiscardInBuffer();
                            sp.DiscardOutBuffer();
                            val = (char)sp.ReadChar();
                        } while (val != 'P');
                        #region Send Comand
                        // The header is page index, then length, both high byte first; the
                        // 232-byte page 3 sends 0, 3, 0, 232.
                        sp.Write(new byte[]{(byte)(cnt>>8)},0,1);
                        sp.Write(new byte[] { (byte)(cnt)}, 0,1);
                        sp.Write(new byte[] { (byte)(numOfBytysToSend >> 8) }, 0, 1);
                        sp.Write(new byte[] { (byte)(numOfBytysToSend) }, 0, 1);
                        
                        sp.Write(data, cnt * 256, numOfBytysToSend);
                        
                        sp.Write(new byte[] { chksm }, 0, 1);
#endregion
                        // This single character is the device's verdict on the page and its
                        // checksum.
                        val = (char)sp.ReadChar();
                        if (val == '!')
                        {
                            ErrorReceived = false;
                            NumOfErrors = 0;
                            RiseEvent();
                        }
                        else
                        {
                            ErrorReceived = true;
                       }
                    }
                    if (!stop_writing)
                    {
                        // Two 255 bytes mark the end of the page phase.
                        sp.Write(new byte[1] { 255 }, 0, 1);
                        sp.Write(new byte[1] { 255 }, 0, 1);
                    }                    
                }
                if (!stop_writing)
                {
                    // Three characters are read and ignored before the settings phase begins.
                    sp.ReadChar();
                    sp.ReadChar();
                    sp.ReadChar();

                    for (cnt = 0; cnt < EpromFile.Count || ErrorReceived; cnt++)
                    {
                        if(stop_writing) break;
                        // Same retry scheme as for pages, with a limit of 10 consecutive failures.
                        // Like the page limit, it sets stop_writing, so WriteComplete is not raised.
                        if (ErrorReceived)
                        {
                            NumOfErrors++;
                            cnt--;
                            if (NumOfErrors >= 10)
                            {
                                if (WritingError != null)
                                    WritingError(this, null);
                                stop_writing = true;
                                break;
                            }
                        }
                        // The settings index doubles as the device address, split high byte then
                        // low.
                        byte addrHigh = (byte)((cnt >> 8));
                        byte addrLow = (byte)((cnt));
                        byte value = (byte)EpromFile[cnt];
                        // Wraps like the page checksum; address 300 gives high 1 and low 44, and
                        // with value 10 the checksum is 55.
                        byte checksum = (byte)(addrHigh + addrLow + value);
                        val = 'a';
                        sp.DiscardInBuffer();
                        sp.DiscardOutBuffer();
                        // Waits for the 'B' prompt for each settings byte, skipping any other
                        // characters.
                        do
                        {
                            val = (char)sp.ReadChar();
                        } while (val != 'B');

                        sp.Write(new byte[] { addrHigh }, 0, 1);
                        sp.Write(new byte[] { addrLow}, 0, 1);
                        sp.Write(new byte[] { value }, 0, 1);                        
                        sp.Write(new byte[]{checksum},0,1);
                        // A '!' accepts the byte; anything else makes the next pass resend the
                        // same address.
                        val = (char)sp.ReadChar();
                        if (val == '!')
                        {
                            ErrorReceived = false;
                            NumOfErrors = 0;
                            RiseEvent();
                        }
                        else
                        {
                            ErrorReceived = true;
                        }
                    }
                    if (!stop_writing)
                    {
                        // The same two 255 bytes end the settings phase.
                        sp.Write(new byte[1] { 255 }, 0, 1);
                        sp.Write(new byte[1] { 255 }, 0, 1);
                    }
                }
                if (!stop_writing)
                {
                    sp.DiscardOutBuffer();
                    sp.DiscardInBuffer();
                }
                // A stop from StopWriting and a stop from a failure limit both end here with
                // WriteSuspend, though a failure limit has already raised WritingError.
                if (stop_writing)
                {
                    if (WriteSuspend != null)
                        WriteSuspend(this, null);
                }
                else if (WriteComplete != null)
                    WriteComplete(this, null);

            }
            catch
            {
                // StopWriting closes the port under a blocked read, which throws here.
                if (stop_writing)
                {
                    if (WriteSuspend != null)
                        WriteSuspend(this, null);
                }
                else if (WritingError != null)
                    WritingError(this, null);
            }
            finally
            {
                // Runs whatever the outcome, so the port is closed after every run, and WriteFlash
                // has to open it again.
                sp.Close();
                sp.Dispose();
            }            
        }

        public bool WriteFlash(string portName)
        {
            // Clearing the flag here keeps an earlier stop from ending the new run at its first
            // check.
            Thread.Sleep(1000);
            stop_writing = false;
            // An empty port name returns false without opening anything or starting a thread.
            if (portName == "")
                return false;
            try
            {
                // An open port is closed first because its name can't be changed while it is open.
                if (sp.IsOpen) sp.Close();

                sp.PortName = portName;
                sp.Open();
            }
            catch (Exception)
            {                               
                return false;
            }
            WritingTheread = new Thread(FlashWriter);
            // As a background thread, the writer does not keep the process alive on exit.
            WritingTheread.IsBackground = true;
            WritingTheread.Start();
            return true;
        }
        public void StopWriting()
        {
            // The writer only sees the flag between steps; closing the port makes a blocked
            // ReadChar throw, and the catch then raises WriteSuspend.
            stop_writing = true;
            are.Set();
            // The one-second pause gives the writer time to reach its next flag check before the
            // port is closed under it.
            Thread.Sleep(1000);
            if (sp != null && sp.IsOpen)
            {
                sp.DiscardOutBuffer();
                sp.DiscardInBuffer();
                sp.Close();
                sp.Dispose();
            }
            // The abort is only attempted while the writer thread reports itself as running.
            if (WritingTheread != null && WritingTheread.ThreadState == ThreadState.Running)
                WritingTheread.Abort();
        }
    }
}
