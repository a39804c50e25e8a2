/*
 * Lets only one instance run at a time, by holding a named mutex for the whole run. It deletes the
 * temp-folder log once it grows past 10 MB and sends all Console output to that log. It hooks
 * handlers for errors on the UI thread and on other threads, then runs MainForm with the log path.
 * After the form closes it flushes and closes the log. Both handlers show the error text and write
 * it to the log.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.IO;

namespace ConfiguratorV2
{
    static class Program
    {
        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        static void Main()
        {
            //Проверка на запуск 2-го экземпляра програмыы
            bool createNew;
            // The mutex is requested as initially owned. createNew comes back false when the named
            // mutex already exists, so a running instance blocks this one.
            Mutex mutex = new Mutex(true, "ConfiguratorWGC103v2", out createNew);
            if (!createNew)
            {
                MessageBox.Show("Приложение уже запущено", "WGC-103: Конфигуратор.", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            
            //LOG-file initilisation

            string xLogFile = Path.GetTempPath() + "configurator.log";
            if (File.Exists(xLogFile))
            {
                // чистка лог-файла по достижении 10 мб
                var info = new FileInfo(xLogFile);
                // The limit is 10 * 1024 * 1024 = 10485760 bytes. A larger file is deleted, not
                // cut down.
                if (info.Length > 10 * 1024 * 1024)
                {
                    info.Delete();
                }
            }

            var s = new LogWriter(xLogFile, true) {AutoFlush = true};
            // From here on, every Console.WriteLine in the program goes to s, including those in
            // both error handlers.
            Console.SetOut(s);

            //глобальный обработчик ошибок
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            Application.ThreadException += Application_ThreadException;

            Console.WriteLine("Applicatioin Started");
            Console.WriteLine("Log location: " + xLogFile);

            //standart initilasation procedure
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Run blocks until the main form closes, so the closing log lines run only after that.
            Application.Run(new MainForm(xLogFile));

            //log closing procedure
            Console.WriteLine("Applicatioin closed");
            s.Flush(); // guarantied that all is writed to file
            s.Close(); // close a stream

            // Keeps the mutex reachable until the end of the run, so it is not collected during
            // Run and released early.
            GC.KeepAlive(mutex);
        }

        // UI thread exception handling
        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            // Defaults to Abort, so if showing the dialog throws, the finally block still exits.
            // Retry and Ignore leave the application running.
            DialogResult dialogResult = DialogResult.Abort;
            try
            {
                //showing exception
                string xmesage = @"Whoops! Please contact the developers with the following information:"+"\r\n" + e.Exception.Message + e.Exception.StackTrace;
                dialogResult = MessageBox.Show(xmesage,
                                @"Application Error",
                                MessageBoxButtons.AbortRetryIgnore,
                                MessageBoxIcon.Stop);
                Console.WriteLine(xmesage);
            }
            finally
            {
                // Exits the program when the user clicks Abort.
                if (dialogResult == DialogResult.Abort)
                    Application.Exit();
            }
        }

        // Non-UI thread exception handling
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // The finally block exits the application whether or not the message could be shown.
            try
            {
                var ex = (Exception) e.ExceptionObject;
                string xmesage = @"Whoops! Please contact the developers with the following information:" + "\r\n" + ex.Message + ex.StackTrace;
                MessageBox.Show(xmesage,@"Fatal Error",MessageBoxButtons.OK,MessageBoxIcon.Stop);
                Console.WriteLine(xmesage);
            }
            finally
            {
                //closing
                Application.Exit();
            }
        }

    }
}
