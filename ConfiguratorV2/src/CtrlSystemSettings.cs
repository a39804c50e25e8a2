using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ComCommunicator;
using static Encoders.Multizone_HW3;

namespace ConfiguratorV2
{
    /// <summary>
    /// "Настройка системы" screen: a tab page each for users, arm/disarm devices, wired zones and
    /// radio zones, then one page with the sensors of each active radio zone.
    /// </summary>
    public class CtrlSystemSettings : UserControl
    {
        private DeviceModel CurrentModel = null;
        private Communicator Comm = null;
        private TabControl tabSettings = new TabControl();
        // Sensor pages by radio zone id (0-based).
        private Dictionary<int, TabPage> RadioZonePages = new Dictionary<int, TabPage>();
        private bool ShowingRadioZones = false;
        private const int FixedPagesCount = 4;

        public CtrlSystemSettings(DeviceModel currentModel, Communicator comm, MainForm mainFrm)
        {
            CurrentModel = currentModel;
            Comm = comm;

            tabSettings.Name = "tabSettings";
            tabSettings.Dock = DockStyle.Fill;
            Controls.Add(tabSettings);

            AddPage(FixedPagesCount, "Пользователи", new CtrlUsers(currentModel, comm));
            AddPage(FixedPagesCount, "Устройства постановки/снятия", new CtrlOnOffDevices(currentModel, comm));
            AddPage(FixedPagesCount, "Проводные зоны", new CtrlWiredZones(currentModel));
            AddPage(FixedPagesCount, "Беспроводные зоны", new CtrlRadioZones(currentModel, this));
            ShowRadioZones();

            ToolTipProvider.SubscribeToEvents(Controls);
        }

        private TabPage AddPage(int index, string text, Control page)
        {
            // The page goes in after its tab, so a Layout it raises finds the tabs in place.
            TabPage tab = new TabPage(text);
            tabSettings.TabPages.Insert(Math.Min(index, tabSettings.TabPages.Count), tab);
            page.Dock = DockStyle.Fill;
            tab.Controls.Add(page);
            return tab;
        }

        private static string GetRadioZonePageText(RadioZone zone)
        {
            return "Зона " + (zone.Id + 1).ToString() + ": " + zone.sms_text;
        }

        /// <summary>
        /// Brings the radio zone pages in line with the active radio zones. CtrlRadioZones calls it
        /// from its Layout handler, so a call made while pages are being changed returns at once.
        /// </summary>
        public void ShowRadioZones()
        {
            if (ShowingRadioZones) return;
            ShowingRadioZones = true;
            try
            {
                List<int> activeIds = new List<int>();
                foreach (RadioZone zone in CurrentModel.GetActiveRadioZones())
                {
                    activeIds.Add(zone.Id);
                    TabPage tab;
                    if (RadioZonePages.TryGetValue(zone.Id, out tab))
                    {
                        if (tab.Text != GetRadioZonePageText(zone)) tab.Text = GetRadioZonePageText(zone);
                        continue;
                    }
                    // Pages stay in zone order after the fixed pages.
                    int index = FixedPagesCount;
                    foreach (int id in RadioZonePages.Keys) if (id < zone.Id) index++;
                    Console.WriteLine("CtrlSystemSettings: add page of radio zone " + zone.Id);
                    RadioZonePages.Add(zone.Id, AddPage(index, GetRadioZonePageText(zone), new CtrlRadioZone(CurrentModel, (byte)zone.Id, Comm)));
                }

                foreach (int id in new List<int>(RadioZonePages.Keys))
                {
                    if (activeIds.Contains(id)) continue;
                    Console.WriteLine("CtrlSystemSettings: remove page of radio zone " + id);
                    tabSettings.TabPages.Remove(RadioZonePages[id]);
                    RadioZonePages[id].Dispose();
                    RadioZonePages.Remove(id);
                }
            }
            finally
            {
                ShowingRadioZones = false;
            }
        }

        /// <summary>
        /// Disposes the pages; each CtrlRadioZone then sends the disable command if it searched.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing) tabSettings.Dispose();
            base.Dispose(disposing);
        }
    }
}
