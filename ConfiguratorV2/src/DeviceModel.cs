/*
 * Keeps a working copy of one device's configuration and live status as integer-keyed tables of
 * encoder records, and converts it to and from the device's text commands. A read starts with
 * Clear() and GetReadCommands(). Each reply line is then passed to Add, which routes it by prefix
 * into a table: by arrival count for most types, or by the number carried in the reply for fobs,
 * keyboards, sensors and notification sets. The UI edits the tables through the validating
 * Add/GetNew/Delete/Check methods, which report refusals through the owning form, and reads them
 * back as DataTables. GetSaveCommands applies fixed defaults and turns every table back into write
 * lines. The state tables are refreshed separately, and each refresh clears its tables before
 * returning its request lines.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Encoders;
using static Encoders.Multizone_HW3;
using System.Windows.Forms;
namespace ConfiguratorV2
{
    /// <summary>
    /// The model can be binary-serialized as a whole. The NonSerialized fields below come back as
    /// false or null after loading, so the events have no subscribers and OwningForm stays null
    /// until SetOwningForm is called.
    /// </summary>
    [Serializable]
    public class DeviceModel
    {
        /// <summary>
        /// The constructor creates keys 0 and 1. After Clear() the table is empty until replies
        /// refill it in arrival order, and GetSaveCommands reads keys 0 and 1 directly, so both
        /// must exist before a save.
        /// </summary>
        public Dictionary<int, ADCZone> ADCs = new Dictionary<int, ADCZone>();
        /// <summary>
        /// The key is the fob index and doubles as the owner id: DeleteOwner, GetOwnerBrelok and
        /// GetDeviceOnOffDevices all pair fob j with owner j. Clear() refills all 10 slots so that
        /// AddBrelok can overwrite them by brelok_num.
        /// </summary>
        public Dictionary<int, BrelokCode> Breloks = new Dictionary<int, BrelokCode>();
        public Dictionary<int, Exit> Exits = new Dictionary<int, Exit>();
        /// <summary>
        /// Twenty slots are created, but reads and saves touch only keys 0–9. DeleteOwner and
        /// GetOwnerIButton treat the key as the owner id, while GetDeviceOnOffDevices and
        /// CheckButtonFormat use each button's owner_num.
        /// </summary>
        public Dictionary<int, IButton> Buttons = new Dictionary<int, IButton>();
        /// <summary>
        /// Holds KEYBOARDS_COUNT slots keyed 0 to KEYBOARDS_COUNT-1. GetFreeKeyboardPosition and
        /// GetSaveCommands index them by that range, so the keys must stay contiguous.
        /// </summary>
        public Dictionary<int, KeyboardCode> Keyboards = new Dictionary<int, KeyboardCode>();
        /// <summary>
        /// Holds a single record at key 0. It carries the shared timers, the version numbers and
        /// the call and SMS counts that SetTimerValue, GetDevSWVersion and GetDefaultSettings use.
        /// </summary>
        public Dictionary<int, Others> OtherSettings = new Dictionary<int, Others>();
        /// <summary>
        /// Ten owner slots. A slot is in use when owner_on is true, and free slots are reused by
        /// GetNewOwner rather than removed.
        /// </summary>
        public Dictionary<int, Owner> Owners = new Dictionary<int, Owner>();
        /// <summary>
        /// Keyed by the Id carried in each reply. Its masks are kept equal to those in Owners:
        /// AddOwnerNotiffs copies them into the owners on read, and GetDefaultSettings copies them
        /// back before save.
        /// </summary>
        public Dictionary<int, OwnerNotiffs> OwnersNotiffs = new Dictionary<int, OwnerNotiffs>();
        public Dictionary<int, PowerZone> PowerZones = new Dictionary<int, PowerZone>();
        /// <summary>
        /// Keyed by sensor_num, from 0 to SENSORS_COUNT-1. A slot counts as occupied only while its
        /// active flag is true, and deleting a sensor replaces it with a fresh object instead of
        /// removing the key.
        /// </summary>
        public Dictionary<int, RadioSensor> RadioSensors = new Dictionary<int, RadioSensor>();
        /// <summary>
        /// Twelve radio zone slots. on_guard marks a zone as in use for GetNextRadioZoneId,
        /// GetActiveRadioZones and GetDeviceRadioZones.
        /// </summary>
        public Dictionary<int, RadioZone> RadioZones = new Dictionary<int, RadioZone>();
        public Dictionary<int, ServiceZone> ServiceZones = new Dictionary<int, ServiceZone>();
        public Dictionary<int, SignalZone> SignalZones = new Dictionary<int, SignalZone>();
        public Dictionary<int, TempZone> TempZones = new Dictionary<int, TempZone>();
        /// <summary>
        /// Four wired zone slots. Zone 3 is forced by GetDefaultSettings and hidden from
        /// GetDeviceWiredZones and GetNewWiredZone.
        /// </summary>
        public Dictionary<int, WiredZone> WiredZones = new Dictionary<int, WiredZone>();
        /// <summary>
        /// The state tables below are filled only from status replies. Their keys are arrival
        /// positions, not device ids, so callers must read the Id fields of the stored records.
        /// </summary>
        public Dictionary<int, WiredZoneState> WiredZonesState = new Dictionary<int, WiredZoneState>();
        public Dictionary<int, RadioZoneState> RadioZonesState = new Dictionary<int, RadioZoneState>();
        public Dictionary<int, EnviromentState> EnviromentState = new Dictionary<int, EnviromentState>();
        public Dictionary<int, RadioKeyboardState> RadioKeyboardsState = new Dictionary<int, RadioKeyboardState>();
        public Dictionary<int, BrelokState> BreloksState = new Dictionary<int, BrelokState>();

        /// <summary>
        /// Runtime-only fields are excluded from serialization, so they reset after a model is
        /// loaded from a file.
        /// </summary>
        [NonSerialized]
        public bool DataReadFromDevice = false;
        /// <summary>
        /// The field: target puts the attribute on the hidden delegate field behind the event, so
        /// subscribers such as forms are not serialized along with the model.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler Event_ModelTimersChanged;

        /// <summary>
        /// The handler is called with null event args.
        /// </summary>
        private void RiseTimerChangedEvent()
        {
            // Invoking an event with no subscribers would throw NullReferenceException, so the
            // raise is skipped when the delegate is null.
            if (Event_ModelTimersChanged != null)
            {
                Event_ModelTimersChanged(this, null);
            }
        }

        /// <summary>
        /// Raised from Add when a radio command timer tick reply arrives. The tick itself is not
        /// stored in any table.
        /// </summary>
        [field: NonSerialized]
        public event BrelokReceivedEventHandler Event_RadioCommandTimerTick;


        /// <summary>
        /// Parent window for every Message.Show call made by validation and reply handling. Because
        /// it is not serialized, it must be set again after loading a saved model.
        /// </summary>
        [NonSerialized]
        private Form OwningForm = null;
        /// <summary>
        /// Copied from the encoder constants so that every loop and range check in this class uses
        /// the same limits.
        /// </summary>
        private byte SENSORS_COUNT = Multizone_HW3.SENSORS_COUNT;
        /// <summary>
        /// Bounds the keyboard loops in the constructor, Clear, the refresh, read and save
        /// builders, and the range check in AddKeyboard.
        /// </summary>
        private byte KEYBOARDS_COUNT = Multizone_HW3.KEYBOARDS_COUNT;

        /// <summary>
        /// Each named value selects a field of OtherSettings[0] for SetTimerValue to assign.
        /// </summary>
        public enum Timers { IgnoreTime, OnGuardDelay, AlarmDelay, FilterTime }
        /// <summary>
        /// Sets one of the shared timers in Others[0] and always notifies listeners, whichever
        /// timer was given.
        /// </summary>
        public void SetTimerValue(Timers timer, short value)
        {
            // The three checks are independent and each matches one value. All of them index
            // OtherSettings[0], which throws KeyNotFoundException after Clear() if no Others reply
            // has arrived yet.
            if (timer == Timers.IgnoreTime)
                OtherSettings[0].ignore_time = value;

            if (timer == Timers.OnGuardDelay)
                OtherSettings[0].on_guard_delay = value;

            if (timer == Timers.AlarmDelay)
                OtherSettings[0].alarm_delay = value;

            // The event is raised after the assignment, so a listener that reads OtherSettings[0]
            // in its handler already sees the new value.
            RiseTimerChangedEvent();
        }

        /// <summary>
        /// Looks the zone up by dictionary key and returns its sms_text as the display name. A key
        /// that does not exist throws KeyNotFoundException.
        /// </summary>
        public string GetRadioZoneName(byte zoneId)
        {
            return RadioZones[zoneId].sms_text;
        }

        /// <summary>
        /// Used after deserialization, or when dialogs should open over a different window than the
        /// one given to the constructor.
        /// </summary>
        public void SetOwningForm(Form owningForm)
        {
            OwningForm = owningForm;
        }

        /// <summary>
        /// Exit ids 0–3 map to fixed labels. Any other id gives the "Unknown exit" text instead of
        /// throwing.
        /// </summary>
        public static string GetExitName(int exitId)
        {
            string result = "";
            // For example, exitId 2 gives "3 Реле 2": the label number is the id plus one.
            switch(exitId)
            {
                case 0: 
                    result = "1 Сирена"; 
                    break;
                case 1: 
                    result = "2 Реле 1"; 
                    break;
                case 2: 
                    result = "3 Реле 2"; 
                    break;
                case 3: 
                    result = "4 Транзист.";
                    break;
                default:
                    result = "Unknown exit!!!";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Static so that UI code can decide how to show an exit mode without a model instance; the
        /// decision belongs to the encoder's Exit type.
        /// </summary>
        public static bool GetExitIsImpulse(string mode)
        {
            return Encoders.Multizone_HW3.Exit.ExitIsImpulse(mode);
        }

        /// <summary>
        /// Pre-creates every slot the panel has: 10 owners, fobs and notification sets,
        /// KEYBOARDS_COUNT keyboards, 20 buttons, 4 wired zones and exits, 12 radio zones, 4
        /// service and power zones, 2 temperature, ADC and signal zones, SENSORS_COUNT sensors and
        /// one Others record. Index-based accessors assume these keys exist.
        /// </summary>
        public DeviceModel(Form owningForm)
        {
            // The form is stored before any table is filled, although the constructor itself shows
            // no messages.
            OwningForm = owningForm;
            // Owners, fobs and notification sets are created in the same loop because their
            // indexes are tied: fob j and notification set j belong to owner j.
            for (int j = 0; j < 10; j++)
            {
                Owners.Add(j, new Owner(j));
                Breloks.Add(j, new BrelokCode((byte)j));
                OwnersNotiffs.Add(j, new OwnerNotiffs(j));
            }

            for (int j = 0; j < KEYBOARDS_COUNT; j++)
            {
                Keyboards.Add(j, new KeyboardCode((byte)j));
            }

            // Twenty buttons are created even though only the first 10 are exchanged with the
            // device. Keys 10–19 exist so that index-based button accessors do not throw for them.
            for (int j = 0; j < 20; j++)
            {
                Buttons.Add(j, new IButton(j));
            }

            for (int j = 0; j < 4; j++)
            {
                WiredZones.Add(j, new WiredZone(j));
            }

            for (int j = 0; j < 4; j++)
            {
                Exits.Add(j, new Exit(j));
            }

            for (int j = 0; j < 12; j++)
            {
                RadioZones.Add(j, new RadioZone(j));
            }

            for (int j = 0; j < 4; j++)
            {
                ServiceZones.Add(j, new ServiceZone(j));
            }

            for (int j = 0; j < 4; j++)
            {
                PowerZones.Add(j, new PowerZone(j));
            }

            for (int j = 0; j < 2; j++)
            {
                TempZones.Add(j, new TempZone(j));
            }

            for (int j = 0; j < 2; j++)
            {
                ADCs.Add(j, new ADCZone(j));
            }

            for (int j = 0; j < 2; j++)
            {
                SignalZones.Add(j, new SignalZone(j));
            }

            // The byte counter converts implicitly to the int key. Since SENSORS_COUNT is itself a
            // byte, the loop ends before the counter could wrap around.
            for (byte j = 0; j < SENSORS_COUNT; j++)
            {
                RadioSensors.Add(j, new RadioSensor(j));
            }

            // The single shared-settings record lives at key 0, which is where every accessor of
            // OtherSettings looks.
            OtherSettings.Add(0, new Others(0));
        }

        /// <summary>
        /// The notification masks are copied into the owner with the same Id, so that Owner must
        /// already be present. In GetReadCommands the owner requests come before the notification
        /// requests for this reason.
        /// </summary>
        private void AddOwnerNotiffs(OwnerNotiffs not)
        {
            // Dictionary.Add throws ArgumentException if a set with this Id is already stored, so
            // notification replies need an emptied table. Clear() provides one before a read.
            OwnersNotiffs.Add(not.Id, not);
            // Owners[not.Id] throws KeyNotFoundException if that owner has not been stored. The UI
            // edits the owner copies of the masks, and GetDefaultSettings writes them back to this
            // table before a save.
            Owners[not.Id].sms_notiffs = not.sms_notiffs;
            Owners[not.Id].call_notiffs = not.call_notiffs;
        }

        [field: NonSerialized]
        public event FarwardedMessageReceivedEventHandler Event_FarwardedMessageReceived;

        /// <summary>
        /// Wraps the decoded line in event args and passes it to subscribers. Nothing is stored in
        /// the model.
        /// </summary>
        private void RiseForwardedMessageReceivedEvent(ForwardedMessage msg)
        {
            if (Event_FarwardedMessageReceived != null)
                Event_FarwardedMessageReceived(this, new FarwardedMessageReceivedEventArgs(msg));
        }

        /// <summary>
        /// Routes one reply line from the panel by its prefix. The first matching filter wins, so a
        /// filter that is a prefix of another must stay below the longer one. Lines that match
        /// nothing are kept in NotDecodedStrings.
        /// </summary>
        public void Add(string message)
        { 
            // Forwarded lines are tested before any configuration filter, so they never fall into
            // a table or into NotDecodedStrings.
            if(message.StartsWith(ForwardedMessage.Filter))
            {
                RiseForwardedMessageReceivedEvent(new ForwardedMessage(message));
                return;
            }

            if (message.StartsWith(ADCZone.Filter))
            {
                // Many tables are keyed by Count, so replies fill slots 0, 1, 2 in arrival order.
                // This relies on the table having been emptied by Clear() first; a key that
                // already exists makes Dictionary.Add throw.
                ADCs.Add(ADCs.Count, new ADCZone(message));
                return;
            }
            
            // Fob replies go through AddBrelok, which stores them by brelok_num. They may
            // therefore arrive in any order, and they overwrite the placeholder slots that Clear()
            // creates instead of colliding with them.
            if (message.StartsWith(BrelokCode.Filter))
            {
                AddBrelok(new BrelokCode(message));
                return;
            }
            
            if (message.StartsWith(Exit.Filter))
            {
                Exits.Add(Exits.Count, new Exit(message));
                return;
            }
            
            if (message.StartsWith(IButton.Filter))
            {
                Buttons.Add(Buttons.Count, new IButton(message));
                return;
            }
            
            // After Clear() the first Others reply lands at key 0, which is the key SetTimerValue,
            // GetOtherSettings and GetDevSWVersion read.
            if (message.StartsWith(Others.Filter))
            {
                OtherSettings.Add(OtherSettings.Count, new Others(message));
                // The Others reply is what marks the model as read from the device.
                DataReadFromDevice = true;
                return;
            }
            
            if (message.StartsWith(Owner.Filter))
            {
                Owners.Add(Owners.Count, new Owner(message));
                return;
            }
            
            // Notification sets are stored under their own Id rather than by count, and are merged
            // into the matching owner.
            if (message.StartsWith(OwnerNotiffs.Filter))
            {
                AddOwnerNotiffs(new OwnerNotiffs(message));
                return;
            }
            
            if (message.StartsWith(PowerZone.Filter))
            {
                PowerZones.Add(PowerZones.Count, new PowerZone(message));
                return;
            }
            
            // Sensor replies are placed by sensor_num, replacing the slots that Clear() refills,
            // and may show the device's result message.
            if (message.StartsWith(RadioSensor.Filter))
            {
                AddRadioSensor(new RadioSensor(message));
                return;
            }
            
            if (message.StartsWith(RadioZone.Filter))
            {
                RadioZones.Add(RadioZones.Count, new RadioZone(message));
                return;
            }
            
            if (message.StartsWith(ServiceZone.Filter))
            {
                ServiceZones.Add(ServiceZones.Count, new ServiceZone(message));
                return;
            }
            
            if (message.StartsWith(SignalZone.Filter))
            {
                SignalZones.Add(SignalZones.Count, new SignalZone(message));
                return;
            }
            
            if (message.StartsWith(TempZone.Filter))
            {
                TempZones.Add(TempZones.Count, new TempZone(message));
                return;
            }

            if (message.StartsWith(WiredZone.Filter))
            {
                WiredZones.Add(WiredZones.Count, new WiredZone(message));
                return;
            }

            // Keyboard replies are also placed by number, after a duplicate-code check, and may
            // show a message.
            if (message.StartsWith(KeyboardCode.Filter))
            {
                AddKeyboard(new KeyboardCode(message));
                return;
            }

            // Keyed by arrival count, so GetUpdateWiredZonesStateCommands clears this table before
            // it sends its requests.
            if (message.StartsWith(WiredZoneState.Filter))
            {
                WiredZonesState.Add(WiredZonesState.Count, new WiredZoneState(message));
                return;
            }

            // Inactive sensor states are dropped by the helper, so the rows in RadioZonesState are
            // not one per sensor slot.
            if (message.StartsWith(RadioZoneState.Filter))
            {
                AddRadioSensorState(new RadioZoneState(message));
                return;
            }
            if (message.StartsWith(RadioKeyboardState.Filter))
            {
                AddRadioKeyboardsState(new RadioKeyboardState(message));
                return;
            }
            if (message.StartsWith(BrelokState.Filter))
            {
                AddBreloksState(new BrelokState(message));
                return;
            }

            // The type is named in full because inside this class the bare name EnviromentState
            // refers to the dictionary field, which has no Filter member.
            if (message.StartsWith(Encoders.Multizone_HW3.EnviromentState.Filter))
            {
                EnviromentState.Add(EnviromentState.Count, new EnviromentState(message));
                return;
            }

            // Tick replies are turned into an event only and leave every table unchanged.
            if (message.StartsWith(RadioCommandTimerTick.Filter))
            {
                RiseRadioCommandTimerTickEvent(new RadioCommandTimerTick(message));
                return;
            }
            // Reached only when none of the filters above matched. The list keeps growing until a
            // refresh or Clear() empties it.
            NotDecodedStrings.Add(message);
        }

        /// <summary>
        /// The event is raised only when someone is subscribed. The code argument is always 0, and
        /// the remaining time travels in the OwnerId slot of the event arguments. IsBrelok is set
        /// only for the authorizator sensor type.
        /// </summary>
        private void RiseRadioCommandTimerTickEvent(RadioCommandTimerTick rcmdtt)
        {
            if (Event_RadioCommandTimerTick != null)
            {
                bool IsBrelok = false;
                
                if (rcmdtt.DevType == SensorType.brelok)
                    IsBrelok = true;
                
                Event_RadioCommandTimerTick(this, new BrelokReceivedEventArgs(0, rcmdtt.TimeLeft, IsBrelok));
            }
        }

        /// <summary>
        /// Clears the previous wired-zone state and any undecoded lines before requesting states
        /// 0–2, so the table then holds only fresh replies.
        /// </summary>
        public List<string> GetUpdateWiredZonesStateCommands()
        {
            List<string> result = new List<string>();
            WiredZonesState.Clear();
            NotDecodedStrings.Clear();

            // Three requests are sent, for ids 0, 1 and 2, which are the wired zones
            // GetNewWiredZone hands out. Zone 3 gets no state request here.
            for (byte j = 0; j < 3; j++)
            {
                result.Add(WiredZoneState.Request(j));
            }


            return result;
        }

        /// <summary>
        /// Clears all radio state tables first, because the Add* helpers key by Count and append
        /// replies in order.
        /// </summary>
        public List<string> GetUpdateRadioZonesStateCommands()
        {
            List<string> result = new List<string>();
            RadioZonesState.Clear();
            RadioKeyboardsState.Clear();
            NotDecodedStrings.Clear();
            BreloksState.Clear();


            // Sensor, keyboard and fob states are requested in that order. Each reply type goes to
            // its own table, so the order only changes the arrival sequence inside each table.
            for (byte j = 0; j < SENSORS_COUNT; j++)
            {
                result.Add(RadioZoneState.Request(j));
            }

            for (byte j = 0; j < KEYBOARDS_COUNT; j++)
            {
                result.Add(RadioKeyboardState.Request(j));
            }

            for (byte j = 0; j < 10; j++)
            {
                result.Add(BrelokState.Request(j));
            }            

            return result;
        }

        /// <summary>
        /// Returns the first inactive keyboard index, or 255 when all are active. Keys are assumed
        /// contiguous from 0.
        /// </summary>
        public byte GetFreeKeyboardPosition()
        {
            byte result = 255;
            // Indexes keys 0 to Count-1 directly. For example, if keyboards 0 and 1 are active and
            // 2 is not, the result is 2.
            for(int j = 0; j < Keyboards.Count; j++)
            {
                KeyboardCode kc = Keyboards[j];
                if (kc.active == false)
                {
                    result = (byte)j;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Clears the environment table and the undecoded lines, then returns a single request.
        /// GetEnviromentState reads the reply back from key 0.
        /// </summary>
        public List<string> GetUpdateEnviromentCommands()
        {
            List<string> result = new List<string>();
            EnviromentState.Clear();
            NotDecodedStrings.Clear();

            // The loop runs exactly once because the panel has one environment record and the
            // request takes no index.
            for (byte j = 0; j < 1; j++)
            {
                result.Add(Encoders.Multizone_HW3.EnviromentState.Request());
            }


            return result;
        }

        /// <summary>
        /// Key fobs, keyboards and radio sensors are refilled with empty entries because the code
        /// and slot searches index them directly. All other tables are left empty so that replies
        /// can be added by Count.
        /// </summary>
        public void Clear()
        {
            // A save must not be attempted between Clear() and a complete read. GetSaveCommands
            // indexes fixed keys in the emptied tables and would throw KeyNotFoundException for
            // the first one that is missing.
            ADCs.Clear();
            Breloks.Clear();
            for (byte j = 0; j < 10; j++)
            {
                Breloks.Add(j,new BrelokCode(j));
            }
            Exits.Clear();
            Buttons.Clear();
            // Keyboards are emptied and then rebuilt with one placeholder per number, so that
            // AddKeyboard's indexer writes and GetFreeKeyboardPosition's direct indexing both find
            // every key.
            Keyboards.Clear();

            for (byte j = 0; j < KEYBOARDS_COUNT; j++)
            {
                Keyboards.Add(j, new KeyboardCode(j));
            }

            // OtherSettings is left empty. Until the Others reply arrives, GetOtherSettings and
            // SetTimerValue throw, and GetDevSWVersion returns its no-data text.
            OtherSettings.Clear();
            Owners.Clear();
            OwnersNotiffs.Clear();
            PowerZones.Clear();
            // Sensors are refilled in the same way as keyboards, because AddRadioSensor writes by
            // sensor_num and the free-slot searches expect every slot to exist.
            RadioSensors.Clear();
            for (int j = 0; j < SENSORS_COUNT; j++)
            {
                RadioSensors.Add(j, new RadioSensor((byte)j));
            }
            RadioZones.Clear();
            ServiceZones.Clear();
            TempZones.Clear();
            WiredZones.Clear();
            SignalZones.Clear();
            NotDecodedStrings.Clear();
            WiredZonesState.Clear();
            RadioZonesState.Clear();
            RadioKeyboardsState.Clear();
            BreloksState.Clear();
            EnviromentState.Clear();
        }

        /// <summary>
        /// Only active fobs count as holding a code.
        /// </summary>
        public bool BrelokCodeNotUsed(UInt32 code_crc16)
        {
            // Scans every fob and stops at the first active one with the same code. An empty table
            // returns true.
            foreach (KeyValuePair<int, BrelokCode> brlk in Breloks)
            {
                if (brlk.Value.active && (brlk.Value.code_crc16 == code_crc16))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Looks the code up across all sensor types (search flag true, type 255). Only the
        /// authorizator type counts as a key fob.
        /// </summary>
        public bool CodeIsBrelok(UInt32 code_crc16)
        {
            bool result = false;
            // A null result from the type lookup counts as "not a fob". The method checks the code
            // against the known device types and does not search the Breloks table.
            RadioSensorType rs = GetRadioSensorTypeByCode(code_crc16, true, 255);
            if ((rs != null) && (rs.SensType == SensorType.brelok))
                result = true;
            return result;
        }

        /// <summary>
        /// Uses the same lookup as CodeIsBrelok, but accepts only the keyboard type.
        /// </summary>
        public bool CodeIsKeyboard(UInt32 code_crc16)
        {
            bool result = false;
            RadioSensorType rs = GetRadioSensorTypeByCode(code_crc16, true, 255);
            if ((rs != null) && (rs.SensType == SensorType.keyboard))
                result = true;
            return result;
        }

        /// <summary>
        /// Applies the same active-and-equal rule to the keyboard table. AddKeyboard uses it to
        /// refuse a keyboard reply whose code is already held.
        /// </summary>
        public bool KeyboardCodeNotUsed(UInt32 code_crc16)
        {
            foreach (KeyValuePair<int, KeyboardCode> brlk in Keyboards)
            {
                if (brlk.Value.active && (brlk.Value.code_crc16 == code_crc16))
                    return false;
            }

            return true;
        }
        
        /// <summary>
        /// A code is free only if no active keyboard, fob or sensor holds it. Inactive entries are
        /// ignored even if they keep an old code.
        /// </summary>
        public bool CodeNotUsed(UInt32 code_crc16)
        {
            // Each check returns at the first table that holds the code, so the order of the
            // checks affects speed but not the result.
            if (!KeyboardCodeNotUsed(code_crc16)) return false;
            if (!BrelokCodeNotUsed(code_crc16)) return false;
            if (!SensorCodeNotUsed(code_crc16)) return false;
            return true;
        }

        /// <summary>
        /// Turns the owner off and clears that owner's fob and button, which share the owner's
        /// index.
        /// </summary>
        public void DeleteOwner(int id)
        {
            // The owner record is kept with only owner_on cleared. Its name and phone stay in the
            // object, but GetOwnerNameById then returns an empty string and GetNextOwnerId may
            // hand the slot out again.
            Owners[id].owner_on = false;
            Breloks[id] = new BrelokCode((byte)id);
            // The button is cleared in place through Delete(), whereas the fob slot gets a new
            // object. DeleteButton, by contrast, replaces the button object.
            Buttons[id].Delete();
        }

        /// <summary>
        /// Same scan as the fob and keyboard checks, over RadioSensors. An inactive sensor that
        /// still holds a code does not block that code.
        /// </summary>
        public bool SensorCodeNotUsed(UInt32 code_crc16)
        {
            foreach (KeyValuePair<int, RadioSensor> brlk in RadioSensors)
            {
                if (brlk.Value.active && (brlk.Value.code_crc16 == code_crc16))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Inactive sensors are dropped, so the state tables hold only active devices and their
        /// keys are not slot numbers.
        /// </summary>
        private void AddRadioSensorState(RadioZoneState st)
        {
            if (st.Active)
                RadioZonesState.Add(RadioZonesState.Count, st);
        }

        private void AddRadioKeyboardsState(RadioKeyboardState st)
        {
            if (st.Active)
                RadioKeyboardsState.Add(RadioKeyboardsState.Count, st);
        }

        private void AddBreloksState(BrelokState st)
        {
            if (st.Active)
                BreloksState.Add(BreloksState.Count, st);
        }

        /// <summary>
        /// Resets the wired zone to defaults and routes it only to exit 0, which GetExitName labels
        /// as the siren. Zone 3 has no exit flags here, so only ids 0–2 change routing.
        /// </summary>
        public void DeleteWiredZone(int zoneId)
        {
            // A fresh object replaces the old one, so any reference the UI still holds to the
            // previous zone no longer affects the model or the saved commands.
            WiredZone newZone = new WiredZone(zoneId);

            WiredZones[zoneId] = newZone;

            // For example, deleting zone 1 leaves Exits[0].zone_2 true and Exits[1..3].zone_2
            // false. GetZoneExits(1) then reports Exit1 only.
            if (zoneId == 0)
            {
                Exits[0].zone_1 = true;
                Exits[1].zone_1 = false;
                Exits[2].zone_1 = false;
                Exits[3].zone_1 = false;
            }

            if (zoneId == 1)
            {
                Exits[0].zone_2 = true;
                Exits[1].zone_2 = false;
                Exits[2].zone_2 = false;
                Exits[3].zone_2 = false;
            }

            if (zoneId == 2)
            {
                Exits[0].zone_3 = true;
                Exits[1].zone_3 = false;
                Exits[2].zone_3 = false;
                Exits[3].zone_3 = false;
            }
        }
        /// <summary>
        /// Removes every sensor in the zone before resetting the zone itself, then routes the zone
        /// only to exit 0, as DeleteWiredZone does.
        /// </summary>
        public void DeleteRadioZone(int zoneId)
        {
            // Sensors are matched by zone_id and must be freed explicitly. Replacing only the zone
            // would leave them active, and CodeNotUsed would keep treating their codes as taken.
            DeleteZoneSensors(zoneId);
            RadioZone newZone = new RadioZone(zoneId);
            RadioZones[zoneId] = newZone;

            // Radio zone index n uses the flag w_zone_(n+1). GetZoneExits and SetZoneExits reach
            // the same flag through global id n+4; for example, zoneId 3 resets w_zone_4, which is
            // global id 7.
            if (zoneId == 0)
            {
                Exits[0].w_zone_1 = true;
                Exits[1].w_zone_1 = false;
                Exits[2].w_zone_1 = false;
                Exits[3].w_zone_1 = false;
            }

            if (zoneId == 1)
            {
                Exits[0].w_zone_2 = true;
                Exits[1].w_zone_2 = false;
                Exits[2].w_zone_2 = false;
                Exits[3].w_zone_2 = false;
            }

            if (zoneId == 2)
            {
                Exits[0].w_zone_3 = true;
                Exits[1].w_zone_3 = false;
                Exits[2].w_zone_3 = false;
                Exits[3].w_zone_3 = false;
            }

            if (zoneId == 3)
            {
                Exits[0].w_zone_4 = true;
                Exits[1].w_zone_4 = false;
                Exits[2].w_zone_4 = false;
                Exits[3].w_zone_4 = false;
            }

            if (zoneId == 4)
            {
                Exits[0].w_zone_5 = true;
                Exits[1].w_zone_5 = false;
                Exits[2].w_zone_5 = false;
                Exits[3].w_zone_5 = false;
            }

            if (zoneId == 5)
            {
                Exits[0].w_zone_6 = true;
                Exits[1].w_zone_6 = false;
                Exits[2].w_zone_6 = false;
                Exits[3].w_zone_6 = false;
            }

            if (zoneId == 6)
            {
                Exits[0].w_zone_7 = true;
                Exits[1].w_zone_7 = false;
                Exits[2].w_zone_7 = false;
                Exits[3].w_zone_7 = false;
            }

            if (zoneId == 7)
            {
                Exits[0].w_zone_8 = true;
                Exits[1].w_zone_8 = false;
                Exits[2].w_zone_8 = false;
                Exits[3].w_zone_8 = false;
            }

            if (zoneId == 8)
            {
                Exits[0].w_zone_9 = true;
                Exits[1].w_zone_9 = false;
                Exits[2].w_zone_9 = false;
                Exits[3].w_zone_9 = false;
            }

            if (zoneId == 9)
            {
                Exits[0].w_zone_10 = true;
                Exits[1].w_zone_10 = false;
                Exits[2].w_zone_10 = false;
                Exits[3].w_zone_10 = false;
            }

            if (zoneId == 10)
            {
                Exits[0].w_zone_11 = true;
                Exits[1].w_zone_11 = false;
                Exits[2].w_zone_11 = false;
                Exits[3].w_zone_11 = false;
            }

            if (zoneId == 11)
            {
                Exits[0].w_zone_12 = true;
                Exits[1].w_zone_12 = false;
                Exits[2].w_zone_12 = false;
                Exits[3].w_zone_12 = false;
            }
        }
        /// <summary>
        /// Replaces each sensor bound to the zone with a fresh inactive one at the same index,
        /// which frees both its global slot and its in-zone position.
        /// </summary>
        private void DeleteZoneSensors(int zoneId)
        {
            // An index loop is used rather than foreach, so assigning RadioSensors[j] inside it
            // does not disturb an enumerator. It relies on keys 0 to Count-1 being present.
            for (byte j = 0; j < RadioSensors.Count; j++)
            {
                RadioSensor rcf = RadioSensors[j];
                if (rcf.zone_id == zoneId)
                {
                    rcf = new RadioSensor(j);
                    RadioSensors[j] = rcf;
                }
            }
        }
        /// <summary>
        /// Returns the sensor_num of the first inactive sensor in dictionary order, or 255 when
        /// every slot is active.
        /// </summary>
        private byte GetFreeSensorPosition()
        {
            byte result = 255;
            // Returns the record's sensor_num rather than the dictionary key. AddSensorToZone then
            // stores the new sensor under that number.
            foreach (RadioSensor rsens in RadioSensors.Values)
            {
                if (!rsens.active)
                {
                    result = rsens.sensor_num;
                    break;
                }
            }

            return result;
        }
        /// <summary>
        /// Returns the lowest position number not held by an active sensor of this zone, or 255 if
        /// all SENSORS_COUNT positions are taken. For example, if positions 0 and 2 are used, it
        /// returns 1.
        /// </summary>
        private byte GetPositionInZone(byte zoneId)
        {
            byte result = 255;
            // Tries each candidate position in ascending order and, for each one, scans every
            // sensor. At most SENSORS_COUNT × SENSORS_COUNT comparisons are made, and inactive
            // sensors never block a position.
            for (byte j = 0; j < SENSORS_COUNT; j++)
            {
                bool free = true;
                foreach (RadioSensor rsens in RadioSensors.Values)
                {
                    if (rsens.active && (rsens.zone_id == zoneId) && (rsens.pos_in_zone == j)) 
                    {
                        free = false;
                        break;
                    }
                }

                if (free == true)
                {
                    result = j;
                    break;
                }
            }
            
            return result;
        }

        /// <summary>
        /// Validates and places a new radio sensor. It refuses a code already used by any keyboard,
        /// key fob or sensor, a code whose top byte does not match the sensor type, and an empty
        /// name. Each refusal shows a message and returns false. On success the sensor takes the
        /// first free global slot and the first free position inside the zone.
        /// </summary>
        public bool AddSensorToZone(byte zoneId, UInt32 code_crc16, RadioSensorType sensorType, string sensorName)
        {
            // The top byte of the 32-bit code identifies the sensor family. For example,
            // 0x12345678 >> 24 gives 0x12, which must equal sensorType.FirstByte.
            byte cmp = (byte)(code_crc16 >> 24);

            if (!CodeNotUsed(code_crc16))
            {
                Message.Show(OwningForm,"Этот код уже используется");
                return false;
            }

            if(sensorType.FirstByte != cmp)
            {
                Message.Show(OwningForm,"Код не соответсвует выбараному типу датчика");
                return false;
            }

            if (sensorName.Length == 0)
            {
                Message.Show(OwningForm, "Необходимо указать название датчика датчика");
                return false;
            }

            byte free_sens_pos = GetFreeSensorPosition();
            byte free_in_zone_pos = GetPositionInZone(zoneId);
            // Both helpers return 255 when nothing is free, so any value at or above SENSORS_COUNT
            // means the panel has no room.
            if ((free_sens_pos < SENSORS_COUNT) && (free_in_zone_pos < SENSORS_COUNT))
            {
                // A new object is used rather than editing the free slot, so fields not set below
                // start from RadioSensor's defaults for that number.
                RadioSensor rs = new RadioSensor(free_sens_pos);
                rs.pos_in_zone = free_in_zone_pos;
                rs.sensor_num = free_sens_pos;
                rs.active = true;
                rs.code_crc16 = code_crc16;
                // The stored type comes from the chosen RadioSensorType. Its FirstByte has already
                // been checked against the code's top byte above.
                rs.sensor_type = sensorType.DevType;
                rs.Name = sensorName;
                rs.zone_id = zoneId;
                RadioSensors[free_sens_pos] = rs;
            }
            else
            {
                Message.Show(OwningForm,"Нельзя добавить датчик, т.к. нет места в устройстве");
                return false;
            }

            return true;
        }
        /// <summary>
        /// Sensors numbered SENSORS_COUNT or higher are not stored, but a configuration answer
        /// still shows its message.
        /// </summary>
        private void AddRadioSensor(RadioSensor sens)
        {
            if (sens.sensor_num < SENSORS_COUNT)
            {
                // The indexer assignment replaces the placeholder that Clear() left in that slot,
                // so repeated replies for the same number overwrite instead of throwing.
                RadioSensors[sens.sensor_num] = sens;
            }

            if (sens.answer_to_config)
            {
                Message.Show(OwningForm,sens.result_message);
            }
        }
        /// <summary>
        /// Out-of-range fob numbers (10 or more) are not stored, but their result message is still
        /// shown when the reply answers a configuration request.
        /// </summary>
        private void AddBrelok(BrelokCode brelok)
        {
            if (brelok.brelok_num < 10)
            {
                Breloks[brelok.brelok_num] = brelok;
            }

            if (brelok.answer_to_config)
            {
                Message.Show(OwningForm,brelok.result_message);
            }

        }
        /// <summary>
        /// A keyboard whose code is already held by an active keyboard is not stored. Its
        /// answer_to_config is cleared so that only the duplicate warning is shown, not the
        /// device's result message.
        /// </summary>
        private void AddKeyboard(KeyboardCode keyb)
        {
            // Numbers at or above KEYBOARDS_COUNT skip both storage and the duplicate check, but
            // their result message is still shown below.
            if (keyb.num < KEYBOARDS_COUNT)
            {
                // The check runs against the table as it is now, before this keyboard is stored.
                if (KeyboardCodeNotUsed(keyb.code_crc16))
                {
                    Keyboards[keyb.num] = keyb;
                }
                else
                {
                    Message.Show(this, "Эта клавиатура уже используется");
                    keyb.answer_to_config = false;
                }
            }

            if (keyb.answer_to_config)
            {
                Message.Show(OwningForm, keyb.result_message);
            }
        }

        /// <summary>
        /// Forces fixed values before saving. Wired zone 3 is always the on/off-guard input, and
        /// owner notification masks are copied back from the owners so that both tables agree.
        /// </summary>
        private void GetDefaultSettings()
        {
            WiredZones[3].on_guard = true;
            WiredZones[3].groups_no = 3;
            WiredZones[3].filter_time = 10;
            WiredZones[3].filter_units = "msec*10";
            WiredZones[3].call = false;
            WiredZones[3].sms = false;
            WiredZones[3].alarm_delay_is_on = false;
            WiredZones[3].alarm_on_change = true;
            WiredZones[3].ignore_time_is_on = false;
            WiredZones[3].off_guard_monitor = true;
            WiredZones[3].on_guard_delay_is_on = false;
            WiredZones[3].on_guard_monitor = true;
            WiredZones[3].on_off_guard = true;
            WiredZones[3].should_be_closed = false;
            WiredZones[3].sms = false;
            WiredZones[3].sms_text = "on-off-guard";
            WiredZones[3].voice_msg = 0;
            WiredZones[3].ok_value = "Пост-снят";

            // j is declared once as a byte and reused by both loops below.
            byte j = 0;
            for (j = 0; j < 10; j++)
            {
                // The casts narrow the owner masks to the 16-bit fields of the notification
                // records. Any bits above the low 16 are dropped.
                OwnersNotiffs[j].call_notiffs = (UInt16)Owners[j].call_notiffs;
                OwnersNotiffs[j].sms_notiffs = (UInt16)Owners[j].sms_notiffs;
            }

            OtherSettings[0].call_time = 30;
            OtherSettings[0].calls_to_be_made = 3;
            OtherSettings[0].sms_to_be_send = 1;

            // All four power zones are forced on guard with both monitors enabled, whatever the
            // user set.
            for(j = 0; j < 4; j++)
            {
                PowerZones[j].on_guard = true;
                PowerZones[j].off_guard_monitor = true;
                PowerZones[j].on_guard_monitor = true;
            }

            for (j = 0; j < 4; j++)
            {
                // Every exit gets groups_no 3, the same value wired zone 3 receives above.
                Exits[j].groups_no = 3;
            }
        }

        /// <summary>
        /// Builds the full write sequence. The disable command goes first and the write-complete
        /// command goes last. GetDefaultSettings runs first and overwrites fixed fields, so any
        /// user edits to wired zone 3, the call and SMS counts, the power zones and the exit groups
        /// are replaced on every save.
        /// </summary>
        public List<string> GetSaveCommands()
        {
            // Runs before any line is built, so that the forced fields and the copied masks appear
            // in the ToString output below.
            GetDefaultSettings();

            List<string> result = new List<string>();
            // The disable command opens the sequence. Each table then contributes one line per
            // record through its ToString, in a fixed order that matches GetReadCommands.
            result.Add(GetDisableCommand());

            for (int j = 0; j < 2; j++)
            {
                // Every loop in this method indexes fixed keys, so each table must hold keys 0 to
                // n-1 after a complete read or after construction.
                result.Add(ADCs[j].ToString());
            }

            for (int j = 0; j < 10; j++)
            {
                result.Add(Breloks[j].ToString());
            }

            for (int j = 0; j < 4; j++)
            {
                result.Add(Exits[j].ToString());
            }

            // Only the first 10 of the 20 buttons created in the constructor are written and read.
            for (int j = 0; j < 10; j++)
            {
                result.Add(Buttons[j].ToString());
            }

            for (int j = 0; j < KEYBOARDS_COUNT; j++)
            {
                result.Add(Keyboards[j].ToString());
            }

            for (int j = 0; j < 1; j++)
            {
                result.Add(OtherSettings[j].ToString());
            }

            for (int j = 0; j < 10; j++)
            {
                result.Add(Owners[j].ToString());
            }

            for (int j = 0; j < 10; j++)
            {
                result.Add(OwnersNotiffs[j].ToString());
            }

            for (int j = 0; j < 4; j++)
            {
                result.Add(PowerZones[j].ToString());
            }

            for (int j = 0; j < SENSORS_COUNT; j++)
            {
                result.Add(RadioSensors[j].ToString());
            }

            for (int j = 0; j < 12; j++)
            {
                result.Add(RadioZones[j].ToString());
            }

            for (int j = 0; j < 4; j++)
            {
                result.Add(ServiceZones[j].ToString());
            }

            for (int j = 0; j < 2; j++)
            {
                result.Add(SignalZones[j].ToString());
            }

            for (int j = 0; j < 2; j++)
            {
                result.Add(TempZones[j].ToString());
            }

            for (int j = 0; j < 4; j++)
            {
                result.Add(WiredZones[j].ToString());
            }
            // The write-complete command closes the sequence, after every record line.
            result.Add(WriteCompleteCommand);
            return result;
        }
        /// <summary>
        /// Returns a one-element list so that callers can send it through the same path as the
        /// longer command lists.
        /// </summary>
        public List<string> GetResetCommand()
        {
            List<string> result = new List<string>();
            result.Add(ResetSettingsCommand);
            return result;
        }
        /// <summary>
        /// Builds the request for every configuration record in the same table order as the save,
        /// then the state requests. The replies are routed by Add, which needs the tables emptied
        /// by Clear() first so that count-keyed types start at 0.
        /// </summary>
        public List<string> GetReadCommands()
        {
            List<string> result = new List<string>();
            for (int j = 0; j < 2; j++)
            {
                result.Add(ADCZone.Request(j));
            }

            for (int j = 0; j < 10; j++)
            {
                result.Add(BrelokCode.Request(j));
            }

            for (int j = 0; j < 4; j++)
            {
                result.Add(Exit.Request(j));
            }

            for (int j = 0; j < 10; j++)
            {
                // Only buttons 0–9 are requested, matching the ten written by GetSaveCommands.
                result.Add(IButton.Request(j));
            }

            for (int j = 0; j < KEYBOARDS_COUNT; j++)
            {
                result.Add(KeyboardCode.Request(j));
            }

            for (int j = 0; j < 1; j++)
            {
                // Others.Request() takes no index because the device has one shared-settings
                // record.
                result.Add(Others.Request());
            }

            for (int j = 0; j < 10; j++)
            {
                result.Add(Owner.Request(j));
            }

            for (int j = 0; j < 10; j++)
            {
                result.Add(OwnerNotiffs.Request(j));
            }

            for (int j = 0; j < 4; j++)
            {
                result.Add(PowerZone.Request(j));
            }

            for (int j = 0; j < SENSORS_COUNT; j++)
            {
                result.Add(RadioSensor.Request(j));
            }

            for (int j = 0; j < 12; j++)
            {
                result.Add(RadioZone.Request(j));
            }

            for (int j = 0; j < 4; j++)
            {
                result.Add(ServiceZone.Request(j));
            }

            for (int j = 0; j < 2; j++)
            {
                result.Add(SignalZone.Request(j));
            }

            for (int j = 0; j < 2; j++)
            {
                result.Add(TempZone.Request(j));
            }

            for (int j = 0; j < 4; j++)
            {
                result.Add(WiredZone.Request(j));
            }

            // The state requests are appended so that a single read also fills the state tables.
            // Clear() has emptied them beforehand.
            for (byte j = 0; j < 3; j++)
            {
                result.Add(WiredZoneState.Request(j));
            }

            for (byte j = 0; j < SENSORS_COUNT; j++)
            {
                result.Add(RadioZoneState.Request(j));
            }

            for (byte j = 0; j < 1; j++)
            {
                result.Add(Encoders.Multizone_HW3.EnviromentState.Request());
            }

            for (byte j = 0; j < KEYBOARDS_COUNT; j++)
            {
                result.Add(RadioKeyboardState.Request(j));
            }

            for (byte j = 0; j < 10; j++)
            {
                result.Add(BrelokState.Request(j));
            }
            return result;
        }
        /// <summary>
        /// Reports the version as major.minor.build. A version of 0.0.0 is shown as "settings not
        /// read", and no Others record gives "no data".
        /// </summary>
        public string GetDevSWVersion()
        {
            string result = "Нет данных";
            if (OtherSettings.Count > 0)
            {
                // For example, version fields 1, 2 and 15 give "1.2.15". The presence check uses
                // Count, but the read is from key 0, which is where the first Others reply lands.
                result = OtherSettings[0].VERSION_MAJOR.ToString() + ".";
                result = result + OtherSettings[0].VERSION_MINOR.ToString() + ".";
                result += OtherSettings[0].VERSION_BUILD.ToString();
            }
            // The version comparison is with the exact formatted string, so it depends on the
            // integer ToString formatting above.
            if (result == "0.0.0")
                result = "Настройки не прочитаны";
            return result;
        }

        /// <summary>
        /// Filters owners by owner_on, in dictionary enumeration order. The list holds the stored
        /// objects, so edits to them change the model.
        /// </summary>
        public List<Owner> GetActiveOwners()
        {
            List<Owner> result = new List<Owner>();
            foreach(KeyValuePair<int, Owner> own in Owners)
            {
                if (own.Value.owner_on)
                    result.Add(own.Value);
            }

            return result;
        }

        /// <summary>
        /// Throws if no Others record is present, which is possible after Clear() until a reply
        /// arrives.
        /// </summary>
        public Others GetOtherSettings()
        {
            return OtherSettings[0];
        }

        /// <summary>
        /// Zone 3 is included here once GetDefaultSettings has set it on guard, unlike in
        /// GetDeviceWiredZones, which skips it.
        /// </summary>
        public List<WiredZone> GetActiveWiredZones()
        {
            List<WiredZone> result = new List<WiredZone>();
            foreach(KeyValuePair<int, WiredZone> own in WiredZones)
            {
                if (own.Value.on_guard)
                    result.Add(own.Value);
            }

            return result;
        }

        /// <summary>
        /// Same filter as GetDeviceRadioZones, but returns the stored zone objects instead of rows.
        /// </summary>
        public List<RadioZone> GetActiveRadioZones()
        {
            List<RadioZone> result = new List<RadioZone>();
            foreach (KeyValuePair<int, RadioZone> own in RadioZones)
            {
                if (own.Value.on_guard)
                    result.Add(own.Value);
            }

            return result;
        }

        /// <summary>
        /// Same filter as GetDeviceRadioSensors. The returned objects are the live records.
        /// </summary>
        public List<RadioSensor> GetActiveRadioSensors(byte zoneNum)
        {
            List<RadioSensor> result = new List<RadioSensor>();
            foreach (KeyValuePair<int, RadioSensor> own in RadioSensors)
            {
                if (own.Value.active && (own.Value.zone_id == zoneNum))
                    result.Add(own.Value);
            }

            return result;
        }

        /// <summary>
        /// Returns the first owner whose owner_on is false, or 255. The id comes from Owner.Id, not
        /// the dictionary key.
        /// </summary>
        public byte GetNextOwnerId()
        {
            byte result = 255;

            foreach (KeyValuePair<int, Owner> own in Owners)
            {   
                if (own.Value.owner_on == false)
                {
                    result = (byte)own.Value.Id;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the Id of the first wired zone not on guard, or 255. For example, with zones 0
        /// and 1 on guard and zone 2 off, it returns 2. It can return 3, which GetNewWiredZone then
        /// refuses.
        /// </summary>
        public byte GetNextWiredZoneId()
        {
            byte result = 255;

            foreach (KeyValuePair<int, WiredZone> own in WiredZones)
            {
                if (own.Value.on_guard == false)
                {
                    result = (byte)own.Value.Id;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// The first zone with on_guard false, by its Id, or 255 when all twelve are on guard.
        /// </summary>
        public byte GetNextRadioZoneId()
        {
            byte result = 255;

            foreach (KeyValuePair<int, RadioZone> own in RadioZones)
            {
                if (own.Value.on_guard == false)
                {
                    result = (byte)own.Value.Id;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// The same search as GetFreeSensorPosition, made public. It returns 255 when every sensor
        /// is active.
        /// </summary>
        public byte GetNextRadioSensorId()
        {
            byte result = 255;

            foreach (KeyValuePair<int, RadioSensor> own in RadioSensors)
            {
                if (own.Value.active == false)
                {
                    result = own.Value.sensor_num;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Uses the owner id directly as the button key. Ids 0–19 exist, and any other id throws
        /// KeyNotFoundException.
        /// </summary>
        public IButton GetOwnerIButton(byte ownerId)
        {
            return Buttons[ownerId];
        }
        public BrelokCode GetOwnerBrelok(byte ownerId)
        {
            return Breloks[ownerId];
        }

        /// <summary>
        /// An inactive owner gives an empty string, so fob and button rows in GetDeviceOnOffDevices
        /// show no name for such owners. An id with no entry throws KeyNotFoundException.
        /// </summary>
        public string GetOwnerNameById(byte ownerId)
        {
            string result = "";
            Owner own = Owners[ownerId];
            if (own.owner_on)
                result = own.Name;
            return result;
        }

        /// <summary>
        /// Returns null when all 10 owners are in use. Otherwise the new owner replaces slot
        /// new_id.
        /// </summary>
        public Owner GetNewOwner()
        {
            Owner result = null;
            byte new_id = GetNextOwnerId();
            if (new_id < 10)
            {
                result = new Owner(new_id);
                Owners[new_id] = result;
            }
            return result;
        }

        /// <summary>
        /// Replaces the slot unconditionally, with no free-slot check, and returns the stored
        /// instance, so the caller's edits go straight into the model.
        /// </summary>
        public IButton GetNewIButton(byte iButtonId)
        {
            Buttons[iButtonId] = new IButton(iButtonId);
            IButton result = Buttons[iButtonId];

            return result;
        }
        
        /// <summary>
        /// Only ids 0–2 are handed out. Zone 3 is reserved as the on/off-guard input by
        /// GetDefaultSettings, so it is never offered as a new zone.
        /// </summary>
        public WiredZone GetNewWiredZone()
        {
            WiredZone result = null;
            byte new_id = GetNextWiredZoneId();

            if (new_id < 3)
            {
                result = new WiredZone(new_id);
                WiredZones[new_id] = result;
            }

            return result;
        }
        /// <summary>
        /// Returns null when all 12 radio zones are on guard.
        /// </summary>
        public RadioZone GetNewRadioZone()
        {
            RadioZone result = null;
            byte new_id = GetNextRadioZoneId();

            if (new_id < 12)
            {
                result = new RadioZone(new_id);
                RadioZones[new_id] = result;
            }

            return result;
        }
        /// <summary>
        /// Returns null when no sensor slot is free.
        /// </summary>
        public RadioSensor GetNewRadioSensor()
        {
            RadioSensor result = null;
            byte new_id = GetNextRadioSensorId();

            if (new_id < SENSORS_COUNT)
            {
                result = new RadioSensor(new_id);
                RadioSensors[new_id] = result;
            }

            return result;
        }

        public DataTable GetDeviceOwners()
        {
            // Columns added by name only are string columns, so Id and the other values are stored
            // as text.
            DataTable dt = new DataTable();
            dt.Columns.Add("OwnerName");
            dt.Columns.Add("OwnerPhone");
            dt.Columns.Add("OwnerId");
            foreach (KeyValuePair<int, Owner> owners in Owners)
            {
                if (owners.Value.owner_on)
                {
                    DataRow row = dt.NewRow();
                    row["OwnerPhone"] = owners.Value.Phone;
                    row["OwnerName"] = owners.Value.Name;
                    row["OwnerId"] = owners.Value.Id;
                    dt.Rows.Add(row);
                }
            }
            return dt;
        }

        /// <summary>
        /// Only zones on guard appear in the table.
        /// </summary>
        public DataTable GetWiredZoneStates()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("ZoneId");
            dt.Columns.Add("ZoneState");
            dt.Columns.Add("ZoneSMSText");
            foreach (KeyValuePair<int, WiredZoneState> ws in WiredZonesState)
            {
                if (!ws.Value.on_guard)
                    continue;

                DataRow row = dt.NewRow();
                row["ZoneId"] = ws.Value.Id.ToString();
                row["ZoneState"] = ws.Value.State;
                row["ZoneSMSText"] = ws.Value.sms_text;
                dt.Rows.Add(row);
            }
            return dt;
        }
        
        /// <summary>
        /// Builds the status table as name, value and ARGB colour rows. The table is empty until an
        /// environment reply has arrived.
        /// </summary>
        public DataTable GetEnviromentState()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Name");
            dt.Columns.Add("Value");
            dt.Columns.Add("Color");

            if (EnviromentState.Count > 0)
            {
                Encoders.Multizone_HW3.EnviromentState st = EnviromentState[0];

                DataRow row = dt.NewRow();
                row["Name"] = "Тип батареи";
                // ToArgb yields an int, which the string column stores as decimal text. A consumer
                // must parse it back to build a Color.
                row["Color"] = System.Drawing.Color.White.ToArgb();
                // The three checks are independent. A bat_type outside these three leaves Value
                // unset.
                if (st.bat_type == Encoders.Multizone_HW3.EnviromentState.BatType.bat_ext)
                    row["Value"] = "Внешняя";
                if (st.bat_type == Encoders.Multizone_HW3.EnviromentState.BatType.bat_int)
                    row["Value"] = "Внутренняя";
                if (st.bat_type == Encoders.Multizone_HW3.EnviromentState.BatType.no_bat)
                    row["Value"] = "Не подключена";

                dt.Rows.Add(row);

                row = dt.NewRow();
                row["Name"] = "Заряд батареи";
                // Formatted with one decimal in the current culture. For example, 12.34 becomes
                // "12.3В".
                row["Value"] = st.bat_voltage.ToString("0.0") + "В";
                row["Color"] = System.Drawing.Color.White.ToArgb();

                // The voltage colour is skipped when no battery is fitted. Red is checked after
                // yellow, so it wins below both thresholds.
                if (st.bat_type != Encoders.Multizone_HW3.EnviromentState.BatType.no_bat)
                {
                    if (st.bat_voltage < st.low_bat_treshold)
                        row["Color"] = System.Drawing.Color.Yellow.ToArgb();
                    if (st.bat_voltage < st.off_bat_treshold)
                        row["Color"] = System.Drawing.Color.Red.ToArgb();
                }
                dt.Rows.Add(row);

                row = dt.NewRow();
                row["Name"] = "Питание";
                // Adding 0.0 makes the expression a double before the one-decimal format is
                // applied.
                row["Value"] = "Внешнее (" + (st.out_voltage + 0.0).ToString("0.0") + "В)";
                row["Color"] = System.Drawing.Color.White.ToArgb();

                // Battery voltage is shown as the power source only when external voltage is below
                // its cut-off and a battery exists.
                if ((st.out_voltage < st.ext_power_off_voltage) && (st.bat_type != Encoders.Multizone_HW3.EnviromentState.BatType.no_bat))
                {
                    row["Value"] = "Батарея (" + st.bat_voltage.ToString("0.0") + "В)";
                }

                dt.Rows.Add(row);

                row = dt.NewRow();
                row["Name"] = "Уровень сигнала";
                // Concatenation uses the default ToString of curr_signal, with no fixed decimals.
                row["Value"] = st.curr_signal + "dbm";
                row["Color"] = System.Drawing.Color.White.ToArgb();
                
                // Yellow marks a signal below gsm_low_sig. The red check follows, so a signal
                // below gsm_no_sig ends up red.
                if (st.curr_signal < st.gsm_low_sig)
                    row["Color"] = System.Drawing.Color.Yellow.ToArgb();

                if (st.curr_signal < st.gsm_no_sig)
                    row["Color"] = System.Drawing.Color.Red.ToArgb();

                dt.Rows.Add(row);

                row = dt.NewRow();
                row["Name"] = "Температура";
                // The raw value is stored first and replaced by the no-data text when it is -127.
                row["Value"] = st.curr_temp;
                // -127 is treated as "no reading". Such a value gets no colour thresholds.
                if(st.curr_temp == -127)
                    row["Value"] = "н/д";
                
                row["Color"] = System.Drawing.Color.White.ToArgb();

                if (st.curr_temp != -127)
                {
                    // Low and high checks run independently, and the high check runs last, so it
                    // takes precedence if both thresholds are crossed.
                    if (st.curr_temp < st.low_temp_alarm)
                        row["Color"] = System.Drawing.Color.Red.ToArgb();
                    else if (st.curr_temp < st.low_temp_activate)
                        row["Color"] = System.Drawing.Color.Yellow.ToArgb();

                    if (st.curr_temp > st.high_temp_alarm)
                        row["Color"] = System.Drawing.Color.Red.ToArgb();
                    else
                        if (st.curr_temp > st.high_temp_activate)
                            row["Color"] = System.Drawing.Color.Yellow.ToArgb();
                }
                dt.Rows.Add(row);

                row = dt.NewRow();
                row["Name"] = "Вольтметр";
                row["Value"] = st.curr_voltage.ToString("0.0") + "В";
                row["Color"] = System.Drawing.Color.White.ToArgb();
                // Red marks a reading outside the range from adc_low_treshold to
                // adc_high_treshold. A value exactly equal to either threshold stays white.
                if ((st.curr_voltage < st.adc_low_treshold) || (st.curr_voltage > st.adc_high_treshold))
                    row["Color"] = System.Drawing.Color.Red.ToArgb();
                
                dt.Rows.Add(row);

                row = dt.NewRow();
                row["Name"] = "Баланс SIM карты";
                // Red marks a balance strictly below moneyTreshold; an equal balance stays white.
                row["Value"] = st.money_last_balance;
                row["Color"] = System.Drawing.Color.White.ToArgb();
                if(st.money_last_balance < st.moneyTreshold)
                    row["Color"] = System.Drawing.Color.Red.ToArgb();
                dt.Rows.Add(row);
            }

            return dt;
        }

        /// <summary>
        /// Merges sensors, keyboards and fobs into one table. Keyboards and fobs are shown under
        /// fixed system zone names.
        /// </summary>
        public DataTable GetRadioZoneStates()
        {
            // All ten columns are string columns, so numbers such as ZoneId and PosInZone are
            // stored as text.
            DataTable dt = new DataTable();
            dt.Columns.Add("ZoneId");
            dt.Columns.Add("ZoneSMSText");
            dt.Columns.Add("SensorId");
            dt.Columns.Add("SensorName");
            dt.Columns.Add("SensorState");
            dt.Columns.Add("Battery");
            dt.Columns.Add("Signal");
            dt.Columns.Add("PosInZone");
            dt.Columns.Add("code_crc16");
            dt.Columns.Add("SensorType");
            foreach (KeyValuePair<int, RadioZoneState> rsz in RadioZonesState)
            {
                DataRow row = dt.NewRow();
                row["ZoneId"] = rsz.Value.ZoneId;
                row["ZoneSMSText"] = rsz.Value.sms_text;
                row["SensorId"] = rsz.Value.Id;
                row["SensorName"] = rsz.Value.Name;
                row["SensorState"] = rsz.Value.State;
                // The battery and signal percentages come from the conversion helpers and are
                // formatted here. Sensor signal uses the default format, while the keyboard and
                // fob rows below use one decimal.
                string batLevel = GetBatChargeLevel(rsz.Value.Battery).ToString("0.0") + " %";
                row["Battery"] = batLevel;
                row["Signal"] = GetSignalLevel(rsz.Value.Signal).ToString() + " %";
                row["PosInZone"] = rsz.Value.PosInZone;
                // "X8" gives eight uppercase hex digits with zero padding. For example, 0x12AB
                // becomes "000012AB".
                row["code_crc16"] = rsz.Value.code_crc16.ToString("X8");
                row["SensorType"] = GetDeviceTypeName(rsz.Value.code_crc16);
                dt.Rows.Add(row);
            }

            foreach (KeyValuePair<int, RadioKeyboardState> kbst in RadioKeyboardsState)
            {
                DataRow row = dt.NewRow();
                // A keyboard has no zone, so its Id fills the zone, sensor and position columns.
                // The fob rows below do the same.
                row["ZoneId"] = kbst.Value.Id;
                row["ZoneSMSText"] = "Системная 1";
                row["SensorId"] = kbst.Value.Id;
                row["SensorName"] = kbst.Value.Name;
                row["SensorState"] = "Клавиатура";
                string batLevel = GetBatChargeLevel(kbst.Value.Battery).ToString("0.0") + " %";
                row["Battery"] = batLevel;
                row["Signal"] = GetSignalLevel(kbst.Value.Signal).ToString("0.0") + " %";
                row["PosInZone"] = kbst.Value.Id;
                row["code_crc16"] = kbst.Value.code_crc16.ToString("X8");
                row["SensorType"] = GetDeviceTypeName(kbst.Value.code_crc16);
                dt.Rows.Add(row);
            }

            foreach (KeyValuePair<int, BrelokState> kbst in BreloksState)
            {
                DataRow row = dt.NewRow();
                row["ZoneId"] = kbst.Value.Id;
                row["ZoneSMSText"] = "Системная 2";
                row["SensorId"] = kbst.Value.Id;
                row["SensorName"] = kbst.Value.Name;
                row["SensorState"] = "Брелок";
                string batLevel = GetBatChargeLevel(kbst.Value.Battery).ToString("0.0") + " %";
                row["Battery"] = batLevel;
                row["Signal"] = GetSignalLevel(kbst.Value.Signal).ToString("0.0") + " %";
                row["PosInZone"] = kbst.Value.Id;
                row["code_crc16"] = kbst.Value.code_crc16.ToString("X8");
                row["SensorType"] = GetDeviceTypeName(kbst.Value.code_crc16);
                dt.Rows.Add(row);
            }

            return dt;
        }


        /// <summary>
        /// Zone 3 is left out because it is the system on/off-guard input.
        /// </summary>
        public DataTable GetDeviceWiredZones()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("ZoneHWId");
            dt.Columns.Add("ZoneSMSMessage");
            dt.Columns.Add("ZoneType");
            foreach (KeyValuePair<int, WiredZone> own in WiredZones)
            {
                if (own.Value.Id == 3)
                    continue;
                if (own.Value.on_guard)
                {
                    DataRow row = dt.NewRow();
                    row["ZoneHWId"] = own.Value.Id;
                    row["ZoneSMSMessage"] = own.Value.sms_text;
                    row["ZoneType"] = own.Value.ok_value;
                    dt.Rows.Add(row);
                }
            }
            return dt;
        }

        /// <summary>
        /// Lists radio zones that are on guard, with id and SMS text. All twelve zones are
        /// eligible, since none is reserved.
        /// </summary>
        public DataTable GetDeviceRadioZones()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("ZoneHWId");
            dt.Columns.Add("ZoneSMSMessage");
            foreach (KeyValuePair<int, RadioZone> own in RadioZones)
            {
                if (own.Value.on_guard)
                {
                    DataRow row = dt.NewRow();
                    row["ZoneHWId"] = own.Value.Id;
                    row["ZoneSMSMessage"] = own.Value.sms_text;
                    dt.Rows.Add(row);
                }
            }
            return dt;
        }

        /// <summary>
        /// Unlike GetOwnerById, this indexes directly, so an id with no entry throws
        /// KeyNotFoundException and null is never returned.
        /// </summary>
        public BrelokCode GetBrelokById(byte id)
        {
            BrelokCode result = null;
            
                result = Breloks[id];
            
            return result;
        }
        /// <summary>
        /// An inactive button is replaced with a fresh one before it is returned, so callers never
        /// receive stale data from an unused slot.
        /// </summary>
        public IButton GetIButtonById(byte id)
        {
            IButton result = null;
            result = Buttons[id];

            if (!result.Active)
            {
                Buttons[id] = new IButton(id);
            }

            result = Buttons[id];
            
            return result;
        }

        /// <summary>
        /// Indexes directly, like GetBrelokById. Keys run from 0 to KEYBOARDS_COUNT-1.
        /// </summary>
        public KeyboardCode GetKeyboardCodeById(byte id)
        {
            KeyboardCode result = null;
            result = Keyboards[id];
            return result;
        }

        /// <summary>
        /// Lists active fobs, buttons and keyboards together. For fobs the dictionary key is the
        /// owner id. Keyboards belong to no owner and use 255 as their owner id.
        /// </summary>
        public DataTable GetDeviceOnOffDevices()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("DevType");
            dt.Columns.Add("DevOwner");
            dt.Columns.Add("DevInternalId");
            dt.Columns.Add("DevGlobalId");
            dt.Columns.Add("DevOwnerId");


            // For fobs the owner is the dictionary key itself, matching DeleteOwner and
            // GetOwnerBrelok.
            foreach (KeyValuePair<int, BrelokCode> brlk in Breloks)
            {
                byte owner_id = (byte)brlk.Key;
                if (brlk.Value.active)
                {
                    string ownerName = GetOwnerNameById(owner_id);
                    string devType = "Брелок";
                    string devInternalId = brlk.Key.ToString();
                    string deviceGlobalId = brlk.Value.code_crc16.ToString("X8");
                    string devOwnerId = owner_id.ToString();
                    DataRow row = dt.NewRow();
                    row["DevType"] = devType;
                    row["DevOwner"] = ownerName;
                    row["DevInternalId"] = devInternalId;
                    row["DevGlobalId"] = deviceGlobalId;
                    row["DevOwnerId"] = devOwnerId;
                    dt.Rows.Add(row);
                }
            }
            foreach (KeyValuePair<int, IButton> butt in Buttons)
            {
                // For buttons the owner comes from the record's owner_num, not from the key.
                byte owner_id = butt.Value.owner_num;
                if (butt.Value.Active)
                {
                    string ownerName = GetOwnerNameById(owner_id);
                    string devType = "IButton";
                    string devInternalId = butt.Key.ToString();
                    string deviceGlobalId = butt.Value.button;
                    string devOwnerId = owner_id.ToString();
                    DataRow row = dt.NewRow();
                    row["DevType"] = devType;
                    row["DevOwner"] = ownerName;
                    row["DevInternalId"] = devInternalId;
                    row["DevGlobalId"] = deviceGlobalId;
                    row["DevOwnerId"] = devOwnerId;
                    dt.Rows.Add(row);
                }
            }

            foreach (KeyValuePair<int, KeyboardCode> butt in Keyboards)
            {
                if (butt.Value.active)
                {
                    string ownerName = "Дом";
                    string devType = "Клавиатура";
                    string devInternalId = butt.Key.ToString();
                    string deviceGlobalId = butt.Value.code_crc16.ToString("X8");
                    DataRow row = dt.NewRow();
                    row["DevType"] = devType;
                    row["DevOwner"] = ownerName;
                    row["DevInternalId"] = devInternalId;
                    row["DevGlobalId"] = deviceGlobalId;
                    // The owner id is the text "255", since keyboards belong to no owner.
                    row["DevOwnerId"] = "255";
                    dt.Rows.Add(row);
                }
            }

            return dt;
        }

        /// <summary>
        /// Lists only active sensors of the given zone. Type names come from code and stored type,
        /// not from a code search.
        /// </summary>
        public DataTable GetDeviceRadioSensors(byte zoneId)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("SensorNum");
            dt.Columns.Add("SensorType1");
            dt.Columns.Add("SensorPosInZone");
            dt.Columns.Add("SensorType2");
            dt.Columns.Add("SensorZoneId");
            dt.Columns.Add("SensorName");
            dt.Columns.Add("SensorID");
            foreach (KeyValuePair<int, RadioSensor> rs in RadioSensors)
            {
                if (rs.Value.active && (rs.Value.zone_id == zoneId))
                {
                    DataRow row = dt.NewRow();
                    row["SensorNum"] = rs.Value.sensor_num;
                    // The lookup is made with the search flag false and the stored sensor_type,
                    // unlike CodeIsBrelok and CodeIsKeyboard, which pass true and 255.
                    row["SensorType1"] = GetRadioSensorTypeByCode(rs.Value.code_crc16, false,rs.Value.sensor_type).Name;
                    row["SensorPosInZone"] = rs.Value.pos_in_zone;
                    row["SensorType2"] = rs.Value.type;
                    row["SensorZoneId"] = rs.Value.zone_id;
                    row["SensorName"] = rs.Value.Name;
                    row["SensorID"] = rs.Value.code_crc16.ToString("X8");
                    dt.Rows.Add(row);
                }
            }
            
            return dt;
        }

        /// <summary>
        /// Returns null for unknown ids instead of throwing. The other GetXById methods below
        /// behave the same way.
        /// </summary>
        public Owner GetOwnerById(int ownerId)
        {
            Owner result = null;

            if (Owners.ContainsKey(ownerId))
            {
                result = Owners[ownerId];
            }

            return result;
        }

        public ServiceZone GetServiceZoneById(int zoneId)
        {
            ServiceZone result = null;

            if (ServiceZones.ContainsKey(zoneId))
            {
                result = ServiceZones[zoneId];
            }

            return result;
        }

        public WiredZone GetWiredZoneById(int zoneId)
        {
            WiredZone result = null;
            
            if (WiredZones.ContainsKey(zoneId))
            {
                result = WiredZones[zoneId];
            }

            return result;
        }

        public RadioZone GetRadioZoneById(int zoneId)
        {
            RadioZone result = null;

            if (RadioZones.ContainsKey(zoneId))
            {
                result = RadioZones[zoneId];
            }

            return result;
        }

        public RadioSensor GetRadioSensorById(int sensorId)
        {
            RadioSensor result = null;

            if (RadioSensors.ContainsKey(sensorId))
            {
                result = RadioSensors[sensorId];
            }

            return result;
        }

        /// <summary>
        /// Maps a global zone id to the four exit flags. Ids 0–2 are wired zones, 4–15 are radio
        /// zones 1–12 (id minus 4), and 16–19 are the system events tamper, battery, test and
        /// jamming. Id 3 and ids 20 and above get no result and throw.
        /// </summary>
        public ZoneExits GetZoneExits(byte globaZoneId)
        {
            ZoneExits result = null;

            // Global ids 0–2 read the wired-zone flags zone_1 to zone_3. Id 3 matches no branch.
            if (globaZoneId < 3)
            {
                result = new ZoneExits();

                if (globaZoneId == 0)
                {
                    result.Exit1 = Exits[0].zone_1;
                    result.Exit2 = Exits[1].zone_1;
                    result.Exit3 = Exits[2].zone_1;
                    result.Exit4 = Exits[3].zone_1;
                }
                else
                {
                    if (globaZoneId == 1)
                    {
                        result.Exit1 = Exits[0].zone_2;
                        result.Exit2 = Exits[1].zone_2;
                        result.Exit3 = Exits[2].zone_2;
                        result.Exit4 = Exits[3].zone_2;
                    }
                    else
                    {
                        if (globaZoneId == 2)
                        {
                            result.Exit1 = Exits[0].zone_3;
                            result.Exit2 = Exits[1].zone_3;
                            result.Exit3 = Exits[2].zone_3;
                            result.Exit4 = Exits[3].zone_3;
                        }
                    }
                }
            }

            // Global ids 4–15 read the radio flags, so that global id 4 + n reads w_zone_(n+1).
            // For example, id 9 reads w_zone_6.
            if ((globaZoneId > 3) && (globaZoneId < 16))
            {
                result = new ZoneExits();

                if (globaZoneId == 4)
                {
                    result.Exit1 = Exits[0].w_zone_1;
                    result.Exit2 = Exits[1].w_zone_1;
                    result.Exit3 = Exits[2].w_zone_1;
                    result.Exit4 = Exits[3].w_zone_1;
                }

                if (globaZoneId == 5)
                {
                    result.Exit1 = Exits[0].w_zone_2;
                    result.Exit2 = Exits[1].w_zone_2;
                    result.Exit3 = Exits[2].w_zone_2;
                    result.Exit4 = Exits[3].w_zone_2;
                }

                if (globaZoneId == 6)
                {
                    result.Exit1 = Exits[0].w_zone_3;
                    result.Exit2 = Exits[1].w_zone_3;
                    result.Exit3 = Exits[2].w_zone_3;
                    result.Exit4 = Exits[3].w_zone_3;
                }

                if (globaZoneId == 7)
                {
                    result.Exit1 = Exits[0].w_zone_4;
                    result.Exit2 = Exits[1].w_zone_4;
                    result.Exit3 = Exits[2].w_zone_4;
                    result.Exit4 = Exits[3].w_zone_4;
                }

                if (globaZoneId == 8)
                {
                    result.Exit1 = Exits[0].w_zone_5;
                    result.Exit2 = Exits[1].w_zone_5;
                    result.Exit3 = Exits[2].w_zone_5;
                    result.Exit4 = Exits[3].w_zone_5;
                }

                if (globaZoneId == 9)
                {
                    result.Exit1 = Exits[0].w_zone_6;
                    result.Exit2 = Exits[1].w_zone_6;
                    result.Exit3 = Exits[2].w_zone_6;
                    result.Exit4 = Exits[3].w_zone_6;
                }

                if (globaZoneId == 10)
                {
                    result.Exit1 = Exits[0].w_zone_7;
                    result.Exit2 = Exits[1].w_zone_7;
                    result.Exit3 = Exits[2].w_zone_7;
                    result.Exit4 = Exits[3].w_zone_7;
                }

                if (globaZoneId == 11)
                {
                    result.Exit1 = Exits[0].w_zone_8;
                    result.Exit2 = Exits[1].w_zone_8;
                    result.Exit3 = Exits[2].w_zone_8;
                    result.Exit4 = Exits[3].w_zone_8;
                }

                if (globaZoneId == 12)
                {
                    result.Exit1 = Exits[0].w_zone_9;
                    result.Exit2 = Exits[1].w_zone_9;
                    result.Exit3 = Exits[2].w_zone_9;
                    result.Exit4 = Exits[3].w_zone_9;
                }
                if (globaZoneId == 13)
                {
                    result.Exit1 = Exits[0].w_zone_10;
                    result.Exit2 = Exits[1].w_zone_10;
                    result.Exit3 = Exits[2].w_zone_10;
                    result.Exit4 = Exits[3].w_zone_10;
                }
                if (globaZoneId == 14)
                {
                    result.Exit1 = Exits[0].w_zone_11;
                    result.Exit2 = Exits[1].w_zone_11;
                    result.Exit3 = Exits[2].w_zone_11;
                    result.Exit4 = Exits[3].w_zone_11;
                }
                if (globaZoneId == 15)
                {
                    result.Exit1 = Exits[0].w_zone_12;
                    result.Exit2 = Exits[1].w_zone_12;
                    result.Exit3 = Exits[2].w_zone_12;
                    result.Exit4 = Exits[3].w_zone_12;
                }
            }

            // Global ids 16–19 read the tamper, battery, test and jamming flags, in that order.
            if ((globaZoneId > 15) && (globaZoneId < 20))
            {
                result = new ZoneExits();

                if (globaZoneId == 16)
                {
                    result.Exit1 = Exits[0].s_tamper;
                    result.Exit2 = Exits[1].s_tamper;
                    result.Exit3 = Exits[2].s_tamper;
                    result.Exit4 = Exits[3].s_tamper;
                }

                if (globaZoneId == 17)
                {
                    result.Exit1 = Exits[0].s_battery;
                    result.Exit2 = Exits[1].s_battery;
                    result.Exit3 = Exits[2].s_battery;
                    result.Exit4 = Exits[3].s_battery;
                }

                if (globaZoneId == 18)
                {
                    result.Exit1 = Exits[0].s_test;
                    result.Exit2 = Exits[1].s_test;
                    result.Exit3 = Exits[2].s_test;
                    result.Exit4 = Exits[3].s_test;
                }

                if (globaZoneId == 19)
                {
                    result.Exit1 = Exits[0].s_jamming;
                    result.Exit2 = Exits[1].s_jamming;
                    result.Exit3 = Exits[2].s_jamming;
                    result.Exit4 = Exits[3].s_jamming;
                }
            }

            // Reached with null for id 3 and for any id of 20 or more.
            if (result == null)
            { throw new Exception("result is null in GetZoneExits"); }

            return result;
        }

        /// <summary>
        /// Uses the same global id mapping as GetZoneExits. Ids outside 0–2, 4–19 are silently
        /// ignored here instead of throwing.
        /// </summary>
        public void SetZoneExits(byte globaZoneId, ZoneExits zoneExits)
        {
            // Writes Exit1–Exit4 into exits 0–3 for the chosen flag, mirroring GetZoneExits branch
            // for branch.
            if (globaZoneId < 3)
            {
                if (globaZoneId == 0)
                {
                    Exits[0].zone_1 = zoneExits.Exit1;
                    Exits[1].zone_1 = zoneExits.Exit2;
                    Exits[2].zone_1 = zoneExits.Exit3;
                    Exits[3].zone_1 = zoneExits.Exit4;
                }
                else
                {
                    if (globaZoneId == 1)
                    {
                        Exits[0].zone_2 = zoneExits.Exit1;
                        Exits[1].zone_2 = zoneExits.Exit2;
                        Exits[2].zone_2 = zoneExits.Exit3;
                        Exits[3].zone_2 = zoneExits.Exit4;
                    }
                    else
                    {
                        if (globaZoneId == 2)
                        {
                            Exits[0].zone_3 = zoneExits.Exit1;
                            Exits[1].zone_3 = zoneExits.Exit2;
                            Exits[2].zone_3 = zoneExits.Exit3;
                            Exits[3].zone_3 = zoneExits.Exit4;
                        }
                    }
                }
            }

            // Radio zone flags again use global id 4 + n, matching DeleteRadioZone's zoneId n.
            if ((globaZoneId > 3) && (globaZoneId < 16))
            {
                if (globaZoneId == 4)
                {
                    Exits[0].w_zone_1 = zoneExits.Exit1;
                    Exits[1].w_zone_1 = zoneExits.Exit2;
                    Exits[2].w_zone_1 = zoneExits.Exit3;
                    Exits[3].w_zone_1 = zoneExits.Exit4;
                }

                if (globaZoneId == 5)
                {
                    Exits[0].w_zone_2 = zoneExits.Exit1;
                    Exits[1].w_zone_2 = zoneExits.Exit2;
                    Exits[2].w_zone_2 = zoneExits.Exit3;
                    Exits[3].w_zone_2 = zoneExits.Exit4;
                }

                if (globaZoneId == 6)
                {
                    Exits[0].w_zone_3 = zoneExits.Exit1;
                    Exits[1].w_zone_3 = zoneExits.Exit2;
                    Exits[2].w_zone_3 = zoneExits.Exit3;
                    Exits[3].w_zone_3 = zoneExits.Exit4;
                }

                if (globaZoneId == 7)
                {
                    Exits[0].w_zone_4 = zoneExits.Exit1;
                    Exits[1].w_zone_4 = zoneExits.Exit2;
                    Exits[2].w_zone_4 = zoneExits.Exit3;
                    Exits[3].w_zone_4 = zoneExits.Exit4;
                }

                if (globaZoneId == 8)
                {
                    Exits[0].w_zone_5 = zoneExits.Exit1;
                    Exits[1].w_zone_5 = zoneExits.Exit2;
                    Exits[2].w_zone_5 = zoneExits.Exit3;
                    Exits[3].w_zone_5 = zoneExits.Exit4;
                }

                if (globaZoneId == 9)
                {
                    Exits[0].w_zone_6 = zoneExits.Exit1;
                    Exits[1].w_zone_6 = zoneExits.Exit2;
                    Exits[2].w_zone_6 = zoneExits.Exit3;
                    Exits[3].w_zone_6 = zoneExits.Exit4;
                }

                if (globaZoneId == 10)
                {
                    Exits[0].w_zone_7 = zoneExits.Exit1;
                    Exits[1].w_zone_7 = zoneExits.Exit2;
                    Exits[2].w_zone_7 = zoneExits.Exit3;
                    Exits[3].w_zone_7 = zoneExits.Exit4;
                }

                if (globaZoneId == 11)
                {
                    Exits[0].w_zone_8 = zoneExits.Exit1;
                    Exits[1].w_zone_8 = zoneExits.Exit2;
                    Exits[2].w_zone_8 = zoneExits.Exit3;
                    Exits[3].w_zone_8 = zoneExits.Exit4;
                }

                if (globaZoneId == 12)
                {
                    Exits[0].w_zone_9 = zoneExits.Exit1;
                    Exits[1].w_zone_9 = zoneExits.Exit2;
                    Exits[2].w_zone_9 = zoneExits.Exit3;
                    Exits[3].w_zone_9 = zoneExits.Exit4;
                }
                if (globaZoneId == 13)
                {
                    Exits[0].w_zone_10 = zoneExits.Exit1;
                    Exits[1].w_zone_10 = zoneExits.Exit2;
                    Exits[2].w_zone_10 = zoneExits.Exit3;
                    Exits[3].w_zone_10 = zoneExits.Exit4;
                }
                if (globaZoneId == 14)
                {
                    Exits[0].w_zone_11 = zoneExits.Exit1;
                    Exits[1].w_zone_11 = zoneExits.Exit2;
                    Exits[2].w_zone_11 = zoneExits.Exit3;
                    Exits[3].w_zone_11 = zoneExits.Exit4;
                }
                if (globaZoneId == 15)
                {
                    Exits[0].w_zone_12 = zoneExits.Exit1;
                    Exits[1].w_zone_12 = zoneExits.Exit2;
                    Exits[2].w_zone_12 = zoneExits.Exit3;
                    Exits[3].w_zone_12 = zoneExits.Exit4;
                }
            }


            // System event flags for global ids 16–19. An id outside every range changes nothing.
            if ((globaZoneId > 15) && (globaZoneId < 20))
            {
                if (globaZoneId == 16)
                {
                    Exits[0].s_tamper = zoneExits.Exit1;
                    Exits[1].s_tamper = zoneExits.Exit2;
                    Exits[2].s_tamper = zoneExits.Exit3;
                    Exits[3].s_tamper = zoneExits.Exit4;
                }

                if (globaZoneId == 17)
                {
                    Exits[0].s_battery = zoneExits.Exit1;
                    Exits[1].s_battery = zoneExits.Exit2;
                    Exits[2].s_battery = zoneExits.Exit3;
                    Exits[3].s_battery = zoneExits.Exit4;
                }

                if (globaZoneId == 18)
                {
                    Exits[0].s_test = zoneExits.Exit1;
                    Exits[1].s_test = zoneExits.Exit2;
                    Exits[2].s_test = zoneExits.Exit3;
                    Exits[3].s_test = zoneExits.Exit4;
                }

                if (globaZoneId == 19)
                {
                    Exits[0].s_jamming = zoneExits.Exit1;
                    Exits[1].s_jamming = zoneExits.Exit2;
                    Exits[2].s_jamming = zoneExits.Exit3;
                    Exits[3].s_jamming = zoneExits.Exit4;
                }
            }
        }

        /// <summary>
        /// Accepts only ASCII '0' to '9'. An empty string returns true.
        /// </summary>
        private bool IsDigitsOnly(string str)
        {
            foreach (char c in str)
            {
                if (c < '0' || c > '9')
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The name must be 1–15 characters and unique among active owners other than the one being
        /// edited.
        /// </summary>
        public bool CheckUserName(string name, int currentOwnerId)
        {
            if (name.Length == 0)
            {
                Message.Show(OwningForm, "Имя пользователя не может быть пустым.");
                return false;
            }

            if (name.Length > Multizone_HW3.NAME_MAX_LEN)
            {
                Message.Show(OwningForm, "Имя пользователя не может быть больше 15 символов.");
                return false;
            }

            foreach (Owner own in Owners.Values)
            {
                // The owner being edited is skipped by Id, so keeping an owner's own name passes
                // the check.
                if (own.Id == currentOwnerId)
                    continue;

                // String == compares ordinally and case-sensitively, so "Ann" and "ann" count as
                // different names.
                if (own.owner_on && (own.Name == name))
                {
                    Message.Show(OwningForm, "Пользователь с таким именем уже существует.");
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// The phone must be 4–13 characters including the leading "+", with only digits 0–9 after
        /// it, and unique among other active owners. For example, "+123" passes and "+12a" fails.
        /// </summary>
        public bool CheckUserPhone(string phone, int currentOwnerId)
        {
            if (phone.Length < 4)
            {
                Message.Show(OwningForm, "Номер телефона пользователя не может быть меньше 4 символов.");
                return false;
            }

            if (phone.Length > 13)
            {
                Message.Show(OwningForm, "Номер телефона пользователя не может быть больше 13 символов.");
                return false;
            }

            if (!phone.StartsWith("+"))
            {
                Message.Show(OwningForm, "Номер телефона пользователя должен начинаться с \"+\" за которым следуют только цифры.");
                return false;
            }

            // By this point the length is at least 4, so the substring after "+" is never empty.
            if (IsDigitsOnly(phone.Substring(1, phone.Length - 1)) == false)
            {
                Message.Show(OwningForm, "Номер телефона пользователя должен начинаться с \"+\" за которым следуют только цифры.");
                return false;
            }


            // Same uniqueness rule as for names. Inactive owners may keep a duplicate phone.
            foreach (Owner own in Owners.Values)
            {
                if (own.Id == currentOwnerId)
                    continue;

                if (own.owner_on && (own.Phone == phone))
                {
                    Message.Show(OwningForm, "Пользователь с таким номером телефона уже существует.");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Only digits and uppercase A–F pass. An empty string returns true.
        /// </summary>
        bool IsValidHexString(string xText)
        {
            // Lowercase a–f fail here. For example, "1A" passes and "1a" fails.
            for (int i = 0; i < xText.Length; i++)
            {
                if (((xText[i] >= '0') && (xText[i] <= '9')) || ((xText[i] >= 'A') && (xText[i] <= 'F')))
                {
                    continue;
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// The button code must be exactly 16 hex characters and not used by an active button of
        /// another owner.
        /// </summary>
        public bool CheckButtonFormat(string code, int currentOwnerId)
        {
            // This condition reduces to length != 16.
            if (code.Length > 0 && code.Length != 16 || code.Length == 0)
            {
                Message.Show(OwningForm, "Код IButton должен быть 16 символов.");
                return false;
            }

            if (!IsValidHexString(code))
            {
                Message.Show(OwningForm, "Код IButton может содержать только сиволы 0-9 + Aa-Ff.");
                return false;
            }

            foreach (IButton but in Buttons.Values)
            {
                // Buttons of the current owner are skipped, so re-entering that owner's own code
                // passes.
                if (but.owner_num == currentOwnerId)
                    continue;

                // Only active buttons block a code. The comparison is an exact, case-sensitive
                // string match.
                if (but.Active && (but.button == code))
                {
                    Message.Show(OwningForm, "Такой код IButton уже существует.");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Only the fob slot is reset. The owner that shares this index stays as it is, unlike in
        /// DeleteOwner.
        /// </summary>
        public void DeleteBrelok(byte id)
        {
            Breloks[id] = new BrelokCode(id);
        }

        /// <summary>
        /// Replaces the keyboard slot with a fresh object, which frees its code for
        /// KeyboardCodeNotUsed and its number for GetFreeKeyboardPosition.
        /// </summary>
        public void DeleteKeyboard(byte id)
        {
            Keyboards[id] = new KeyboardCode(id);
        }

        /// <summary>
        /// Replaces the whole button object, while DeleteOwner clears the existing one through
        /// Delete().
        /// </summary>
        public void DeleteButton(byte id)
        {
            Buttons[id] = new IButton(id);
        }

        /// <summary>
        /// Collects reply lines that matched no filter. It is cleared by each state refresh and by
        /// Clear().
        /// </summary>
        public List<string> NotDecodedStrings = new List<string>();

        /// <summary>
        /// The values are set only through the constructor and exposed through read-only
        /// properties.
        /// </summary>
        public class BrelokReceivedEventArgs : EventArgs
        {
            private UInt32 code_crc16;
            private byte owner_id;
            private bool brelok;

            public UInt32 CodeCRC16 { get { return code_crc16; } }
            public byte OwnerId { get { return owner_id; } }

            public bool IsBrelok { get { return brelok; } }

            /// <summary>
            /// Since _owner_id is a byte, any argument such as TimeLeft must fit a byte-sized type
            /// to be passed without a cast.
            /// </summary>
            public BrelokReceivedEventArgs(UInt32 _code_crc16, byte _owner_id, bool _brelok)
            {
                code_crc16 = _code_crc16;
                owner_id = _owner_id;
                brelok = _brelok;
            }
        }

        /// <summary>
        /// Signature for Event_RadioCommandTimerTick subscribers.
        /// </summary>
        public delegate void BrelokReceivedEventHandler(object sender, BrelokReceivedEventArgs e);

        public delegate void FarwardedMessageReceivedEventHandler(object sender, FarwardedMessageReceivedEventArgs e);
        /// <summary>
        /// Carries the decoded forwarded message to Event_FarwardedMessageReceived subscribers.
        /// </summary>
        public class FarwardedMessageReceivedEventArgs : EventArgs
        {
            private ForwardedMessage message = null;
            public ForwardedMessage Message { get { return message; } }

            public FarwardedMessageReceivedEventArgs(ForwardedMessage _message)
            {
                message = _message;
            }
        }

    }
}
