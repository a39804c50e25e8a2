using System;
using System.Windows.Forms;

namespace ConfiguratorV2
{
    class Message
    {
        #region Private Member Variables
        private delegate void FormStringDelegate(Form owner, string xText);
        #endregion

        #region Private Methods (These are safe for calling from an external thread)

        /// <summary>
        /// Display MessageBox
        /// </summary>
        /// <param name="owner">Form object whos to be blocked by this MessageBox</param>
        /// <param name="Message">Text Message</param>
        private static void ShowMessageBox(Form owner, string Message)
        {
            try
            {
                // Does this need to be invoked? 
                if (owner.InvokeRequired)
                {
                    // Invoke blocks until the message box is closed on the owner's thread, so
                    // callers on any thread return only after OK.
                    owner.Invoke(
                        new FormStringDelegate(ShowMessageBox),
                        new object[] { owner, Message });
                }
                else
                {
                    MessageBox.Show(owner, Message, owner.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception excep)
            {
                // Failures are written to the console only and never reach the caller.
                System.Console.WriteLine("Exception in Message.ShowMessageBox");
                System.Console.WriteLine(excep.Message);
                System.Console.WriteLine(excep.StackTrace);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Display MessageBox
        /// </summary>
        /// <param name="owner">Form object whos to be blocked by this MessageBox</param>
        /// <param name="Message">Text Message</param>
        public static void Show(object owner, string Message)
        {
            // Any Form is used as the owner; another object, such as a user control, gets a new
            // window, released after the message. A null owner throws here, before the try block.
            bool newOwner = !typeof(System.Windows.Forms.Form).IsAssignableFrom(owner.GetType());
            if (newOwner)
            {
                owner = new System.Windows.Forms.Form();
                ((System.Windows.Forms.Form)owner).Text = "WGC-103 Configurator";
            }

            ShowMessageBox((Form)owner, Message);
            if (newOwner) ((Form)owner).Dispose();
        }

        #endregion
    }
}
