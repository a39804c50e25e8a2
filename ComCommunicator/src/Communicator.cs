/*
 * Drives a line-based serial protocol with a device. Connect opens the port and repeats PROG/STATE
 * probes until the device answers OK. SendData then hands a command list to a worker thread
 * (sendData), which frames each command with a CRC, writes it and waits on an AutoResetEvent.
 * PORT_DataReceived sets that event after it reads a line, checks its CRC and matches it against
 * the allowed answers. On Mono a 20 ms timer calls that handler instead of the port event.
 * GetAnswer and the connection checks detach the handler and read replies directly. The line
 * terminator, separator, last received line and error count are static, so all instances share
 * them.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;

namespace ComCommunicator
{
    public class Communicator
    {
        #region EVENTS
        public event EventHandler ConnectionEstablished;
        public event EventHandler ConnectionLost;
        public event EventHandler AnswerReceived;
        public event EventHandler ErrorInCommunication;
        /// <summary>
        /// Static, so every Communicator instance raises the same subscribers, and the sender is
        /// always null.
        /// </summary>
        public static event DataReceivedEventHandler DataReceived;
        public event DataReceivedEventHandler DataReceivedToLog;
        public event WorkStartedEventHandler WorkStarted;
        public event WorkFinishedEventHandler WorkFinished;
        public event UserMessageEventHandler ShowMessageForUser;
        #endregion

        #region PRIVATE_FIELDS
        private SerialPort PORT = new SerialPort();
        private bool connected = false;
        private bool CheckConnectionBeforeWork = false;


        /// <summary>
        /// This is the handshake between PORT_DataReceived, which sets it for an accepted line, and
        /// sendData, which resets it before each write and waits on it.
        /// </summary>
        private AutoResetEvent are = new AutoResetEvent(false);
        /// <summary>
        /// True only during a CommandWithAnswer run. PORT_DataReceived then raises DataReceived
        /// itself, and sendData skips raising it again.
        /// </summary>
        private bool RiseDataReceived = false;
        private bool Check_CRC = false;
        private List<string> AllowedAnswers = null;
        /// <summary>
        /// Serialises PORT_DataReceived with the Mono polling timer, so only one of them reads a
        /// line at a time.
        /// </summary>
        private object PortLocker = new object();
        /// <summary>
        /// Mono's SerialPort never raises DataReceived, so there the Reader timer hands each waiting
        /// line to PORT_DataReceived while that handler is attached (Listening).
        /// </summary>
        private bool Listening = false;
        private Timer Reader = null;
        /// <summary>
        /// Counts the commands in the current SendData run that used up all ten tries. SendData
        /// resets it, and the Write summary message depends on it.
        /// </summary>
        private static UInt16 NumberOfErrors = 0;
        /// <summary>
        /// Shared by all instances. Each constructor call overwrites it, so the last Communicator
        /// built sets the framing for all of them.
        /// </summary>
        private static string newLine = "";
        private static string checkSumSeparator = "";

        /// <summary>
        /// Lets the static sendData thread reach this instance's ShowMessageForUser event.
        /// </summary>
        private StringDelegate UserMessageDelegate = null;

        /// <summary>
        /// The last line read by PORT_DataReceived. sendData reads it after WaitOne to judge and
        /// forward the answer.
        /// </summary>
        private static string ReceivedString = "";
        #endregion

        #region SUPPORT_STUFF
        /// <summary>
        /// Write requires an answer starting with "DONE!". CommandWithAnswer has each accepted line
        /// raised from the receive handler.
        /// </summary>
        public enum WorkTypes
        {
            Read = 0,
            Write = 1,
            CommandWithAnswer = 2,
            CommandNoAnswer = 3,
        }

        public class DataReceivedEventArgs : EventArgs
        {
            string data;
            public string MessageText
            {
                get
                {
                    return data;
                }
            }
            public DataReceivedEventArgs(string _data)
            {
                data = _data;
            }
        }

        public class WorkEventArgs : EventArgs
        {
            public WorkTypes type;
            public UInt16 NumberOfCommands;
            public WorkEventArgs(WorkTypes _type, UInt16 _NumberOfCommands)
            {
                this.type = _type;
                this.NumberOfCommands = _NumberOfCommands;
            }

        }

        public class StringEventArgs : EventArgs
        {
            public string Text;

            public StringEventArgs(string xText)
            {
                this.Text = xText;
            }
        }


        public delegate void DataReceivedEventHandler(object sender, DataReceivedEventArgs e);
        public delegate void WorkStartedEventHandler(object sender, WorkEventArgs e);
        public delegate void WorkFinishedEventHandler(object sender, WorkEventArgs e);
        public delegate void UserMessageEventHandler(object sender, StringEventArgs e);

        public delegate void StringDelegate(string xStr);
        Thread DataSender = null;

        /// <summary>
        /// Sets the value of the connection flag
        /// and raises an event of losing or establishing a connection
        /// </summary>
        /// <param name="_connected"> connection flag</param>
        private bool Connected
        {
            get
            {
                return connected;
            }
            set
            {
                connected = value;
                if (connected)
                {
                    // Both events fire on every set, even if the value has not changed, and their
                    // sender and args are null.
                    if (ConnectionEstablished != null) ConnectionEstablished(null, null);
                }
                else
                {
                    if (ConnectionLost != null) ConnectionLost(null, null);
                }
            }
        }

        /// <summary>
        /// Returns true if connection is established or false in otherwise
        /// </summary>
        /// <returns></returns>
        public bool ConnectionStatus()
        {
            return connected;
        }
        #endregion

        #region пуб методы
        /// <summary>
        /// Connects to device
        /// </summary>
        /// <param name="portName">Port name like COM1</param>
        public void Connect(string portName, Handshake handShake)
        {
            {
                // A new SerialPort is created on every call; a port from an earlier Connect is
                // closed first.
                PORT.Close();
                PORT = null;
                PORT = new SerialPort();
                PORT.PortName = portName;
                // The 500 ms timeouts govern the PROG/STATE probes during Connect. SendData and
                // GetAnswer later raise ReadTimeout to 1000 ms.
                PORT.BaudRate = 9600;
                PORT.Parity = Parity.None;
                PORT.Handshake = handShake;
                PORT.NewLine = Communicator.newLine;
                PORT.ReadTimeout = 500;
                PORT.WriteTimeout = 500;
                // Open sits outside the try, so if it throws, Disconnect is not called and
                // Connected keeps its old value.
                PORT.Open();

                try
                {
                    // On false, the throw below reaches the catch, and Disconnect then raises
                    // ConnectionLost a second time.
                    Connected = ConnectToDevice();

                    if (!Connected)
                    {
                        throw new Exception("Не удалось подключиться\r\nПопробуйте еще раз");
                    }
                }
                catch (Exception e)
                {
                    Disconnect();
                    throw e;
                }
            }
        }

        public void SetCheckConnectionBeforeWork(bool newState)
        {
            CheckConnectionBeforeWork = newState;
        }

        private void ShowMessageToUser(string text)
        {
             if (ShowMessageForUser != null)
             {
                 ShowMessageForUser(null, new StringEventArgs(text));
             }           
        }

        public bool CheckConnection()
        {
            // breakOnNOK is true here, so a single "NO" or a read failure ends the probe at once.
            // On failure the port is closed and the user is told.
            bool check = CheckConnectionInternal(true);

            if (!check)
            {
                Disconnect();
                ShowMessageToUser("Нет подключения к устройству");
            }
            return check;
        }

        public bool CheckConnectionInternal(bool breakOnNOK)
        {
            bool CheckResult = false;
            // With the handler detached and Listening false, neither the port event nor the Mono
            // timer can take the STATE reply. The handler stays detached until SendData attaches
            // it again.
            PORT.DataReceived -= new SerialDataReceivedEventHandler(PORT_DataReceived);
            Listening = false;

            if (PORT.IsOpen)
            {
                for (int i = 0; i < 3; ++i)
                {
                    Console.WriteLine("CheckConnectionInternal() attempt: " + i);
                    string str = string.Empty;
                    try
                    {
                        CheckResult = false;
                        str = string.Empty;
                        PORT.DiscardOutBuffer();
                        PORT.DiscardInBuffer();
                        PORT.Write("STATE" + Communicator.NewLine);
                        str = PORT.ReadLine();
                        Console.WriteLine("CheckConnectionInternal() anwer from device: " + str);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("CheckConnectionInternal() " + i);
                        Console.WriteLine(e.Message);
                        // A timeout or any other exception counts as a "NO" reply.
                        str = "NO";
                    }
                    finally
                    {
                        if (str.StartsWith("OK")) CheckResult = true;
                        if (str.StartsWith("NO"))
                        {
                            CheckResult = false;
                            // Setting i to int.MaxValue - 2 ends the loop: ++i yields MaxValue -
                            // 1, which fails i < 3 without overflowing.
                            if (breakOnNOK) i = int.MaxValue - 2;
                        }
                        if (CheckResult) i = int.MaxValue - 2;
                    }
                    // Only in patient mode does a failed attempt wait 1300 ms. With no reply at
                    // all, one probe costs 3 × (500 ms read timeout + 1300 ms) = 5.4 s.
                    if (!CheckResult && !breakOnNOK) System.Threading.Thread.Sleep(1300);
                }
            }
            return CheckResult;
        }

        /// <summary>
        /// Checks connection with device
        /// </summary>
        /// <returns> Returns true if device connected or false otherwise.</returns>
        private bool ConnectToDevice()
        {
            bool connect = false;

            // Each round writes PROG, waits 1300 ms and then probes patiently. If nothing ever
            // arrives, six rounds of 1.3 s + 5.4 s keep Connect blocked for about 40 s.
            for (int i = 0; i < 6; ++i)
            {
                Console.WriteLine("ConnectToDevice() sending PROG " + i);
                PORT.Write("PROG" + Communicator.newLine);
                System.Threading.Thread.Sleep(1300);
                connect = CheckConnectionInternal(false);
                Console.WriteLine("ConnectToDevice() connectResult=" + connect);
                if (connect) break;
            }
            Console.WriteLine("ConnectToDevice() final result =" + connect);
            return connect;
        }

        /// <summary>
        /// Disconnects from device
        /// </summary>
        public void Disconnect()
        {
            try
            {
                // Close errors are only logged. Connected = false still raises ConnectionLost,
                // even when the port was already closed.
                PORT.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine("Disconnect failed... " + e.Message + e.StackTrace);
            }
            Connected = false;
        }

        /// <summary>
        /// Connect copies this into PORT.NewLine, so ReadLine splits incoming data on it. Every
        /// outgoing frame ends with it.
        /// </summary>
        public static string NewLine
        {
            get { return Communicator.newLine; }
            set { Communicator.newLine = value; }
        }
        public static string CheckSumSeparator
        {
            get { return Communicator.checkSumSeparator; }
            set { Communicator.checkSumSeparator = value; }
        }

        /// <summary>
        /// Sets the collection of allowed answers. Null means no limits. 
        /// </summary>
        /// <param name="answers"></param>
        public void SetAllowedAnswers(List<String> answers)
        {
            // An empty list rejects every answer, so sendData never gets released and each command
            // times out.
            this.AllowedAnswers = answers;
        }

        #endregion

        #region NON_PUBLIC
        public Communicator(string _newLine, string _checkSumSeparator, bool _check_CRC)
        {
            Communicator.newLine = _newLine;
            Communicator.checkSumSeparator = _checkSumSeparator;
            this.Check_CRC = _check_CRC;
            this.UserMessageDelegate = new StringDelegate(ShowMessageToUser);
            // The "Mono.Runtime" type exists only under Mono. The Reader field keeps the timer
            // referenced while the object lives.
            if (Type.GetType("Mono.Runtime") != null)
                Reader = new Timer(delegate
                {
                    // TryEnter makes a tick skip, rather than queue, while a handler holds the
                    // lock. Monitor is reentrant, so the lock inside PORT_DataReceived succeeds on
                    // this thread.
                    if (!Monitor.TryEnter(PortLocker)) return;
                    // The handler ignores both of its arguments, so null event args are enough.
                    try { if (Listening && PORT.IsOpen && PORT.BytesToRead > 0) PORT_DataReceived(PORT, null); }
                    catch (Exception e) { Console.WriteLine(e.Message); }
                    finally { Monitor.Exit(PortLocker); }
                }, null, 20, 20);
        }

        void PORT_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            if (DataReceivedToLog != null) DataReceivedToLog(this, new DataReceivedEventArgs("---PORT_ErrorReceived"));
        }

        void ProcessDataFromPort(string message)
        {
            if (message == "OK")
            {
                NumberOfErrors = 0;
            }
            if (message == "NO") NumberOfErrors++;
        }


        private bool CheckAnswerAllowed(string answer)
        {
            if (AllowedAnswers == null) return true;

            foreach (string allowed in AllowedAnswers)
            {
                // The match is by prefix. With "OK" allowed, "OK 12" is accepted.
                if (answer.StartsWith(allowed)) return true;
            }
            return false;
        }

        private bool CheckCRCFromDevice(string msg)
        {
            if (!Check_CRC) return true;
            // Incoming lines must look like text|crc, with '|' fixed here whatever
            // CheckSumSeparator holds. The CRC covers the text before the first '|' from index 0,
            // while outgoing frames are summed from index 3. Fields after a second '|' are
            // ignored.
            if (!msg.Contains("|")) return false;

            char[] separators = { '|' };
            string[] data = msg.Split(separators);
            bool parseResult = false;
            string crc = data[1];
            ushort crc_num = 0;

            try
            {
                // If the field will not parse, crc_num stays 0. parseResult is then set to true
                // regardless, so only the comparison against 0 decides.
                crc_num = UInt16.Parse(crc);
            }
            catch
            {
                parseResult = false;
            }

            UInt16 calculatedCRC = CheckSumCalculator.GetCRC16(data[0], 0);
            parseResult = true;
            if (calculatedCRC != crc_num) parseResult = false;

            return parseResult;
        }

        void PORT_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            lock (PortLocker)
            {
                bool lineRead = false;
                try
                {
                    // ReadLine blocks until NewLine arrives or ReadTimeout passes.
                    ReceivedString = PORT.ReadLine();
                    lineRead = true;


                    bool crc_ok = CheckCRCFromDevice(ReceivedString);
                    Console.WriteLine(">>" + ReceivedString);
                    if (!crc_ok)
                    {
                        // A rejected line leaves the event unset, so sendData waits out its 6 s
                        // and sends the command again.
                        if (PORT.IsOpen)
                        {
                            PORT.DiscardInBuffer();
                            PORT.DiscardOutBuffer();
                        }
                        Console.WriteLine(">>ошибка CRC, сообщение отфильтровано");
                        return;
                    }

                    if (DataReceivedToLog != null) DataReceivedToLog(this, new DataReceivedEventArgs(">>" + ReceivedString));

                    if (RiseDataReceived)
                    {
                        Console.WriteLine("PORT_DataReceived before");
                        if (DataReceived != null) DataReceived(null, new DataReceivedEventArgs(ReceivedString));
                        Console.WriteLine("PORT_DataReceived after");
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Ошибка в Communicator.dll.PORT_DataReceived(object sender, SerialDataReceivedEventArgs e)\r\n" + ReceivedString + "\r\n" + ex.Message);
                }

                // Discarding after every line drops any bytes beyond the first line, so the device
                // is expected to send one line per command.
                if (PORT.IsOpen)
                {
                    PORT.DiscardInBuffer();
                    PORT.DiscardOutBuffer();
                }

                // Only a line read here releases the sender; after a failed read ReceivedString
                // still holds the previous one.
                if (lineRead && CheckAnswerAllowed(ReceivedString))
                {
                    are.Set();
                }
            }
        }

        public void SendDirectCommand(string cmd)
        {
            try
            {
                // If the port is closed, nothing is sent and the caller gets no notice. The
                // command is written without waiting for any answer.
                if (PORT.IsOpen)
                {
                    if (CheckConnectionBeforeWork)
                    {
                        if (!CheckConnection())
                        {
                            return;
                        }

                    }
                    // The CRC covers cmd from index 3. ToString("00000") always gives five digits:
                    // 42 becomes "00042", and the largest value, 65535, also fits. A command of
                    // three characters or fewer gets 65535, the untouched start value.
                    string data = cmd + Communicator.checkSumSeparator + CheckSumCalculator.GetCRC16(cmd, 3).ToString("00000") + Communicator.newLine;
                    PORT.Write(data);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("**************************************");
                Console.WriteLine("Exception in SendDirectCommand(cmd)");
                Console.WriteLine("cmd=" + cmd);
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
                Console.WriteLine("**************************************");
                ShowMessageToUser(e.Message);
            }
        }

        /// <summary>
        /// Runs on the DataSender thread and takes everything from the DataToSend bundle. Its only
        /// other links to the instance are static fields and the shared AutoResetEvent.
        /// </summary>
        private static void sendData(object data)
        {
            SerialPort serialport = ((DataToSend)data).serialport;
            List<String> commands = ((DataToSend)data).commands;
            AutoResetEvent are = ((DataToSend)data).are;
            Communicator.WorkFinishedEventHandler workfinished = ((DataToSend)data).workfinished;
            WorkTypes type = ((DataToSend)data).type;
            if (((DataToSend)data).workstarted != null) ((DataToSend)data).workstarted(null, new WorkEventArgs(type, (UInt16)commands.Count));
            // process commands
            StringDelegate userMessageDelegate = ((DataToSend)data).userMessageDelegate;
            EventHandler errorInCommunication= ((DataToSend)data).errorInCommunication;

            Console.WriteLine("SendData from int" + commands.Count);
            foreach (string cmd in commands)
            {
                bool CommandSuccessfull = false;
                int numberOfErrors = 0;
                do
                {
                    try
                    {
                        serialport.DiscardInBuffer();
                        serialport.DiscardOutBuffer();
                        string data2send = cmd + Communicator.checkSumSeparator + CheckSumCalculator.GetCRC16(cmd, 3).ToString("00000") + Communicator.newLine;
                        if (((DataToSend)data).datareceivedtolog != null) ((DataToSend)data).datareceivedtolog(null, new DataReceivedEventArgs("<<" + data2send));

                        // Resetting before the write stops a Set left by an earlier stray line
                        // from counting as this command's answer.
                        are.Reset();
                        serialport.Write(data2send);
                        // Returns false if no accepted line arrives within 6000 ms.
                        CommandSuccessfull = are.WaitOne(6000);
                        // For Write, an answer other than "DONE!…" counts as a failure and the
                        // command is sent again.
                        if (type == WorkTypes.Write && !ReceivedString.StartsWith("DONE!"))
                            CommandSuccessfull = false;

                        if (!CommandSuccessfull)
                        {
                            // The retry loop stops at 10, so each command raises the static count
                            // at most once, when its tries run out.
                            numberOfErrors++;
                            if (numberOfErrors >= 10)
                                NumberOfErrors++;
                            System.Threading.Thread.Sleep(100);
                        }
                        else
                        {
                            Console.WriteLine("sendData before " + data2send + " " + ReceivedString);
                            // PORT_DataReceived has already raised CommandWithAnswer lines.
                            if (DataReceived != null && type != WorkTypes.CommandWithAnswer) DataReceived(null, new DataReceivedEventArgs(ReceivedString));
                            Console.WriteLine("sendData after " + data2send + " " + ReceivedString);

                            if (((DataToSend)data).answerreceived != null) ((DataToSend)data).answerreceived(null, null);
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                        Console.WriteLine(e.StackTrace);
                        numberOfErrors++;
                        if (numberOfErrors >= 10)
                            NumberOfErrors++;
                        Console.WriteLine("numberOfErrors=" + numberOfErrors);
                        CommandSuccessfull = false;
                    }
                }
                while ((!CommandSuccessfull) && numberOfErrors < 10);
                // The remaining commands are abandoned only when an ErrorInCommunication
                // subscriber exists. Without one, the run goes on to the next command.
                if (numberOfErrors >= 10 && errorInCommunication != null)
                {
                    errorInCommunication(null, null);
                    break;
                }
            }
            if (type == WorkTypes.Write)
            {
                // Zero means that no command in this run used up its ten tries.
                if (NumberOfErrors == 0)
                {
                    userMessageDelegate("Настройки успешно записаны");
                }
                else
                {
                    userMessageDelegate("Часть настроек записать неудалось");
                }
            }
            // WorkFinished is raised one second after the last command.
            Thread.Sleep(1000);
            if (workfinished != null) workfinished(null, new WorkEventArgs(type, (UInt16)commands.Count));
        }

        /// <summary>
        /// Captures the event delegates as they stand when SendData runs, so subscribers added
        /// later are not seen by a run already going.
        /// </summary>
        private class DataToSend
        {
            public SerialPort serialport;
            public List<String> commands;
            public AutoResetEvent are;
            public Communicator.WorkFinishedEventHandler workfinished;
            public Communicator.WorkStartedEventHandler workstarted;
            public Communicator.DataReceivedEventHandler datareceivedtolog;
            public WorkTypes type;
            public EventHandler answerreceived;
            public EventHandler errorInCommunication;

            public Communicator.StringDelegate userMessageDelegate;

            public DataToSend(SerialPort _serialport, List<String> _commands,
                AutoResetEvent _are, Communicator.WorkFinishedEventHandler _workfinished, Communicator.WorkStartedEventHandler _workstarted,
                Communicator.DataReceivedEventHandler _datareceivedtolog,
                WorkTypes _type, EventHandler _answerreceived, EventHandler _errorInCommunication,
                Communicator.StringDelegate _userMessageDelegate)
            {
                serialport = _serialport;
                commands = _commands;
                are = _are;
                workfinished = _workfinished;
                workstarted = _workstarted;
                datareceivedtolog = _datareceivedtolog;
                type = _type;
                answerreceived = _answerreceived;
                userMessageDelegate = _userMessageDelegate;
                errorInCommunication = _errorInCommunication;
            }
        }


        /// <summary>
        /// Sends a message to device
        /// </summary>
        public string GetAnswer(string command)
        {
            // This local hides the static field, so GetAnswer leaves the shared last-line value
            // untouched.
            string ReceivedString = "";
            try
            {
                // Detached so the receive handler and the Mono timer cannot take the reply first.
                // Nothing here attaches them again, so replies are read directly until the next
                // SendData.
                PORT.DataReceived -= new SerialDataReceivedEventHandler(PORT_DataReceived);
                PORT.ErrorReceived -= new SerialErrorReceivedEventHandler(PORT_ErrorReceived);
                Listening = false;
                PORT.ReadTimeout = 1000;
                PORT.WriteTimeout = 1000;
                //были проблемы с приемом/передачей данных сделалал попытки ввиде цикла. (Возможно зависит от скорости)
                for (int i = 0; i < 10; i++)
                {
                    ReceivedString = "";
                    PORT.DiscardInBuffer();
                    PORT.DiscardOutBuffer();
                    string data2send = command + Communicator.checkSumSeparator + CheckSumCalculator.GetCRC16(command, 3).ToString("00000");
                    data2send += Communicator.newLine;
                    if (DataReceivedToLog != null) DataReceivedToLog(null, new DataReceivedEventArgs("<<" + data2send));
                    System.Threading.Thread.Sleep(200);
                    PORT.Write(data2send);
                    try
                    {
                        ReceivedString = PORT.ReadLine();
                        if (DataReceivedToLog != null) DataReceivedToLog(null, new DataReceivedEventArgs(">>" + ReceivedString));
                    }
                    catch (Exception e)
                    {
                        if (DataReceivedToLog != null) DataReceivedToLog(null, new DataReceivedEventArgs("--" + e.Message));
                    }
                    // The first non-empty line is returned as-is, with no CRC or allowed-answer
                    // check. After ten empty tries the result is "".
                    if (ReceivedString.Length > 0)
                        break;
                }

            }
            catch (Exception e)
            {
                // An exception outside the inner read, such as a write timeout, ends all remaining
                // tries.
                string message = "Error in Communicator.dll\r\nGetAnswer(" + command + ")\r\n" + e.Message;
                if (this.DataReceivedToLog != null) this.DataReceivedToLog(null, new DataReceivedEventArgs("--" + message));
                this.ShowMessageToUser(message);
            }
            return ReceivedString;
        }

        public void SendData(List<String> Commands, WorkTypes Type)
        {
            Console.WriteLine("SendData from ext" + Commands.Count);
            try
            {
                // Caught below and shown to the user, like any other failure in this method.
                if (!PORT.IsOpen)
                {
                    throw new Exception("Порт закрыт");
                }

                if (CheckConnectionBeforeWork)
                {
                    if (!CheckConnection())
                    {
                        return;
                    }
                }

                // A run still going, whether running or waiting in Sleep/WaitOne, is aborted and
                // replaced.
                if (DataSender == null || DataSender.ThreadState == System.Threading.ThreadState.Stopped)
                {
                    DataSender = new Thread(sendData);
                }
                else
                {
                    if (DataSender.ThreadState == System.Threading.ThreadState.Running || DataSender.ThreadState == System.Threading.ThreadState.Suspended
                        || DataSender.ThreadState == System.Threading.ThreadState.WaitSleepJoin)
                    {
                        DataSender.Abort();
                        DataSender.Join();
                        DataSender = new Thread(sendData);
                    }
                }


                // Removing before adding keeps exactly one subscription after repeated calls.
                // Removing a handler that is not attached does nothing.
                PORT.DataReceived -= new SerialDataReceivedEventHandler(PORT_DataReceived);
                PORT.ErrorReceived -= new SerialErrorReceivedEventHandler(PORT_ErrorReceived);
                PORT.DataReceived += new SerialDataReceivedEventHandler(PORT_DataReceived);
                PORT.ErrorReceived += new SerialErrorReceivedEventHandler(PORT_ErrorReceived);
                // Lets the Mono timer deliver lines while this run is active.
                Listening = true;
                PORT.ReadTimeout = 1000;
                NumberOfErrors = 0;
                RiseDataReceived = false;
                if (Type == WorkTypes.CommandWithAnswer) RiseDataReceived = true;

                DataToSend data = new DataToSend(PORT, Commands, are, WorkFinished, WorkStarted,
                    DataReceivedToLog, Type, AnswerReceived, ErrorInCommunication, UserMessageDelegate);

                // Start returns at once. Results come back only through the events captured in
                // data.
                DataSender.Start(data);
            }
            catch (Exception e)
            {
                ShowMessageToUser(e.Message);
            }
        }

        /// <summary>
        /// Copies the system's port names into a list.
        /// </summary>
        public static List<String> GetPortNames()
        {
            List<String> Result = new List<string>();
            string[] Ports = SerialPort.GetPortNames();
            foreach (string port in Ports)
            {
                Result.Add(port);
            }
            return Result;
        }

        #endregion

    }
}
